// Replacement of the J# runtime (vjslib): java.util.Hashtable.
// elements() gives the values most recently put first, as entries that share a bucket come out.
namespace java.util
{
    using System.Collections.Generic;

    public class Hashtable
    {
        private readonly Dictionary<object, object> _map = new Dictionary<object, object>();
        private readonly List<object> _keys = new List<object>();

        public virtual object put(object key, object value)
        {
            object old;
            if (!_map.TryGetValue(key, out old))
                _keys.Insert(0, key);
            _map[key] = value;
            return old;
        }

        public virtual object get(object key)
        {
            object value;
            return _map.TryGetValue(key, out value) ? value : null;
        }

        public virtual bool containsKey(object key)
        {
            return _map.ContainsKey(key);
        }

        public virtual Enumeration elements()
        {
            Vector values = new Vector();
            foreach (object key in _keys)
                values.addElement(_map[key]);
            return values.elements();
        }
    }
}
