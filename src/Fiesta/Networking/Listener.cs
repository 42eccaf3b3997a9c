/*
 * Accepts TCP clients on one address and port and gives each its own thread. That thread reads
 * length-prefixed frames and dispatches them by 16-bit type to public static methods tagged with
 * one handler group. Connections is the shared list of live clients, and every add, remove or
 * search locks it. Load must run before Start. Otherwise the handler table is null, and the first
 * frame's lookup throws and drops the client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

using Villain.Networking.Packets;

using Fiesta.Networking.Packets;

namespace Fiesta.Networking
{
	public class Listener<T> where T : Connection, new()
	{
		private Dictionary<ushort, MethodInfo> _handlers;

		public List<T> Connections { get; } = new List<T>();

		public void Load( string group )
		{
			// Handlers are keyed by the attribute's Type converted to ushort. Two handlers of one
			// group with the same type make ToDictionary throw.
			_handlers = Assembly.GetExecutingAssembly().GetTypes()
				.SelectMany( x => x.GetMethods( BindingFlags.Public | BindingFlags.Static ) )
				.Where( x => x.GetCustomAttribute<PacketHandlerAttribute>()?.Group == group )
				.ToDictionary( x => Convert.ToUInt16( x.GetCustomAttribute<PacketHandlerAttribute>().Type ) );
		}

		public void Start( string host, int port )
		{
			TcpListener listener = new TcpListener( IPAddress.Parse( host ), port );
			listener.Start();

			new Thread( () =>
			{
				while ( true )
				{
					T connection = new T { Client = listener.AcceptTcpClient() };
					new Thread( () => Receive( connection ) ).Start();
				}
			} ).Start();
		}

		private void Receive( T connection )
		{
			lock ( Connections )
				Connections.Add( connection );

			// Any failure ends the loop and falls through to cleanup, including end of stream, a
			// bad length or an exception from a handler.
			try
			{
				BinaryReader reader = new BinaryReader( connection.Client.GetStream() );
				while ( true )
				{
					// A length byte of 0 means the real length follows as two bytes. The length
					// counts the two type bytes, so a payload is length minus 2; a length under 2
					// makes ReadBytes throw.
					int length = reader.ReadByte();
					if ( length == 0 )
						length = reader.ReadUInt16();

					ushort type = reader.ReadUInt16();
					InPacket packet = new InPacket( reader.ReadBytes( length - 2 ) );

					// Handlers receive (connection, packet). An unknown type is skipped, and its
					// bytes are already consumed.
					if ( _handlers.TryGetValue( type, out MethodInfo handler ) )
						handler.Invoke( null, new object[] { connection, packet } );
				}
			}
			catch ( Exception )
			{
			}

			// The client is removed before OnDisconnected runs, so searches of Connections no
			// longer find it.
			lock ( Connections )
				Connections.Remove( connection );

			connection.Disconnect();
			connection.OnDisconnected();
		}
	}
}
