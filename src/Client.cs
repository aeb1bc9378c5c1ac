using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>
	/// The start: a client of the service's web API at the given address.
	/// </summary>
	public class Client
	{
		/// <summary>Creates, lists and joins rooms.</summary>
		public Multiplayer Multiplayer { get; private set; }
		/// <summary>Writes to the error log.</summary>
		public ErrorLog ErrorLog { get; private set; }

		public Client(string apiEndpoint)
		{
			var channel = new identifier115(apiEndpoint);
			Multiplayer = new identifier950(channel);
			ErrorLog = new identifier949(channel, "Unity");
		}
	}
}
