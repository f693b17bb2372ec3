/*
 * Holds process-wide static state shared by the export code. It keeps the target window handle
 * used by SpecialSendMessage, the band and caption maps and flags that SpecialTwoArray reads when
 * building header rows, and the date-format map that SpecialTwoArray rewrites.
 * GetSpecialChineseName resolves a topic ID to its display name. All members are static, so every
 * caller in the process reads and changes the same values.
 */
using System.Collections.Generic;
using System.Data;
using RenreLin.OfficeData;
using TalreRo.SpecialEntity.Entity;
using GalraNix.Helper;

namespace RenreLin.ST
{
    public class SpecialStaticData
    {

        /// <summary>
        /// Uses SpecialConstData.currentNodeText when it is set. Only when that text is empty and
        /// sparam is not null does it rebuild all category tables through SpecialTreeData.GetData.
        /// It then returns the NAME of the first row whose ID text equals sparam.ToString(), or an
        /// empty string if none matches.
        /// </summary>
        public static string GetSpecialChineseName(object sparam)
        {
            string str = "";
            if (sparam != null && string.IsNullOrEmpty(SpecialConstData.currentNodeText))
            {
                SpecialStatisticData specialData = new SpecialStatisticData();
                Dictionary<string, DataTable> result1 = SpecialTreeData.GetData(specialData.QuerySpecialTopic());
                if (result1 != null)
                {

                    foreach (KeyValuePair<string, DataTable> o in result1)
                    {
                        if (o.Value != null)
                            for (int i = 0; i < o.Value.Rows.Count; i++)
                            {
                                if (sparam.ToString() == o.Value.Rows[i]["ID"].ToString())
                                {
                                    str = o.Value.Rows[i]["NAME"].ToString();
                                    return str;
                                }

                            }
                    }
                }
            }
            if (!string.IsNullOrEmpty(SpecialConstData.currentNodeText))
            {
                str = SpecialConstData.currentNodeText;
            }
            return str;
        }
        /// <summary>
        /// 暂时保存涨停切换专题码值
        /// </summary>
        public static List<string> LstChildPublishCodes = new List<string>();
        public static List<string> LstPublishCodes = new List<string>();

        /// <summary>
        /// Zero makes SpecialSendMessage.SendMessage return without sending.
        /// </summary>
        public static int SpecialHandle = 0;

        /// <summary>
        /// 需要合并单元格的集合
        /// </summary>
        public static Dictionary<string, List<string>> BandCaption = new Dictionary<string, List<string>>();

        /// <summary>
        /// 标记which方法使用
        /// </summary>
        public static bool IsBand = false;

        /// <summary>
        /// 禁止显示的列
        /// </summary>
        public static List<string> DisShowColumn = new List<string>();

        //向表格中写入数据时是否使用人工设置合并单元格表头
        public static bool blnOverCaption = false;

        public static FilterMode _filterModeHideControl = null;

        /// <summary>
        /// When not null, SpecialTwoArray takes band names and captions from these columns and
        /// ignores BandCaption.
        /// </summary>
        public static GridColumn[] tempGridColumn = null;
        /// <summary>
        /// Optional display names for BandCaption keys, written in band header cells in place of
        /// the key itself.
        /// </summary>
        public static Dictionary<string, string> listCaption = new Dictionary<string, string>();
        /// <summary>
        /// Maps a column index to a date format; SpecialTwoArray clears it and adds an entry for
        /// each DateTime column of its latest result.
        /// </summary>
        public static Dictionary<int, string> dateTimeRow = new Dictionary<int, string>();
    }
}
