/*
 * Loads a JSON object from a file into a dictionary keyed by database ID, where each value holds
 * the host, database name, user name and password.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Fiesta.Config
{
	public class DatabaseInfo : Dictionary<string, DatabaseInfo.Info>
	{
		public class Info
		{
			public string Host { get; set; }
			public string Database { get; set; }
			public string Username { get; set; }
			public string Password { get; set; }
		}

		public static DatabaseInfo Load( string path )
		{
			return JsonSerializer.Deserialize<DatabaseInfo>( File.ReadAllText( path ) );
		}
	}
}
