/*
 * Holds one security's balance-sheet figures used when removing financial leverage. FormateData
 * fills only the code, net debt, total liabilities and parent equity, taken from the first row of
 * a table. Every other figure, including Id, changes only through its property and otherwise stays
 * 0. Parsing errors are logged and swallowed, so a failed call can leave some fields set and
 * others unchanged.
 */
using System;
using System.Data;

namespace SolvaNo.Data.Mongo
{
    public class FinancialData
    {
        private String _securityCode = "";
        /// <summary>
        /// Uninitialized doubles default to 0, so an unset figure reads as 0 rather than as
        /// missing.
        /// </summary>
        private double _id;
        private double _netDebt;
        private double _sumLiab;
        private double _sumParentEquity;
        private double _stBorrow;
        private double _nonLliabOneYear;
        private double _ltBorrow;
        private double _monetaryFund;
        private double _tradeFasset;
        private double _billPay;
        private double _otherLliab;
        private double _otherNonLliab;        
       
        /// <summary>
        /// 优化后的ID
        /// </summary>
        public double Id
        {
            get { return _id; }
            set { _id = value; }
        }
       
        /// <summary>
        /// 公司代码
        /// </summary>
        public string SecurityCode
        {
            get { return _securityCode; }
            set { _securityCode = value; }
        }
                      

        /// <summary>
        /// 期末净债务 _netDebt
        /// </summary>
        public double NetDebt
        {
            get { return _netDebt; }
            set { _netDebt = value; }
        }

        /// <summary>
        /// 期末负债总额_sumLiab
        /// </summary>
        public double SumLiab
        {
            get { return _sumLiab; }
            set { _sumLiab = value; }
        }

        /// <summary>
        /// 期末归属母公司股东权利总额_sumParentEquity
        /// </summary>
        public double SumParentEquity
        {
            get { return _sumParentEquity; }
            set { _sumParentEquity = value; }
        }

        /// <summary>
        /// 期末短期借款_stBorrow
        /// </summary>
        public double StBorrow
        {
            get { return _stBorrow; }
            set { _stBorrow = value; }
        }

        /// <summary>
        /// 期末一年内到期的非流动负债_nonLliabOneYear
        /// </summary>
        public double NonLliabOneYear
        {
            get { return _nonLliabOneYear; }
            set { _nonLliabOneYear = value; }
           
            
        }

        /// <summary>
        /// 期末长期借款_ltBorrow
        /// </summary>
        public double LtBorrow
        {
            get { return _ltBorrow; }
            set { _ltBorrow = value; }
        }


        /// <summary>
        /// 期末货币资金_monetaryFund
        /// </summary>
        public double MonetaryFund
        {
            get { return _monetaryFund; }
            set { _monetaryFund = value; }
        }

        /// <summary>
        /// 期末交易性金融资产_tradeFasset
        /// </summary>
        public double TradeFasset
        {
            get { return _tradeFasset; }
            set { _tradeFasset = value; }
        }

        /// <summary>
        /// 期末应付票据_billPay
        /// </summary>
        public double BillPay
        {
            get { return _billPay; }
            set { _billPay = value; }
        }
                

        /// <summary>
        /// 期末其他流动负债_otherLliab
        /// </summary>
        public double OtherLliab
        {
            get { return _otherLliab; }
            set { _otherLliab = value; }
        }
                       

        /// <summary>
        /// 期末其他非流动负债_otherNonLliab
        /// </summary>
        public double OtherNonLliab
        {
            get { return _otherNonLliab; }
            set { _otherNonLliab = value; }
        }


        /// <summary>
        /// 填充表格数据
        /// </summary>
        /// <param name="dtFinancial"></param>
        public void FormateData(DataTable dtFinancial)
        {
            try
            {
                // A null or empty table changes nothing.
                if (dtFinancial != null && dtFinancial.Rows.Count > 0)
                {
                    // Only the first row is read, and any further rows are ignored.
                    DataRow dr = dtFinancial.Rows[0];

                    // Fields are assigned one by one. If a column is missing, the values assigned
                    // before it are kept and the later fields keep their previous values.
                    this._securityCode = dr["SecuCode"].ToString();
                    this._netDebt = DBDataConverter.ConvertToDouble(dr["JZW"]);
                    this._sumLiab = DBDataConverter.ConvertToDouble(dr["SUMLIAB"]);
                    this._sumParentEquity = DBDataConverter.ConvertToDouble(dr["SUMPARENTEQUITY"]);
                }

            }
            catch (Exception ex)
            {
                // Failures are logged under the same category as the service query errors and are
                // not rethrown. Callers can detect them only by inspecting the values.
                LanraVel.LogWriter.Write("估值计算器", "解析剔除财务杠杆相关财务数据出错。", LanraVel.LogScope.Error);
                LanraVel.LogWriter.Write("估值计算器", ex.Message, LanraVel.LogScope.Error);
                LanraVel.LogWriter.Write("估值计算器", ex.StackTrace, LanraVel.LogScope.Error);
            }
            
        }

        /// <summary>
        /// Leaves every field at its default: an empty code and 0 for each figure.
        /// </summary>
        public FinancialData()
        {
        }
    }
}
