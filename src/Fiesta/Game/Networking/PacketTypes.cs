/*
 * Defines the USER packet type enum, backed by ushort.
 */
namespace Fiesta.Game.Networking
{
	public static class PacketTypes
	{
		public enum USER : ushort
		{
		}
	}
}
