/*
 * Builds the login failure reply, whose whole body is one UInt16 error code taken from Error.
 */
using System;

using Fiesta.Networking.Packets;

using Fiesta.Players.Networking;

namespace Login.Players.Networking.Packets.User.Out
{
	[PacketType( (Fiesta.Game.Networking.PacketTypes.USER)777 )]
	public class LoginError : OutPacket
	{
		public enum Error : UInt16
		{
			/// <summary>
			/// Codes start at 66 and count up by one, so InvalidIDOrPassword is 69 and Blocked is
			/// 71.
			/// </summary>
			UnknownError = 66,
			DatabaseError,
			AuthFailed,
			InvalidIDOrPassword,
			DatabaseError2,
			Blocked,
			WorldServersDownForMaintenance,
			TimedOut,
			LoginFailed,
			AcceptAgreement
		};

		public LoginError( Error error )
		{
			WriteUInt16( (UInt16)error );
		}
	}
}
