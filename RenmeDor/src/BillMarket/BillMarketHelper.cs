/*
 * Shared constants and static helpers for the bill-market grids. They cover comma-separated
 * caption and field-name lists that pair up by position, a term filter string and a fixed
 * background colour. They also build an HTML header row from a grid view's visible columns, take
 * the difference of two dates, and delete DataTable rows by column value.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;



namespace RenmeDor.BillMarket
{
    class BillMarketHelper
    {
        #region GridColumne captions and fieldname
        public const string TextQuanBu = "全部";
        public const string TextQiTa = "其他";
        public const int ZhuanTieBaoJia = 33;
        public const int HuiGouBaoJia = 34;
        public const string DateFormatString = "yyyyMMdd";
        public const string DateFormatStringOther = "yyyy-MM-dd";
        /// <summary>
        /// Captions and the matching FiledNames list below pair up by position after splitting on
        /// commas, so both must keep the same count and order; here eight captions map to Column0
        /// through Column7.
        /// </summary>
        public const string BillGrid0HeaderCaptions = "时间,方向,期限(天),利率(%),金额(百万元),承兑行类型,票据类型,质地品种";
        public const string BillGrid0HeaderFiledNames = "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7";

        public const string BillGrid2HeaderCaptions = "时间,报价机构,报价类型,期限,最新Shibor值(%),买入加点(bp),买入参考值(%),卖出加点(bp),卖出参考值(%)";
        public const string BillGrid2HeaderFiledNames = "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8";

        public const string BillGrid3HeaderCaptions = "成交时间,时间,方向,期限(天),利率(%),金额(百万元),承兑行类型,票据类型,质地品种";
        public const string BillGrid3HeaderFiledNames = "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8";


        public const string BillGrid5HeaderCaptions = "成交时间,时间,报价机构,报价类型,期限,最新Shibor值(%),买入加点(bp),买入参考值(%),卖出加点(bp),卖出参考值(%)";
        public const string BillGrid5HeaderFiledNames = "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8,Column9";

        #endregion

        #region Price Filter values
        /// <summary>
        /// Entries are separated by the full-width comma, and each one splits on '|' into a label
        /// and a value; the first and last entries have nothing after the bar.
        /// </summary>
        public const string BillTerm = "全部|，7天|7，21天|21，30天|30，60天|60，90天|90，150天|150，180天|180，360天|360，其他|";
        #endregion

        static Color _BackColor = Color.Black;
        /// <summary>
        /// Returns the same fixed RGB colour on every call and neither reads nor changes
        /// _BackColor.
        /// </summary>
        public static Color SetBackColor()
        {
            return Color.FromArgb(235, 236, 239);
        }

        /// <summary>
        /// Walks view.Columns in collection order and writes one cell per visible column's caption,
        /// so hidden columns are left out; the result is a one-row table with no body.
        /// </summary>
        public static string GetGridHeaderHtml(GridView view)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<tr>");
            foreach (GridColumn column in view.Columns)
            {
                if (column.Visible)
                {
                    sb.Append("<td>");
                    sb.Append(column.Caption);
                    sb.Append("</td>");
                }
            }
            sb.Append("</tr>");


            return "<table>" + sb.ToString() + "</table>";
        }

        /// <summary>
        /// Result is end minus start, so it is negative when end is earlier; for example, the 1st
        /// to the 8th of the same month gives 7 days.
        /// </summary>
        public static TimeSpan SpanDate(DateTime start, DateTime end)
        {
            TimeSpan span = end - start;

            return span;
        }

        /// <summary>
        /// With exactly one value, rows whose column text differs are deleted, so only matches
        /// remain; with several values, rows matching any of them are deleted instead; an empty
        /// array deletes nothing. Comparison uses ToString text, so a DBNull cell compares as an
        /// empty string.
        /// </summary>
        public static void FilterDataTable(string columne, DataTable dt, string[] values)
        {
            List<DataRow> delRowlst = new List<DataRow>();
            string colValue;
            foreach (DataRow dr in dt.Rows)
            {
                colValue = dr[columne].ToString();
                if (values.Length == 1)
                {
                    if (colValue != values[0])
                    {
                        delRowlst.Add(dr);
                    }
                }
                else
                {
                    foreach (string value in values)
                    {
                        if (value == colValue)
                            delRowlst.Add(dr);
                    }
                }
            }
            // Deletion waits until the scan has finished so the Rows collection is not changed
            // while foreach is enumerating it.
            foreach (DataRow dr in delRowlst)
            {
                dr.Delete();
            }

            delRowlst.Clear();

        }

        
    }


}
