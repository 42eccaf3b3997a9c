/*
 * Owns one listener of PlayerConnection that loads the "Player" handler group. Load must be called
 * before Start.
 */
using Fiesta.Networking;
using Fiesta.Players.Networking;

namespace Fiesta.Players
{
	public static class PlayerManager
	{
		private static Listener<PlayerConnection> _listener = new Listener<PlayerConnection>();

		public static void Load()
		{
			_listener.Load( "Player" );
		}

		public static void Start( string host, int port )
		{
			_listener.Start( host, port );
		}
	}
}
