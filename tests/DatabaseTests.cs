/*
 * Checks DatabaseObject and DatabaseArray through dotted paths, where each segment names an object
 * key or an array index. It covers the argument and ownership checks that throw PlayerIOError, and
 * the text dump. The last test builds an identifier926 from an identifier930 holding a list of
 * identifier244 entries. It then reads that through the same getters, showing how each tagged
 * value maps onto the typed accessors.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using PlayerIOClient.Internal;
using Xunit;
using Received = PlayerIOClient.Internal.identifier115;

/// <summary>
/// The value tree behind database objects.
/// </summary>
public class DatabaseTests
{
    [Fact]
    public void SetGetContainsRemoveOnPaths()
    {
        // Setting a dotted path creates missing intermediate objects, as with stats here; array
        // slots are set by index after the array itself is stored.
        var player = new DatabaseObject()
            .Set("name", "Ann")
            .Set("stats.level", 3)
            .Set("scores", new DatabaseArray())
            .Set("scores.0", 120L)
            .Set("scores.1", new DatabaseObject().Set("map", "forest"));

        Assert.Equal("Ann", player.GetString("name"));
        Assert.Equal(3, player.GetObject("stats").GetInt("level"));
        Assert.Equal(120L, player.GetLong("scores.0"));
        Assert.Equal("forest", player.GetString("scores.1.map"));
        Assert.True(player.Contains("stats.level"));
        Assert.False(player.Contains("stats.rank"));
        // Contains returns false when an intermediate segment is missing, rather than throwing.
        Assert.False(player.Contains("missing.level"));

        // Remove returns the object, so calls chain; removing scores.1.map leaves scores.1 in
        // place as an empty object.
        player.Remove("scores.1.map").Remove("stats");
        Assert.False(player.Contains("scores.1.map"));
        Assert.False(player.Contains("stats"));
        Assert.True(player.Contains("scores.1"));
    }

    [Fact]
    public void ChecksAndDump()
    {
        var obj = new DatabaseObject();
        // Null strings, byte arrays, objects and arrays are rejected with GeneralError, while
        // out-of-range dates give ArgumentOutOfRange.
        Assert.Equal(ErrorCode.GeneralError, Assert.Throws<PlayerIOError>(() => obj.Set("s", (string)null)).ErrorCode);
        Assert.Equal(ErrorCode.GeneralError, Assert.Throws<PlayerIOError>(() => obj.Set("b", (byte[])null)).ErrorCode);
        Assert.Equal(ErrorCode.GeneralError, Assert.Throws<PlayerIOError>(() => obj.Set("o", (DatabaseObject)null)).ErrorCode);
        Assert.Equal(ErrorCode.GeneralError, Assert.Throws<PlayerIOError>(() => obj.Set("a", (DatabaseArray)null)).ErrorCode);
        Assert.Equal(ErrorCode.ArgumentOutOfRange, Assert.Throws<PlayerIOError>(() => obj.Set("d", DateTime.MinValue)).ErrorCode);
        Assert.Equal(ErrorCode.ArgumentOutOfRange, Assert.Throws<PlayerIOError>(() => obj.Set("d", DateTime.MaxValue)).ErrorCode);

        var child = new DatabaseObject();
        obj.Set("child", child);
        // An object can sit in one place only: storing obj in itself, putting its parent under
        // child, or giving child a second owner all throw CircularReference. Once removed, child
        // can be stored elsewhere.
        Assert.Equal(ErrorCode.CircularReference, Assert.Throws<PlayerIOError>(() => obj.Set("self", obj)).ErrorCode);
        Assert.Equal(ErrorCode.CircularReference, Assert.Throws<PlayerIOError>(() => child.Set("parent", obj)).ErrorCode);
        Assert.Equal(ErrorCode.CircularReference, Assert.Throws<PlayerIOError>(() => new DatabaseObject().Set("second", child)).ErrorCode);
        obj.Remove("child");
        new DatabaseObject().Set("second", child);

        // Setting list.2 on an empty array leaves index 1 as null, which the dump shows as <null>.
        obj.Set("n", 5).Set("list", new DatabaseArray()).Set("list.2", true).Set("list.0", "x").Set("bytes", new byte[] { 1 });
        // A path through a non-object value throws a plain Exception, not PlayerIOError.
        Assert.Equal("Cannot access n.deeper because n is not an object, but rather of type: Int", Assert.Throws<Exception>(() => obj.Set("n.deeper", 1)).Message);
        Assert.Equal("The value is not a string, it's type is: Int", Assert.Throws<PlayerIOError>(() => obj.GetString("n")).Message);
        // The dump indents with one tab per depth, separates entries with a comma and a newline,
        // and prints bytes as (byte array); newlines are normalised so the check holds on any
        // platform.
        Assert.Equal("{\n\tn: 5, \n\tlist: [\n\t\t0: \"x\", \n\t\t1: <null>, \n\t\t2: True\n\t], \n\tbytes: (byte array)\n}",
            obj.ToString().Replace(Environment.NewLine, "\n"));
    }

    /// <summary>
    /// Received values: the kinds from the received tags, bytes copied once, dates from milliseconds
    /// since 1970, keyless entries kept apart, and received nodes already placed.
    /// </summary>
    [Fact]
    public void ReceivedValues()
    {
        var bytes = new byte[] { 1, 2 };
        // identifier248 holds the tag, and the field that matches the tag carries the value.
        Received.identifier244 Named(string name, Received.identifier247 value) => new Received.identifier244 { identifier245 = name, identifier246 = value };
        var received = new identifier926(new identifier930(new List<Received.identifier244> {
            Named("u", new Received.identifier247 { identifier248 = Received.identifier270.UInt, identifier251 = 7 }),
            Named("bytes", new Received.identifier247 { identifier248 = Received.identifier270.ByteArray, identifier256 = bytes }),
            Named("day", new Received.identifier247 { identifier248 = Received.identifier270.DateTime, identifier257 = 86400000 }),
            Named(null, new Received.identifier247 { identifier248 = Received.identifier270.Bool, identifier253 = true }),
            Named(null, new Received.identifier247 { identifier248 = Received.identifier270.Bool, identifier253 = false }),
            Named("list", new Received.identifier247 { identifier248 = Received.identifier270.Array, identifier258 = new List<Received.identifier260> {
                new Received.identifier260 { identifier261 = 1, identifier262 = new Received.identifier247 { identifier248 = Received.identifier270.String, identifier249 = "one" } } } }),
        }));

        Assert.Equal(7u, received.GetUInt("u"));
        // GetInt does not accept a UInt entry; the getter must match the received tag.
        Assert.Throws<PlayerIOError>(() => received.GetInt("u"));
        // 86400000 milliseconds is exactly one day, so the value read back is one day after the
        // 1970 start.
        Assert.Equal(new DateTime(1970, 1, 2), received.GetDateTime("day"));
        // GetBytes copies the received array on the first read and returns that same copy
        // afterwards.
        var copy = received.GetBytes("bytes");
        Assert.NotSame(bytes, copy);
        Assert.Equal(bytes, copy);
        Assert.Same(copy, received.GetBytes("bytes"));
        // All six entries are kept, including both entries with a null key.
        Assert.Equal(6, received.Core.identifier929.Count);
        Assert.Equal("one", received.GetString("list.1"));
        // The received array is already an Array node in the core map, and GetArray returns the
        // same instance each time.
        Assert.Equal(identifier975.Array, received.Core.identifier929["list"].identifier933);
        Assert.Same(received.GetArray("list"), received.GetArray("list"));
        // That array already has an owner, so storing it in a new object throws CircularReference.
        Assert.Equal(ErrorCode.CircularReference, Assert.Throws<PlayerIOError>(() => new DatabaseObject().Set("copy", received.GetArray("list"))).ErrorCode);
    }
}
