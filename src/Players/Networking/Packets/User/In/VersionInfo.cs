/*
 * Answers every version check with a VerionAllowed packet carrying 1, whatever the client sent;
 * the incoming packet is never read.
 */
using Villain.Networking.Packets;

using Fiesta.Game.Networking;
using Fiesta.Networking.Packets;

using Fiesta.Players.Networking;

using Login.Players.Networking.Packets.User.Out;

namespace Login.Players.Networking.Packets.User.In
{
	public static class VersionInfo
	{
		[PacketHandler( "Player", (PacketTypes.USER)869 )]
		public static void Handle( PlayerConnection client, InPacket packet )
		{
			using ( VerionAllowed versionAllowed = new VerionAllowed( true ) )
				client.Send( versionAllowed );
		}
	}
}
