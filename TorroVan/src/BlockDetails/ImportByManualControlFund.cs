using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CyriTo;
using TorroVan.BlockTreeList;
using TorroVan.Event;
using WellaNia.XtraBars;
using WellaNia.XtraEditors;
using LanraVel;
using DevExpress.XtraGrid.Views.Base;
using TorroVan.Comm;

namespace TorroVan.BlockDetails
{
    /// <summary>
    /// 自选股手动输入界面控件
    /// </summary>
    public partial class ImportByManualControlFund : UserControl, PriroVel.ISecurityCallBack
    {
        #region 已选列表操作

        /// <summary>
        /// 只显示用户板块
        /// </summary>
        [DefaultValue(false)]
        public bool EmOnlyShowUserBlock;

        /// <summary>
        /// 只显示系统板块
        /// </summary>
        [DefaultValue(true)]
        public bool EmOnlyShowSysBlock;

        /// <summary>
        /// 首节点是否折叠
        /// </summary>
        [DefaultValue(false)]
        public bool EmFirstNodeCollapse;

        /// <summary>
        /// 当前已添加的证券个数
        /// </summary>
        private int _currentAddBlockElementCount;

        /// <summary>
        /// 是否传入了初始值
        /// </summary>
        private bool _isSeted;

        /// <summary>
        /// 当前已经选中的基金
        /// </summary>
        private DataTable _currentSelectedFunds;

        #endregion

    }
}
