/*
 * Builds the reply that sends a player to a world server: world status byte, host padded with
 * nulls to 16 bytes, player port as Int16, then the guid padded to 32 bytes and 32 zero bytes.
 */
using System;

using Fiesta.Networking.Packets;

using Fiesta.Worlds.Networking;

namespace Login.Players.Networking.Packets.Misc.Out
{
	[PacketType( (Fiesta.Game.Networking.PacketTypes.USER)780 )]
	public class WorldTransfer : OutPacket
	{
		public WorldTransfer( WorldConnection worldConnection, string guid )
		{
			WriteByte( (byte)worldConnection.World.Status );

			WriteString( worldConnection.World.WorldServerInfo.Host, 16, PaddingDirection.RIGHT, '\0' );
			WriteInt16( (Int16)worldConnection.World.WorldServerInfo.Ports.Players );

			WriteString( guid, 32, PaddingDirection.RIGHT, '\0' );
			WriteFiller( 32, 0x00 );
		}
	}
}
