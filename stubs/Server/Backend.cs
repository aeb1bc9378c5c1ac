// Stand-in for the game service's backend, which can't be had here: its web API (rooms, join keys,
// the error log) and its game server, in memory, on 127.0.0.1 only. Not the real service.
// Run: dotnet run --project stubs/Server -- <api port> <game port> [<game port> ...] [--cert-pem <file>]
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;

public class Backend
{
    public class Room
    {
        public string Id, RoomType;
        public bool Visible, IsDevRoom;
        public Dictionary<string, string> RoomData;
        public List<Join> Joins = new List<Join>();
    }

    public record Join(Dictionary<string, string> JoinData, int Port);
    public record WrittenError(string Source, string Error, string Details, string Stacktrace, Dictionary<string, string> ExtraData);

    /// <summary>The arguments of every web API call; each call reads its own.</summary>
    class Request
    {
        public string RoomId { get; set; }
        public string RoomType { get; set; }
        public bool Visible { get; set; }
        public Dictionary<string, string> RoomData { get; set; }
        public Dictionary<string, string> JoinData { get; set; }
        public Dictionary<string, string> SearchCriteria { get; set; }
        public int ResultLimit { get; set; }
        public int ResultOffset { get; set; }
        public bool IsDevRoom { get; set; }
        public string JoinKey { get; set; }
        public string Source { get; set; }
        public string Error { get; set; }
        public string Details { get; set; }
        public string Stacktrace { get; set; }
        public Dictionary<string, string> ExtraData { get; set; }
    }

    class Refusal(string errorCode, string message) : Exception(message)
    {
        public string ErrorCode = errorCode;
    }

    static readonly JsonSerializerOptions json = new JsonSerializerOptions(JsonSerializerDefaults.Web);

    /// <summary>Rooms by side (made with a development server set or not) and id.</summary>
    public readonly Dictionary<(bool, string), Room> Rooms = new Dictionary<(bool, string), Room>();
    public readonly List<WrittenError> Errors = new List<WrittenError>();
    readonly Dictionary<string, Room> joinKeys = new Dictionary<string, Room>();
    readonly HttpListener api = new HttpListener();
    readonly int[] gamePorts;
    readonly X509Certificate2 certificate;

    public Backend(int apiPort, int[] gamePorts, string certificatePem = null)
    {
        this.gamePorts = gamePorts;
        api.Prefixes.Add("http://127.0.0.1:" + apiPort + "/");
        using var key = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddIpAddress(IPAddress.Loopback);
        names.AddDnsName("localhost");
        request.CertificateExtensions.Add(names.Build());
        using var made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
        certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
        if (certificatePem != null)
            File.WriteAllText(certificatePem, certificate.ExportCertificatePem());
    }

    public void Start()
    {
        api.Start();
        Task.Run(async () => {
            while (true)
            {
                var context = await api.GetContextAsync();
                _ = Task.Run(() => Serve(context));
            }
        });
        foreach (var port in gamePorts)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(async () => {
                while (true)
                {
                    var client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => ServeGame(client, port));
                }
            });
        }
    }

    void Serve(HttpListenerContext context)
    {
        var name = context.Request.Url.AbsolutePath.Replace("/api/", "");
        object reply;
        try
        {
            var args = JsonSerializer.Deserialize<Request>(context.Request.InputStream, json);
            lock (Rooms)
                reply = Call(name, args);
            context.Response.StatusCode = 200;
        }
        catch (Exception e)
        {
            Console.WriteLine(name + " refused: " + e.Message);
            reply = new { errorCode = (e as Refusal)?.ErrorCode ?? "GeneralError", message = e.Message };
            context.Response.StatusCode = 400;
        }
        JsonSerializer.Serialize(context.Response.OutputStream, reply, json);
        context.Response.Close();
    }

    object Call(string name, Request args)
    {
        switch (name)
        {
            case "CreateRoom":
                Console.WriteLine($"CreateRoom {args.RoomId} type {args.RoomType} visible {args.Visible} data {Text(args.RoomData)}{Side(args)}");
                if (Rooms.ContainsKey((args.IsDevRoom, args.RoomId)))
                    throw new Refusal("RoomAlreadyExists", "A room with the id " + args.RoomId + " already exists");
                Rooms[(args.IsDevRoom, args.RoomId)] = new Room { Id = args.RoomId, RoomType = args.RoomType, Visible = args.Visible, IsDevRoom = args.IsDevRoom, RoomData = args.RoomData ?? new Dictionary<string, string>() };
                return args.RoomId;
            case "ListRooms":
                var found = Rooms.Values.Where(r => r.Visible && r.IsDevRoom == args.IsDevRoom && r.RoomType == args.RoomType
                        && (args.SearchCriteria ?? new Dictionary<string, string>()).All(c => r.RoomData.TryGetValue(c.Key, out var v) && v == c.Value))
                    .Skip(args.ResultOffset).Take(args.ResultLimit > 0 ? args.ResultLimit : int.MaxValue)
                    .Select(r => new { r.Id, r.RoomType, r.RoomData }).ToList();
                Console.WriteLine($"ListRooms type {args.RoomType} criteria {Text(args.SearchCriteria)} offset {args.ResultOffset} limit {args.ResultLimit}{Side(args)}: {found.Count} rooms");
                return found;
            case "JoinRoom":
                Console.WriteLine($"JoinRoom {args.RoomId}{Side(args)}");
                return new { identifier185 = NewJoinKey(args), identifier186 = Endpoints() };
            case "CreateJoinRoom":
                if (!Rooms.ContainsKey((args.IsDevRoom, args.RoomId)))
                    Call("CreateRoom", args);
                Console.WriteLine($"CreateJoinRoom {args.RoomId}{Side(args)}");
                return new { identifier200 = NewJoinKey(args), identifier201 = Endpoints() };
            case "WriteError":
                Console.WriteLine($"WriteError from {args.Source}: {args.Error}; details {args.Details}; stack trace {args.Stacktrace}; extra data {Text(args.ExtraData)}");
                Errors.Add(new WrittenError(args.Source, args.Error, args.Details, args.Stacktrace, args.ExtraData));
                return true;
        }
        throw new Exception("Unknown call " + name);
    }

    string NewJoinKey(Request args)
    {
        if (!Rooms.TryGetValue((args.IsDevRoom, args.RoomId), out var room))
            throw new Refusal("UnknownRoom", "There is no room with the id " + args.RoomId);
        var key = Guid.NewGuid().ToString("N");
        joinKeys[key] = room;
        return key;
    }

    List<object> Endpoints() => gamePorts.Select(p => (object)new { identifier188 = "127.0.0.1", identifier189 = p }).ToList();

    static string Side(Request args) => args.IsDevRoom ? " (development)" : "";

    static string Text(Dictionary<string, string> pairs) => pairs == null ? "none" : "{" + string.Join(", ", pairs.Select(p => p.Key + "=" + p.Value)) + "}";

    /// <summary>
    /// The client's first byte says whether TLS follows; then one line of JSON, {joinKey, joinData},
    /// is answered with one line: {} when the join is accepted, else {error}. The connection is then
    /// held until the client leaves.
    /// </summary>
    async Task ServeGame(TcpClient client, int port)
    {
        using (client)
        {
            try
            {
                Stream stream = client.GetStream();
                if (stream.ReadByte() == 1)
                {
                    var tls = new SslStream(stream);
                    await tls.AuthenticateAsServerAsync(certificate);
                    stream = tls;
                }
                var reader = new StreamReader(stream, Encoding.UTF8);
                var request = JsonSerializer.Deserialize<Request>(await reader.ReadLineAsync() ?? throw new IOException("the client left before its join request"), json);
                string error = null;
                lock (Rooms)
                {
                    if (request.JoinKey != null && joinKeys.TryGetValue(request.JoinKey, out var room))
                    {
                        room.Joins.Add(new Join(request.JoinData, port));
                        Console.WriteLine($"Join {room.Id} on port {port}{(stream is SslStream ? " over TLS" : "")} with join data {Text(request.JoinData)}");
                    }
                    else
                    {
                        error = "Unknown join key";
                        Console.WriteLine($"Join refused on port {port}: {error}");
                    }
                }
                await stream.WriteAsync(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { error }, json) + "\n"));
                await reader.ReadToEndAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine($"Game connection on port {port} failed: {e.Message}");
            }
        }
    }
}
