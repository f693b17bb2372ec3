/*
 * Builds the header rows of a quote export from a set of search conditions. GetTitles picks a
 * layout by the condition's OutputType and combines fixed column labels, the shared title list
 * from QuoteSequence and, depending on the layout, dates or security codes and names.
 * GetSigleTitles instead reads the condition's bool flags by reflection and maps each set flag to
 * a constant label named after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BraraTo.Common;
using BraraTo.Componet;
using System.Reflection;

namespace BraraTo.Data
{
    public class SecurityInfo
    {

        /// <summary>
        /// 市场类别
        /// </summary>
        public MarketType MarketType
        {
            get { return _marketType; }
            set { _marketType = value; }
        }
        

        /// <summary>
        /// 清除数据
        /// </summary>
        public virtual void Clear()
        {
            
        }



        MarketType _marketType = MarketType.Stock;//市场类别



        /// <summary>
        /// 第一列的说明
        /// </summary>
        const string ColSecurityCd = "代码";
        const string ColSecurityNm = "简称";
        const string ColDateNm = "时间";

        /// <summary>
        /// These are wrapped around a bool property name to form the name of the label field that
        /// GetSigleTitles looks up.
        /// </summary>
        const string PREFIX = "Col";
        const string SUFFIX = "Nm";



        /// <summary>
        /// 获取数据的名称
        /// </summary>
        /// <returns></returns>
        static string[] GetSigleTitles(SequenceSearchConditionData sequenceSearchConditionData, SecurityInfo securityInfo)
        {
            List<string> lstNm = new List<string>();
            FieldInfo nmvalue = null;
            string nmkey = "";

            PropertyInfo propertyInfo = null;
            // Each public bool property that is true, ChkAll included, is tried. A flag such as
            // Chk11Open becomes the field name ColChk11OpenNm, and a flag with no matching field
            // is skipped without error.
            for (int i = 0; i < sequenceSearchConditionData.GetType().GetProperties().Length; i++)
            {
                propertyInfo = sequenceSearchConditionData.GetType().GetProperties()[i];

                if (propertyInfo.PropertyType.Equals(typeof(bool)))
                {
                    if ((bool)propertyInfo.GetValue(sequenceSearchConditionData, null))
                    {
                        nmkey = PREFIX + propertyInfo.Name + SUFFIX;
                        nmvalue = securityInfo.GetType().GetField(nmkey, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                        if (nmvalue != null)
                        {
                            // Constant fields are static, so the object passed to GetValue is
                            // ignored for them.
                            lstNm.Add(nmvalue.GetValue(securityInfo.GetType()).ToString());
                        }
                    }
                }
            }

            return lstNm.ToArray();
        }




        /// <summary>
        /// 获取Title
        /// </summary>
        /// <returns></returns>
        public static List<string[]> GetTitles(SequenceSearchConditionData sequenceSearchConditionData, SecurityInfo securityInfo, List<DateTime> lstDateTime)
        {
            List<string[]> lstStr = new List<string[]>();
            List<string> lstTitleCodes = new List<string>();
            List<string> lstTitleNames = new List<string>();
            List<string> lstTitleOther = new List<string>();


            //获取相对应的标题
            string[] titles = QuoteSequence.title.ToArray();

            // An OutputType not listed here matches no case and yields an empty list.
            switch (sequenceSearchConditionData.OutputType)
            {
                // Builds one header row; with titles {A, B} it is [代码, 简称, 时间, A, B].
                case OutputType.StockOneByOne:
                case OutputType.Order:

                    lstTitleCodes.Add(ColSecurityCd);
                    lstTitleCodes.Add(ColSecurityNm);
                    lstTitleCodes.Add(ColDateNm);

                    lstTitleCodes.AddRange(titles);
                    
                    lstStr.Add(lstTitleCodes.ToArray());
                    break;
                // Builds two rows: the first repeats each title once per date, and the second
                // holds the formatted dates under them. With titles {A, B} and dates {d1, d2} they
                // are [代码, 简称, A, A, B, B] and [, , d1, d2, d1, d2]. With no dates, each title
                // appears once and the second row keeps only its two blanks, so the rows differ in
                // length.
                case OutputType.ItemTime:
                    lstTitleCodes.Add(ColSecurityCd);
                    lstTitleCodes.Add(ColSecurityNm);

                    lstTitleNames.Add("");
                    lstTitleNames.Add("");

                    foreach (string str in titles)
                    {
                        if (lstDateTime.Count > 0)
                        {
                            foreach (DateTime dt in lstDateTime)
                            {
                                lstTitleCodes.Add(str);
                                lstTitleNames.Add(Common.Utility.FormatDateValue(dt, sequenceSearchConditionData.DateFormat));
                            }
                        }
                        else
                        {
                            lstTitleCodes.Add(str);
                        }
                    }

                    lstStr.Add(lstTitleCodes.ToArray());
                    lstStr.Add(lstTitleNames.ToArray());
                    break;
                // Builds three rows led by a blank corner cell, with one column per security per
                // title. With codes S1, S2, names N1, N2 and titles {A, B} they are [, S1, S1, S2,
                // S2], [, N1, N1, N2, N2] and [, A, B, A, B]. Names are read at the codes' index,
                // so LstTotalSecurityNms must be at least as long as LstTotalSecurityCds or the
                // indexer throws.
                case OutputType.TimeItem:

                    lstTitleCodes.Add("");
                    lstTitleNames.Add("");
                    lstTitleOther.Add("");

                    for (int i = 0; i < sequenceSearchConditionData.LstTotalSecurityCds.Count; i++)
                    {
                        foreach (string str in titles)
                        {
                            lstTitleCodes.Add(sequenceSearchConditionData.LstTotalSecurityCds[i]);
                            lstTitleNames.Add(sequenceSearchConditionData.LstTotalSecurityNms[i]);
                            lstTitleOther.Add(str);
                        }
                    }

                    lstStr.Add(lstTitleCodes.ToArray());
                    lstStr.Add(lstTitleNames.ToArray());
                    lstStr.Add(lstTitleOther.ToArray());
                    break;
            }

            return lstStr;
        }

    }
}
