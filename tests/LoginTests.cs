/*
 * Runs each test against a fresh process of the Login program, started with dotnet and ready once
 * it prints "Server Started!". Dispose kills that process. The tests speak raw frames to the
 * player port 9010 and the world port 9011, and seed accounts straight into the PostgreSQL Account
 * database. xUnit builds a new instance per test and runs one class's tests one after another, so
 * the fixed ports never clash.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Npgsql;
using Xunit;

namespace Login.Tests
{
	// Each test runs against its own start of the program, with the ports of Data/Config/ServerInfo.json
	public class LoginTests : IDisposable
	{
		/// <summary>
		/// Four levels up from the test output directory. It becomes the server's working
		/// directory.
		/// </summary>
		private static string _root = Path.GetFullPath( Path.Combine( AppContext.BaseDirectory, "../../../.." ) );

		/// <summary>
		/// The field initializer runs before the constructor body, so the process already exists
		/// when the constructor waits on it.
		/// </summary>
		private Process _server = Start( _root );

		public LoginTests()
		{
			WaitFor( _server, "Server Started!" );
		}

		public void Dispose()
		{
			_server.Kill();
			_server.WaitForExit();
		}

		private static Process Start( string directory )
		{
			return Process.Start( new ProcessStartInfo( "dotnet", Path.Combine( AppContext.BaseDirectory, "Login.dll" ) )
			{
				WorkingDirectory = directory,
				RedirectStandardInput = true,
				RedirectStandardOutput = true
			} );
		}

		/// <summary>
		/// Reads stdout until a line matches exactly. If output ends first, line is null and the
		/// assertion fails instead of looping forever.
		/// </summary>
		private static void WaitFor( Process process, string text )
		{
			string line;
			do
				line = process.StandardOutput.ReadLine();
			while ( line != null && line != text );

			Assert.Equal( text, line );
		}

		private static uint AddUser( string id, int block = 0, int isLoginable = 1 )
		{
			using ( NpgsqlConnection connection = new NpgsqlConnection( "Host=127.0.0.1;Database=Account;Username=login;Password=login" ) )
			{
				connection.Open();
				// Upsert: reusing an ID resets Block and IsLoginable and keeps the password 'pw'.
				// It returns the same UserNo each time.
				using ( NpgsqlCommand command = new NpgsqlCommand( "INSERT INTO Users ( UserID, UserPW, Block, IsLoginable ) VALUES ( @id, 'pw', @block, @isLoginable ) ON CONFLICT ( UserID ) DO UPDATE SET Block = @block, IsLoginable = @isLoginable RETURNING UserNo", connection ) )
				{
					command.Parameters.AddWithValue( "id", id );
					command.Parameters.AddWithValue( "block", block );
					command.Parameters.AddWithValue( "isLoginable", isLoginable );
					// ExecuteScalar gives a boxed int, which must be unboxed as int before the
					// conversion to uint.
					return (uint)(int)command.ExecuteScalar();
				}
			}
		}

		private static NetworkStream Connect( int port )
		{
			// The 5-second receive timeout turns a missing reply into an IOException instead of a
			// hang.
			return new TcpClient( "127.0.0.1", port ) { ReceiveTimeout = 5000 }.GetStream();
		}

		private static void Send( NetworkStream stream, ushort type, params byte[] payload )
		{
			// Sends a one-byte length that counts the two type bytes, so payloads up to 253 bytes
			// fit. The type goes little-endian: 829 goes out as 0x3D, 0x03.
			stream.Write( [ (byte)( payload.Length + 2 ), (byte)type, (byte)( type >> 8 ), .. payload ] );
		}

		private static byte[] Receive( NetworkStream stream, ushort type )
		{
			BinaryReader reader = new BinaryReader( stream );
			// Expects the one-byte length form, which Connection.Send uses for frames under 255
			// bytes.
			byte[] frame = reader.ReadBytes( reader.ReadByte() );

			Assert.Equal( type, BitConverter.ToUInt16( frame ) );
			return frame[ 2.. ];
		}

		private static void AssertClosed( NetworkStream stream )
		{
			// Read returns 0 only once the server has closed the socket. If it stays open, the
			// timeout throws instead.
			Assert.Equal( 0, stream.Read( new byte[ 1 ] ) );
		}

		private static byte[] Login( string id, string password )
		{
			// The payload is 100 zero bytes, with the ID copied at offset 0 and the password at
			// 36, so both fields end NUL-padded.
			byte[] payload = new byte[ 100 ];
			Encoding.ASCII.GetBytes( id ).CopyTo( payload, 0 );
			Encoding.ASCII.GetBytes( password ).CopyTo( payload, 36 );
			return payload;
		}

		private static NetworkStream LoggedIn( string id )
		{
			AddUser( id );
			NetworkStream player = Connect( 9010 );
			Send( player, 829, Login( id, "pw" ) );
			// Consumes the successful login reply so later Receive calls see only new frames.
			Receive( player, 778 );
			return player;
		}

		// A world server authenticated as the world, with the status set; the second authentication answers once the status is in
		private static NetworkStream World( byte id, byte status )
		{
			NetworkStream world = Connect( 9011 );
			// The payload is the world ID as a single byte.
			Send( world, 257, id );
			Receive( world, 259 );
			Send( world, 260, status );
			Send( world, 257, id );
			Receive( world, 259 );
			return world;
		}

		private static byte[] WorldList( byte status0, byte status1 )
		{
			// Expected list payload: a leading 2, then for each world its ID, its name NUL-padded
			// to 16 bytes and its status. Worlds 0 and 1 must be configured as Aurora and
			// Borealis.
			return [ 2, 0, .. Encoding.ASCII.GetBytes( "Aurora".PadRight( 16, '\0' ) ), status0, 1, .. Encoding.ASCII.GetBytes( "Borealis".PadRight( 16, '\0' ) ), status1 ];
		}

		[Fact]
		public void ShutdownEndsTheProgram()
		{
			// Sends the console command, then a blank line to answer the key prompt, and expects
			// exit code 0.
			_server.StandardInput.WriteLine( "shutdown" );
			WaitFor( _server, "Server has shut down. Press any key to exit..." );

			_server.StandardInput.WriteLine();
			_server.WaitForExit();
			Assert.Equal( 0, _server.ExitCode );
		}

		[Fact]
		public void StartFailsWithoutTheAccountDatabase()
		{
			string directory = Directory.CreateTempSubdirectory().FullName;
			Directory.CreateDirectory( Path.Combine( directory, "Data/Config" ) );
			File.Copy( Path.Combine( _root, "Data/Config/ServerInfo.json" ), Path.Combine( directory, "Data/Config/ServerInfo.json" ) );
			// "{}" deserializes to an empty dictionary, so there is no "Account" entry to read.
			File.WriteAllText( Path.Combine( directory, "Data/Config/DatabaseInfo.json" ), "{}" );

			Process process = Start( directory );
			WaitFor( process, "Server threw an exception with the message: Unable to read database info for \"Account\"" );
			WaitFor( process, "Server has shut down. Press any key to exit..." );
			// Kill ends the process without answering its key prompt.
			process.Kill();
		}

		[Fact]
		public void VersionCheckIsAllowed()
		{
			NetworkStream player = Connect( 9010 );
			// The payload bytes 1, 2, 3 are arbitrary; the reply is [1, 0] regardless.
			Send( player, 869, 1, 2, 3 );
			Assert.Equal( [ 1, 0 ], Receive( player, 871 ) );
		}

		[Fact]
		public void XTrapPingIsAnswered()
		{
			NetworkStream player = Connect( 9010 );
			Send( player, 772 );
			Assert.Equal( [ 1, 0 ], Receive( player, 773 ) );
		}

		[Fact]
		public void LoginAnswersByTheAccount()
		{
			AddUser( "good" );
			AddUser( "blocked", block: 1 );
			AddUser( "closed", isLoginable: 0 );
			NetworkStream player = Connect( 9010 );

			// All four attempts share one connection, so each failed login must leave it open. The
			// codes are 69 for a wrong password, 71 for a blocked account and 72 for one not
			// loginable.
			Send( player, 829, Login( "good", "wrong" ) );
			Assert.Equal( [ 69, 0 ], Receive( player, 777 ) );
			Send( player, 829, Login( "blocked", "pw" ) );
			Assert.Equal( [ 71, 0 ], Receive( player, 777 ) );
			Send( player, 829, Login( "closed", "pw" ) );
			Assert.Equal( [ 72, 0 ], Receive( player, 777 ) );
			Send( player, 829, Login( "good", "pw" ) );
			// A successful login answers with the world list, both worlds at status 0.
			Assert.Equal( WorldList( 0, 0 ), Receive( player, 778 ) );
		}

		[Fact]
		public void WorldListRefreshShowsTheWorlds()
		{
			NetworkStream player = LoggedIn( "refresh" );
			Send( player, 795 );
			Assert.Equal( WorldList( 0, 0 ), Receive( player, 796 ) );
		}

		[Fact]
		public void WorldSelectTransfersToAConnectedWorld()
		{
			// Selecting a world before logging in closes the connection.
			NetworkStream anonymous = Connect( 9010 );
			Send( anonymous, 779, 1 );
			AssertClosed( anonymous );

			NetworkStream offline = LoggedIn( "select" );
			// World 0 has no connected server, so selecting it closes the connection.
			Send( offline, 779, 0 );
			AssertClosed( offline );

			NetworkStream world = World( 1, 3 );
			NetworkStream player = LoggedIn( "select" );
			Send( player, 779, 1 );

			// The world server gets the transfer first. Bytes 32 to 35 hold the player's UserNo
			// little-endian, which AddUser returns again for the same ID.
			byte[] transfer = Receive( world, 261 );
			Assert.Equal( AddUser( "select" ), BitConverter.ToUInt32( transfer, 32 ) );
			// The player's reply echoes the first 32 bytes of the world's transfer payload, placed
			// after the host and two fixed bytes and followed by 32 zeros.
			Assert.Equal( [ 3, .. Encoding.ASCII.GetBytes( "127.0.0.1".PadRight( 16, '\0' ) ), 0xA0, 0x23, .. transfer[ ..32 ], .. new byte[ 32 ] ], Receive( player, 780 ) );
		}

		[Fact]
		public void WorldAuthenticationTakesAnOfflineWorldOnly()
		{
			World( 0, 2 );
			// Authenticates as world 1 but sends no status, yet still gets 259.
			NetworkStream withoutStatus = Connect( 9011 );
			Send( withoutStatus, 257, 1 );
			Receive( withoutStatus, 259 );

			// 0 and 1 are now held by the connections above, and 9 is not a configured world. Each
			// attempt gets 258 with [1] and is closed.
			foreach ( byte id in new byte[] { 0, 1, 9 } )
			{
				NetworkStream world = Connect( 9011 );
				Send( world, 257, id );
				Assert.Equal( [ 1 ], Receive( world, 258 ) );
				AssertClosed( world );
			}
		}

		[Fact]
		public void StatusUpdateShowsInTheWorldList()
		{
			NetworkStream anonymous = Connect( 9011 );
			// A status update before authentication closes the connection.
			Send( anonymous, 260, 5 );
			AssertClosed( anonymous );

			World( 1, 5 );
			NetworkStream player = LoggedIn( "status" );
			Send( player, 795 );
			Assert.Equal( WorldList( 0, 5 ), Receive( player, 796 ) );
		}

		[Fact]
		public void DisconnectedWorldIsOfflineAndFree()
		{
			// Closing the socket marks the world OFFLINE only once the server's receive thread
			// notices, which happens on its own thread.
			World( 1, 4 ).Close();
			NetworkStream player = LoggedIn( "disconnect" );

			byte[] list = WorldList( 0, 4 );
			// list starts with world 1 at 4, so at least one refresh runs. The loop polls up to 50
			// times, 100 ms apart, until the last byte, world 1's status, is 0.
			for ( int i = 0; i < 50 && list[ ^1 ] != 0; i++ )
			{
				Thread.Sleep( 100 );
				Send( player, 795 );
				list = Receive( player, 796 );
			}

			Assert.Equal( WorldList( 0, 0 ), list );
			// Authenticating as world 1 again shows the ID was freed along with the connection.
			World( 1, 0 );
		}
	}
}
