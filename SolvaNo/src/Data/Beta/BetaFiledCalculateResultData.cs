/*
 * Builds and stores the weighted Beta figures for a group of companies, along with the weighting
 * way that produced them. Each FormatData overload copies WeightWay from the condition. It then
 * asks BetaCalculateUtil for the original weighted Beta and the lever-eliminated original Beta
 * from the list, and derives each adjusted value from its own original value only. The two
 * adjusted figures therefore depend solely on the originals set just before them. Clear resets the
 * way to an empty string and every Beta to zero, so one instance can be reused.
 */
using System;
using SolvaNo.Calculate.Beta;

namespace SolvaNo.Data.Beta
{
    [Serializable]
    public class BetaFiledCalculateResultData
    {
        /// <summary>
        /// Starts empty rather than null, and Clear restores the same empty value, so readers can
        /// compare it without a null check.
        /// </summary>
        private string _weightWay = "";
        public string WeightWay
        {
            get { return _weightWay; }
            set { _weightWay = value; }
        }

        private double _weightOriginalBeta;
        public double WeightOriginalBeta
        {
            get { return _weightOriginalBeta; }
            set { _weightOriginalBeta = value; }
        }

        private double _weightAdjuestBeta;
        public double WeightAdjuestBeta
        {
            get { return _weightAdjuestBeta; }
            set { _weightAdjuestBeta = value; }
        }
        private double _weightEliminateLeverOriginalBeta;
        /// <summary>
        /// 消除财务杠杆原始加权Beta
        /// </summary>
        public double WeightEliminateLeverOriginalBeta
        {
            get { return _weightEliminateLeverOriginalBeta; }
            set { _weightEliminateLeverOriginalBeta = value; }
        }

        private double _weightEliminateLeverAdjustBeta;
        /// <summary>
        /// 消除财务杠杆调整加权Beta
        /// </summary>
         public double WeightEliminateLeverAdjustBeta
        {
            get { return _weightEliminateLeverAdjustBeta; }
            set { _weightEliminateLeverAdjustBeta = value; }
        }

        public void Clear()
        {
            _weightWay = "";
            _weightOriginalBeta = 0;
            _weightAdjuestBeta = 0;
            _weightEliminateLeverOriginalBeta = 0;
            _weightEliminateLeverAdjustBeta = 0;
        }

        /// <summary>
        /// Builds the result from per-company Beta results. Each adjusted value is computed only
        /// from the original value stored on the line before it, so the originals must be assigned
        /// first, as the order of statements here does.
        /// </summary>
        public static BetaFiledCalculateResultData FormatData(BetaFieldConditionData conditionData,System.Collections.Generic.List<BetaCompanyResultData> lstBetaCompanyResultData)
        {
            var calculateResultData = new BetaFiledCalculateResultData();
            calculateResultData.WeightWay = conditionData.WeightWay;
            calculateResultData.WeightOriginalBeta = BetaCalculateUtil.CalWeightOriginalBeta(conditionData, lstBetaCompanyResultData);
            calculateResultData.WeightAdjuestBeta = BetaCalculateUtil.CalWeightAdjustBeta(calculateResultData.WeightOriginalBeta);
            calculateResultData.WeightEliminateLeverOriginalBeta = BetaCalculateUtil.CalWeightEliminateLeverOriginalBeta(conditionData, lstBetaCompanyResultData);
            calculateResultData.WeightEliminateLeverAdjustBeta = BetaCalculateUtil.CalWeightEliminateLeverAdjustBeta(calculateResultData.WeightEliminateLeverOriginalBeta);
            return calculateResultData;
        }

        /// <summary>
        /// Runs the same four steps as the overload above, but over BetaFieldDisplayData rows,
        /// using the matching BetaCalculateUtil overloads. When a field is added, both overloads
        /// need the same new step.
        /// </summary>
        public static BetaFiledCalculateResultData FormatData(BetaFieldConditionData conditionData, System.Collections.Generic.List<BetaFieldDisplayData> lstBetaCompanyResultData)
        {
            var calculateResultData = new BetaFiledCalculateResultData();
            calculateResultData.WeightWay = conditionData.WeightWay;
            calculateResultData.WeightOriginalBeta = BetaCalculateUtil.CalWeightOriginalBeta(conditionData, lstBetaCompanyResultData);
            calculateResultData.WeightAdjuestBeta = BetaCalculateUtil.CalWeightAdjustBeta(calculateResultData.WeightOriginalBeta);
            calculateResultData.WeightEliminateLeverOriginalBeta = BetaCalculateUtil.CalWeightEliminateLeverOriginalBeta(conditionData, lstBetaCompanyResultData);
            calculateResultData.WeightEliminateLeverAdjustBeta = BetaCalculateUtil.CalWeightEliminateLeverAdjustBeta(calculateResultData.WeightEliminateLeverOriginalBeta);
            return calculateResultData;
        }
    }
}
