/*
 * Extends the DevExpress horizontal scroll bar with an EMName string and empty IEMComponenet
 * members. DoubleBufferOpen enables flicker-reducing paint styles only when a caller asks for
 * them.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Windows.Forms;
using LanraVel;

namespace WellaNia.XtraBars
{
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    [Description("HScrollBar")]
    public class EMHScrollBar:DevExpress.XtraEditors.HScrollBar,IEMComponenet
    {
        private string emName;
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
        /// The three flags are set together in one call. DoubleBuffer paints into a memory buffer
        /// and then copies it to the screen, and AllPaintingInWmPaint stops the background erase
        /// from drawing separately.
        /// </summary>
        public void DoubleBufferOpen()
        {
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
        }
    }
}
