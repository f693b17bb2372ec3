using System;
using SolveZa.Base;
using SolveZa.QuoteMain;

namespace SolveZa.Controls
{
    /// <summary>
    /// 综合排名（九宫格：涨跌幅、5分钟涨跌幅、委比、振幅、量比、总金额）。系统板块用服务端排名
    /// (QM_NewSysBlockComplexRank)，自选板块（"0." 开头）按成分股自己排 (QM_NewCustBlockComplexRank)；缺省沪深A股。
    /// </summary>
    public class CtrlRankShow : CtrlCommon
    {
        private QM_NewComplexRank _Rank;
        private string _SectorId = string.Empty;

        public CtrlRankShow()
        {
            SetSectorId("001004");
        }

        /// <summary>换板块；板块种类（系统/自选）变了才换排名部件，数据在激活时请求</summary>
        public void SetSectorId(string sectorId)
        {
            if (string.IsNullOrEmpty(sectorId) || sectorId == _SectorId)
            {
                return;
            }
            bool cust = sectorId.StartsWith("0.");
            if (_Rank == null || cust != (_Rank is QM_NewCustBlockComplexRank))
            {
                if (_Rank != null)
                {
                    _Rank.StopWorkThread();
                    _Rank.CancelSubscribeData();
                    ControlBases.Remove(_Rank);
                    _Rank.Dispose();
                }
                _Rank = cust ? new QM_NewCustBlockComplexRank() : new QM_NewSysBlockComplexRank();
                _Rank.ParentControl = this;
                _Rank.ClientRectangle = ClientRectangle;
                ControlBases.Add(_Rank);
                CurrentControlBase = _Rank;
                if (Active)
                {
                    _Rank.StartWorkThread();
                }
            }
            _SectorId = sectorId;
            _Rank.SetBlockId(sectorId);
        }

        protected override void OnActive()
        {
            base.OnActive();
            _Rank.StartWorkThread();
        }

        protected override void OnDeactive()
        {
            _Rank.StopWorkThread();
            base.OnDeactive();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_Rank != null)
            {
                _Rank.ClientRectangle = ClientRectangle;
            }
        }
    }
}
