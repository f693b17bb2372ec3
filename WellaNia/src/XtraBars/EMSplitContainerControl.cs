/*
 * Extends the DevExpress SplitContainerControl with an EMName string and no-op IEMComponenet
 * members. It enables double-buffered painting from its constructor, and DoubleBufferOpen stays
 * public for callers.
 */
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Windows.Forms;
using LanraVel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("SplitContainerControl")]
    public class EMSplitContainerControl : SplitContainerControl, IEMComponenet
    {
        private string emName;
        public EMSplitContainerControl()
            : base()
        {
            // Each instance starts with UserPaint, AllPaintingInWmPaint and DoubleBuffer already
            // on, before any caller code runs.
            DoubleBufferOpen();
        }
        #region IEMComponenet 成员

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }

        public string EMName
        {
            get { return emName; }
            set { emName = value; }
        }
        #endregion
        /// <summary>
        /// Calling this again re-sets flags the constructor already set; SetStyle with true only
        /// turns bits on.
        /// </summary>
        public void DoubleBufferOpen()
        {
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
        }
    }
}
