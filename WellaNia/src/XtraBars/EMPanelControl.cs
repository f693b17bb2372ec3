/*
 * Extends the DevExpress PanelControl with an EMName string and empty IEMComponenet members.
 * Unlike most of the wrappers, it turns on double-buffered painting as soon as it is constructed.
 * Toolbox attributes list it in the designer under a tab-name attribute.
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
    [Description("PanelControl")]
    public class EMPanelControl:PanelControl,IEMComponenet
    {
        private string emName;
        public EMPanelControl()
            : base()
        {
            // These styles are enabled during construction, so every panel paints double-buffered
            // from the start.
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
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
        /// Sets the same three styles as the constructor, so calling it on a constructed panel
        /// changes nothing.
        /// </summary>
        public void DoubleBufferOpen()
        {
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
        }
    }
}
