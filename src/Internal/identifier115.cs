using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// The channel to the web API: each call is an HTTP POST of its arguments as JSON to
    /// {apiEndpoint}/api/{call}. Calls never block, and every callback goes through the callback queue.
    /// </summary>
    internal class identifier115
    {
        private static readonly HttpClient http = new HttpClient();
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };
        private string apiEndpoint;

        public identifier115(string apiEndpoint)
        {
            this.apiEndpoint = apiEndpoint.TrimEnd('/');
        }

        public void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, bool isDevRoom, Callback<string> successCallback, Callback<PlayerIOError> errorCallback)
        {
            call("CreateRoom", new { roomId, roomType, visible, roomData, isDevRoom }, successCallback, errorCallback);
        }

        public void JoinRoom(string roomId, Dictionary<string, string> joinData, bool isDevRoom, Callback<identifier184> successCallback, Callback<PlayerIOError> errorCallback)
        {
            call("JoinRoom", new { roomId, joinData, isDevRoom }, successCallback, errorCallback);
        }

        public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, bool isDevRoom, Callback<RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            call("ListRooms", new { roomType, searchCriteria, resultLimit, resultOffset, isDevRoom }, successCallback, errorCallback);
        }

        public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, bool isDevRoom, Callback<identifier199> successCallback, Callback<PlayerIOError> errorCallback)
        {
            call("CreateJoinRoom", new { roomId, roomType, visible, roomData, joinData, isDevRoom }, successCallback, errorCallback);
        }

        public void WriteError(string source, string error, string details, string stacktrace, Dictionary<string, string> extraData, Callback<bool> successCallback, Callback<PlayerIOError> errorCallback)
        {
            call("WriteError", new { source, error, details, stacktrace, extraData }, successCallback, errorCallback);
        }

        /// <summary>
        /// A reply of status 200 is the result; any other is an error {errorCode, message}. A transport
        /// failure is a GeneralError with its message.
        /// </summary>
        private void call<T>(string name, object args, Callback<T> successCallback, Callback<PlayerIOError> errorCallback)
        {
            Task.Run(async () => {
                PlayerIOError error;
                try
                {
                    var response = await http.PostAsync(apiEndpoint + "/api/" + name, new StringContent(JsonSerializer.Serialize(args), Encoding.UTF8, "application/json")).ConfigureAwait(false);
                    var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                    {
                        enqueue(successCallback, JsonSerializer.Deserialize<T>(body, options));
                        return;
                    }
                    using (var doc = JsonDocument.Parse(body))
                    {
                        ErrorCode code;
                        if (!Enum.TryParse(doc.RootElement.GetProperty("errorCode").GetString(), out code))
                            code = ErrorCode.GeneralError;
                        error = new PlayerIOError(code, doc.RootElement.GetProperty("message").GetString());
                    }
                }
                catch (Exception e)
                {
                    error = new PlayerIOError(ErrorCode.GeneralError, e.Message);
                }
                enqueue(errorCallback, error);
            });
        }

        private static void enqueue<T>(Callback<T> callback, T value)
        {
            identifier49.Enqueue(new identifier49.identifier51<T>() { Callback = callback, Value = value }, true);
        }

        /// <summary>The reply to JoinRoom: the join key and the game server endpoints.</summary>
        public class identifier184
        {
            public string identifier185;
            public List<identifier187> identifier186;
        }

        /// <summary>The reply to CreateJoinRoom: the join key and the game server endpoints.</summary>
        public class identifier199
        {
            public string identifier200;
            public List<identifier187> identifier201;
        }

        /// <summary>A game server endpoint: address and port.</summary>
        public class identifier187
        {
            public string identifier188;
            public int identifier189;
        }

        /// <summary>A received named value.</summary>
        public class identifier244
        {
            public string identifier245;
            public identifier247 identifier246;
        }

        /// <summary>A received value: its kind, then one field for each kind; dates are milliseconds since 1970.</summary>
        public class identifier247
        {
            public identifier270 identifier248;
            public string identifier249;
            public int identifier250;
            public uint identifier251;
            public long identifier252;
            public bool identifier253;
            public float identifier254;
            public double identifier255;
            public byte[] identifier256;
            public long identifier257;
            public List<identifier260> identifier258;
            public List<identifier244> identifier259;
        }

        /// <summary>A received array entry: index and value.</summary>
        public class identifier260
        {
            public int identifier261;
            public identifier247 identifier262;
        }

        /// <summary>The kinds of received values.</summary>
        public enum identifier270
        {
            String, Int, UInt, Long, Bool, Float, Double, ByteArray, DateTime, Obj, Array
        }
    }
}
