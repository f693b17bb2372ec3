/*
 * Holds one stock's code, equity value and total market value, filled from a DataTable by
 * FormateData. FormateData reads only the first row and copies three columns into the backing
 * fields. Any exception is logged and swallowed, so a caller gets no signal of failure and must
 * rely on the default values. TDay, Id and Lico_Ys_Szzb_Eid are never filled here.
 */
using System;
using System.Data;
using LanraVel;
using SolvaNo.Common;

namespace SolvaNo.Data.Mongo
{
    /// <summary>
    /// 股票流通市值
    /// </summary>
    public class StockMarketValueData
    {
        private double _id = 0;
        /// <summary>
        /// MongoDB ObjId
        /// </summary>
        public double Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Defaults to 0 and is not filled by FormateData.
        /// </summary>
        private int _lico_Ys_Szzb_Eid = 0;
        public int Lico_Ys_Szzb_Eid
        {
            get { return _lico_Ys_Szzb_Eid; }
            set { _lico_Ys_Szzb_Eid = value; }
        }
        private string _stockCode = "";
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode
        {
            get { return _stockCode; }
            set { _stockCode = value; }
        }
        /// <summary>
        /// Stays DateTime.MinValue unless set from outside, because FormateData does not read a
        /// date column.
        /// </summary>
        private DateTime _tDay = DateTime.MinValue;
        public DateTime TDay
        {
            get { return _tDay; }
            set { _tDay = value; }
        }
        private double _gqjz = 0;
        /// <summary>
        /// 股权价值
        /// </summary>
        public double Gqjz
        {
            get { return _gqjz; }
            set { _gqjz = value; }
        }
        private double _zsz = 0;
        public double Zsz
        {
            get { return _zsz; }
            set { _zsz = value; }
        }
        /// <summary>
        /// 格式化数据
        /// </summary>
        /// <param name="dtStockMarketValue"></param>
        public void FormateData(DataTable dtStockMarketValue)
        {
            try
            {
                // A null or empty table leaves every field at its previous value.
                if (dtStockMarketValue != null && dtStockMarketValue.Rows.Count > 0)
                {
                    // Rows after the first are ignored.
                    DataRow row = dtStockMarketValue.Rows[0];
                    // A DBNull SecuCode becomes an empty string via ToString. If a later column is
                    // missing or fails to convert, this assignment has already happened, so the
                    // object is left partly updated.
                    _stockCode = row["SecuCode"].ToString();                    
                    _gqjz = DBDataConverter.ConvertToDouble(row["GQJZ"]);
                    _zsz = DBDataConverter.ConvertToDouble(row["ZSZ"]);                    
                }
            }
            catch (Exception ex)
            {
                // Three separate Info-level entries are written: a message, then the exception
                // text, then its stack trace.
                LogWriter.Write("估值计算器", "解析股票市值数据数据出错。", LogScope.Info);
                LogWriter.Write("估值计算器", ex.Message, LogScope.Info);
                LogWriter.Write("估值计算器", ex.StackTrace, LogScope.Info);
            }
        }
    }
}
