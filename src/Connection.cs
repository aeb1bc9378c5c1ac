using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace PlayerIOClient
{
	/// <summary>
	/// A connection to a room on a game server. It opens itself in the background: the game server is
	/// told whether TLS follows, then gets the join key and join data, and accepts or refuses the join.
	/// </summary>
	public class Connection
	{
		private TcpClient socket;
		private Stream stream;

		public Connection(ServerEndpoint endpoint, string joinKey, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback, bool useSecureConnection)
		{
			Task.Run(() => {
				string refusal;
				try
				{
					socket = new TcpClient();
					socket.Connect(endpoint.Address, endpoint.Port);
					stream = socket.GetStream();
					stream.WriteByte(useSecureConnection ? (byte)1 : (byte)0);
					if (useSecureConnection)
					{
						var tls = new SslStream(stream);
						tls.AuthenticateAsClient(endpoint.Address);
						stream = tls;
					}
					var request = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { joinKey, joinData }) + "\n");
					stream.Write(request, 0, request.Length);
					// The game server answers with one line: {} when it accepts, else its error.
					var reply = new StreamReader(stream, Encoding.UTF8).ReadLine();
					if (reply == null)
						refusal = "The game server closed the connection";
					else
					{
						JsonElement error;
						using (var doc = JsonDocument.Parse(reply))
							refusal = doc.RootElement.TryGetProperty("error", out error) ? error.GetString() : null;
					}
				}
				catch (Exception e)
				{
					refusal = e.Message;
				}
				if (refusal == null)
				{
					successCallback(this);
					return;
				}
				socket.Close();
				errorCallback(new PlayerIOError(ErrorCode.GeneralError, refusal));
			});
		}
	}
}
