/*
 * Reads component categories and component records from two data sources and returns them as
 * DataTables. Lookups by category code or id fetch the whole component source and narrow it in
 * memory with FilterDataTable, which copies matching rows into an empty clone of the table.
 * GetOfficeInformation fetches categories and STATUS 1 components in one query and joins them on
 * CATEGORYCODE through GenerateCombineInfo into TempObject records. It then rebuilds those records
 * as a new 13-column table that adds each category's PID.
 */
using System;
using System.Collections.Generic;
using CyriTo;
using System.Data;
using LanraVel;

namespace BrisaTia.Dao
{
    public class OfficeComponentDao
    {
        private static IApp app = ServiceHelper.GetService<IApp>();

        public static DataTable GetOfficeType()
        {
            List<DataTransmission> dtList = new List<DataTransmission>();
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = "OFF_WORDCOMCATEGORY";
            // The result table is read back from the DataSet by this same name, so the two strings
            // must stay equal.
            dataTransmission.DataTableName = "OFF_WORDCOMCATEGORY";
            dtList.Add(dataTransmission);

            using (DataSet ds = app.DataQuery.Query(dtList))
            {
                return ds.Tables["OFF_WORDCOMCATEGORY"];
            }
        }
        /// <summary>
        /// 根据类型编码获取编辑器信息
        /// </summary>
        /// <param name="ccode"></param>
        /// <returns></returns>
        public static DataTable GetOfficeInformationByCategoryCode(string ccode)
        {
            List<DataTransmission> dtList = new List<DataTransmission>();
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = "OFF_WORDCOMINFORMATION";
            dataTransmission.DataTableName = "OFF_WORDCOMINFORMATION";
            dtList.Add(dataTransmission);
            // No filter is sent: every component row is fetched and narrowed in memory below.
            DataSet ds = app.DataQuery.Query(dtList);
            DataTable dt = ds.Tables["OFF_WORDCOMINFORMATION"];
            // CATEGORYCODE is compared as text, ignoring case.
            return FilterDataTable(dt, ccode, "CATEGORYCODE", "String");                                                                 

        }
        /// <summary>
        /// Copies the rows of dt whose fieldName column equals categoryCode into a new table with
        /// dt's schema. "String" compares text ignoring case, so "a01" matches "A01". "Int64"
        /// parses both sides as long, so "007" matches 7, and non-numeric text on either side
        /// throws FormatException. Any other fieldType leaves flag false, so no row is copied. The
        /// result is an empty table, not null, when nothing matches, and dt must not be null.
        /// </summary>
        private static DataTable FilterDataTable(DataTable dt, string categoryCode, string fieldName, string fieldType)
        {
            Boolean flag = false;
            DataTable tdt = dt.Clone(); //复制dataset dt 的所有结构，创建dataset tdt
            tdt.Clear();                //清空dataset tdt 中的全部行 
            for (int i = 0; i < dt.Rows.Count; i++) //循环dataset dt 中的全部row
            {
                DataRow dr = dt.Rows[i];        //声明并实例化赋值dataset dt中的指定DataRow
                if (fieldType.Equals("String"))
                {
                    flag = (String.Compare(dr[fieldName].ToString(), categoryCode, true) == 0);
                }
                else if (fieldType.Equals("Int64"))
                {
                    flag = long.Parse(dr[fieldName].ToString()) == long.Parse(categoryCode);
                }
                if (flag == true)               //如果循环的dataset dt 中的指定DataRow 中的与 需要的内容相同是  
                {
                    // ImportRow copies values and row state into tdt; adding dr itself would throw
                    // because it already belongs to dt.
                    tdt.ImportRow(dr);         //把该数据添加到新的DataTable tdt 中
                }
            }
            return tdt;                           //返回新的DataTable tdt
        }

        public static DataTable GetOfficeInformationById(string id)
        {
            List<DataTransmission> dtList = new List<DataTransmission>();
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = "OFF_WORDCOMINFORMATION";
            dataTransmission.DataTableName = "OFF_WORDCOMINFORMATION";
            dtList.Add(dataTransmission);
            DataSet ds = app.DataQuery.Query(dtList);
            DataTable dt = ds.Tables["OFF_WORDCOMINFORMATION"];
            // ID is matched numerically, so id must parse as a long.
            return FilterDataTable(dt, id, "ID", "Int64"); 
        }
        /// <summary>
        /// 获取编辑器列表信息
        /// </summary>
        /// <returns></returns>
        public static DataTable GetOfficeInformation()
        {
            List<DataTransmission> dtList = new List<DataTransmission>();
            List<Expression> eList = new List<Expression>();
            DataTransmission dataTransmissionCategory = new DataTransmission();
            dataTransmissionCategory.DataSource = "OFF_WORDCOMCATEGORY";
            dataTransmissionCategory.DataTableName = "OFF_WORDCOMCATEGORY";
            dtList.Add(dataTransmissionCategory);
            DataTransmission dataTransmissionInfomation = new DataTransmission();
            dataTransmissionInfomation.DataSource = "OFF_WORDCOMINFORMATION";
            dataTransmissionInfomation.DataTableName = "OFF_WORDCOMINFORMATION";
            // Only components with STATUS 1 are requested; categories are fetched whole.
            eList.Add(Expression.Eq("STATUS",1));
            dataTransmissionInfomation.Filters = eList;
            dtList.Add(dataTransmissionInfomation);
            DataSet ds = app.DataQuery.Query(dtList);
            DataTable dtInfo = ds.Tables["OFF_WORDCOMINFORMATION"];
            DataTable dtType = ds.Tables["OFF_WORDCOMCATEGORY"];
            // Components whose CATEGORYCODE has no category are dropped, and a component matching
            // several category rows appears once per match.
            List<TempObject> list = GenerateCombineInfo(dtInfo, dtType);
            // Columns are added without a type, so they are string columns and the long and
            // DateTime values are stored converted to text.
            DataTable combineDt = new DataTable();
            combineDt.Columns.Add("ID");
            combineDt.Columns.Add("CATEGORYCODE");
            combineDt.Columns.Add("CNAME");
            combineDt.Columns.Add("ENAME");
            combineDt.Columns.Add("CONFIGXML");
            combineDt.Columns.Add("PARAMETERS");
            combineDt.Columns.Add("STATUS");
            combineDt.Columns.Add("NOTES");
            combineDt.Columns.Add("ENTRYTIME");
            combineDt.Columns.Add("UPDATETIME");
            combineDt.Columns.Add("UPDATEID");
            combineDt.Columns.Add("UPDATEPERSON");
            combineDt.Columns.Add("PID");
            foreach (TempObject item in list)
            {
                // Values are set by position, so indexes 0 to 12 must follow the order in which
                // the columns were added. PID at position 12 comes from the category row, and all
                // other values come from the component row.
                DataRow dr = combineDt.NewRow();
                dr[0] = item.ID;
                dr[1] = item.CATEGORYCODE;
                dr[2] = item.CNAME;
                dr[3] = item.ENAME;
                dr[4] = item.CONFIGXML;
                dr[5] = item.PARAMETERS;
                dr[6] = item.STATUS;
                dr[7] = item.NOTES;
                dr[8] = item.ENTRYTIME;
                dr[9] = item.UPDATETIME;
                dr[10] = item.UPDATEID;
                dr[11] = item.UPDATEPERSON;
                dr[12] = item.PID;
                combineDt.Rows.Add(dr);
            }
            return combineDt;
        }

        /// <summary>
        /// Carries one joined row, with typed values, from GenerateCombineInfo to the table
        /// rebuild; it has no behaviour beyond its properties.
        /// </summary>
        private class TempObject
        {
            private long id;

            public long ID
            {
                get { return id; }
                set { id = value; }
            }
            private string cATEGORYCODE;

            public string CATEGORYCODE
            {
                get { return cATEGORYCODE; }
                set { cATEGORYCODE = value; }
            }
            private string cNAME;

            public string CNAME
            {
                get { return cNAME; }
                set { cNAME = value; }
            }
            private string eNAME;

            public string ENAME
            {
                get { return eNAME; }
                set { eNAME = value; }
            }
            private string cONFIGXML;

            public string CONFIGXML
            {
                get { return cONFIGXML; }
                set { cONFIGXML = value; }
            }
            private string pARAMETERS;

            public string PARAMETERS
            {
                get { return pARAMETERS; }
                set { pARAMETERS = value; }
            }
            private long sTATUS;

            public long STATUS
            {
                get { return sTATUS; }
                set { sTATUS = value; }
            }
            private string nOTES;

            public string NOTES
            {
                get { return nOTES; }
                set { nOTES = value; }
            }
            private DateTime eNTRYTIME;

            public DateTime ENTRYTIME
            {
                get { return eNTRYTIME; }
                set { eNTRYTIME = value; }
            }
            private DateTime uPDATETIME;

            public DateTime UPDATETIME
            {
                get { return uPDATETIME; }
                set { uPDATETIME = value; }
            }
            private long uPDATEID;

            public long UPDATEID
            {
                get { return uPDATEID; }
                set { uPDATEID = value; }
            }
            private long uPDATEPERSON;

            public long UPDATEPERSON
            {
                get { return uPDATEPERSON; }
                set { uPDATEPERSON = value; }
            }
            private long pID;

            public long PID
            {
                get { return pID; }
                set { pID = value; }
            }
        }
        /// <summary>
        /// 合并两个表生成新的DataTable
        /// </summary>
        /// <param name="dtInfo"></param>
        /// <param name="dtType"></param>
        /// <returns></returns>
        private static List<TempObject> GenerateCombineInfo(DataTable dtInfo, DataTable dtType)
        {
            List<TempObject> templist = new List<TempObject>();
            // Nested-loop join: every component row is compared with every category row, e.g. 50 ×
            // 8 = 400 comparisons.
            for (int i = 0; i < dtInfo.Rows.Count; i++)
            {
                for (int j = 0; j < dtType.Rows.Count; j++)
                {
                    // Equals on boxed values needs both columns to hold the same runtime type; a
                    // string code never equals a numeric one.
                    if (dtInfo.Rows[i]["CATEGORYCODE"].Equals(dtType.Rows[j]["CATEGORYCODE"]))
                    {
                        TempObject temp = new TempObject();
                        // A DBNull or empty column gives "" from ToString, which makes long.Parse
                        // and DateTime.Parse throw FormatException. So each joined row needs ID,
                        // STATUS, UPDATEID, UPDATEPERSON, ENTRYTIME and UPDATETIME, and its
                        // category needs PID. Dates are parsed in the current culture.
                        temp.ID = long.Parse(dtInfo.Rows[i]["ID"].ToString());
                        temp.CATEGORYCODE = dtInfo.Rows[i]["CATEGORYCODE"].ToString();
                        temp.CNAME = dtInfo.Rows[i]["CNAME"].ToString();
                        temp.ENAME = dtInfo.Rows[i]["ENAME"].ToString();
                        temp.CONFIGXML = dtInfo.Rows[i]["CONFIGXML"].ToString();
                        temp.PARAMETERS = dtInfo.Rows[i]["PARAMETERS"].ToString();
                        temp.STATUS = long.Parse(dtInfo.Rows[i]["STATUS"].ToString());
                        temp.NOTES = dtInfo.Rows[i]["NOTES"].ToString();
                        temp.ENTRYTIME = DateTime.Parse(dtInfo.Rows[i]["ENTRYTIME"].ToString());
                        temp.UPDATETIME = DateTime.Parse(dtInfo.Rows[i]["UPDATETIME"].ToString());
                        temp.UPDATEID = long.Parse(dtInfo.Rows[i]["UPDATEID"].ToString());
                        temp.UPDATEPERSON = long.Parse(dtInfo.Rows[i]["UPDATEPERSON"].ToString());
                        temp.PID = long.Parse(dtType.Rows[j]["PID"].ToString());
                        templist.Add(temp);
                    }
                }
            }
            return templist;
        }
    }
}
