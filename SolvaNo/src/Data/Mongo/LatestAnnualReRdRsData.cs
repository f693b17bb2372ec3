/*
 * Holds one security's latest annual dividend record: its identifiers, its security code, the pay
 * year and the dividend per share. FormateData fills only SecurityCode, PayYear and Des_Dps from
 * the first row of a table with SECURITYCODE, PAYYEAR and DEC_DPS columns. The Id and Eid values
 * change only through their setters. A null or empty table leaves every field as it was, so the
 * strings stay "" and the numbers stay 0 unless they were set before.
 */
using System;
using System.Data;

using SolvaNo.Common;
namespace SolvaNo.Data.Mongo
{
    public class LatestAnnualReRdRsData 
    {
        /// <summary>
        /// 唯一码
        /// </summary>
        private double _id = 0;
        /// <summary>
        /// 公司资产负债ID
        /// </summary>
        private double _fcrg_Balance_Eid = 0;

        /// <summary>
        /// 证券ID
        /// </summary>
        private int _cdsy_Secucode_Eid = 0;

        /// <summary>
        /// 分配方案ID
        /// </summary>
        private int _cpd_AssignScheme_Eid = 0;
        /// <summary>
        /// 证券代码
        /// </summary>
        private String _securityCode = "";

        /// <summary>
        /// 年度
        /// </summary>
        private String _payYear = "";
        /// <summary>
        /// 每股股利
        /// </summary>
        private double _des_Dps = 0;

        public double Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public double Fcrg_Balance_Eid
        {
            get { return _fcrg_Balance_Eid; }
            set { _fcrg_Balance_Eid = value; }
        }
        public int Cdsy_Secucode_Eid
        {
            get { return _cdsy_Secucode_Eid; }
            set { _cdsy_Secucode_Eid = value; }
        }

        public int Cpd_AssignScheme_Eid
        {
            get { return _cpd_AssignScheme_Eid; }
            set { _cpd_AssignScheme_Eid = value; }
        }
        public String SecurityCode
        {
            get { return _securityCode; }
            set { _securityCode = value; }
        }
        public String PayYear
        {
            get { return _payYear; }
            set { _payYear = value; }
        }
        public double Des_Dps
        {
            get { return _des_Dps; }
            set { _des_Dps = value; }
        }


        /// <summary>
        /// Reads only Rows[0] and ignores any later rows. A missing column makes the indexer throw,
        /// and the catch passes that exception on to the caller.
        /// </summary>
        public void FormateData(DataTable dtLatestAnnualReRdRs)
        {
            try
            {
                if (dtLatestAnnualReRdRs != null && dtLatestAnnualReRdRs.Rows.Count > 0)
                {
                    DataRow dr = dtLatestAnnualReRdRs.Rows[0];
                    // DBNull.ToString gives an empty string, so a null database value becomes ""
                    // here rather than null.
                    _securityCode = dr["SECURITYCODE"].ToString();
                    _payYear = dr["PAYYEAR"].ToString();
                    _des_Dps = DBDataConverter.ConvertToDouble(dr["DEC_DPS"]);
                }
                
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
