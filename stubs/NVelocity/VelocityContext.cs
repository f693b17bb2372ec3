// Stand-in for NVelocity (not served by NuGet here): the values a template is filled with.
using System;
using System.Collections.Generic;

namespace NVelocity
{
    /// <summary>
    /// Names and values that a template's references ($name) are replaced by.
    /// </summary>
    public class VelocityContext
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.Ordinal);

        public object Put(string key, object value)
        {
            object old;
            values.TryGetValue(key, out old);
            values[key] = value;
            return old;
        }

        public object Get(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public bool ContainsKey(string key)
        {
            return values.ContainsKey(key);
        }
    }
}
