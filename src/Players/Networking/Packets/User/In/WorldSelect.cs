using System;

using Villain.Networking.Packets;

using Fiesta.Game.Networking;

using Fiesta.Networking.Packets;
using Fiesta.Players;
using Fiesta.Players.Networking;

using Fiesta.Worlds;
using Fiesta.Worlds.Networking;

using Login.Players.Networking.Packets.Misc.Out;
using Login.Worlds.Networking.Packets.Misc.Out;

namespace Login.Players.Networking.Packets.User.In
{
	public static class WorldSelect
	{
		[PacketHandler( "Player", (PacketTypes.USER)779 )]
		public static void Handle( PlayerConnection client, InPacket packet )
		{
			// The world ID is read before the login check so the packet is fully consumed.
			byte worldID = packet.ReadByte();

			// Check if the client has logged in
			if ( client.Account == null )
			{
				client.Disconnect();
				return;
			}

			// Check if it's a valid ID
			WorldConnection world = WorldManager.GetWorldConnection( worldID );
			// A null connection means no world server is connected with this ID, so the client is
			// dropped.
			if ( world != null )
			{
				// Generate a unique guid
				string guid = Guid.NewGuid().ToString().Replace( "-", "" );

				// Transfer data to corresponding world server
				using ( global::Login.Worlds.Networking.Packets.Misc.Out.WorldTransfer packetWorldToWorld = new global::Login.Worlds.Networking.Packets.Misc.Out.WorldTransfer( guid, client.Account.ID ) )
					world.Send( packetWorldToWorld );

				// Send guid and world server info to client
				using ( global::Login.Players.Networking.Packets.Misc.Out.WorldTransfer packetWorldToPlayer = new global::Login.Players.Networking.Packets.Misc.Out.WorldTransfer( world, guid ) )
					client.Send( packetWorldToPlayer );
			}
			else
				client.Disconnect();
		}
	}
}
