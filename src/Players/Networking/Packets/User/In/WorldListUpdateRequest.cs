/*
 * Replies to a refresh request with the world list under the update packet type (796), unlike the
 * list sent after login, which uses 778.
 */
using Villain.Networking.Packets;

using Fiesta.Game.Networking;

using Fiesta.Networking.Packets;
using Fiesta.Players;
using Fiesta.Players.Networking;

using Login.Players.Networking.Packets.User.Out;

namespace Login.Players.Networking.Packets.User.In
{
	public static class WorldListUpdateRequest
	{
		[PacketHandler( "Player", (PacketTypes.USER)795 )]
		public static void Handle( PlayerConnection client, InPacket packet )
		{
			using ( WorldList worldList = new WorldList( true ) )
				client.Send( worldList );
		}
	}
}
