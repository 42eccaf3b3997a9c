/*
 * Runs the login server. It loads the JSON configs, registers the Account SQL Server database,
 * loads the world and player managers, and then starts listeners for world servers and for players
 * on the login host. An exception during Load or Start is printed and leads to Shutdown, which
 * waits for a console line and exits the process. After startup the main thread reads console
 * commands forever, and only "shutdown" is recognized.
 */
using System;

using Villain.Databases;

using Fiesta.Config;
using Fiesta.Worlds;
using Fiesta.Players;

namespace Login
{
	class Program
	{
		// Objects
		private static ServerInfo _serverInfo;
		/// <summary>
		/// Stored by Load so that Start can read the login host and both listener ports; Start must
		/// therefore run after Load.
		/// </summary>
		private static ServerInfo.LoginServerInfo _loginServerInfo;

		private static DatabaseInfo _databaseInfo = new DatabaseInfo();

		static void Main( string[] args )
		{
			Villain.Output.Console.Title = "Login";

			try
			{
				Villain.Output.Console.WriteLine( "Loading...", ConsoleColor.Green );
				Load();

				Villain.Output.Console.WriteLine( "Starting...", ConsoleColor.Green );
				Start();

				Villain.Output.Console.WriteLine( "Server Started!", ConsoleColor.Green );
			}
			catch ( Exception ex )
			{
				Villain.Output.Console.WriteLine( string.Format( "Server threw an exception with the message: {0}", ex.Message ), ConsoleColor.Red );
				Shutdown();
			}

			while ( true )
			{
				string line = Villain.Output.Console.ReadLine();

				switch ( line )
				{
					case "shutdown": Shutdown(); break;
				}
			}
		}

		public static void Load()
		{
			// Load our configs
			_serverInfo = ServerInfo.Load( "Data/Config/ServerInfo.json" );
			_databaseInfo = DatabaseInfo.Load( "Data/Config/DatabaseInfo.json" );

			// Store our server info stuffs for future use
			_loginServerInfo = _serverInfo.Login;

			// Set up our database things
			DatabaseManager.OnClosed = OnDatabaseClosed;
			// A missing Account entry throws, and Main catches it and calls Shutdown.
			if ( _databaseInfo.ContainsKey( "Account" ) )
			{
				DatabaseInfo.Info dbInfo = _databaseInfo[ "Account" ];

				DatabaseManager.Add( "Account", new SQLServer(
					dbInfo.Host,
					dbInfo.Database,
					dbInfo.Username,
					dbInfo.Password ) );
			}
			else
			{
				throw new Exception( "Unable to read database info for \"Account\"" );
			}

			// Load our entities and misc things
			WorldManager.Load( _serverInfo.Worlds );
			PlayerManager.Load();
		}

		public static void Start()
		{
			// Start our listeners
			WorldManager.Start( _loginServerInfo.Host, _loginServerInfo.Ports.Worlds );
			PlayerManager.Start( _loginServerInfo.Host, _loginServerInfo.Ports.Players );
		}

		public static void Shutdown()
		{
			Villain.Output.Console.WriteLine( "Server has shut down. Press any key to exit...", ConsoleColor.Yellow );

			Villain.Output.Console.ReadLine();
			Environment.Exit( 0 );
		}

		#region Event Handlers

		/// <summary>
		/// DatabaseManager calls this when a database closes. It ends the process through Shutdown,
		/// so the shutdown message is printed twice.
		/// </summary>
		private static void OnDatabaseClosed( string id )
		{
			Villain.Output.Console.WriteLine( "Server has shut down. Press any key to exit...", ConsoleColor.Yellow );
			Shutdown();
		}

		#endregion
	}
}
