/*
 * Holds the keyed values behind database objects and arrays, and the typed value wrappers stored
 * in them. identifier928 keeps a lazily filled dictionary of identifier932 values. The
 * string-keyed identifier930 and the int-keyed identifier931 fill that dictionary from property
 * lists held in identifier115 types. Set refuses any child core whose InObjectGraph flag is
 * already set or that would close a loop, and Remove clears that flag again. PerformDeepAction
 * walks dotted paths one core at a time, turning each segment into a key with that core's MakeKey.
 * identifier947 reads its value on demand from an identifier115.identifier247, while the nested
 * identifier934 subclasses hold plain values.
 */
using System.Collections.Generic;
using System;
using System.Text;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Base for a keyed collection of identifier932 values. Subclasses supply the initial entries
    /// and turn path segments into keys of type K, and ToString prints the collection as an array
    /// when K is int and as an object otherwise.
    /// </summary>
    public abstract class identifier928<K> 
	{
        public object ServerState;
		public bool IsSaving;
        /// <summary>
        /// Created on the first read of identifier929 and not before, so AddInitialValues runs at
        /// most once per instance.
        /// </summary>
        private identifier979<K, identifier932> _values;

		/// <summary>
		/// Set when this core is held as a value inside another core, and also by the identifier930
		/// and identifier931 constructors. Set refuses to place a core with this flag, and Remove
		/// clears it.
		/// </summary>
		protected bool InObjectGraph;

		/// <summary>
		/// Called once, from the first read of identifier929, to fill the new dictionary before it
		/// is wrapped.
		/// </summary>
		public abstract void AddInitialValues(IDictionary<K, identifier932> dict);

		/// <summary>
		/// Turns one segment of a dotted path, or an index written as text in ToString, into a key
		/// of type K.
		/// </summary>
		public abstract K MakeKey(string value);

        public IDictionary<K, identifier932> identifier929
        {
            get
            {if (_values == null)
                {
                    // The dictionary is filled first and only then wrapped in identifier979, so
                    // the wrapper starts with the initial entries.
                    var dict = new Dictionary<K, identifier932>();
                    AddInitialValues(dict);
                    _values = new identifier979<K, identifier932>(dict);
                }
                return _values;
            }
        }

		/// <summary>
		/// Returns a json representation of the DatabaseObject.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			ToString("", sb);
			return sb.ToString();
		}

		internal void ToString(string indention, StringBuilder sb)
		{
			// Int-keyed cores print as a dense array from index 0 up to the highest key, writing
			// <null> for gaps. For keys {0, 2}, max is 3 and the lines are 0, 1: <null>, 2. With
			// no keys, max is 0 and only the brackets are written.
			if (typeof(K) == typeof(int))
			{
				// Keys are sorted so the last one is the highest. Keys below 0 are never printed
				// because the loop starts at 0.
				var keys = new List<K>(identifier929.Keys);
				keys.Sort();
				int max = keys.Count == 0 ? 0 : ((int)(object)keys[keys.Count - 1]) + 1;
				sb.AppendLine("[");
				identifier932 value;
				for (int i = 0; i != max; i++)
				{
					sb.Append(indention).Append("\t").Append(i).Append(": ");
					// Each index is looked up by passing its text back through MakeKey, the same
					// way path segments are resolved.
					if(identifier929.TryGetValue(MakeKey(i.ToString()), out value))
						value.ToString(indention + "\t", sb);
					else
						sb.Append("<null>");
					// A comma follows every entry except the last one.
					sb.AppendLine(i < max - 1 ? ", " : "");
				}
				sb.Append(indention).Append("]");
			}
			else
			{
				sb.AppendLine("{");
				bool afterFirst = false;
				// Object keys come out in dictionary order, with a comma and a line break before
				// each entry after the first.
				foreach (var entry in identifier929)
				{
					if(afterFirst)
					{
						sb.Append(", ");
						sb.AppendLine();
					}
					sb.Append(indention).Append("\t").Append(entry.Key).Append(": ");
					// Children print with one more tab, so nesting depth shows as indentation.
					entry.Value.ToString(indention + "\t", sb);
					afterFirst = true;
				}
				sb.AppendLine();
				sb.Append(indention).Append("}");
			}
		}
		
		/// <summary>
		/// Gets the current version of this object.
		/// </summary>
		public static string GetVersion(DatabaseObject obj) 
		{
			return obj.Version;
		}

		/// <summary>
		/// Sets the current version of this object.
		/// </summary>
		public static void SetVersion(DatabaseObject obj, string newVersion) 
		{
			obj.Version = newVersion;
		}

		public static identifier928<string>GetCore(BuyItemInfo obj)
		{
			return obj.Core;
		}
        public static identifier928<string> GetCore(DatabaseObject obj)
		{
			return obj.Core;
		}
        public static identifier928<int> GetCore(DatabaseArray arr)
		{
			return arr.Core;
		}
		
		/// <summary>
		/// Searches depth-first through nested object and array values for a core that is the same
		/// instance as the one given. Set uses it to refuse a child whose subtree already contains
		/// the parent. Values of other kinds are skipped, and a null object or array is not
		/// followed.
		/// </summary>
		private bool deepExists(object core)
		{
			if (identifier929.Count > 0)
			{
				foreach (var entry in identifier929)
				{
					if (entry.Value.identifier933 == identifier975.Obj)
					{
						DatabaseObject obj = entry.Value.GetObject();
						if (obj != null && (ReferenceEquals(obj.Core, core) || obj.Core.deepExists(core)))
						{
							return true;
						}
					}
					else if (entry.Value.identifier933 == identifier975.Array)
					{
						DatabaseArray arr = entry.Value.GetArray();
						if (arr != null && (ReferenceEquals(arr.Core, core) || arr.Core.deepExists(core)))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		internal void Remove(K key)
		{
			identifier932 prevValue;
			// Only an existing key has any effect; a missing key is ignored.
			if (identifier929.TryGetValue(key, out prevValue))
			{
				identifier929.Remove(key);
				if (prevValue.identifier933 == identifier975.Obj)
				{
					// The removed child's core is released so that it can be placed under a parent
					// again.
					GetCore(prevValue.GetObject()).InObjectGraph = false;
				}
				else if (prevValue.identifier933 == identifier975.Array)
				{
					GetCore(prevValue.GetArray()).InObjectGraph = false;
				}
			}
		}

		/// <summary>
		/// Checks the value according to its kind, refuses nulls and cycles, and marks a child core
		/// as placed. It then replaces any entry at the key and returns the value. Other kinds,
		/// such as Int, pass through unchecked.
		/// </summary>
		internal identifier932 Set(K key, identifier932 value)
		{
			switch (value.identifier933)
			{
				case identifier975.String:
				{
					if (value.GetString() == null) throw new PlayerIOError(ErrorCode.GeneralError, "You cannot set null values on strings. Use the Remove() method to remove entries.");
					break;
				}
				case identifier975.ByteArray:
				{
					if (value.GetBytes() == null) throw new PlayerIOError(ErrorCode.GeneralError, "You cannot set null values on bytearrays. Use the Remove() method to remove entries.");
					break;
				}
				case identifier975.Obj:
				{
					var obj = value.GetObject();
					if (obj != null)
					{
						// Three cases are refused: placing a core inside itself, placing a core
						// already held elsewhere, and placing a core whose subtree holds this
						// core, which would close a loop.
						if (ReferenceEquals(obj.Core, this) || obj.Core.InObjectGraph || obj.Core.deepExists(this))
						{
                            throw new PlayerIOError(ErrorCode.CircularReference, "Cannot create circular references inside database objects");
						}
						// The flag is set only after every check has passed, so a refused value
						// leaves it unchanged.
						obj.Core.InObjectGraph = true;
					}
					else
					{
						throw new PlayerIOError(ErrorCode.GeneralError, "You cannot set null values on database objects. Use the Remove() method to remove entries.");
					}
					break;
				}
				case identifier975.Array:
				{
					var arr = value.GetArray();
					if (arr != null)
					{
						if (ReferenceEquals(arr.Core, this) || arr.Core.InObjectGraph || arr.Core.deepExists(this))
						{
                            throw new PlayerIOError(ErrorCode.CircularReference, "Cannot create circular references inside database objects");
						}
						arr.Core.InObjectGraph = true;
					}
					else
					{
						throw new PlayerIOError(ErrorCode.GeneralError, "You cannot set null values on database objects. Use the Remove() method to remove entries.");
					}
					break;
				}
				case identifier975.DateTime:
				{
					DateTime date = value.GetDateTime();
					// No DateTime can be above MaxValue or below MinValue, so this refuses exactly
					// those two extreme values.
					if(date >= DateTime.MaxValue || date <= DateTime.MinValue)
					{
						throw new PlayerIOError(ErrorCode.ArgumentOutOfRange, "The Date must be a reasonable value!");
					}
					break;
				}
			}
			// Any existing entry with the same key is replaced; a replaced object or array can be
			// placed again.
			Remove(key);
			identifier929[key] = value;
			return value;
		}

		internal identifier932 PerformDeepAction(string property, identifier978 action, identifier932 setValue)
		{
			// Empty segments are dropped, so "a..b" walks a and then b. A path of "" or "." leaves
			// no segment at all and throws.
			var propertyChain = property.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
			if (propertyChain.Length > 0)
				return deepAction(propertyChain, 0, action, setValue);
			throw new Exception("A bad thing happend: You didn't specify a property.");
		}

		private identifier932 deepAction(string[] propertyChain, int chainIndex, identifier978 action, identifier932 setValue)
		{
			// Each level converts its own segment with its own MakeKey, so one path can mix object
			// keys and array indexes, as in "items.0.name". On an int-keyed core, a segment that
			// is not a number becomes -1.
			var prop = MakeKey(propertyChain[chainIndex]);
			identifier932 child;
			// Only the last segment is acted on; every earlier segment must lead through an object
			// or an array.
			bool end = chainIndex == propertyChain.Length - 1;
			if (!end)
			{
				if (identifier929.TryGetValue(prop, out child))
				{
					switch (child.identifier933)
					{
						case identifier975.Obj:
						{
							return child.GetObject().Core.deepAction(propertyChain, chainIndex + 1, action, setValue);
						}
						case identifier975.Array:
						{
							return child.GetArray().Core.deepAction(propertyChain, chainIndex + 1, action, setValue);
						}
						default:
						{
							// Builds the path up to and including the segment that is not a
							// container. For "a.b.c", when b holds an Int, this gives "a.b".
							string errorPropertyChain = "";
							for (int i = 0; i != chainIndex + 1; i++)
							{
								errorPropertyChain += (i == 0 ? "" : ".") + propertyChain[i];
							}
							throw new Exception("Cannot access " + String.Join(".", propertyChain) + " because " + errorPropertyChain + " is not an object, but rather of type: " + child.identifier933.ToString());
						}
					}
				}
				else
				{
					// For Set, a missing intermediate segment gets a fresh object and the walk
					// goes on, so "a.b.c" on an empty core builds a and b. Get and Remove return
					// null instead. The new object is stored directly, bypassing Set, and is
					// flagged as placed by hand.
					if (action == identifier978.Set)
					{
						var o = new DatabaseObject();
						identifier929[prop] = new identifier932.identifier945(o);
						o.Core.InObjectGraph = true;
						return o.Core.deepAction(propertyChain, chainIndex + 1, action, setValue);
					}
					return null;
				}
			}
			else
			{
				switch (action)
				{
					case identifier978.Get:
					{
						identifier932 value;
                        // A missing last key gives null, which DeepGet turns into either an
                        // exception or null.
                        if (!identifier929.TryGetValue(prop, out value))
                        {
                            return null;
                        }
                        return value;
					}
					case identifier978.Set:
					{
						Set(prop, setValue);
						break;
					}
					case identifier978.Remove:
					{
						Remove(prop);
						break;
					}
					default:
					{
						throw new Exception("Unknown deep action:" + action);
					}
				}
				// Set and Remove both end here, so their callers get null rather than the stored
				// value.
				return null;
			}
		}

		/// <summary>
		/// Gets a property through the whole graph/chain, given as a dot-separated path such as "a.b.c".
		/// </summary>
		internal identifier932 DeepGet(string property, bool throwOnMissing)
		{
			// A null result covers both a missing last key and a missing intermediate segment.
			identifier932 ret = PerformDeepAction(property, identifier978.Get, null);
			if (ret == null)
			{
				if (throwOnMissing)
				{
					throw new Exception("Property does not exist: " + property);
				}
				return null;
			}
			else
			{
				return ret;
			}
		}

		/// <summary>
		/// Sets a property through the whole graph/chain. Missing objects on the way are created automatically.
		/// </summary>
		internal identifier932 DeepSet(string property, identifier932 value)
		{
			return PerformDeepAction(property, identifier978.Set, value);
		}
    }


    /// <summary>
    /// String-keyed core filled from a list of identifier115.identifier244 entries, with each value
    /// wrapped in identifier947. It is flagged as placed from the moment it is constructed.
    /// </summary>
    internal class identifier930 : identifier928<string>
	{
		private List<identifier115.identifier244> properties;

		public identifier930(List<identifier115.identifier244> properties)
		{
			this.InObjectGraph = true;
			this.properties = properties;
		}

		public override void AddInitialValues(IDictionary<string, identifier932> dict)
		{
			if(properties != null)
			{
				foreach(var p in properties)
				{
					// A null key is replaced by a fresh unique name so the entry is kept rather
					// than dropped. When keys repeat, the last value wins.
					string key = p.identifier245 != null ? p.identifier245 : "property_key_not_found_" + Guid.NewGuid().ToString();
					dict[key] = new identifier947(p.identifier246);
				}
			}
		}

		public override string MakeKey(string value)
		{
			return value;
		}
	}
   
    /// <summary>
    /// Int-keyed counterpart of identifier930, filled from identifier115.identifier260 entries
    /// keyed by their identifier261.
    /// </summary>
    internal class identifier931 : identifier928<int>
	{
		private List<identifier115.identifier260> properties;

		public identifier931(List<identifier115.identifier260> properties)
		{
			this.InObjectGraph = true;
			this.properties = properties;
		}

		public override void AddInitialValues(IDictionary<int, identifier932> dict)
		{
			if (properties != null)
			{
				foreach (var p in properties)
				{
					dict[p.identifier261] = new identifier947(p.identifier262);
				}
			}
		}

		public override int MakeKey(string value)
		{
			int ret;
            // Segments that are not integers map to -1, so they read or write key -1 instead of
            // throwing.
            if( !int.TryParse(value, out ret) )
            {
                return -1;
            }
            else
            {
                return ret;
            }
		}
	}
}
	
namespace PlayerIOClient.Internal
{
    /// <summary>
    /// Base of all stored values. identifier933 reports the kind, and each typed getter throws a
    /// PlayerIOError naming the expected and actual kinds unless a subclass overrides it.
    /// </summary>
    public abstract class identifier932
    {
        protected PlayerIOError WrongType(string type)
		{
			return new PlayerIOError(ErrorCode.GeneralError, "The value is not " + type + ", it's type is: " + identifier933);
		}

		public virtual string GetString()
		{
			throw WrongType("a string");
		}
		public virtual int GetInt()
		{
			throw WrongType("an integer");
		}
		public virtual uint GetUInt()
		{
			throw WrongType("an uint");
		}
		public virtual long GetLong()
		{
			throw WrongType("a long");
		}
		public virtual bool GetBool()
		{
			throw WrongType("a boolean");
		}
		public virtual float GetFloat()
		{
			throw WrongType("a float");
		}
		public virtual double GetDouble()
		{
			throw WrongType("a double");
		}
		public virtual byte[] GetBytes()
		{
			throw WrongType("a byte array (byte[])");
		}
		public virtual DateTime GetDateTime()
		{
			throw WrongType("a datetime");
		}
		public virtual DatabaseObject GetObject()
		{
			throw WrongType("an object");
		}
		public virtual DatabaseArray GetArray()
		{
			throw WrongType("an array");
		}

		/// <summary>
		/// Boxes the value by calling the one getter that matches identifier933. Any kind not
		/// listed here throws.
		/// </summary>
		public object GetAsObject()
		{
			switch (identifier933)
			{
				case identifier975.String:
				{
					return GetString();
				}
				case identifier975.Int:
				{
					return GetInt();
				}
				case identifier975.UInt:
				{
					return GetUInt();
				}
				case identifier975.Long:
				{
					return GetLong();
				}
				case identifier975.Bool:
				{
					return GetBool();
				}
			    case identifier975.Float:
                {
					return GetFloat();
				}
                case identifier975.Double:
                {
					return GetDouble();
				}
				case identifier975.ByteArray:
				{
					return GetBytes();
				}
				case identifier975.DateTime:
				{
					return GetDateTime();
				}
				case identifier975.Obj:
				{
					return GetObject();
				}
				case identifier975.Array:
				{
					return GetArray();
				}

				default:
				{
                    throw new PlayerIOError(ErrorCode.GeneralError, "Unknown DbValueType:" + identifier933);
				}
			}
		}

		/// <summary>
		/// Writes the value for the core's JSON-like ToString. Strings are quoted without escaping,
		/// byte arrays show a placeholder, and objects and arrays recurse at the same indentation.
		/// Kinds not listed write nothing.
		/// </summary>
		internal void ToString(string indention, StringBuilder sb)
		{
			switch (identifier933)
			{
				case identifier975.String:
				{
					sb.Append("\"").Append(GetString()).Append("\"");
					break;
				}
				case identifier975.Int:
				{
					sb.Append(GetInt());
					break;
				}
				case identifier975.UInt:
				{
					sb.Append(GetUInt());
					break;
				}
				case identifier975.Long:
				{
					sb.Append(GetLong());
					break;
				}
				case identifier975.Bool:
				{
					sb.Append(GetBool());
					break;
				}
                case identifier975.Float:
                {
					sb.Append(GetFloat());
					break;
				}
                case identifier975.Double:
                {
					sb.Append(GetDouble());
					break;
				}
				case identifier975.ByteArray:
				{
					sb.Append("(byte array)");
					break;
				}
				case identifier975.DateTime:
				{
					sb.Append(GetDateTime().ToString());
					break;
				}
				case identifier975.Obj:
				{
					GetObject().Core.ToString(indention, sb);
					break;
				}
				case identifier975.Array:
				{
					GetArray().Core.ToString(indention, sb);
					break;
				}
			}
		}

        public abstract identifier975 identifier933
        {
            get;
        }

		/// <summary>
		/// Holds a fixed value and kind. Each subclass below overrides only the getter for its own
		/// kind, so any other getter throws.
		/// </summary>
		public class identifier934<T> : identifier932
		{
            protected T Value;
			protected identifier975 type;
            public override identifier975 identifier933
			{
				get
				{
					return type;
				}
			}

			public identifier934(identifier975 type, T value)
			{
				this.type = type;
				this.Value = value;
			}
		}

		public class identifier936 : identifier934<string>
		{
			public identifier936(string value)
				: base(identifier975.String, value)
			{
			}

			public override string GetString()
			{
				return Value;
			}
		}

		public class identifier937 : identifier934<int>
		{
			public identifier937(int value)
				: base(identifier975.Int, value)
			{
			}

			public override int GetInt()
			{
				return Value;
			}
		}

		public class identifier938 : identifier934<uint>
		{
			public identifier938(uint value)
				: base(identifier975.UInt, value)
			{
			}

			public override uint GetUInt()
			{
				return Value;
			}
		}
		
		public class identifier939 : identifier934<long>
		{
			public identifier939(long value)
				: base(identifier975.Long, value)
			{
			}

			public override long GetLong()
			{
				return Value;
			}
		}

		public class identifier940 : identifier934<bool>
		{
			public identifier940(bool value)
				: base(identifier975.Bool, value)
			{
			}

			public override bool GetBool()
			{
				return Value;
			}
		}

        public class identifier941 : identifier934<float>
        {
            public identifier941(float value) : base(identifier975.Float, value) { }
            public override float GetFloat() { return Value; }
        }

        public class identifier942 : identifier934<double>
        {
            public identifier942(double value) : base(identifier975.Double, value) { }
            public override double GetDouble() { return Value; }
        }

		public class identifier943 : identifier934<DateTime>
		{
			public identifier943(DateTime value)
				: base(identifier975.DateTime, value)
			{
			}

			public override DateTime GetDateTime()
			{
				return Value;
			}
		}

		public class identifier944 : identifier934<byte[]>
		{
			public identifier944(byte[] value)
				: base(identifier975.ByteArray, value)
			{
			}

			public override byte[] GetBytes()
			{
				return Value;
			}
		}

		public class identifier945 : identifier934<DatabaseObject>
		{
            public identifier945(DatabaseObject value)
				: base(identifier975.Obj, value)
			{
			}

			public override DatabaseObject GetObject()
			{
				return Value;
			}
		}

		public class identifier946 : identifier934<DatabaseArray>
		{
			public identifier946(DatabaseArray value)
				: base(identifier975.Array, value)
			{
			}

			public override DatabaseArray GetArray()
			{
				return Value;
			}
		}
	}

    /// <summary>
    /// Value read from an identifier115.identifier247. The kind is mapped from identifier248 on
    /// every read, and each getter checks that tag before returning the matching field.
    /// </summary>
    internal class identifier947 : identifier932
	{
		private identifier115.identifier247 value;
		/// <summary>
		/// Cached copy returned by GetBytes, so callers never receive the underlying array.
		/// Repeated calls return the same copy.
		/// </summary>
		private byte[] clone;
		/// <summary>
		/// Objects and arrays are built on first request and then cached, so changes made through
		/// them persist across calls.
		/// </summary>
		private DatabaseObject obj;
		private DatabaseArray array;
        
		public identifier947(identifier115.identifier247 value)
		{
			this.value = value;
		}

        public override identifier975 identifier933
		{
			get
			{
				switch (value.identifier248)
				{
					case identifier115.identifier270.String:
					{
						return identifier975.String;
					}
					case identifier115.identifier270.Int:
					{
						return identifier975.Int;
					}
					case identifier115.identifier270.UInt:
					{
						return identifier975.UInt;
					}
					case identifier115.identifier270.Long:
					{
						return identifier975.Long;
					}
					case identifier115.identifier270.Bool:
					{
						return identifier975.Bool;
					}
				    case identifier115.identifier270.Float:
                    {
                        return identifier975.Float;
				    }
                    case identifier115.identifier270.Double:
                    {
                        return identifier975.Double;
				    }
					case identifier115.identifier270.ByteArray:
					{
						return identifier975.ByteArray;
					}
					case identifier115.identifier270.DateTime:
					{
						return identifier975.DateTime;
					}
					case identifier115.identifier270.Obj:
					{
						return identifier975.Obj;
					}
					case identifier115.identifier270.Array:
					{
						return identifier975.Array;
					}

					default:
					{
						throw new Exception("Unexpected PlayerIOChannel.ValueType:" + value.identifier248);
					}
				}
			}
		}

		public override string GetString()
		{
            if (value.identifier248 == identifier115.identifier270.String) { return value.identifier249; }
			throw WrongType("a string");
		}
		public override int GetInt()
		{
            if (value.identifier248 == identifier115.identifier270.Int) { return value.identifier250; }
			throw WrongType("an integer");
		}
		public override uint GetUInt()
		{
            if (value.identifier248 == identifier115.identifier270.UInt) { return value.identifier251; }
			throw WrongType("an uint");
		}
		public override long GetLong()
		{
            if (value.identifier248 == identifier115.identifier270.Long) { return value.identifier252; }
			throw WrongType("a long");
		}
		public override bool GetBool()
		{
            if (value.identifier248 == identifier115.identifier270.Bool) { return value.identifier253; }
			throw WrongType("a boolean");
		}
		public override float GetFloat()
		{
            if (value.identifier248 == identifier115.identifier270.Float) { return value.identifier254; }
			throw WrongType("a float");
		}
		public override double GetDouble()
		{
            if (value.identifier248 == identifier115.identifier270.Double) { return value.identifier255; }
			throw WrongType("a double");
		}
		public override byte[] GetBytes()
		{
            if (value.identifier248 == identifier115.identifier270.ByteArray)
            {
                if (clone == null)
                {
                    var original = value.identifier256;
                    clone = new byte[original.Length];
                    Array.Copy(original, clone, original.Length);
                }
                return clone;
            }
			throw WrongType("a byte array (byte[])");
		}
		public override DateTime GetDateTime()
		{
            // The stored field counts milliseconds from the epoch written in the code; a value of
            // 1500 gives that moment plus 1.5 seconds.
            if (value.identifier248 == identifier115.identifier270.DateTime) { return new DateTime(1970, 1, 1).AddMilliseconds(value.identifier257); }
			throw WrongType("a datetime");
		}
		public override DatabaseObject GetObject()
		{
            // Wraps the nested property list in a string-keyed identifier930 core, which starts
            // out flagged as placed.
            if (value.identifier248 == identifier115.identifier270.Obj) { return obj ?? (obj = new identifier926(new identifier930(value.identifier259))); }
			throw WrongType("an object");
		}
		public override DatabaseArray GetArray()
		{
            if (value.identifier248 == identifier115.identifier270.Array) { return array ?? (array = new identifier927(new identifier931(value.identifier258))); }
			throw WrongType("an array");
		}
	}
}
