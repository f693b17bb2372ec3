/*
 * Converts between index-constituent records and DataTables and resolves weight-rule names. A
 * block table's code and short-name columns become new add-type records, and records become rows
 * numbered from 1 with a weight and the current time. One overload refreshes each record through
 * DataRetriverHelper and reads the weight by reflection from a property named at run time; the
 * other uses each record's stored Weight.
 */
namespace QualaFen.Utility
{
    using DevExpress.XtraGrid.Columns;
    using QualaFen.Models;
    using RenviLin;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;

    public sealed class DataTransformHelper
    {
        private const string BlockReturnTableColumnNamrID = "SECURITYCODE";//特别注意：这个ID是板块成分表返回的，与板块表中的其他ID是不同的；
        private const string BlockReturnTableColumnNameName = "SECURITYSHORTNAME";

        #region TransformRecord2Table
        /// <summary>
        /// RecordList=>DataTable
        /// </summary>
        /// <returns></returns>
        public static DataTable TransformRecord2Table(List<InOutRecord> records, string weightPropertyName)
        {
            // Both TransformRecord2Table overloads share this layout: Seq is int and BringIntoDate
            // is DateTime, while the other columns default to string, so Weight is held as text.
            DataTable dt = new DataTable();
            DataColumn col = dt.Columns.Add("Seq", typeof(int));
            dt.Columns.Add("VarietyCode");
            dt.Columns.Add("VarietyName");
            dt.Columns.Add("Weight");
            dt.Columns.Add("BringIntoDate", typeof(DateTime));

            int cnt = records.Count;
            DataRow row = null;
            for (int index = 0; index < cnt; ++index)
            {
                row = dt.NewRow();
                row[0] = index + 1;

                // Code and name are read before the next line swaps CurrentVarietyInfo, so the row
                // shows the values the record held on entry.
                string varietyCode = records[index].CurrentVarietyInfo.CurrentVariety.VarietyCode;//这里做了个动作，为了保留程序中才证券代码的原始动态信息
                string varietyName = records[index].CurrentVarietyInfo.CurrentVariety.VarietyName;

                // Replaces the info inside the caller's list, with one lookup per record, so the
                // caller sees the refreshed info after this returns.
                records[index].CurrentVarietyInfo = DataRetriverHelper.GetLatestVarietyTradeInfoVariety(records[index].CurrentVarietyInfo.CurrentVariety);

                row[1] = varietyCode;
                row[2] = varietyName;
                // For example, weightPropertyName "TotalShare" yields that property of the
                // refreshed info, converted to text.
                row[3] = GetValue(records[index].CurrentVarietyInfo,weightPropertyName);//流通市值
                // Every row gets the current time, not a date stored on the record.
                row[4] = DateTime.Now;
                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// _blockRetrun=>InOurRecordList
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static List<InOutRecord> TransformBloakTable2Record(DataTable dt)
        {
            List<InOutRecord> records = new List<InOutRecord>();
            int cnt = dt.Rows.Count;
            for (int i = 0; i < cnt; ++i)
            {
                // Both column names must exist in dt, or indexing the row throws.
                string varietyID = dt.Rows[i][BlockReturnTableColumnNamrID].ToString();
                string varietyName = dt.Rows[i][BlockReturnTableColumnNameName].ToString();

                //模拟数据，这些数据都是假的，都没有使用，用多少就要动态查找多少，这么做的目的是为了方便代码重用
                InOutRecord record = new InOutRecord()
                {
                    CurrentVarietyInfo = new VarietyDynamicInfo() { CurrentVariety = new Variety() { VarietyCode = varietyID, VarietyName = varietyName, SecuritiesIndustry = varietyName + "SecuritiesIndustry", ShenyinWanguoIndustry = varietyName + "ShenyinWanguoIndustry" }, TotalShare = i + 1 },
                    Operate = OperateType.Add,
                    OperateDate = DateTime.Now
                };

                records.Add(record);
            }

            return records;
        }

        /// <summary>
        /// RecordList=>DataTable
        /// </summary>
        /// <returns></returns>
        public static DataTable TransformRecord2Table(List<InOutRecord> records)
        {
            // Uses the same layout as the other overload but does no lookup: Weight comes straight
            // from each record, and the records are left unchanged.
            DataTable dt = new DataTable();
            DataColumn col = dt.Columns.Add("Seq", typeof(int));
            dt.Columns.Add("VarietyCode");
            dt.Columns.Add("VarietyName");
            dt.Columns.Add("Weight");
            dt.Columns.Add("BringIntoDate", typeof(DateTime));

            int cnt = records.Count;
            DataRow row = null;
            for (int index = 0; index < cnt; ++index)
            {
                row = dt.NewRow();
                row[0] = index + 1;
                Variety variety = records[index].CurrentVarietyInfo.CurrentVariety;
                row[1] = variety.VarietyCode;
                row[2] = variety.VarietyName;
                row[3] = records[index].Weight;//流通市值
                row[4] = DateTime.Now;
                dt.Rows.Add(row);
            }

            return dt;
        }
        #endregion

        #region 从VarietyDynamicInfo对象中找到weightPropertyName属性值


        /// <summary>
        /// 从VarietyDynamicInfo对象找到propertyName的对应的值
        /// </summary>
        /// <param name="variety"></param>
        /// <param name="weightPropertyName"></param>
        /// <returns></returns>
        private static string GetValue(VarietyDynamicInfo variety, string weightPropertyName)
        {
            // Uses the runtime type, so subclass properties are found too; weightPropertyName must
            // name a public instance property whose value is non-null, since p and v are used
            // without checks.
            Type t = variety.GetType();
            PropertyInfo p = t.GetProperty(weightPropertyName);
            object v = p.GetValue(variety, null);
            return v.ToString();
        }
        #endregion

        #region 获取权重规则的名称
        /// <summary>
        /// 获取权重规则的名称
        /// </summary>
        /// <returns></returns>
        public static string GetWeightName(IndexCategory indexType,int weightGroupSelectIndex)
        {
            // The radio index is taken as a position in that category's key sequence, so the radio
            // order must match the key order; an index at or past the key count makes ElementAt
            // throw.
            Enum v = Const.IndexWeightTypesDic[indexType].Keys.ElementAt(weightGroupSelectIndex);
            string weightName = v.ToString();

            return weightName;
        }
        #endregion
    }
}
