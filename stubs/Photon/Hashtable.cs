// Stand-in for ExitGames.Client.Photon.Hashtable, the key/value table Photon uses for player and
// room properties (the Photon library is not available here). Reading a missing key gives null,
// as the properties are read by their callers.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public Hashtable()
        {
        }

        /// <summary>The value under key, or null when the key is not there.</summary>
        public new object this[object key]
        {
            get
            {
                object value;
                return TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }
    }
}
