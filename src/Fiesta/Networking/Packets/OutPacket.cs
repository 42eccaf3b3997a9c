/*
 * Builds an outgoing packet in memory, starting with the 16-bit type. The type comes from the
 * constructor argument or from the subclass's PacketType attribute. Fields follow little-endian,
 * and ToArray returns everything, type included, for Connection.Send to frame.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Fiesta.Networking.Packets
{
	public class OutPacket : BinaryWriter
	{
		public OutPacket()
			: base( new MemoryStream() )
		{
			// GetType() gives the subclass, which must carry a PacketTypeAttribute or this line
			// throws.
			Write( Convert.ToUInt16( GetType().GetCustomAttribute<PacketTypeAttribute>().Type ) );
		}

		public OutPacket( Enum type )
			: base( new MemoryStream() )
		{
			Write( Convert.ToUInt16( type ) );
		}

		public void WriteByte( byte value )
		{
			Write( value );
		}

		public void WriteInt16( short value )
		{
			Write( value );
		}

		public void WriteUInt16( ushort value )
		{
			Write( value );
		}

		public void WriteUInt32( uint value )
		{
			Write( value );
		}

		public void WriteString( string value, int length, PaddingDirection direction, char pad )
		{
			// The value is padded to the length, then cut to it: "abc" with 5 and '\0' gives
			// "abc\0\0", and "abcdefg" gives "abcde".
			Write( Encoding.ASCII.GetBytes( value.PadRight( length, pad ).Substring( 0, length ) ) );
		}

		public void WriteFiller( int count, byte value )
		{
			for ( int i = 0; i < count; i++ )
				Write( value );
		}

		public byte[] ToArray()
		{
			return ( (MemoryStream)BaseStream ).ToArray();
		}
	}
}
