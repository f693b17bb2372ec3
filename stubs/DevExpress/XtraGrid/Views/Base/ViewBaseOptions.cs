// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Base of a view's option groups: values are kept by name and a change re-lays out the view's grid.</summary>
    public class ViewBaseOptions
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal Action Changed;

        protected T Get<T>(T defaultValue, [CallerMemberName] string name = null)
        {
            object v;
            return values.TryGetValue(name, out v) ? (T)v : defaultValue;
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            object old;
            if (values.TryGetValue(name, out old) && Equals(old, value)) return;
            values[name] = value;
            var h = Changed;
            if (h != null) h();
        }
    }
}
