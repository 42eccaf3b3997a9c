/*
 * A Connection that can carry an Account, which is null until set.
 */
using Fiesta.Networking;

namespace Fiesta.Players.Networking
{
	public class PlayerConnection : Connection
	{
		public Account Account { get; set; }
	}
}
