/*
 * Lists padding directions for OutPacket.WriteString.
 */
namespace Fiesta.Networking.Packets
{
	public enum PaddingDirection
	{
		RIGHT
	}
}
