/*
 * Runs the Account login procedure with an ID and password and keeps the first row's UserNo, Block
 * and IsLoginable. With no row, all three stay 0.
 */
using System.Data;

using Villain.Databases;

namespace Fiesta.Databases.Account.StoredProcedures
{
	public class usp_User_loginGame_US
	{
		public int UserNo { get; private set; }
		public int Block { get; private set; }
		public int IsLoginable { get; private set; }

		public usp_User_loginGame_US( string userID, string userPW )
		{
			DataTable table = DatabaseManager.Get( "Account" ).CallProcedure( "usp_User_loginGame_US", userID, userPW );
			if ( table.Rows.Count > 0 )
			{
				UserNo = (int)table.Rows[ 0 ][ "UserNo" ];
				Block = (int)table.Rows[ 0 ][ "Block" ];
				IsLoginable = (int)table.Rows[ 0 ][ "IsLoginable" ];
			}
		}
	}
}
