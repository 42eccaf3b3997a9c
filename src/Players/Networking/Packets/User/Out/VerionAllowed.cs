/*
 * Sends the version check result as an Int16: 1 when allowed, 0 otherwise.
 */
using Fiesta.Networking.Packets;

using Fiesta.Players.Networking;

namespace Login.Players.Networking.Packets.User.Out
{
	[PacketType( (Fiesta.Game.Networking.PacketTypes.USER)871 )]
	public class VerionAllowed : OutPacket
	{
		public VerionAllowed( bool isAllowed )
		{
            if ( isAllowed )
				WriteInt16( 1 );
			else
				WriteInt16( 0 );
		}
	}
}
