/*
 * Extends the DevExpress SimpleButton with an EMName string and IEMComponenet members that ignore
 * their input. Toolbox attributes list the button in the designer, and DoubleBufferOpen enables
 * double-buffered painting on demand.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.Utils;
using System.Windows.Forms;
using LanraVel;

namespace WellaNia.XtraEditors
{
    [Description("Button")]
    [ToolboxItem(true)]
    [EmToolBoxTabName("EMExpress.BaseControl")]
    public class EMSimpleButton:SimpleButton,IEMComponenet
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
        /// Nothing in this class calls it. Once called, the button draws only in WM_PAINT into an
        /// off-screen buffer that is then copied to the screen.
        /// </summary>
        public void DoubleBufferOpen()
        {
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
        }
    }
}
