/*
 * Handles a world server's handshake. It binds the connection to the configured world whose ID was
 * sent and answers AuthenticationSuccess; on failure it sends AuthenticationError and disconnects.
 */
using Villain.Networking.Packets;

using Fiesta.Networking.Packets;

using Fiesta.Login.Worlds.Networking;

using Fiesta.Worlds;
using Fiesta.Worlds.Networking;

using Login.Worlds.Networking.Packets.Misc.Out;

namespace Login.Worlds.Networking.Packets.Misc.In
{
	public static class Authentication
	{
		[PacketHandler( "World", (PacketTypes.MISC)257 )]
		public static void Handle( WorldConnection client, InPacket packet )
		{
			// Check if the client has already handshaken
			if ( client.World == null )
			{
				byte worldID = packet.ReadByte();

				// The world is accepted only if it is configured, its status is OFFLINE, and no
				// other connection already holds that ID.
				World world = WorldManager.Worlds.Find( x => ( x.ID == worldID ) );
				if ( world != null )
				{
					// WorldID wasn't already in use, assign to client
					if ( world.Status == World.WorldStatus.OFFLINE && WorldManager.GetWorldConnection( worldID ) == null )
						client.World = world;
				}
			}

			// A connection that already authenticated skips the lookup and gets success again. Any
			// failure, including an unknown ID, is reported as WorldIDAlreadyConnected.
			if ( client.World != null )
			{
				using ( AuthenticationSuccess authSuccess = new AuthenticationSuccess() )
					client.Send( authSuccess );
			}
			else
			{
				using ( AuthenticationError authError = new AuthenticationError( AuthenticationError.Reason.WorldIDAlreadyConnected ) )
					client.Send( authError );

				client.Disconnect();
			}
		}
	}
}
