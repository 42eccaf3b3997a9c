/*
 * Tells a world server which account will arrive with a given guid: the guid padded to 32 bytes,
 * then the user ID as a UInt32.
 */
using Fiesta.Networking.Packets;

using Fiesta.Login.Worlds.Networking;

namespace Login.Worlds.Networking.Packets.Misc.Out
{
	[PacketType( (PacketTypes.MISC)261 )]
	public class WorldTransfer : OutPacket
	{
		public enum Reason : byte
		{
			Unknown = 0,
			WorldIDAlreadyConnected
		};

		public WorldTransfer( string guid, uint userID )
		{
			WriteString( guid, 32, PaddingDirection.RIGHT, '\0' );
			WriteUInt32( userID );
		}
	}
}
