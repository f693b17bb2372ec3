// Stand-in for DevExpress, written from the callers in the first commit: the designer's record of one
// link (item, group start, overridden paint style/caption) of a bar or menu.
namespace DevExpress.XtraBars
{
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle)
            : this(item, false)
        {
            UserDefine = userDefine;
            UserPaintStyle = paintStyle;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string userCaption, bool beginGroup, bool visible,
            bool mostRecentlyUsed, int userWidth, string keyTip, BarItemPaintStyle paintStyle)
            : this(item, beginGroup)
        {
            UserDefine = userDefine;
            UserCaption = userCaption;
            Visible = visible;
            UserWidth = userWidth;
            MostRecentlyUsed = mostRecentlyUsed;
            UserPaintStyle = paintStyle;
        }

        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
        public BarLinkUserDefines UserDefine { get; set; }
        public BarItemPaintStyle UserPaintStyle { get; set; }
        public string UserCaption { get; set; }
        public int UserWidth { get; set; }
        public bool Visible { get; set; } = true;
        public bool MostRecentlyUsed { get; set; } = true;

        /// <summary>The link made from this record once it is added to a bar or menu.</summary>
        internal BarItemLink Link;
    }
}
