using System.Collections.Generic;

namespace PlayerIOClient
{
	/// <summary>
	/// The address and port of a game server.
	/// </summary>
	public class ServerEndpoint
	{
		public string Address { get; private set; }
		public int Port { get; private set; }

		public ServerEndpoint(string address, int port)
		{
			Address = address;
			Port = port;
		}
	}

	/// <summary>
	/// Takes the game server endpoints offered for a join and returns the ones to try, in order.
	/// </summary>
	public delegate List<ServerEndpoint> GameServerEndpointFilterDelegate(List<ServerEndpoint> endpoints);
}
