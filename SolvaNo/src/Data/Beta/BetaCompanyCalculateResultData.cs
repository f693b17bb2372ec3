/*
 * Holds one stock's Beta results and offers two static builders that fill them in different ways.
 * CalBetaOtherIndex fills every field from the first row of a Beta index table. It prefers a
 * supplied beta over the table's DEC_BETA column and derives each adjusted value as raw × 0.67 +
 * 0.33. CalBetaIndex sets only the raw and adjusted Beta, taking both from BetaCalculateUtil, and
 * leaves the other fields at zero. Clear returns all nine fields to zero, matching a fresh
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace SolvaNo.Data.Beta
{
    /// <summary>
    /// 个股Beta计算结果数据
    /// 【原始Beta】-计算获得
    /// 【调整Beta】-计算获得
    /// 【剔除杠杆原始Beta】-计算获得
    /// 【剔除杠杆调整Beta】-计算获得
    /// """""""""""""""""""""""""""""""""
    /// 【截距项】-和WIND用一个 
    /// 【拟合优度】-和WIND用一个
    /// 【标准误差】-和WIND用一个
    /// 【BETA 标准误】-计算获得
    /// 【观测数】-和WIND用一个
    /// （在保存的过程当中需要通过判断)
    /// </summary>
    [Serializable]
    public class BetaCompanyCalculateResultData
    {
        private double _originalBeta = 0;//原始Beta
        private double _adjuestBeta = 0;//调整Beta
        private double _eliminateLeverOriginalBeta = 0;//剔除杠杆原始Beta
        private double _eliminateLeverAdjustBeta = 0;//剔除杠杆调整Beta

        private double _alpha = 0;//截距项
        private double _r_Square = 0;//拟合优度
        private double _errorStandardDeviation = 0;//标准误差 
        
        private double _betaStandardDeviation = 0;//BETA 标准误
        
        private int _observeCount = 0;//观测数

        public double OriginalBeta
        {
            get { return _originalBeta; }
            set { _originalBeta = value; }
        }
        public double AdjuestBeta
        {
            get { return _adjuestBeta; }
            set { _adjuestBeta = value; }
        }
        public double EliminateLeverOriginalBeta
        {
            get { return _eliminateLeverOriginalBeta; }
            set { _eliminateLeverOriginalBeta = value; }
        }
        public double EliminateLeverAdjustBeta
        {
            get { return _eliminateLeverAdjustBeta; }
            set { _eliminateLeverAdjustBeta = value; }
        }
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
        /// Lets the object be reused: after this call every result reads as 0, just as on a newly
        /// created instance.
        /// </summary>
        public void Clear()
        {
            _originalBeta = 0;//原始Beta
            _adjuestBeta = 0;//调整Beta
            _eliminateLeverOriginalBeta = 0;//剔除杠杆原始Beta
            _eliminateLeverAdjustBeta = 0;//剔除杠杆调整Beta

            _alpha = 0;//截距项
            _r_Square = 0;//拟合优度
            _errorStandardDeviation = 0;//标准误差 

            _betaStandardDeviation = 0;//BETA 标准误

            _observeCount = 0;//观测数
        }

        /// <summary>
        /// 衡量个股的单个beta时，可以通过gta数据库的剔除杠杆Beta来计算，传入参数是dblBeta
        /// </summary>
        /// <param name="conditionData"></param>
        /// <param name="dblBeta"></param>
        /// <returns></returns>
        //计算BETA（原始BETA、调整BETA、剔除杠杆原始BETA、剔除杠杆调整BETA）之外的数据
        public static BetaCompanyCalculateResultData CalBetaOtherIndex(BetaCompanyConditionData conditionData, List<BetaOriginData> lstBetaData, DataTable dtBetaIndex, double[] dblBeta)
        {
            // When the table is null or empty, this all-zero result is returned instead of
            // failing. conditionData and lstBetaData are never read in this method.
            BetaCompanyCalculateResultData calculateData = new BetaCompanyCalculateResultData();
            if (dtBetaIndex != null && dtBetaIndex.Rows.Count > 0)
            {
                // Only the first row is used; any further rows are ignored.
                DataRow dr = dtBetaIndex.Rows[0];
                // A non-empty dblBeta wins over the table, and only its first element is taken. If
                // dblBeta is empty and the table has no DEC_BETA column, the raw Beta stays 0.
                if (dblBeta != null && dblBeta.Length > 0)
                {
                    calculateData.OriginalBeta = dblBeta[0];
                }
                else if (dtBetaIndex.Columns.Contains("DEC_BETA"))
                {
                    calculateData.OriginalBeta = DBDataConverter.ConvertToDouble(dr["DEC_BETA"]);
                }
                // A raw Beta of exactly 0 is treated as absent and copied unchanged, so the
                // adjusted Beta stays 0 rather than becoming 0.33.
                if (0 == calculateData.OriginalBeta)//原始Beta
                {
                    calculateData.AdjuestBeta = calculateData.OriginalBeta;
                }
                else
                {
                    // Pulls the raw Beta toward 1. For example, a raw Beta of 1.5 gives 1.5 × 0.67
                    // + 0.33 = 1.335, while a raw Beta of 1 stays 1.
                    calculateData.AdjuestBeta = calculateData.OriginalBeta * 0.67 + 0.33;
                }

                // Unlike DEC_BETA, this column and those read below are taken without a Contains
                // check. The table must therefore carry DEC_TBETA, Alpha, R2, NONSYSRISK,
                // DEC_BETASTD and FA_BETASAMPLENUM, or the DataRow indexer throws.
                calculateData.EliminateLeverOriginalBeta = DBDataConverter.ConvertToDouble(dr["DEC_TBETA"]);//剔除杠杆原始Beta
                if (0 == calculateData.EliminateLeverOriginalBeta)
                {
                    calculateData.EliminateLeverAdjustBeta = calculateData.EliminateLeverOriginalBeta;
                }
                else
                {
                    // Uses the same adjustment as the raw Beta. For example, 0.8 × 0.67 + 0.33 =
                    // 0.866.
                    calculateData.EliminateLeverAdjustBeta = calculateData.EliminateLeverOriginalBeta * 0.67 + 0.33;//剔除杠杆调整Beta
                }

                calculateData.Alpha = DBDataConverter.ConvertToDouble(dr["Alpha"]);
                calculateData.R_Square = DBDataConverter.ConvertToDouble(dr["R2"]);
                // The error standard deviation is filled from the NONSYSRISK column.
                calculateData.ErrorStandardDeviation = DBDataConverter.ConvertToDouble(dr["NONSYSRISK"]);

                calculateData.BetaStandardDeviation = DBDataConverter.ConvertToDouble(dr["DEC_BETASTD"]);
                calculateData.ObserveCount = DBDataConverter.ConvertToInt(dr["FA_BETASAMPLENUM"]);
            }

            return calculateData;
        }

        /// <summary>
        /// 衡量个股的单个beta时，不能通过剔除杠杆Beta来计算，只能通过标准指数传入的数据，用线性回归计算来计算回归值
        /// </summary>
        /// <param name="lstBetaData"></param>
        /// <returns></returns>
        public static BetaCompanyCalculateResultData CalBetaIndex(List<BetaOriginData> lstBetaData)
        {
            // Only the two Beta fields are set. The unlevered Betas, Alpha, R², both standard
            // errors and the observation count all remain 0.
            BetaCompanyCalculateResultData calculateData = new BetaCompanyCalculateResultData();
            //原始Beta
            calculateData.OriginalBeta = SolvaNo.Calculate.Beta.BetaCalculateUtil.CalOriginalBeta(lstBetaData);
            //调整Beta
            calculateData.AdjuestBeta = SolvaNo.Calculate.Beta.BetaCalculateUtil.CalAdjustBeta(calculateData.OriginalBeta);

            return calculateData;
        }
    }
}
