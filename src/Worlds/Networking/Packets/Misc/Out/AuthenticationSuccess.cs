/*
 * Acknowledges a world server's handshake with an empty body, so only the packet type carries
 * meaning.
 */
using Fiesta.Networking.Packets;

using Fiesta.Login.Worlds.Networking;

namespace Login.Worlds.Networking.Packets.Misc.Out
{
	[PacketType( (PacketTypes.MISC)259 )]
	public class AuthenticationSuccess : OutPacket
	{
		public AuthenticationSuccess()
		{
		}
	}
}
