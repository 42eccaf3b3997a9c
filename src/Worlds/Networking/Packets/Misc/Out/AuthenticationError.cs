/*
 * Tells a world server why its handshake failed, as one Reason byte; with no argument it sends
 * Unknown (0).
 */
using Fiesta.Networking.Packets;

using Fiesta.Login.Worlds.Networking;

namespace Login.Worlds.Networking.Packets.Misc.Out
{
	[PacketType( (PacketTypes.MISC)258 )]
	public class AuthenticationError : OutPacket
	{
		public enum Reason : byte
		{
			Unknown = 0,
			WorldIDAlreadyConnected
		};

		public AuthenticationError( Reason reason = Reason.Unknown )
		{
			WriteByte( (byte)reason );
		}
	}
}
