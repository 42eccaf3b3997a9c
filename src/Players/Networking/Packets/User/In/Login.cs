/*
 * Handles a player's login request: reads fixed-width credential fields, checks them through the
 * loginGame stored procedure, and answers with either the world list or a single LoginError.
 */
using Villain.Networking.Packets;

using Fiesta.Game.Networking;

using Fiesta.Databases.Account.StoredProcedures;

using Fiesta.Networking.Packets;
using Fiesta.Players;
using Fiesta.Players.Networking;

using Login.Players.Networking.Packets.User.Out;

namespace Login.Players.Networking.Packets.User.In
{
	public static class Login
	{
		[PacketHandler( "Player", (PacketTypes.USER)829 )]
		public static void Handle( PlayerConnection client, InPacket packet )
		{
			string username = packet.ReadString( 36, true );
			string password = packet.ReadString( 36, true );

			string macAddress = packet.ReadString( 20, true );
			string loginKey = packet.ReadString( 8, true );

			// A UserNo of zero or below means no matching user. The block check comes before the
			// loginable check, so a blocked account gets Blocked even when it is also not
			// loginable.
			usp_User_loginGame_US loginData = new usp_User_loginGame_US( username, password );
			if ( loginData.UserNo > 0 )
			{
				if ( loginData.Block == 0 )
				{
					if ( loginData.IsLoginable > 0 )
					{
						// Setting Account is what lets WorldSelect go ahead; without it, that
						// handler disconnects the client.
						client.Account = new Account( (uint)loginData.UserNo );

						using ( WorldList worldList = new WorldList( false ) )
							client.Send( worldList );
					}
					else
					{
						using ( LoginError error = new LoginError( LoginError.Error.WorldServersDownForMaintenance ) )
							client.Send( error );
					}
				}
				else
				{
					using ( LoginError error = new LoginError( LoginError.Error.Blocked ) )
						client.Send( error );
				}
			}
			else
			{
				using ( LoginError error = new LoginError( LoginError.Error.InvalidIDOrPassword ) )
					client.Send( error );
			}
		}
	}
}
