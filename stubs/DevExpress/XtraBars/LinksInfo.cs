// Stand-in for DevExpress, written from the callers in the first commit: the LinksPersistInfo list of a
// bar, popup menu or sub-item; adding a record adds its link, removing it removes the link.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars
{
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        private readonly LinkHost host;

        /// <summary>A free list, as passed to the long Bar constructors.</summary>
        public LinksInfo()
        {
        }

        internal LinksInfo(LinkHost host)
        {
            this.host = host;
        }

        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (var info in infos) Add(info);
        }

        protected override void InsertItem(int index, LinkPersistInfo info)
        {
            base.InsertItem(index, info);
            if (host == null || info == null) return;
            int at = 0;
            for (int i = 0; i < index; i++)
                if (this[i] != null && this[i].Link != null) at = host.Links.IndexOf(this[i].Link) + 1;
            var link = host.Insert(at, info.Item, info.BeginGroup);
            link.userDefines = info.UserDefine;
            link.userPaintStyle = info.UserPaintStyle;
            link.userCaption = info.UserCaption;
            link.visible = info.Visible;
            link.Update();
            info.Link = link;
        }

        protected override void RemoveItem(int index)
        {
            var info = this[index];
            base.RemoveItem(index);
            if (host != null && info != null && info.Link != null) host.Remove(info.Link);
            if (info != null) info.Link = null;
        }

        protected override void ClearItems()
        {
            while (Count > 0) RemoveItem(Count - 1);
        }

        protected override void SetItem(int index, LinkPersistInfo info)
        {
            RemoveItem(index);
            InsertItem(index, info);
        }
    }
}
