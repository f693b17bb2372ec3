/*
 * Wraps the DevExpress calculator editor as an IEMComponenet with a settable EMName; its interface
 * members do nothing, and DoubleBufferOpen switches the control to buffered self-painting when
 * called.
 */
namespace WellaNia.XtraEditors
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using LanraVel;

    /// <summary>
    /// 计算器
    /// </summary>
    [ToolboxItem(true)]
    [Description("Calculate")]
    [EmToolBoxTabName("EMExpress.BaseControl")]
    public partial class EMCalcEdit : CalcEdit, IEMComponenet
    {
        /// <summary>
        /// Backing store for EMName; stays null until a value is assigned.
        /// </summary>
        private string _EMName;
        /// <summary>  
        /// 构造函数  
        /// </summary>
        public EMCalcEdit()
            : base()
        {

        }

        /// <summary>
        /// Leaves the editor unchanged for any view.
        /// </summary>
        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            // Returns null for every url.
            return null;
        }

        public string EMName
        {
            get
            {
                return _EMName;
            }
            set
            {
                _EMName = value;
            }
        }

        /// <summary>
        /// 双缓冲呈现
        /// </summary>
        public void DoubleBufferOpen()
        {
            //控件自行绘制
            this.SetStyle(ControlStyles.UserPaint |
            //支持在缓冲区进行绘制
            ControlStyles.AllPaintingInWmPaint |
             ControlStyles.DoubleBuffer, true);
        }
    }
}
