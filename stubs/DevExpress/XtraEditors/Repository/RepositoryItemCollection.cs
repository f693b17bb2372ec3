// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The repository items a grid/tree keeps for its columns.</summary>
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public RepositoryItemCollection() { }
        public RepositoryItemCollection(Component owner) { Owner = owner; }
        public Component Owner { get; private set; }
        public RepositoryItem this[string name] { get { foreach (var i in this) if (i.Name == name) return i; return null; } }
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) if (!Contains(i)) Add(i); }
    }
}
