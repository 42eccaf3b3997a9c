/*
 * When a world connection ends, marks its World, if it has one, OFFLINE.
 */
using Fiesta.Networking;

namespace Fiesta.Worlds.Networking
{
	public class WorldConnection : Connection
	{
		public World World { get; set; }

		public override void OnDisconnected()
		{
			if ( World != null )
				World.Status = World.WorldStatus.OFFLINE;
		}
	}
}
