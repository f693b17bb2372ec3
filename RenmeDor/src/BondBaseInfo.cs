/*
 * Holds one bond's descriptive attributes and fills them from the first row of a query result
 * whose column names match the AllColumnName list. Each text value is converted to its field's
 * type, and empty values become null. Separately, the names placed in DisplayColumnList can be
 * turned into a one-row DataTable. DisplayColumnList must be assigned before that method is
 * called, because it is the only state the method reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace RenmeDor
{
    public class BondBaseInfo
    {
        /// <summary>
        /// 查询所有债券的列名
        /// </summary>
        private const string AllColumnName = "emCode,bondName,bondType,tradeMarket,issureDate,marketDate,startDate,dueDate,issurePeriod,issurePrice,frequency,guarantor,guarantyWay,bondRating,interestRate,issureVolume,remainYears,remainDays";
        /// <summary>
        /// 查询所有债券列的名规格
        /// </summary>
        public string QueryColumnInfo
        {
            // Returns the same column names that SetEntityFromDataTable looks up, so a query
            // selecting exactly these columns satisfies it.
            get { return AllColumnName; }
        }

        /// <summary>
        /// 债券代码
        /// </summary>
        public string BondCode;

        /// <summary>
        /// 债券名称
        /// </summary>
        public string BondName;

        /// <summary>
        /// 债券类型
        /// </summary>
        public string BondType;

        /// <summary>
        /// 交易市场
        /// </summary>
        public string TradeMarket;

        /// <summary>
        /// 发行日
        /// </summary>
        public DateTime? IssureDate;

        /// <summary>
        /// 上市日期
        /// </summary>
        public DateTime? MarketDate;

        /// <summary>
        /// 起息日
        /// </summary>
        public DateTime? StartDate;

        /// <summary>
        /// 到期日
        /// </summary>
        public DateTime? DueDate;

        /// <summary>
        /// 发行期限
        /// </summary>
        public float? IssurePeriod;

        /// <summary>
        /// 发行价格
        /// </summary>
        public float? IssurePrice;

        /// <summary>
        /// 付息频率
        /// </summary>
        public string Frequency;

        /// <summary>
        /// 担保方
        /// </summary>
        public string Guarantor;

        /// <summary>
        /// 担保方式
        /// </summary>
        public string GuarantyWay;

        /// <summary>
        /// 债券评级
        /// </summary>
        public string BondRating;

        /// <summary>
        /// 票面利率
        /// </summary>
        public float? InterestRate;

        /// <summary>
        /// 发行量
        /// </summary>
        public float? IssureVolume;

        /// <summary>
        /// 剩余年限
        /// </summary>
        public float? RemainYears;

        /// <summary>
        /// 剩余天数
        /// </summary>
        public int? RemainDays;

        /// <summary>
        /// 存放界面所选择的要显示的属性的列名
        /// </summary>
        public IList<string> DisplayColumnList;

        /// <summary>
        /// 设置DataTable
        /// </summary>
        /// <param name="dtSource"></param>
        public void SetEntityFromDataTable(DataTable dtSource)
        {
            // A null or row-less table returns early, leaving every field at its previous value.
            if (dtSource == null || dtSource.Rows.Count < 1)
                return;
            // Only row 0 is read and any further rows are ignored. A DBNull value prints as an
            // empty string, so text fields receive "" rather than null.
            this.BondCode = dtSource.Rows[0]["emCode"].ToString();
            this.BondName = dtSource.Rows[0]["bondName"].ToString();
            this.BondType = dtSource.Rows[0]["bondType"].ToString();
            this.TradeMarket = dtSource.Rows[0]["tradeMarket"].ToString();
            // Empty text, including DBNull, maps to null. Otherwise DateTime.Parse uses the
            // current culture and throws FormatException on unparseable text, leaving the fields
            // assigned so far already changed.
            this.IssureDate = string.IsNullOrEmpty(dtSource.Rows[0]["issureDate"].ToString()) ? null : DateTime.Parse(dtSource.Rows[0]["issureDate"].ToString());
            this.MarketDate = string.IsNullOrEmpty(dtSource.Rows[0]["marketDate"].ToString()) ? null : DateTime.Parse(dtSource.Rows[0]["marketDate"].ToString());
            this.StartDate = string.IsNullOrEmpty(dtSource.Rows[0]["startDate"].ToString()) ? null : DateTime.Parse(dtSource.Rows[0]["startDate"].ToString());
            this.DueDate = string.IsNullOrEmpty(dtSource.Rows[0]["dueDate"].ToString()) ? null : DateTime.Parse(dtSource.Rows[0]["dueDate"].ToString());
            // float.Parse follows the current culture's number format, so "5.5" gives 5.5f where
            // the decimal separator is a dot.
            this.IssurePeriod = string.IsNullOrEmpty(dtSource.Rows[0]["issurePeriod"].ToString()) ? null : float.Parse(dtSource.Rows[0]["issurePeriod"].ToString());
            this.IssurePrice = string.IsNullOrEmpty(dtSource.Rows[0]["issurePrice"].ToString()) ? null : float.Parse(dtSource.Rows[0]["issurePrice"].ToString());
            this.Frequency = dtSource.Rows[0]["frequency"].ToString();
            this.Guarantor = dtSource.Rows[0]["guarantor"].ToString();
            this.GuarantyWay = dtSource.Rows[0]["guarantyWay"].ToString();
            this.BondRating = dtSource.Rows[0]["bondRating"].ToString();
            // interestRate is the only column whose presence is checked. When it is absent,
            // InterestRate keeps its earlier value instead of becoming null.
            if (dtSource.Columns.Contains("interestRate"))
                this.InterestRate = string.IsNullOrEmpty(dtSource.Rows[0]["interestRate"].ToString()) ? null : float.Parse(dtSource.Rows[0]["interestRate"].ToString());
            this.IssureVolume = string.IsNullOrEmpty(dtSource.Rows[0]["issureVolume"].ToString()) ? null : float.Parse(dtSource.Rows[0]["issureVolume"].ToString());
            this.RemainYears = string.IsNullOrEmpty(dtSource.Rows[0]["remainYears"].ToString()) ? null : float.Parse(dtSource.Rows[0]["remainYears"].ToString());
            // int.Parse accepts whole numbers only, so text such as "12.5" throws FormatException.
            this.RemainDays = string.IsNullOrEmpty(dtSource.Rows[0]["remainDays"].ToString()) ? null : int.Parse(dtSource.Rows[0]["remainDays"].ToString());
        }
        /// <summary>
        /// 通过DisplayColumnList生成DataTable
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTableFromDisplayColumnList()
        {
            // Returns null, not an empty table, when nothing is selected, so callers must check
            // for null.
            if (this.DisplayColumnList == null || this.DisplayColumnList.Count<1)
                return null;
            DataTable temp = new DataTable();
            for (int i = 0; i < this.DisplayColumnList.Count; i++)
            {
                // Columns are named by position (column0, column1, …), and the selected names
                // become the row's values rather than its headers.
                temp.Columns.Add("column" + i.ToString());
            }
            DataRow temprow = temp.NewRow();
            for (int i = 0; i < this.DisplayColumnList.Count; i++)
            {
                temprow[i] = this.DisplayColumnList[i];
            }
            // Example: a DisplayColumnList of {"bondName","dueDate"} yields columns column0 and
            // column1 and one row holding "bondName" and "dueDate".
            temp.Rows.Add(temprow);
            return temp;
        }
    }
}
