/*
 * Supplies Chinese text for the DevExpress grid: Language reports "Chinese", the find panel's
 * clear and find buttons get their own captions, and every other grid string falls back to the
 * base localizer unchanged.
 */
using DevExpress.XtraGrid.Localization;

namespace ZalroVo.DAL
{
    /// <summary>
    /// Grid汉化
    /// </summary>
    public class XtraGridLocalizer : GridLocalizer
    {
        public XtraGridLocalizer()
        {
        }
        public override string Language
        {
            get
            {
                return "Chinese";
            }
        }

        public override string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.FindControlClearButton: return "清空";
                case GridStringId.FindControlFindButton: return "查找";
            }
            return base.GetLocalizedString(id);
        }
    }
}
