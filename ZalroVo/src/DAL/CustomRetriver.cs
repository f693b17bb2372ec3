/*
 * Keeps user-defined indicator folders as nested XML at CsmDefineFloder.CustomInfoPath and turns
 * them into a flat DetailBindingType list linked by ID and ParentID. InitGetObject seeds the file
 * with two default root entries when it is missing, then parses it into DetailBindingTypes. Only
 * folder names and indicator MacroIDs are stored, so IDs are renumbered from the static _pop
 * counter on every load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalroVo.Utility;
using System.Xml;
using System.IO;
using ZalroVo.Entity;
using ZalroVo.BLL;
using System.Data;
using WellaNia;


namespace ZalroVo.DAL
{
    public class CustomRetriver
    {
        internal static void GetCutomTreeDataList()
        {
            InitGetObject();
        }
        /// <summary>
        /// Holds the result of the last successful load; it stays null, or keeps its previous list,
        /// when InitGetObject fails.
        /// </summary>
        public static List<DetailBindingType> DetailBindingTypes = null;
        public static void InitGetObject()
        {
            // Any exception from creating, reading or parsing the file is swallowed, so callers
            // see no error and must check DetailBindingTypes for null.
            try
            {
                WriteFile();
                DetailBindingTypes = GetTempleteObj();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Default root entries for a new file. Their IDs 100 and 200 are not written, since
        /// Serialize keeps only folder names and MacroIDs, and loading assigns new IDs.
        /// </summary>
        public static List<DetailBindingType> GetDefaults()
        {
            List<DetailBindingType> bts = new List<DetailBindingType>();
            DetailBindingType myIndicatorFolder = new DetailBindingType() { Name = "我的指标", ID = "100", Category = "1", ParentID = "0" };
            bts.Add(myIndicatorFolder);
            DetailBindingType uncategorizedFolder = new DetailBindingType() { Name = "未分类指标", ID = "200", Category = "1", ParentID = "0" };
            bts.Add(uncategorizedFolder);
            return bts;
        }

        public static void WriteFile()
        {
            //只根据没有文件来判断
            CsmDefineFloder.GetCustomPath();
            if (!File.Exists(CsmDefineFloder.CustomInfoPath))
            {
                string bts = Serialize(GetDefaults());
                FileStream pFile = File.Create(CsmDefineFloder.CustomInfoPath);
                pFile.Close();
                File.WriteAllText(CsmDefineFloder.CustomInfoPath, bts.ToString());
                pFile.Dispose();
            }
        }


        public static string Serialize(List<DetailBindingType> bts)
        {
            string pid = "0";
            StringBuilder texts = new StringBuilder();
            texts.Append("<Root>");
            texts.Append(SerializeDetailBindingTypes(bts, pid));
            texts.Append("</Root>");
            return texts.ToString();
        }

        /// <summary>
        /// Writes the direct children of pid in list order: nodes without Entity become Folder
        /// elements that nest their own children, others become self-closing Indicator elements.
        /// </summary>
        private static string SerializeDetailBindingTypes(List<DetailBindingType> bts, string pid)
        {
            StringBuilder result = new StringBuilder();
            List<DetailBindingType> sameGens = GetSameGeneration(bts, pid);

            foreach (var sameGen in sameGens)
            {
                if (sameGen.Entity == null)
                {
                    result.Append("<Folder name=\"");
                    // Escaping keeps quotes, ampersands and angle brackets in folder names from
                    // breaking the attribute.
                    result.Append(System.Security.SecurityElement.Escape(sameGen.Name));
                    result.Append("\">");
                    // Getposterity narrows the list to this folder's descendants, and the
                    // recursive GetSameGeneration call keeps only those whose ParentID is this
                    // folder's ID, so each node is written once at its own depth.
                    result.Append(SerializeDetailBindingTypes(Getposterity(sameGen, bts), sameGen.ID));
                    result.Append("</Folder>");
                }
                else
                {
                    result.Append("<Indicator MacroID=\"");
                    result.Append(sameGen.MacroID);
                    result.Append("\"/>");
                }
            }
            return result.ToString();
        }

        private static List<DetailBindingType> GetSameGeneration(List<DetailBindingType> bts, string pid)
        {
            var temp = new List<DetailBindingType>();
            foreach (var dbt in bts)
            {
                if (dbt.ParentID == pid)
                {
                    temp.Add(dbt);
                }
            }
            return temp;
        }

        private static List<DetailBindingType> GetSameGenerationLeafEntity(List<DetailBindingType> bts)
        {
            var temp = new List<DetailBindingType>();
            foreach (var dbt in bts)
            {
                if (dbt.Entity != null)
                {
                    temp.Add(dbt);
                }
            }
            return temp;
        }

        /// <summary>
        /// 将父类的所有后代都取到了再集合中，而非直接的子类
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="bts"></param>
        /// <returns></returns>
        public static List<DetailBindingType> Getposterity(DetailBindingType parent, List<DetailBindingType> bts)
        {
            var temp = new List<DetailBindingType>();
            foreach (var dbt in bts)
            {
                if (dbt.ParentID == parent.ID)
                {
                    temp.Add(dbt);
                    if (dbt.Entity == null)
                    {
                        temp.AddRange( Getposterity(dbt, bts));
                    }
                }
            }
            return temp;
        }

        public static List<DetailBindingType> GetTempleteObj()
        {
            List<DetailBindingType> result = null;
            XmlDocument fileDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            fileDoc.XmlResolver = null;
            fileDoc.Load(CsmDefineFloder.CustomInfoPath);
            if (fileDoc.DocumentElement != null)
            {
                // Only the first Root element is read; if there is none, n is null and the next
                // call throws, which InitGetObject swallows.
                XmlNode n = fileDoc.GetElementsByTagName("Root")[0];
                result = GetDetailBindingType(n, "0");
            }
            return result;
        }

        /// <summary>
        /// Next ID to hand out. It is not reset to 1 in this class, so each reload continues
        /// numbering, and DataTransformer sets it after each indicator batch.
        /// </summary>
        private static int _pop = 1;
        private static List<DetailBindingType> GetDetailBindingType(XmlNode n, string pid)
        {
            List<DetailBindingType> result = new List<DetailBindingType>();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(n.OuterXml);
            List<string> tempIndicatorIds = new List<string>();

            for (int i = 0; i < n.ChildNodes.Count; i++)
            {
                XmlNode xn = n.ChildNodes[i];
                if (xn.Name == "Folder")
                {
                    if (xn.Attributes != null)
                    {
                        string name = xn.Attributes["name"].Value;
                        string id = _pop.ToString();
                        var detailBindingType = new DetailBindingType() { ID = id, Name = name, ParentID = pid,
                            Category = "1",CategoryCode="1"};
                        _pop++;
                        result.Add(detailBindingType);
                        //递归调用
                        result.AddRange( GetDetailBindingType(xn, id));
                    }
                }
                else
                {
                    if (xn.Attributes != null)
                    {
                        // Adjacent Indicator siblings are gathered and fetched in one service
                        // call. XmlNodeList returns null past the last child, so the last
                        // indicator flushes the batch. Example: Indicator A, Indicator B, Folder F
                        // give one request for [A, B].
                        if (n.ChildNodes[i + 1] != null && n.ChildNodes[i + 1].Name == "Indicator")
                        {
                            tempIndicatorIds.Add(xn.Attributes["MacroID"].Value);
                        }
                        else
                        {
                            tempIndicatorIds.Add(xn.Attributes["MacroID"].Value);
                            List<DetailBindingType> list = null;
                            using (DataSet ds = MongoRetriver.GetMutiIndicatorsFromService(tempIndicatorIds.ToArray()))
                            {
                                // _pop is passed as an out argument, so its current value is
                                // handed over separately as the starting ID for the new nodes.
                                int currPop = _pop;
                                list = DataTransformer.GetMacroIndicatorsByData(ds, out _pop, pid, currPop);
                            }
                            if (list != null)
                            {
                                result.AddRange(list);
                            }
                            tempIndicatorIds.Clear();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the smallest positive integer missing from the IDs, else max+1. Example: IDs 1,
        /// 2, 4 give "3"; 1, 2, 3 give "4"; an empty list gives "1". Each ID must parse as an int.
        /// </summary>
        public static string GetSortNum(List<DetailBindingType> bts)
        {
            List<int> ids = new List<int>();
            foreach (var bt in bts)
            {
                ids.Add(int.Parse(bt.ID));
            }
            int maxNum = 0;
            if (ids.Count != 0)
            {
                maxNum = ids[0];
            }
            foreach (var id in ids)
            {
                if (maxNum < id)
                {
                    maxNum = id;
                }
            }
            for (int i = 1; i <= maxNum; i++)
            {
                if (!ids.Contains(i))
                {
                   return i.ToString();
                }
            }
            return (maxNum + 1).ToString();
        }

        /// <summary>
        /// Same gap search as GetSortNum but starting at 0: {0, 1, 3} gives 2, an empty list gives
        /// 0, and {-5} skips the loop and gives -4.
        /// </summary>
        public static int SortNum(List<int> ids)
        {
            int maxNum = 0;
            if (ids.Count != 0)
            {
                maxNum = ids[0];
            }
            foreach (var id in ids)
            {
                if (maxNum < id)
                {
                    maxNum = id;
                }
            }
            for (int i = 0; i <= maxNum; i++)
            {
                if (!ids.Contains(i))
                {
                    return i;
                }
            }
            return maxNum + 1;
        }
       
    }
}
