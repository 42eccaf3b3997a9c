/*
 * Wraps a TCP client and writes each outgoing packet with a length prefix. Subclasses override
 * OnDisconnected, which Listener calls after closing the socket.
 */
using System.Net.Sockets;

using Fiesta.Networking.Packets;

namespace Fiesta.Networking
{
	public class Connection
	{
		public TcpClient Client { get; set; }

		public virtual void OnDisconnected()
		{
		}

		public void Send( OutPacket packet )
		{
			byte[] data = packet.ToArray();
			// Frames under 255 bytes get a one-byte length. Longer ones get a 0 marker, then the
			// length as two little-endian bytes: 300 becomes 0, 44, 1.
			byte[] length = data.Length < 255 ? new byte[] { (byte)data.Length } : new byte[] { 0, (byte)data.Length, (byte)( data.Length >> 8 ) };

			// The lock keeps one frame's prefix and body together when threads share a connection.
			lock ( this )
			{
				Client.GetStream().Write( length );
				Client.GetStream().Write( data );
			}
		}

		public void Disconnect()
		{
			Client.Close();
		}
	}
}
