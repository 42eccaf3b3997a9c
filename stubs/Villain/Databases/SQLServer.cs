// Stand-in for the maker's Villain framework: Microsoft SQL Server, which these machines lack, is PostgreSQL through Npgsql.
using System.Data;
using System.Linq;

using Npgsql;

namespace Villain.Databases
{
	public class SQLServer
	{
		public NpgsqlConnection Connection { get; private set; }

		public SQLServer( string host, string database, string username, string password )
		{
			Connection = new NpgsqlConnection( string.Format( "Host={0};Database={1};Username={2};Password={3}", host, database, username, password ) );
			Connection.Open();
		}

		public DataTable CallProcedure( string name, params object[] arguments )
		{
			lock ( Connection )
			{
				string parameters = string.Join( ", ", arguments.Select( ( x, i ) => "$" + ( i + 1 ) ) );
				using ( NpgsqlCommand command = new NpgsqlCommand( string.Format( "SELECT * FROM {0}( {1} )", name, parameters ), Connection ) )
				{
					foreach ( object argument in arguments )
						command.Parameters.Add( new NpgsqlParameter { Value = argument } );

					DataTable table = new DataTable();
					using ( NpgsqlDataReader reader = command.ExecuteReader() )
						table.Load( reader );

					return table;
				}
			}
		}
	}
}
