/*
 * Holds one-record snapshots of a stock's share counts and of a benchmark rate, each filled from
 * the first row of a DataTable by its FormateData method. Both classes keep their values in
 * private fields behind plain get/set properties, so callers can also set any value directly.
 * FormateData overwrites only the fields it reads from the table and leaves the rest, such as Id
 * and the Eid values, as they were. Errors while reading a row are written to the log under one
 * category and are not rethrown.
 */
using System;
using System.Data;

using LanraVel;
using SolvaNo.Common;


namespace SolvaNo.Data.Mongo
{
    public class StockShareData
    {
        private double _id = 0;
        //私有的变量保存ID键值为“_id”
        public double Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Not read by FormateData; it stays 0 unless a caller sets it.
        /// </summary>
        private int _cphs_Struct_Eid = 0;//个股流通股本及总股本的结构化数据Eid
        /// <summary>
        /// 个股流通股本及总股本的结构化数据Eid
        /// </summary>
        public int Cphs_Struct_Eid
        {
            get { return _cphs_Struct_Eid; }
            set { _cphs_Struct_Eid = value; }
        }

        private int _cdsy_Secucode_Eid = 0;//个股Eid
        /// <summary>
        /// 个股Eid
        /// </summary>
        public int Cdsy_Secucode_Eid
        {
            get { return _cdsy_Secucode_Eid; }
            set { _cdsy_Secucode_Eid = value; }
        }

        /// <summary>
        /// Not filled by FormateData even though the table row carries the security code, so it
        /// stays empty unless set directly.
        /// </summary>
        private string _companyCode = "";
        /// <summary>
        /// 公司代码
        /// </summary>
        public string CompanyCode
        {
            get { return _companyCode; }
            set { _companyCode = value; }
        }

        private string _securityCode = "";
        /// <summary>
        /// 证券代码
        /// </summary>
        public string SecurityCode
        {
            get { return _securityCode; }
            set { _securityCode = value; }
        }

        private DateTime _changeDate = DateTime.MinValue;
        /// <summary>
        /// 变更日期
        /// </summary>
        public DateTime ChangeDate
        {
            get { return _changeDate; }
            set { _changeDate = value; }
        }

        private int _totalShare = 0;
        /// <summary>
        /// 总股本
        /// </summary>
        public int TotalShare
        {
            get { return _totalShare; }
            set { _totalShare = value; }
        }

        private int _cShare = 0;
        /// <summary>
        /// 流通股本
        /// </summary>
        public int CShare
        {
            get { return _cShare; }
            set { _cShare = value; }
        }

        /// <summary>
        /// 解析是数据
        /// </summary>
        public void FormateData(DataTable dtStockShare)
        {
            // Only Rows[0] is read, and any further rows are ignored. With a null table or zero
            // rows nothing is assigned, and the object keeps its previous or default values.
            try
            {
                if (dtStockShare != null && dtStockShare.Rows.Count > 0)
                {
                    DataRow currentRow = dtStockShare.Rows[0];

                    // Fields are written one at a time. If a later column is missing or fails to
                    // convert, the exception is caught below and the fields already assigned keep
                    // their new values, leaving a partly updated object. A DBNull security code
                    // becomes an empty string through ToString.
                    _securityCode = currentRow["SECURITYCODE"].ToString();
                    _changeDate = DBDataConverter.ConvertToDateTime(currentRow["CHANGEDATE"]);
                    _totalShare = DBDataConverter.ConvertToInt(currentRow["TOTALSHARE"]);
                    _cShare = DBDataConverter.ConvertToInt(currentRow["CSHARE"]);
                }
            }
            catch (Exception exError)
            {
                // Three separate entries are logged: a fixed message, then the exception message,
                // then its stack trace. The caller gets no return value or exception telling it
                // that parsing failed.
                LogWriter.Write("估值计算器", "解析股票流通股本及总股本数据出错。", LogScope.Error);
                LogWriter.Write("估值计算器", exError.Message, LogScope.Error);
                LogWriter.Write("估值计算器", exError.StackTrace, LogScope.Error);
            }
        }
    }

    public class RFintRateData
    {
        private double _id = 0;
        //私有的变量保存ID键值为“_id”
        public double Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Held as a double here, while the share class keeps its Eid values as int.
        /// </summary>
        private double _mmkt_Rt_Bnchrate_Eid = 0;//利率基准结构化数据Eid
        /// <summary>
        /// 利率基准结构化数据Eid
        /// </summary>
        public double Mmkt_Rt_Bnchrate_Eid
        {
            get { return _mmkt_Rt_Bnchrate_Eid; }
            set { _mmkt_Rt_Bnchrate_Eid = value; }
        }

        private DateTime _execDate = DateTime.MinValue;
        /// <summary>
        /// 执行日期
        /// </summary>
        public DateTime ExecDate
        {
            get { return _execDate; }
            set { _execDate = value; }
        }

        private string _rate_Nm = "";
        /// <summary>
        /// 基准利率名称
        /// </summary>
        public string Rate_Nm
        {
            get { return _rate_Nm; }
            set { _rate_Nm = value; }
        }

        private double _rate = 0;
        /// <summary>
        /// 基准利率
        /// </summary>
        public double Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }

        /// <summary>
        /// 解析是数据
        /// </summary>
        public void FormateData(DataTable dtRFintRate)
        {
            // Follows the same pattern as the share parser: only the first row is used, and
            // nothing changes on null or empty input. The order EXECDATE, STR_RATENAME, RATE
            // decides which fields are already set if a later read throws.
            try
            {
                if (dtRFintRate != null && dtRFintRate.Rows.Count > 0)
                {
                    DataRow currentRow = dtRFintRate.Rows[0];

                    _execDate = DBDataConverter.ConvertToDateTime(currentRow["EXECDATE"]);
                    _rate_Nm = currentRow["STR_RATENAME"].ToString();
                    _rate = DBDataConverter.ConvertToDouble(currentRow["RATE"]);
                }
            }
            catch (Exception exError)
            {
                LogWriter.Write("估值计算器", "解析无风险利率数据出错。", LogScope.Error);
                LogWriter.Write("估值计算器", exError.Message, LogScope.Error);
                LogWriter.Write("估值计算器", exError.StackTrace, LogScope.Error);
            }
        }
    }
}
