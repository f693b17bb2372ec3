/*
 * Holds process-wide static state for topic tables, such as publish-code lists, band captions,
 * hidden columns, a caption map and per-row date strings, and resolves a topic's display name.
 * Every field is static, so values set by one caller stay visible to all later callers until
 * reassigned. GetSpecialChineseName uses SpecialConstData.currentNodeText when it is set, and
 * otherwise searches the topic tables returned for the current query.
 */
using System.Collections.Generic;
using TalreRo.SpecialCommon;
using System.Windows.Forms;
using TalreRo.SpecialEntity.Entity;
using RenreLin.OfficeData;

namespace RenreLin.ST
{
    public class SpecialStaticData
    {
        public static List<string> LstChildPublishCodes = new List<string>();
        public static List<string> LstPublishCodes = new List<string>();
        public static int SpecialHandle = 0;
        public static Dictionary<string, List<string>> BandCaption = new Dictionary<string, List<string>>();
        public static bool IsBand = false;
        public static List<string> DisShowColumn = new List<string>();

        public static bool blnOverCaption = false;
        // 专题表格写入单元格时是否带标题行（FunctionUtility 读取；无处设置，默认不带）
        public static bool IsShowHeaderTitle = false;
        public static FilterMode _filterModeHideControl = null;
        

        public static GridColumn[] tempGridColumn = null;
        public static Dictionary<string, string> listCaption = new Dictionary<string, string>();
        
        public static Dictionary<int, string> dateTimeRow = new Dictionary<int, string>();
        
        /// <summary>
        /// Returns the current node text if it is set; otherwise it looks up NAME by matching ID
        /// across all topic tables.
        /// </summary>
        public static string GetSpecialChineseName(object sparam)
        {
            string specialName = "";
            // When sparam is null and no node text is set, the result is an empty string.
            if (sparam != null && string.IsNullOrEmpty(SpecialConstData.currentNodeText))
            {
                SpecialStatisticData specialXml = new SpecialStatisticData();
                // The topic query runs again on every call that reaches this branch; results are
                // not cached here.
                System.Collections.Generic.Dictionary<string, System.Data.DataTable> dicResults = SpecialTreeData.GetData(specialXml.QuerySpecialTopic());

                if (dicResults != null)
                {
                    foreach (KeyValuePair<string, System.Data.DataTable> kvp in dicResults)
                    {
                        if (kvp.Value != null)
                        {
                            for (int i = 0; i < kvp.Value.Rows.Count; i++)
                            {
                                // IDs are compared by their string forms, so an integer 12 passed
                                // as sparam matches a row whose ID prints as "12".
                                if (sparam.ToString() == kvp.Value.Rows[i]["ID"].ToString())
                                {
                                    specialName = kvp.Value.Rows[i]["NAME"].ToString();
                                    // The first matching row in any table wins.
                                    return specialName;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(SpecialConstData.currentNodeText))
                {
                    specialName = SpecialConstData.currentNodeText;
                }
            }
            // Reached with an empty string when the lookup returns no tables or no row's ID
            // matches sparam.
            return specialName;
        }
    }
}
