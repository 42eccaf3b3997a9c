/*
 * Answers each XTrapPing with an XTrapPong carrying the value 1, without reading the incoming
 * packet, so every ping gets the same reply.
 */
using Villain.Networking.Packets;

using Fiesta.Game.Networking;

using Fiesta.Networking.Packets;
using Fiesta.Players;
using Fiesta.Players.Networking;

using Login.Players.Networking.Packets.User.Out;

namespace Login.Players.Networking.Packets.User.In
{
	public static class XTrapPing
	{
		[PacketHandler( "Player", (PacketTypes.USER)772 )]
		public static void Handle( PlayerConnection client, InPacket packet )
		{
            // This is an empty packet
            using ( XTrapPong xTrapPong = new XTrapPong( true ) )
                client.Send( xTrapPong );
        }
	}
}
