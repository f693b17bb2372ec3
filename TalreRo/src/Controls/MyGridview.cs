using DevExpress.XtraGrid.Localization;

namespace TalreRo.Controls
{
    /// <summary>
    /// 表格界面文字
    /// </summary>
    public class MyGridview
    {
        /// <summary>
        /// The report grids' UI texts in Chinese (the find panel's buttons).
        /// </summary>
        public class XtraGridLocalizer : GridLocalizer
        {
            public override string Language
            {
                get { return "简体中文"; }
            }

            public override string GetLocalizedString(GridStringId id)
            {
                switch (id)
                {
                    case GridStringId.FindControlFindButton: return "查找";
                    case GridStringId.FindControlClearButton: return "清空";
                    default: return base.GetLocalizedString(id);
                }
            }
        }
    }
}
