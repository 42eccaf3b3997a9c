/*
 * Builds one World per configured entry, loads the "World" handler group and runs the world
 * listener. Worlds is null until Load runs. GetWorldConnection locks the same list Listener adds
 * to and removes from, and returns the first connection bound to that world ID, or null.
 */
using System.Collections.Generic;

using Fiesta.Config;
using Fiesta.Networking;
using Fiesta.Worlds.Networking;

namespace Fiesta.Worlds
{
	public static class WorldManager
	{
		private static Listener<WorldConnection> _listener = new Listener<WorldConnection>();

		public static List<World> Worlds { get; private set; }

		public static void Load( List<ServerInfo.WorldServerInfo> worlds )
		{
			Worlds = worlds.ConvertAll( x => new World( x ) );
			_listener.Load( "World" );
		}

		public static void Start( string host, int port )
		{
			_listener.Start( host, port );
		}

		public static WorldConnection GetWorldConnection( byte id )
		{
			lock ( _listener.Connections )
				return _listener.Connections.Find( x => ( x.World != null && x.World.ID == id ) );
		}
	}
}
