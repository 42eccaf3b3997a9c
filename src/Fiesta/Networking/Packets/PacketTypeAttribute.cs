/*
 * Tags an outgoing packet class with its type, read by OutPacket's parameterless constructor.
 */
using System;

namespace Fiesta.Networking.Packets
{
	[AttributeUsage( AttributeTargets.Class )]
	public class PacketTypeAttribute : Attribute
	{
		public object Type { get; private set; }

		public PacketTypeAttribute( object type )
		{
			Type = type;
		}
	}
}
