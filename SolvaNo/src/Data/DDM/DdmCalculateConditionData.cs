/*
 * Groups the settings of one DDM run: the growth type shared by all cases, the stock code, and
 * separate single-case conditions for the default case and two scenarios. Clear resets the base
 * condition, sets the type to ZeroIncreasement, and clears each case in place rather than
 * replacing it.
 */
using System;
using SolvaNo.Data.Common;

namespace SolvaNo.Data.DDM
{
	/// <summary>
	/// 计算条件实体(由程序设定条件而不是输入)
	/// </summary>
	[Serializable]
    public class DdmCalculateConditionData : BaseCondition
	{
        #region 公共属性

        private IncreaseType _type;
        public IncreaseType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _fullStockCd = "";
        public string FullStockCd
        {
            get { return _fullStockCd; }
            set { _fullStockCd = value; }
        }

        /// <summary>
        /// The data-driven FormatData in DdmCalculateResultData writes fetched cost, per-share
        /// figure and Beta only into this default case. The scenario conditions are read when
        /// results are recomputed from conditions.
        /// </summary>
        private DdmSingleConditionData _defaultConditionData = new DdmSingleConditionData();

        public DdmSingleConditionData DefaultConditionData
        {
            get { return _defaultConditionData; }
            set { _defaultConditionData = value; }
        }

        private DdmSingleConditionData _scene1ConditionData = new DdmSingleConditionData();

        public DdmSingleConditionData Scene1ConditionData
        {
            get { return _scene1ConditionData; }
            set { _scene1ConditionData = value; }
        }

        private DdmSingleConditionData _scene2ConditionData = new DdmSingleConditionData();

        public DdmSingleConditionData Scene2ConditionData
        {
            get { return _scene2ConditionData; }
            set { _scene2ConditionData = value; }
        }
        #endregion



      
        public override void Clear()
        {
            base.Clear();
            _type = IncreaseType.ZeroIncreasement;
            _fullStockCd = "";
            _defaultConditionData.Clear();
            _scene1ConditionData.Clear();
            _scene2ConditionData.Clear();
        }
    }
}
