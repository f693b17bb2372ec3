/*
 * Builds drop-down item lists and lookups for parameter pages from two sources: a JSON-serialized
 * DataSet stored in the SPE_RESA file under the application's shared data directory, and the
 * client's common data service. QueryMechanisms parses that file into a code-to-name dictionary.
 * The institution list methods turn that dictionary into name-sorted items, and
 * GetCompanyNameByCode looks codes up in it. GetSPE_RESA reads the same file directly but uses the
 * institution name as both text and value. Exchange rates and industry categories come from
 * service calls. Nothing is cached, so every call rereads the file or calls the service again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LordeRex.Entity;
using System.IO;
using System.Data;
using CyriTo;
using LanraVel;
using WellaNia.XtraEditors;

namespace LordeRex.CommData
{
    /// <summary>
    /// 参数页方法帮助类
    /// </summary>
    public class ParameterMethod
    {
        /// <summary>
        /// 机构序列
        /// </summary>
        /// <returns></returns>
        public static List<DropDownItem> GetIndBrokerComs()
        {
            // The dictionary key is the institution code and its value is the name, so the name
            // becomes the visible text and the code becomes the item value.
            Dictionary<string, string> dicMechanisms = QueryMechanisms();
            List<DropDownItem> lstDDItem = new List<DropDownItem>();
            DropDownItem dItem = null;
            foreach (var item in dicMechanisms)
            {
                dItem = new DropDownItem();
                dItem.Name = item.Value;
                dItem.Value = item.Key;

                lstDDItem.Add(dItem);
            }

            dicMechanisms.Clear();

            // Sorting by display name uses string.CompareTo, which is culture-sensitive, so the
            // dictionary's enumeration order is replaced by current-culture name order.
            lstDDItem.Sort(
              delegate(DropDownItem x1, DropDownItem x2)
              {
                  return x1.Name.CompareTo(x2.Name);
              }
              );

            return lstDDItem;
        }

        public static List<DropDownItem> GetSPE_RESA()
        {
            List<DropDownItem> lstDDItem = new List<DropDownItem>();
            IApp app = ServiceHelper.GetService<IApp>();
            // The path is built by plain concatenation, so SdataDir must already end with a
            // directory separator.
            string fileName = app.SdataDir + "NecessaryData\\SPE_RESA";
            // A missing file gives an empty list rather than an error.
            if (File.Exists(fileName))
            {
                // Only the first table is read, and PUBLISHINST fills both Name and Value. Unlike
                // QueryMechanisms, repeated names are kept and rows stay in file order.
                DataSet dt = JSONHelper.DeserializeObject<DataSet>(File.ReadAllText(fileName));
                if (dt.Tables.Count > 0)
                {
                    foreach (DataRow item in dt.Tables[0].Rows)
                    {
                        DropDownItem dItem = new DropDownItem();
                        dItem.Name = item["PUBLISHINST"].ToString();
                        dItem.Value = item["PUBLISHINST"].ToString();
                        lstDDItem.Add(dItem);
                    }
                }
                dt.Dispose();
            }
            return lstDDItem;
        }

        /// <summary>
        /// 机构(存放到果本地文件中)
        /// </summary>
        /// <returns></returns>
        public static List<DropDownItem> GetMechanisms()
        {
            // This builds the same items as GetIndBrokerComs: the code becomes Value, the name
            // becomes Name, and the list is sorted by name.
            Dictionary<string, string> dicMechanisms = QueryMechanisms();
            List<DropDownItem> lstDDItem = new List<DropDownItem>();
            DropDownItem dItem = null;
            foreach (var item in dicMechanisms)
            {
                dItem = new DropDownItem();
                dItem.Name = item.Value;
                dItem.Value = item.Key;

                lstDDItem.Add(dItem);
            }

            dicMechanisms.Clear();

            lstDDItem.Sort(
              delegate(DropDownItem x1, DropDownItem x2)
              {
                  return x1.Name.CompareTo(x2.Name);
              }
              );


            return lstDDItem;
        }

        /// <summary>
        /// 使用机构代码，返回机构名称
        /// </summary>
        /// <param name="compCode">机构代码</param>
        /// <returns>机构名称</returns>
        public static string GetCompanyNameByCode(string compCode)
        {
            // The full dictionary is rebuilt on each lookup. TryGetValue sets compName to null
            // when the code is absent, so an unknown code returns null, not the empty string it
            // was initialised to. A null compCode makes TryGetValue throw ArgumentNullException.
            Dictionary<string, string> dicMechanisms = QueryMechanisms();
            string compName = string.Empty;
            dicMechanisms.TryGetValue(compCode, out compName);

            return compName;
        }

        /// <summary>
        /// 得到机构列表
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> QueryMechanisms()
        {
            // This stays empty when the file is missing or reading fails, so callers always
            // receive a dictionary, never null.
            Dictionary<string, string> dicRst = new Dictionary<string, string>();
            try
            {
                IApp app = ServiceHelper.GetService<IApp>();
                //公共数据目录
                string commDataFileName = app.SdataDir + "NecessaryData\\SPE_RESA";
                if (File.Exists(commDataFileName))
                {
                    //资料库
                    using (FileStream oFsRead = new FileStream(commDataFileName, FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader oSrApd = new StreamReader(oFsRead, System.Text.Encoding.UTF8))
                        {
                            
                            DataTable dt = new DataTable();
                            
                            StreamReader sr = null;
                            try
                            {
                                if (File.Exists(commDataFileName))
                                {
                                    //读取本地公共数据
                                    sr = new StreamReader(commDataFileName);
                                    string strValue = sr.ReadToEnd();

                                    // Tables[0] must have PUBLISHINST and PUBLISHINSTCODE columns;
                                    // otherwise the row access throws and the inner catch below
                                    // stops the loop, keeping the rows added so far.
                                    DataSet ds = JSONHelper.DeserializeObject<DataSet>(strValue);
                                    dt = ds.Tables[0];

                                    if (dt.Rows.Count > 0)
                                    {
                                        //查询列是唯一的行，而且不区分大小写
                                        for (int i = 0; i < dt.Rows.Count; i++)
                                        {
                                            string compName = dt.Rows[i]["PUBLISHINST"].ToString();
                                            string compCode = dt.Rows[i]["PUBLISHINSTCODE"].ToString();

                                            // The first row for a code wins, so rows (A1, X) then
                                            // (A1, Y) give A1 -> X. The dictionary uses the
                                            // default comparer, so codes differing only in case
                                            // are kept as separate keys.
                                            if (!dicRst.ContainsKey(compCode))
                                            {
                                                dicRst.Add(compCode, compName);
                                            }
                                        }
                                    }

                                    strValue = null;
                                }
                            }
                            catch (Exception)
                            { }
                            finally
                            {
                                if (sr != null)
                                {
                                    sr.Close();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the inner try reach this log, such as resolving IApp or
                // opening the FileStream. Errors while parsing or reading columns are absorbed by
                // the inner catch without logging.
                AppBaseLog.WriteAppBaseLog("查询机构列表发生错误\r\n" + ex.Message + "\r\n" + ex.StackTrace);
            }
            return dicRst;
        }

        /// <summary>
        /// 获取汇率
        /// </summary>
        /// <returns></returns>
        public static List<DropDownItem> GetRfinRate()
        {
            // Only the keys are used, each as both text and value, and the string lists are
            // ignored. Items keep the dictionary's enumeration order with no sort, and a null
            // result gives an empty list.
            Dictionary<string, List<string>> rateList = DraviNix.ClientCallBack.GetInstance().CommonDataService.QueryAllRfinRate();
            List<DropDownItem> lstDDItem = new List<DropDownItem>();
            
            if (rateList != null)
            {
                DropDownItem dItem = null;
                foreach (string key in rateList.Keys)
                {
                    dItem = new DropDownItem();
                    dItem.Name = key;
                    dItem.Value = key;
                    lstDDItem.Add(dItem);
                }

                rateList.Clear();
            }

            return lstDDItem;
        }

        /// <summary>
        /// 获取证券行业分类
        /// PUBLISHCODE: 1022
        /// </summary>
        /// <returns></returns>
        public static List<DropDownItem> GetIndustryCategory()
        {
            return GetFundIndustryCategory(false);
        }

        /// <summary>
        /// 获取证券行业分类 - 新
        /// PUBLISHCODE: 1035
        /// </summary>
        /// <returns></returns>
        public static List<DropDownItem> GetIndustryCategoryNew()
        {
            return GetFundIndustryCategory(true);
        }

        /// <summary>
        /// 使用证券行业分类代码，返回证券行业分类名称
        /// </summary>
        /// <param name="categoryCode">证券行业分类代码</param>
        /// <returns>证券行业分类名称</returns>
        public static string GetIndustryCategoryNameFromCode(bool isNew, string categoryCode)
        {
            string result = string.Empty;
            List<DropDownItem> industryList = GetFundIndustryCategory(isNew);
            // The match is on Value, the dictionary value stored per item. The returned Name is
            // the combined "key(value)" text built below, and an unmatched code returns the empty
            // string.
            DropDownItem item = industryList.Find(x => x.Value.Equals(categoryCode));
            if (item != null)
            {
                result = item.Name;
            }

            return result;
        }

        /// <summary>
        /// 获取证券行业分类
        /// isNew为true时，PUBLISHCODE: 1035， 其中INDUSTRYCLASSIFICATION有两种：1 - 申万行业代码；2 - GICS行业代码
        /// isNew为false时，PUBLISHCODE：1022，取得的数据应该和isNew = true取得的数据相同
        /// </summary>
        /// <returns></returns>
        private static List<DropDownItem> GetFundIndustryCategory(bool isNew)
        {
            List<DropDownItem> lstDDItem = new List<DropDownItem>();

            // Each entry's key becomes part of the display text, and its value becomes the item
            // value.
            Dictionary<string, string> industryDic = DraviNix.ClientCallBack.GetInstance().CommonDataService.QueryIndustryCategory(isNew);
            List<string> lstValue = new List<string>();
            string strVal;
            DropDownItem dItem;
            foreach (string key in industryDic.Keys)
            {
                strVal = industryDic[key];
                // Several keys may share one value; only the first key seen for a value produces
                // an item. For example, K1->C and K2->C give a single item named "K1(C)" with
                // Value C.
                if (!lstValue.Contains(strVal))
                {
                    lstValue.Add(strVal);
                    dItem = new DropDownItem();
                    dItem.Name = key + "(" + industryDic[key] + ")";
                    dItem.Value = strVal;
                    lstDDItem.Add(dItem);
                }
            }

            industryDic.Clear();

            // Items are ordered by Value with culture-sensitive CompareTo, not by display name as
            // in the institution lists.
            lstDDItem.Sort(
                delegate(DropDownItem x1, DropDownItem x2)
                {
                    return x1.Value.CompareTo(x2.Value);
                }
                );

            return lstDDItem;
        }
    }
}
