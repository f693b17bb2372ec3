using System;
using SolveZa.Base;
using SolveZa.Transactions;

namespace BribeLio.Controls
{
    /// <summary>
    /// 盘口异动(短线精灵)列表：承载 SolveZa 的单列异动容器。
    /// </summary>
    public class CtrlTransactionSingleShow : CtrlCommon
    {
        private readonly TransactionSingleContainer _container;

        public CtrlTransactionSingleShow()
        {
            _container = new TransactionSingleContainer();
            _container.ParentControl = this;
            ControlBases.Add(_container);
        }

        /// <summary>
        /// 按用户选择的异动类型重新取数据并重绘
        /// </summary>
        public void RefreshUI()
        {
            _container.ResetData();
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // 基类构造时(容器尚未建立)也会改变大小
            if (_container != null)
                _container.ClientRectangle = this.ClientRectangle;
        }
    }
}
