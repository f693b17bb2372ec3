using System;

namespace QuateMex.Entity
{
    /// <summary>
    /// Callback signatures with no arguments that the editor raises after save, revert, select, new
    /// and edit actions; listeners must fetch any state they need themselves.
    /// </summary>
    class EventAndDelegate
    {
        #region Delegate
        /// <summary>
        /// 保存自定义指标
        /// </summary>
        public delegate void delegateAfterSaveCustomizedIndicator();
        /// <summary>
        /// 撤销自定义指标修改
        /// </summary>
        public delegate void delegateAfterRevertCustomizedIndicator();
        /// <summary>
        /// 选中可预警指标
        /// </summary>
        public delegate void delegateAfterSelectCustomizedIndicator();
        /// <summary>
        /// 选中可预警指标
        /// </summary>
        public delegate void delegateAfterSelectAnOccupiedIndicator();
        /// <summary>
        /// 点击新建指标
        /// </summary>
        public delegate void delegateAfterClickNewIndicatorButton();
        /// <summary>
        /// 编辑指标
        /// </summary>
        public delegate void delegateAfterEditCustomizedIndicator();
        #endregion
    }
}
