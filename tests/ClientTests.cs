/*
 * Exercises a Client end to end against a local Backend that listens on free loopback ports. Each
 * test drives a client call through Wait, Ok or Fails, which merge the success and error callbacks
 * into one returned value. It then checks what the Backend recorded in its Rooms, Joins or Errors.
 * xUnit builds a fresh instance per test, so every test gets its own Backend and Client on new
 * ports. Tests run one at a time because EndpointChoice changes the process-wide UnityEngine
 * reachability.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using PlayerIOClient;
using Xunit;

// One test at a time: the carrier data test sets the engine's reachability for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Rooms, endpoint choice, secure connections and the error log, each through a Client against the
/// backend stand-in started here on free ports.
/// </summary>
public class ClientTests
{
    /// <summary>
    /// lowPort starts its search at 900 so that it sits below gamePort, whose port the system
    /// picks; the join tests expect lowPort first by default and gamePort first on carrier data.
    /// </summary>
    readonly int apiPort = FreePort(), lowPort = FreePort(900), gamePort = FreePort();
    readonly Backend backend;
    readonly Client client;

    public ClientTests()
    {
        // The game ports are handed over in this order, and EndpointChoice expects the endpoint
        // filter to be offered them in the same order.
        backend = new Backend(apiPort, new[] { lowPort, gamePort });
        backend.Start();
        client = new Client("http://127.0.0.1:" + apiPort);
    }

    /// <summary>
    /// With from = 0 the first bind lets the system choose a free port. With a nonzero from it
    /// tries from, from + 1 and so on, skipping each port whose bind throws SocketException. The
    /// listener is stopped before returning, so the port is free for the Backend to bind.
    /// </summary>
    static int FreePort(int from = 0)
    {
        for (var port = from; ; port++)
        {
            try
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                // For port 0 this replaces the requested number with the assigned one; for a fixed
                // port the value stays the same.
                port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                return port;
            }
            catch (SocketException) { }
        }
    }

    /// <summary>Starts a call and returns what reaches its success or error callback within ten seconds.</summary>
    static object Wait<T>(Action<Callback<T>, Callback<PlayerIOError>> call)
    {
        var result = new TaskCompletionSource<object>();
        // Both callbacks complete the same task, and TrySetResult keeps only the first value, so a
        // second callback is ignored rather than throwing.
        call(value => result.TrySetResult(value), error => result.TrySetResult(error));
        // Fails the test after 10000 milliseconds instead of blocking forever when neither
        // callback runs.
        Assert.True(result.Task.Wait(10000), "no callback within ten seconds");
        return result.Task.Result;
    }

    static T Ok<T>(Action<Callback<T>, Callback<PlayerIOError>> call)
    {
        var result = Wait(call);
        // An error result fails the test with its message; otherwise the result must cast to T.
        if (result is PlayerIOError error)
            Assert.Fail(error.Message);
        return (T)result;
    }

    static PlayerIOError Fails<T>(Action<Callback<T>, Callback<PlayerIOError>> call)
    {
        // A success result fails the type check, so this passes only when the error callback ran.
        return Assert.IsType<PlayerIOError>(Wait(call));
    }

    static Dictionary<string, string> Pairs(string key, string value) => new Dictionary<string, string> { { key, value } };

    /// <summary>
    /// Rooms is keyed by (development, id), so a room created through a development server is a
    /// separate entry from one with the same id on the regular endpoints.
    /// </summary>
    Backend.Room Room(string id, bool development = false) => backend.Rooms[(development, id)];

    [Fact]
    public void CreateRoom()
    {
        Assert.Equal("r1", Ok<string>((ok, fail) => client.Multiplayer.CreateRoom("r1", "Lobby", true, Pairs("map", "forest"), ok, fail)));
        Assert.Equal("r2", Ok<string>((ok, _) => client.Multiplayer.CreateRoom("r2", "Lobby", false, null, ok)));
        // Reusing the id r1 with another type fails, and the checks below show r1 keeps its first
        // type, visibility and data.
        Assert.Equal(ErrorCode.RoomAlreadyExists, Fails<string>((ok, fail) => client.Multiplayer.CreateRoom("r1", "Other", true, null, ok, fail)).ErrorCode);

        Assert.Equal(("Lobby", true, "forest"), (Room("r1").RoomType, Room("r1").Visible, Room("r1").RoomData["map"]));
        Assert.False(Room("r2").Visible);
        // Only two rooms exist, so the failed duplicate added nothing.
        Assert.Equal(2, backend.Rooms.Count);
    }

    [Fact]
    public void ListRooms()
    {
        void Create(Client on, string id, string type, bool visible, string map) =>
            Ok<string>((ok, fail) => on.Multiplayer.CreateRoom(id, type, visible, Pairs("map", map), ok, fail));
        var development = new Client("http://127.0.0.1:" + apiPort);
        // With DevelopmentServer set, this client's rooms go under the development key, so room f
        // is listed only through this client.
        development.Multiplayer.DevelopmentServer = new ServerEndpoint("127.0.0.1", gamePort);
        Create(client, "a", "Lobby", true, "forest");
        Create(client, "b", "Lobby", true, "desert");
        Create(client, "c", "Lobby", false, "forest");
        Create(client, "d", "Arena", true, "forest");
        Create(client, "e", "Lobby", true, "forest");
        Create(development, "f", "Lobby", true, "forest");

        string[] List(Client on, Dictionary<string, string> criteria, int limit, int offset) =>
            Ok<RoomInfo[]>((ok, _) => on.Multiplayer.ListRooms("Lobby", criteria, limit, offset, ok)).Select(r => r.Id).ToArray();
        // Only visible Lobby rooms come back, in creation order: c is hidden, d is an Arena and f
        // belongs to the development server.
        Assert.Equal(new[] { "a", "b", "e" }, List(client, null, 0, 0));
        Assert.Equal(new[] { "a", "e" }, List(client, Pairs("map", "forest"), 0, 0));
        // Limit 1 and offset 1 over the forest matches [a, e] skip a and take e.
        Assert.Equal(new[] { "e" }, List(client, Pairs("map", "forest"), 1, 1));
        Assert.Equal(new[] { "f" }, List(development, Pairs("map", "forest"), 0, 0));

        var room = Ok<RoomInfo[]>((ok, fail) => client.Multiplayer.ListRooms("Lobby", null, 1, 0, ok, fail)).Single();
        Assert.Equal(("a", "Lobby", "forest"), (room.Id, room.RoomType, room.RoomData["map"]));
    }

    [Fact]
    public void JoinRoom()
    {
        Ok<string>((ok, fail) => client.Multiplayer.CreateRoom("r", "Lobby", true, null, ok, fail));
        Assert.NotNull(Ok<Connection>((ok, fail) => client.Multiplayer.JoinRoom("r", Pairs("name", "Ann"), ok, fail)));
        Assert.NotNull(Ok<Connection>((ok, _) => client.Multiplayer.JoinRoom("r", Pairs("name", "Bob"), ok)));
        Assert.Equal(ErrorCode.UnknownRoom, Fails<Connection>((ok, fail) => client.Multiplayer.JoinRoom("missing", null, ok, fail)).ErrorCode);

        Assert.Equal(new[] { "Ann", "Bob" }, Room("r").Joins.Select(j => j.JoinData["name"]));
        // With no filter and no carrier data, every join goes to lowPort, the first endpoint the
        // Backend offers.
        Assert.All(Room("r").Joins, j => Assert.Equal(lowPort, j.Port));
    }

    [Fact]
    public void CreateJoinRoom()
    {
        Assert.NotNull(Ok<Connection>((ok, fail) => client.Multiplayer.CreateJoinRoom("r", "Lobby", true, Pairs("map", "forest"), Pairs("name", "Ann"), ok, fail)));
        // The second call joins the existing room, so its type Other and null room data are
        // ignored, as the next check shows.
        Assert.NotNull(Ok<Connection>((ok, _) => client.Multiplayer.CreateJoinRoom("r", "Other", true, null, Pairs("name", "Bob"), ok)));

        Assert.Equal(("Lobby", "forest"), (Room("r").RoomType, Room("r").RoomData["map"]));
        Assert.Equal(new[] { "Ann", "Bob" }, Room("r").Joins.Select(j => j.JoinData["name"]));
    }

    /// <summary>
    /// A development server replaces the endpoints, before the filter; the filter replaces them;
    /// else on carrier data ports of 1024 and up come first. A failing endpoint falls through to
    /// the next, and the last failure is reported; with no endpoint left, the join fails.
    /// </summary>
    [Fact]
    public void EndpointChoice()
    {
        // Nothing listens on dead or dead2, so connecting to either fails; searching from dead + 1
        // keeps the two apart.
        int dead = FreePort(), dead2 = FreePort(dead + 1);
        Ok<string>((ok, fail) => client.Multiplayer.CreateRoom("r", "Lobby", true, null, ok, fail));
        Action<Callback<Connection>, Callback<PlayerIOError>> join = (ok, fail) => client.Multiplayer.JoinRoom("r", null, ok, fail);
        // Each join appends to room r's Joins, so the last entry records the port this join used.
        int JoinPort() { Ok(join); return Room("r").Joins.Last().Port; }

        Assert.Equal(lowPort, JoinPort());
        // Reachability is process-wide, so the finally restores the local area network even when
        // the assert fails; the other tests rely on lowPort coming first.
        UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork;
        try { Assert.Equal(gamePort, JoinPort()); }
        finally { UnityEngine.Application.internetReachability = UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork; }

        List<ServerEndpoint> offered = null;
        // The filter receives the Backend's list and returns its own; dead fails first, so the
        // join falls through to gamePort.
        client.Multiplayer.GameServerEndpointFilter = list => { offered = list; return new List<ServerEndpoint> { new ServerEndpoint("127.0.0.1", dead), new ServerEndpoint("127.0.0.1", gamePort) }; };
        Assert.Equal(gamePort, JoinPort());
        Assert.Equal(new[] { lowPort, gamePort }, offered.Select(e => e.Port));
        // Both endpoints fail, and the reported message names the last one tried, dead.
        client.Multiplayer.GameServerEndpointFilter = list => new List<ServerEndpoint> { new ServerEndpoint("127.0.0.1", dead2), new ServerEndpoint("127.0.0.1", dead) };
        Assert.EndsWith(":" + dead, Fails(join).Message);
        // An empty list leaves nothing to try, which gives GeneralError.
        client.Multiplayer.GameServerEndpointFilter = list => new List<ServerEndpoint>();
        Assert.Equal(ErrorCode.GeneralError, Fails(join).ErrorCode);

#pragma warning disable CS0618 // the old name of DevelopmentServer
        // The filter still returns an empty list here, yet the join succeeds on gamePort. This
        // shows the development server is used before the filter, and the room lands under the
        // development key.
        client.Multiplayer.DevServer = new ServerEndpoint("127.0.0.1", gamePort);
#pragma warning restore CS0618
        Ok<Connection>((ok, fail) => client.Multiplayer.CreateJoinRoom("r", "Lobby", true, null, null, ok, fail));
        Assert.Equal(gamePort, Room("r", true).Joins.Single().Port);
    }

    [Fact]
    public void SecureConnections()
    {
        Ok<string>((ok, fail) => client.Multiplayer.CreateRoom("r", "Lobby", true, null, ok, fail));
        Action<Callback<Connection>, Callback<PlayerIOError>> join = (ok, fail) => client.Multiplayer.JoinRoom("r", null, ok, fail);
        client.Multiplayer.UseSecureConnections = true;
        // The join fails on the certificate check and no join is recorded; turning the flag off
        // lets the same join succeed.
        Assert.Contains("remote certificate is invalid", Fails(join).Message);
        Assert.Empty(Room("r").Joins);
        client.Multiplayer.UseSecureConnections = false;
        Ok(join);
        Assert.Single(Room("r").Joins);
    }

    [Fact]
    public void WriteError()
    {
        client.ErrorLog.WriteError("plain");
        client.ErrorLog.WriteError("full", "details", "stack", Pairs("level", "3"));
        Exception thrown;
        try { throw new InvalidOperationException("broken"); } catch (Exception e) { thrown = e; }
        client.ErrorLog.WriteError("exception", thrown);

        // WriteError takes no callback, so the test polls for up to 10000 milliseconds until all
        // three errors have arrived.
        Assert.True(SpinWait.SpinUntil(() => backend.Errors.Count == 3, 10000), "the errors did not arrive");
        // Keyed by the error text, which differs across the three calls.
        var errors = backend.Errors.ToDictionary(e => e.Error);
        Assert.All(errors.Values, e => Assert.Equal("Unity", e.Source));
        Assert.Equal((null, null, null), (errors["plain"].Details, errors["plain"].Stacktrace, errors["plain"].ExtraData));
        Assert.Equal(("details", "stack", "3"), (errors["full"].Details, errors["full"].Stacktrace, errors["full"].ExtraData["level"]));
        // The exception overload sends the exception message as Details and its StackTrace as
        // Stacktrace.
        Assert.Equal(("broken", thrown.StackTrace), (errors["exception"].Details, errors["exception"].Stacktrace));
    }
}
