/*
 * Holds an account's numeric ID, set once at construction.
 */
namespace Fiesta.Players
{
	public class Account
	{
		public uint ID { get; private set; }

		public Account( uint id )
		{
			ID = id;
		}
	}
}
