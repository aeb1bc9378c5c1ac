using System;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>
	/// An object of the database: named values, reached by dot-separated paths such as "a.b.c".
	/// </summary>
	public class DatabaseObject
	{
		internal identifier928<string> Core;
		internal string Version;

		/// <summary>
		/// An empty object, not yet placed in another object or array.
		/// </summary>
		public DatabaseObject() : this(new identifier924())
		{
		}

		internal DatabaseObject(identifier928<string> core)
		{
			Core = core;
		}

		public DatabaseObject Set(string property, string value) { Core.DeepSet(property, new identifier932.identifier936(value)); return this; }
		public DatabaseObject Set(string property, int value) { Core.DeepSet(property, new identifier932.identifier937(value)); return this; }
		public DatabaseObject Set(string property, uint value) { Core.DeepSet(property, new identifier932.identifier938(value)); return this; }
		public DatabaseObject Set(string property, long value) { Core.DeepSet(property, new identifier932.identifier939(value)); return this; }
		public DatabaseObject Set(string property, bool value) { Core.DeepSet(property, new identifier932.identifier940(value)); return this; }
		public DatabaseObject Set(string property, float value) { Core.DeepSet(property, new identifier932.identifier941(value)); return this; }
		public DatabaseObject Set(string property, double value) { Core.DeepSet(property, new identifier932.identifier942(value)); return this; }
		public DatabaseObject Set(string property, byte[] value) { Core.DeepSet(property, new identifier932.identifier944(value)); return this; }
		public DatabaseObject Set(string property, DateTime value) { Core.DeepSet(property, new identifier932.identifier943(value)); return this; }
		public DatabaseObject Set(string property, DatabaseObject value) { Core.DeepSet(property, new identifier932.identifier945(value)); return this; }
		public DatabaseObject Set(string property, DatabaseArray value) { Core.DeepSet(property, new identifier932.identifier946(value)); return this; }

		public string GetString(string property) { return Core.DeepGet(property, true).GetString(); }
		public int GetInt(string property) { return Core.DeepGet(property, true).GetInt(); }
		public uint GetUInt(string property) { return Core.DeepGet(property, true).GetUInt(); }
		public long GetLong(string property) { return Core.DeepGet(property, true).GetLong(); }
		public bool GetBool(string property) { return Core.DeepGet(property, true).GetBool(); }
		public float GetFloat(string property) { return Core.DeepGet(property, true).GetFloat(); }
		public double GetDouble(string property) { return Core.DeepGet(property, true).GetDouble(); }
		public byte[] GetBytes(string property) { return Core.DeepGet(property, true).GetBytes(); }
		public DateTime GetDateTime(string property) { return Core.DeepGet(property, true).GetDateTime(); }
		public DatabaseObject GetObject(string property) { return Core.DeepGet(property, true).GetObject(); }
		public DatabaseArray GetArray(string property) { return Core.DeepGet(property, true).GetArray(); }

		/// <summary>
		/// True when a value stands at the path.
		/// </summary>
		public bool Contains(string property)
		{
			return Core.DeepGet(property, false) != null;
		}

		/// <summary>
		/// Removes the value at the path; a missing one is no error.
		/// </summary>
		public DatabaseObject Remove(string property)
		{
			Core.PerformDeepAction(property, identifier978.Remove, null);
			return this;
		}

		/// <summary>
		/// Returns a json representation of the DatabaseObject.
		/// </summary>
		public override string ToString()
		{
			return Core.ToString();
		}
	}

	/// <summary>
	/// An array of the database. It is filled through the paths of the object that holds it, such as "scores.0".
	/// </summary>
	public class DatabaseArray
	{
		internal identifier928<int> Core;

		/// <summary>
		/// An empty array, not yet placed in an object or array.
		/// </summary>
		public DatabaseArray() : this(new identifier925())
		{
		}

		internal DatabaseArray(identifier928<int> core)
		{
			Core = core;
		}

		public override string ToString()
		{
			return Core.ToString();
		}
	}

	/// <summary>
	/// What to buy: an empty object of values, not placed.
	/// </summary>
	public class BuyItemInfo
	{
		internal identifier928<string> Core = new identifier924();
	}
}
