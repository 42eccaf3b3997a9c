/*
 * Sets the authenticated world's status from one byte sent by its world server; a connection that
 * has not handshaken is disconnected without reading the packet.
 */
using Villain.Networking.Packets;

using Fiesta.Networking.Packets;

using Fiesta.Login.Worlds.Networking;

using Fiesta.Worlds.Networking;

namespace Login.Worlds.Networking.Packets.Misc.In
{
	public static class StatusUpdate
	{
		[PacketHandler( "World", (PacketTypes.MISC)260 )]
		public static void Handle( WorldConnection client, InPacket packet )
		{
			// Check if the client has handshaked
			if ( client.World != null )
				client.World.Status = (Fiesta.Worlds.World.WorldStatus)packet.ReadByte();
			else
				client.Disconnect();
		}
	}
}
