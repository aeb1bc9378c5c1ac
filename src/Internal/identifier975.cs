using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// The kind of a value.
    /// </summary>
    public enum identifier975
    {
        String, Int, UInt, Long, Bool, Float, Double, ByteArray, DateTime, Obj, Array
    }

    /// <summary>
    /// What a deep action does at the end of its path.
    /// </summary>
    internal enum identifier978
    {
        Get, Set, Remove
    }

    /// <summary>
    /// The values of one node.
    /// </summary>
    internal class identifier979<K, V> : Dictionary<K, V>
    {
        public identifier979(IDictionary<K, V> values) : base(values)
        {
        }
    }

    /// <summary>
    /// An empty string-keyed node that is not placed, for a new object.
    /// </summary>
    internal class identifier924 : identifier930
    {
        public identifier924() : base(null)
        {
            this.InObjectGraph = false;
        }
    }

    /// <summary>
    /// An empty int-keyed node that is not placed, for a new array.
    /// </summary>
    internal class identifier925 : identifier931
    {
        public identifier925() : base(null)
        {
            this.InObjectGraph = false;
        }
    }

    /// <summary>
    /// A received object over its node.
    /// </summary>
    internal class identifier926 : DatabaseObject
    {
        public identifier926(identifier930 core) : base(core)
        {
        }
    }

    /// <summary>
    /// A received array over its node.
    /// </summary>
    internal class identifier927 : DatabaseArray
    {
        public identifier927(identifier931 core) : base(core)
        {
        }
    }
}
