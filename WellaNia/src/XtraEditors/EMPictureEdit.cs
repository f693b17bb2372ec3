/*
 * Wraps the DevExpress picture editor in the same way as the other wrappers: a stored EMName,
 * interface members that change nothing, and double buffering only on request.
 */
namespace WellaNia.XtraEditors
{
    using DevExpress.XtraEditors;
    using LanraVel;
    using System.ComponentModel;
    using System.Windows.Forms;

    [System.ComponentModel.Description("PictureEdit"), EmToolBoxTabName("EMExpress.BaseControl"), System.ComponentModel.ToolboxItem(true)]
    public partial class EMPictureEdit : DevExpress.XtraEditors.PictureEdit, LanraVel.IEMComponenet
    {
        string _name;

        public EMPictureEdit()
        {
        }

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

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
            // Together these flags have WinForms paint the whole control in WM_PAINT, skip the
            // separate background erase, and draw off-screen first, which reduces flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }
}
