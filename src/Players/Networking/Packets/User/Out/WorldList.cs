/*
 * Serializes every world WorldManager knows as a count byte, then per world an ID byte, the name
 * padded with nulls to 16 bytes, and a status byte.
 */
using System;
using System.Linq;

using Fiesta.Networking.Packets;

using Fiesta.Worlds;

namespace Login.Players.Networking.Packets.User.Out
{
	public class WorldList : OutPacket
	{
		/// <summary>
		/// The flag only picks the packet type: 796 for an update request, 778 for the list sent
		/// after login.
		/// </summary>
		public WorldList( bool isUpdateRequest )
			: base( isUpdateRequest ? (Fiesta.Game.Networking.PacketTypes.USER)796 : (Fiesta.Game.Networking.PacketTypes.USER)778 )
		{
			WriteByte( (byte)WorldManager.Worlds.Count );
			foreach ( World world in WorldManager.Worlds )
			{
				WriteByte( world.ID );

				WriteString( world.Name, 16, PaddingDirection.RIGHT, '\0' );

				WriteByte( (byte)world.Status );
			}
		}
	}
}
