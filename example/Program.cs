// The library in short: dotnet run --project example -- <web API address>, such as http://127.0.0.1:8080
using System;
using System.Collections.Generic;
using System.Threading;
using PlayerIOClient;

// Starts at zero, so each done.Wait() below blocks until one callback calls Release; callbacks run
// on the library's background thread, and this wait keeps the create, list and join steps in
// order.
var done = new SemaphoreSlim(0);
void Fail(PlayerIOError error) { Console.WriteLine("Error: " + error.Message); done.Release(); }
void Step(string text) { Console.WriteLine(text); done.Release(); }

var client = new Client(args[0]);
client.Multiplayer.CreateRoom("lobby-1", "Lobby", true, new Dictionary<string, string> { { "map", "forest" } },
    id => Step("Created room " + id), Fail);
done.Wait();

client.Multiplayer.ListRooms("Lobby", new Dictionary<string, string> { { "map", "forest" } }, 10, 0, rooms => {
    foreach (var room in rooms)
        Console.WriteLine("Listed room " + room.Id + " of type " + room.RoomType + " on map " + room.RoomData["map"]);
    done.Release();
}, Fail);
done.Wait();

client.Multiplayer.JoinRoom("lobby-1", new Dictionary<string, string> { { "name", "Ann" } },
    connection => Step("Joined room lobby-1 with a " + connection.GetType().Name), Fail);
done.Wait();

// Throwing first gives the exception a stack trace before it is logged.
try { throw new InvalidOperationException("something went wrong"); }
catch (Exception e) { client.ErrorLog.WriteError("Example error", e); }

// Set returns the object, so the calls chain; "scores.0" and "scores.1" fill the array only after
// it stands at "scores".
var player = new DatabaseObject().Set("name", "Ann").Set("stats.level", 3).Set("scores", new DatabaseArray()).Set("scores.0", 120).Set("scores.1", 95);
Console.WriteLine("Player object: " + player);
Thread.Sleep(500); // the error log is written in the background
