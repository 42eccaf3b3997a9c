/*
 * Wraps one configured world server, reading ID and Name through its config entry. Its settable
 * Status starts at OFFLINE, the enum's 0.
 */
using Fiesta.Config;

namespace Fiesta.Worlds
{
	public class World
	{
		public enum WorldStatus : byte
		{
			OFFLINE = 0
		}

		public ServerInfo.WorldServerInfo WorldServerInfo { get; private set; }
		public WorldStatus Status { get; set; }

		public byte ID
		{
			get { return WorldServerInfo.ID; }
		}

		public string Name
		{
			get { return WorldServerInfo.Name; }
		}

		public World( ServerInfo.WorldServerInfo worldServerInfo )
		{
			WorldServerInfo = worldServerInfo;
		}
	}
}
