// Stand-in for the maker's Villain framework: keeps the databases by ID and tells when one's connection closes.
using System;
using System.Collections.Generic;
using System.Data;

namespace Villain.Databases
{
	public static class DatabaseManager
	{
		private static Dictionary<string, SQLServer> _databases = new Dictionary<string, SQLServer>();

		public static Action<string> OnClosed;

		public static void Add( string id, SQLServer database )
		{
			_databases[ id ] = database;
			database.Connection.StateChange += ( sender, e ) =>
			{
				if ( e.CurrentState == ConnectionState.Closed )
					OnClosed( id );
			};
		}

		public static SQLServer Get( string id )
		{
			return _databases[ id ];
		}
	}
}
