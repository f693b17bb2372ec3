/*
 * Adapts the DevExpress vertical scroll bar to the IEMComponenet contract, with its own stored
 * EMName string and double buffering that is only switched on when asked; the interface calls
 * leave the control unchanged.
 */
using DevExpress.XtraBars;
using LanraVel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace WellaNia.XtraBars
{
    [Description("VScrollBar"), ToolboxItem(true), EmToolBoxTabName("EMExpress.NavigationAndLauOut")]
    public partial class EMVScrollBar : DevExpress.XtraEditors.VScrollBar, LanraVel.IEMComponenet
    {
        string _name;

        public EMVScrollBar()
        {
        }
        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        /// <summary>
        /// Ignores url and returns null for every input, so callers never receive a behavior
        /// object.
        /// </summary>
        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }

        public string EMName
        {
            get { return _name; }
            set { _name = value; }
        }

        public void DoubleBufferOpen()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
