// Stand-in for DevExpress, written from the callers in the first commit: the links of a bar or menu.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraBars
{
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly LinkHost host;

        internal BarItemLinkCollection(LinkHost host)
        {
            this.host = host;
        }

        public int Count { get { return host.Links.Count; } }

        public BarItemLink this[int index] { get { return host.Links[index]; } }

        public BarItemLink Add(BarItem item)
        {
            return host.Add(item, false);
        }

        public void Remove(BarItemLink link)
        {
            host.Remove(link);
        }

        public void Clear()
        {
            host.Clear();
        }

        public IEnumerator<BarItemLink> GetEnumerator()
        {
            return host.Links.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            return host.Add(item, beginGroup);
        }
    }
}
