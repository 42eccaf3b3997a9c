/*
 * Loads from JSON the login server's host, its player port and world port, and a list of worlds,
 * each adding a byte ID and a name to those same fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Fiesta.Config
{
	public class ServerInfo
	{
		public class PortInfo
		{
			public int Players { get; set; }
			public int Worlds { get; set; }
		}

		public class LoginServerInfo
		{
			public string Host { get; set; }
			public PortInfo Ports { get; set; }
		}

		public class WorldServerInfo : LoginServerInfo
		{
			public byte ID { get; set; }
			public string Name { get; set; }
		}

		public LoginServerInfo Login { get; set; }
		public List<WorldServerInfo> Worlds { get; set; }

		public static ServerInfo Load( string path )
		{
			return JsonSerializer.Deserialize<ServerInfo>( File.ReadAllText( path ) );
		}
	}
}
