/*
 * Defines the MISC packet type enum for this namespace, backed by ushort.
 */
namespace Fiesta.Login.Worlds.Networking
{
	public static class PacketTypes
	{
		public enum MISC : ushort
		{
		}
	}
}
