// Stand-in for the maker's Villain framework: marks a static method as the handler of one packet type of a group.
using System;

namespace Villain.Networking.Packets
{
	[AttributeUsage( AttributeTargets.Method )]
	public class PacketHandlerAttribute : Attribute
	{
		public string Group { get; private set; }
		public object Type { get; private set; }

		public PacketHandlerAttribute( string group, object type )
		{
			Group = group;
			Type = type;
		}
	}
}
