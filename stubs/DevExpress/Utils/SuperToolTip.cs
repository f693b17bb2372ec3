// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.Generic;
using System.Text;

namespace DevExpress.Utils
{
    /// <summary>A tool tip made of several text items; shown as their joined text.</summary>
    public class SuperToolTip
    {
        readonly List<string> items = new List<string>();
        public List<string> Items { get { return items; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var i in items) { if (sb.Length > 0) sb.AppendLine(); sb.Append(i); }
            return sb.ToString();
        }
    }
}
