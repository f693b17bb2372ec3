/*
 * Wraps the DevExpress memo editor as an IEMComponenet: applying a view does nothing,
 * ChangeBehavior yields null, and EMName is a plain stored string. DoubleBufferOpen must be called
 * explicitly, because the constructor leaves painting styles at their defaults.
 */
namespace WellaNia.XtraEditors
{
    using DevExpress.XtraEditors;
    using LanraVel;
    using System.ComponentModel;
    using System.Windows.Forms;

    [System.ComponentModel.Description("MemoEdit"), System.ComponentModel.ToolboxItem(true), EmToolBoxTabName("EMExpress.BaseControl")]
    public partial class EMMemoEdit : DevExpress.XtraEditors.MemoEdit, LanraVel.IEMComponenet
    {
        string _name;

        public EMMemoEdit()
        {
        }
        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }

        /// <summary>
        /// Separate from Control.Name; null or repeated values are stored exactly as given.
        /// </summary>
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
