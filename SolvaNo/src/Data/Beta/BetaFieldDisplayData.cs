/*
 * Carries one stock's beta output: code, name, latest price, raw and adjusted beta with and
 * without leverage removal, regression statistics, share counts and total value. It is a plain
 * serializable property bag with no logic. BetaFieldResultData fills it, either from service
 * tables or from company results, and Clear returns every field to its initial value so an
 * instance can be reused.
 */
using System;

namespace SolvaNo.Data.Beta
{
    /// <summary>
    /// 贝塔字段显示数据
    /// </summary>
    [Serializable]
    public class BetaFieldDisplayData
    {
        private string _stockCd = "";
        private string _stockNm = "";

        private double _latestValue = 0;
        /// <summary>
        /// Both raw betas start at 0. The named-column converter keeps an adjusted beta at 0 when
        /// its raw beta is exactly 0, so a row that never received a beta shows 0 in both columns.
        /// </summary>
        private double _originalBeta = 0;
        private double _adjuestBeta = 0;
        private double _eliminateLeverOriginalBeta = 0;
        private double _eliminateLeverAdjustBeta = 0;


        private double _alpha = 0;
        private double _r_Square = 0;
        private double _errorStandardDeviation = 0;
        private double _betaStandardDeviation = 0;
        private int _observeCount = 0;
        /// <summary>
        /// Share counts are longs, filled through DBDataConverter.ConvertToLong from the service
        /// columns.
        /// </summary>
        private long _totalShare = 0;
        private long _cShare = 0;


        private double _totalValue = 0;

       
        #region 属性
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCd
        {
            get { return _stockCd; }
            set { _stockCd = value; }
        }

        /// <summary>
        /// 股票名称
        /// </summary>
        public string StockNm
        {
            get { return _stockNm; }
            set { _stockNm = value; }
        }

        /// <summary>
        /// 最新价格
        /// </summary>
        public double LatestValue
        {
            get { return _latestValue; }
            set { _latestValue = value; }
        }


        /// <summary>
        /// 原始贝塔
        /// </summary>
        public double OriginalBeta
        {
            get { return _originalBeta; }
            set { _originalBeta = value; }
        }

        /// <summary>
        /// 调整后贝塔
        /// </summary>
        public double AdjuestBeta
        {
            get { return _adjuestBeta; }
            set { _adjuestBeta = value; }
        }

        /// <summary>
        /// 剔除财务杠杆的原始贝塔
        /// </summary>
        public double EliminateLeverOriginalBeta
        {
            get { return _eliminateLeverOriginalBeta; }
            set { _eliminateLeverOriginalBeta = value; }
        }


        /// <summary>
        /// 剔除财务杠杆的调整贝塔
        /// </summary>
        public double EliminateLeverAdjustBeta
        {
            get { return _eliminateLeverAdjustBeta; }
            set { _eliminateLeverAdjustBeta = value; }
        }

        /// <summary>
        /// 总股本
        /// </summary>
        public long TotalShare
        {
            get { return _totalShare; }
            set { _totalShare = value; }
        }
        /// <summary>
        /// 流通A股
        /// </summary>
        public long CShare
        {
            get { return _cShare; }
            set { _cShare = value; }
        }

        /// <summary>
        /// Alpha, R_Square, ErrorStandardDeviation, BetaStandardDeviation and ObserveCount come
        /// straight from the service columns Alpha, R2, NONSYSRISK, DEC_BETASTD and
        /// FA_BETASAMPLENUM, or from fixed positions in the positional converter.
        /// </summary>
        public double Alpha
        {
            get { return _alpha; }
            set { _alpha = value; }
        }

        public double R_Square
        {
            get { return _r_Square; }
            set { _r_Square = value; }
        }

        public double ErrorStandardDeviation
        {
            get { return _errorStandardDeviation; }
            set { _errorStandardDeviation = value; }
        }

        public double BetaStandardDeviation
        {
            get { return _betaStandardDeviation; }
            set { _betaStandardDeviation = value; }
        }

        public int ObserveCount
        {
            get { return _observeCount; }
            set { _observeCount = value; }
        }

        /// <summary>
        /// Filled from ZSZ or from the last positional column. The export conversion from company
        /// results never sets it, so those rows keep 0.
        /// </summary>
        public double TotalValue
        {
            get { return _totalValue; }
            set { _totalValue = value; }
        }
        

       

        #endregion

        //清 除
        public void Clear()
        {
            // Resets every field to the same value its initializer gives, including the empty
            // strings for code and name.
            _stockCd = "";
            _stockNm = "";

            _latestValue = 0;


            _originalBeta = 0;
            _adjuestBeta = 0;
            _eliminateLeverOriginalBeta = 0;
            _eliminateLeverAdjustBeta = 0;

            _alpha = 0;
            _r_Square = 0;
            _errorStandardDeviation = 0;
            _betaStandardDeviation = 0;
            _observeCount = 0;
            _totalShare = 0;
            _cShare = 0;
            _totalValue = 0;
        }

    }
}
