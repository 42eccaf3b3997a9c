/*
 * Reads a received payload from memory. ReadString takes a fixed-width ASCII field and, when
 * asked, cuts it at the first NUL: "ab\0c" gives "ab".
 */
using System.IO;
using System.Text;

namespace Fiesta.Networking.Packets
{
	public class InPacket : BinaryReader
	{
		public InPacket( byte[] data )
			: base( new MemoryStream( data ) )
		{
		}

		public string ReadString( int length, bool nullTerminated )
		{
			string value = Encoding.ASCII.GetString( ReadBytes( length ) );
			return nullTerminated ? value.Split( '\0' )[ 0 ] : value;
		}
	}
}
