/*
 * Keeps a per-user favourites tree of special topics as a flat list of BindingType entries stored
 * as XML inside a Root element, and turns their template codes into ModSpecialtopic objects.
 * InitGetObject must run first: WriteFile makes sure the file exists, GetObject loads
 * BindingTypes, and a load failure or a leaf as first entry resets the file to defaults.
 * InitFacMod then sends the template codes of non-folder entries to DataHelper in one query and
 * fills CodeMap through ArrFavToModSpecialtopic. A child ID is its parent ID plus a four-digit
 * sequence from GetSortNum, and the static tree helpers flatten, compare and focus nodes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using System.Xml;
using LanraVel;
using CyriTo;
using TalreRo.SpecialCommon;
using TalreRo.Entity;

namespace TalreRo.Controls.Items.Favorites
{
    public class FavoritesBussiness
    {

        /// <summary>
        /// Maps a SpecialTopicCode to its ModSpecialtopic. InitGetObject clears it, and InitFacMod
        /// treats any entry as a cached result and skips the query, so the map is rebuilt only
        /// after a clear.
        /// </summary>
        public Dictionary<string, ModSpecialtopic> CodeMap = new Dictionary<string, ModSpecialtopic>(); 

        /// <summary>
        /// The loaded entries in file order, with the root folder expected first. It stays null
        /// until InitGetObject runs, so that call must come before GetSortNum, the Set...Properties
        /// methods or InitFacMod.
        /// </summary>
        public List<BindingType> BindingTypes;

      /// <summary>
      /// 将实体转换成XMl
      /// </summary>
        public static string Serialize(BindingType bt)
        {
            // A null entry yields null, which the list overload appends as nothing.
            if (bt == null)
            {
                return null;
            }

            // Only the six persisted fields are copied into a fresh object, so Entity and other
            // members of bt are not carried over into the XML.
            BindingType o = new BindingType();
            o.ID = bt.ID;
            o.Name = bt.Name;
            o.ParentID = bt.ParentID;
            o.Category = bt.Category;
            o.CategoryCode = bt.CategoryCode;
            o.QuotoTemplateType = bt.QuotoTemplateType;
            string xml = null;

            xml = XmlConvertor.Serializable(o);
            
            return xml;
        }

        /// <summary>
      /// 将实体集合转换成XMl
      /// </summary>
        public static string Serialize(List<BindingType> bts)
        {
            // The list must be non-null; an empty list gives just the Root pair, and
            // Deserialize(string) reads the fragments back by looking up BindingType elements.
            StringBuilder sb = new StringBuilder();
            sb.Append("<Root>");
            foreach (BindingType b in bts)
            {
                string myS = FavoritesBussiness.Serialize(b);
                sb.Append(myS);
            }
            sb.Append("</Root>");
            return sb.ToString();

        }

        /// <summary>
        /// Copies the node's outer XML into its own document so tag lookups see only this entry.
        /// Each field takes the inner text of the first element with that tag name, a missing tag
        /// leaves the field unset, and a null node gives null.
        /// </summary>
        public static BindingType Deserialize(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }
            BindingType bt = new BindingType();
            System.Xml.XmlDocument doc = new XmlDocument();
            doc.LoadXml(node.OuterXml);
            if (doc.DocumentElement != null)
            {
                if (doc.DocumentElement.GetElementsByTagName("Category")[0] != null)
                {
                    bt.Category = doc.DocumentElement.GetElementsByTagName("Category")[0].InnerText;
                }
                if (doc.DocumentElement.GetElementsByTagName("CategoryCode")[0] != null)
                {
                    bt.CategoryCode = doc.DocumentElement.GetElementsByTagName("CategoryCode")[0].InnerText;
                }
                if (doc.DocumentElement.GetElementsByTagName("ID")[0] != null)
                {
                    bt.ID = doc.DocumentElement.GetElementsByTagName("ID")[0].InnerText;
                }

                if (doc.DocumentElement.GetElementsByTagName("Name")[0] != null)
                {
                    bt.Name = doc.DocumentElement.GetElementsByTagName("Name")[0].InnerText;
                }
                if (doc.DocumentElement.GetElementsByTagName("ParentID")[0] != null)
                {
                    bt.ParentID = doc.DocumentElement.GetElementsByTagName("ParentID")[0].InnerText;
                }

                if (doc.DocumentElement.GetElementsByTagName("QuotoTemplateType")[0] != null)
                {
                    bt.QuotoTemplateType = doc.DocumentElement.GetElementsByTagName("QuotoTemplateType")[0].InnerText;
                }
            }
            

            return bt;

        }

     
        public static List<BindingType> Deserialize(string ss)
        {
            List<BindingType> bts = new List<BindingType>();
            XmlDocument doc = new XmlDocument();
            // Without a resolver LoadXml fetches no external DTDs or entities. Empty or malformed
            // text throws an XmlException, which InitGetObject handles by resetting the file.
            doc.XmlResolver = null;
            doc.LoadXml(ss);
            if (doc.DocumentElement != null)
            {
                // GetElementsByTagName searches all descendants, so entries are found at any depth
                // and come back in document order.
                XmlNodeList list = doc.DocumentElement.GetElementsByTagName("BindingType");
                foreach (XmlNode item in list)
                {
                    bts.Add(Deserialize(item));
                }
            }
            

            return bts;
        }

        /// <summary>
        /// Builds a new leaf (Category "0") under dad whose ID is dad.ID plus a four-digit
        /// sequence. Example: with dad "100" and children "1000001" and "1000003", GetSortNum gives
        /// 2 and the ID is "1000002".
        /// </summary>
        public BindingType SetBtAddProperties(BindingType dad)
        {
            return new BindingType()
                   {
                       ParentID = dad.ID,
                       Category = "0",
                       ID = dad.ID + (Tostring(GetSortNum(dad)))
                   };
        }

        /// <summary>
        /// Same as SetBtAddProperties, but the new entry is a folder with Category "1".
        /// </summary>
        public BindingType SetBtAddFolderProperties(BindingType dad)
        {
            return new BindingType()
                   {
                       ParentID = dad.ID,
                       Category = "1",
                       ID = dad.ID + (Tostring(GetSortNum(dad)))
                   };
        }

        /// <summary>
        /// 将数字转换位指定位数的字符串
        /// </summary>
        private static string Tostring(int temp)
        {
            // Left-pads with zeros to four characters: 7 gives "0007", 42 gives "0042", 123 gives
            // "0123". Numbers of four or more characters are returned as they are, so 12345 makes
            // the ID one character longer.
            string thetemp = "";
            switch (temp.ToString().Length)
            {
                case 0:
                    thetemp = null;
                    break;
                case 1:
                    thetemp = "000" + temp.ToString();
                    break;
                case 2:
                    thetemp = "00" + temp.ToString();
                    break;
                case 3:
                    thetemp = "0" + temp.ToString();
                    break;
                default:
                    thetemp = temp.ToString();
                    break;
            }
            return thetemp;
        }

        /// <summary>
        /// Returns the smallest value from 0 upward that is missing from ids, or max+1 when all of
        /// 0..max are present. Examples: [0,1,3] gives 2, [0,1,2] gives 3, an empty list gives 0.
        /// Unlike GetSortNum it counts from 0.
        /// </summary>
        public static int SortNum(List<int> ids)
        {
            int result;

            int maxValue = 0;
            if (ids.Count != 0)
            {
                maxValue = ids[0];
            }
            
            foreach (int o in ids)
            {
                if (maxValue < o)
                {
                    maxValue = o;
                }
            }
                       

            for (int i = 0; i <= maxValue; i++)
            {
                if (!ids.Contains(i))
                {
                    result = i;
                    return result;
                }
            }
            result = maxValue + 1;
            return result;
        }

        /// <summary>
        /// 获得可以添加的序列
        /// </summary>
        public int GetSortNum(BindingType bt)
        {
            int result;
            List<BindingType> list = BindingTypes;

            // Collects the four-digit suffix of every direct child of bt: an ID belongs to bt when
            // removing its last four characters leaves exactly bt.ID.
            List<int> ids = new List<int>();
            string temp;
            foreach (BindingType bttemp in list)
            {
                // Seven characters is the shortest child ID, three for the root "100" plus four
                // digits, so the root is skipped; Int32.Parse throws on a non-numeric suffix.
                if (bttemp.ID.Length >= 7) 
                { 
                    temp = bttemp.ID.Substring(0, bttemp.ID.Length - 4);
                    if (temp == bt.ID)
                    {
                        ids.Add(Int32.Parse(bttemp.ID.Substring(bttemp.ID.Length - 4)));
                    }
                }
            }

            int maxValue = 0;
            if (ids.Count != 0)
            {
                maxValue = ids[0];
            }

            for (int i = 0; i < ids.Count; i++)
            {
                if (maxValue < ids[i])
                {
                    maxValue = ids[i];
                }
            }

            // Searching starts at 1, so the first child gets 0001. Examples: suffixes [1,2,4] give
            // 3, [1,2] give 3, and no children give 1, because maxValue stays 0 and the loop does
            // not run.
            for (int i = 1; i <= maxValue; i++)
            {
                if (!ids.Contains(i))
                {
                    result = i;
                    return result;
                }
            }

            result = maxValue + 1;


            return result;
        }

        /// <summary>
        /// 获得添加节点的序列
        /// </summary>
        public static int GetIndex(BindingType bt, List<BindingType> bts)
        {
            // Returns the position just after the last entry with bt's ID, or bts.Count when bt is
            // null or absent. Example: a match at index 2 of five entries gives 3.
            int result = bts.Count;
            
            if (bt == null)
            {
                return result;
            }
            for (int i = 0; i < bts.Count; i++)
            {
                if (bts[i].ID == bt.ID)
                {
                    result = i + 1;
                }
            }
            return result;
        }

        public void InitGetObject()
        {
            // Clearing the cache makes the next InitFacMod query again for the reloaded entries.
            CodeMap.Clear();
             try
            {
                // Creates the file with defaults if it is missing or not Root-wrapped, before
                // anything is read.
                WriteFile(false);
                BindingTypes = GetObject();
               
                // The first entry must be the root folder; a leaf there, or an empty list whose
                // [0] throws, rebuilds the file from defaults.
                if (BindingTypes[0].Category == "0")
                {
                    WriteFile(true);
                    BindingTypes = GetObject();
                }
            }
            catch
            {
                // Any read, parse or index failure resets the file to defaults and reloads once;
                // an exception from this second attempt reaches the caller.
                WriteFile(true);
                BindingTypes = GetObject();
            }
            
        }

        public Dictionary<string, ModSpecialtopic> InitFacMod()
        {
            // Any entry in CodeMap counts as a cached result and is returned without a new query.
            if (CodeMap.Count>0)
            {
                return CodeMap;
            }

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < BindingTypes.Count; i++)
            {
                // Folders (Category "1") carry no template code, so only leaves contribute to the
                // '&'-joined query string.
                if (BindingTypes[i].Category != "1")
                {
                    if (i != 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(BindingTypes[i].QuotoTemplateType); 
                }
            }
            string strInput = sb.ToString();
            // With no leaf entries no query is made and the returned map stays empty.
            if (strInput.Length > 0)
            {
                string str = DataHelper.QuerySpecialCodeInfos(strInput);
                // The reply holds records ended by '}', with empty pieces dropped; each record is
                // '◎'-separated fields in the order ArrFavToModSpecialtopic reads them.
                string[] strarr = str.Split(new char[] { '}' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string s in strarr)
                {
                    string[] arr = s.Split(new char[] { '◎' });
                    ArrFavToModSpecialtopic(arr);
                }
            }

            return CodeMap;
        }

        private List<BindingType> GetObject()
        {
            List<BindingType> bts = new List<BindingType>();
            // The path comes from WriteFile, which sets CommonContant.FavoritesDir when it is
            // null, so WriteFile must have run first.
            string xml = File.ReadAllText(CommonContant.FavoritesDir);
            bts = Deserialize(xml);

            foreach (BindingType b in bts)
            {
                // A leaf without a template code resets the whole file to defaults and reloads.
                // The defaults hold only the root folder, so the second pass finds no leaf and the
                // recursion ends there.
                if (b.Category == "0" && String.IsNullOrEmpty(b.QuotoTemplateType))
                {
                    WriteFile(true);
                    return GetObject();
                }
            }

            return bts;
        }

        /// <summary>
        /// The root folder with ID "100", which the child ID scheme, GetSortNum and GetGeneration
        /// treat as the top of the tree.
        /// </summary>
        public static BindingType[] GetDefaults()
        {
            List<BindingType> list = new List<BindingType>();
            BindingType bt = new BindingType
            {
                Name = "专题报表收藏夹",
                ID = "100",
                Category = "1"
            };

            list.Add(bt);
            
            return list.ToArray();
        }

        /// <summary>
        /// With flag true an existing file is deleted and rewritten with defaults; with false it is
        /// only created when missing or replaced when its text does not start with "&lt;Root&gt;",
        /// so a file opening with an XML declaration or whitespace is replaced too.
        /// </summary>
        public static void WriteFile(bool flag)
        {
            // The SpecialTopicConfig folder is created first so File.Create below has a directory
            // to write into.
            string path = Authentication.UserInfoDir + "/SpecialTopicConfig";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            if (CommonContant.FavoritesDir == null)
            {
                CommonContant.FavoritesDir = string.Format("{0}/SpecialTopicConfig/FavoritesOfSpecials.fav",Authentication.UserInfoDir);   
            }

            if (!File.Exists(CommonContant.FavoritesDir))
            {
                StringBuilder t = new StringBuilder();
                t.Append("<Root>");
                foreach (BindingType bt in GetDefaults())
                {
                    t.Append(Serialize(bt));
                }
                t.Append("</Root>");

                // The path is already filled before File.Exists is tried with it.
                if (CommonContant.FavoritesDir == null)
                {
                    CommonContant.FavoritesDir = string.Format("{0}/SpecialTopicConfig/FavoritesOfSpecials.fav",Authentication.UserInfoDir);   
                }
               
                FileStream fs = File.Create(CommonContant.FavoritesDir);
                fs.Close();
                File.WriteAllText(CommonContant.FavoritesDir, t.ToString());
            }
            else
            {
                if (flag)
                {
                    // The recursive call with false recreates the file from defaults; the read
                    // below then finds "<Root>" and leaves the file alone.
                    File.Delete(CommonContant.FavoritesDir);
                    FavoritesBussiness.WriteFile(false);
                }

                string a = File.ReadAllText(CommonContant.FavoritesDir);

                if (!a.StartsWith("<Root>"))
                {
                    File.Delete(CommonContant.FavoritesDir);
                    FavoritesBussiness.WriteFile(false);
                }
            }
        }


        /// <summary>
        /// Maps an entry to a level around the root "100": an entry whose ParentID is "100" gives
        /// 3, the root otherwise gives 2, and anything else gives 4, so every entry ends at 2, 3 or
        /// 4.
        /// </summary>
        public static int GetGeneration(BindingType bt)
        {
            int result = 1;
            if (bt.ID == "100")
            {
                result = 2;
            }

            if (bt.ParentID == "100")
            {
                result = 3;
            }

            if (bt.ID != "100" && bt.ParentID != "100")
            {
                result = 4;
            }
            
            return result;
        }

        /// <summary>
        /// Flattens the tree depth-first in preorder, each node placed before its children, e.g.
        /// A(B(C),D) gives A, B, C, D.
        /// </summary>
        public static List<TreeListNode> GetNodes(TreeList tree)
        {
            List<TreeListNode> result = new List<TreeListNode>();
            foreach (TreeListNode d in tree.Nodes)
            {
                result.Add(d);
                if (d.Nodes.Count > 0)
                {
                    DoGetNodes(result, d);
                }
            }

            return result;
        }

        /// <summary>
        /// Recursive step of GetNodes, appending the descendants of parentNode to list in the same
        /// preorder.
        /// </summary>
        public static void DoGetNodes(List<TreeListNode> list, TreeListNode parentNode)
        {
            foreach (TreeListNode d in parentNode.Nodes)
            {
                list.Add(d);
                if (d.Nodes.Count > 0)
                {
                    DoGetNodes(list, d);
                }
            }
        }

        /// <summary>
        /// Compares position by position, so the same entries in another order count as different;
        /// two empty lists are equal, and neither list may be null.
        /// </summary>
        public static bool IsTheSame(List<BindingType> flags, List<BindingType> obj)
        {
            if (flags.Count != obj.Count)
            {
                return false;
            }

            if (obj.Count == 0)
            {
                return true;
            }


            for (int i = 0; i < flags.Count; i++)
            {
                if (!CompareWith(flags[i], obj[i]))
                {
                    return false;
                }
            }

           
            return true;
        }

        /// <summary>
        /// 用于判断obj与现在菜单栏是不是一样
        /// </summary>
        private static bool CompareWith(BindingType bt1, BindingType bt2)
        {
            // Persisted fields are compared first; then the entities count as equal when both are
            // null, different when only one is, and otherwise are compared field by field as
            // ModSpecialtopic.
            if (bt1.Category != bt2.Category)
            {
                return false;
            }
            if (bt1.CategoryCode != bt2.CategoryCode)
            {
                return false;
            }
            if (bt1.ID != bt2.ID)
            {
                return false;
            }
            if (bt1.Name != bt2.Name)
            {
                return false;
            }
            if (bt1.ParentID != bt2.ParentID)
            {
                return false;
            }

            if (bt1.Entity == null && bt2.Entity == null)
            {
                return true;
            }

            if (bt1.Entity == null || bt2.Entity == null)
            {
                return false;
            }
                       
            ModSpecialtopic ts = bt1.Entity as ModSpecialtopic;
            ModSpecialtopic tops = bt2.Entity as ModSpecialtopic;

            if (ts.CateGoryCode != tops.CateGoryCode)
            {
                return false;
            }
            if (ts.CateGoryName != tops.CateGoryName)
            {
                return false;
            }
            if (ts.CateGorySortCode != tops.CateGorySortCode)
            {
                return false;
            }
            if (ts.ConfigFileName != tops.ConfigFileName)
            {
                return false;
            }
            if (ts.DescRiption != tops.DescRiption)
            {
                return false;
            }
            if (ts.EngName != tops.EngName)
            {
                return false;
            }
            if (ts.ID != tops.ID)
            {
                return false;
            }
            if (ts.IsImportant != tops.IsImportant)
            {
                return false;
            }
            if (ts.IsShowBlock != tops.IsShowBlock)
            {
                return false;
            }
            if (ts.SortCode != tops.SortCode)
            {
                return false;
            }
            if (ts.SpecialTopicCode != tops.SpecialTopicCode)
            {
                return false;
            }
            if (ts.SpecialTopicName != tops.SpecialTopicName)
            {
                return false;
            }
            // UpdateID and UpdatePerson are compared with a tolerance, so values at most 0.001
            // apart count as equal, e.g. 5.0005 and 5.0.
            if (Math.Abs(ts.UpdateID - tops.UpdateID) > 0.001)
            {
                return false;
            }
            if (Math.Abs(ts.UpdatePerson - tops.UpdatePerson) > 0.001)
            {
                return false;
            }
            return true;
        }

        public void SetFocusNode(TreeList tree, ModSpecialtopic MS)
        {
            // Column 4 of each node holds its ModSpecialtopic; the first match in preorder gets
            // focus, and with no match the focused node is left unchanged.
            List<TreeListNode> Nodelist = GetNodes(tree);

            ModSpecialtopic ts = null;

            foreach (TreeListNode node in Nodelist)
            {
                 ts = node.GetValue(4) as ModSpecialtopic;
                 if (ts == MS)
                 {
                     tree.FocusedNode = node;
                     break;
                 }
            }
        }

        /// <summary>
        /// Reads a record laid out as [0] Version, [1] SpecialTopicCode, [2] IsShowBlock, [3]
        /// IsImportant, [4] CateGoryCode. Empty numeric fields keep their default, fewer than five
        /// fields throw IndexOutOfRangeException and non-numeric ones throw FormatException.
        /// </summary>
        public ModSpecialtopic ArrFavToModSpecialtopic(string[] arr)
        {
            ModSpecialtopic t = new ModSpecialtopic();
            t.SpecialTopicCode = arr[1];
            t.CateGoryCode = arr[4];
            if (arr[3] != string.Empty)
            {
                t.IsImportant = int.Parse(arr[3]); 
            }
            if (arr[2] != string.Empty)
            {
                t.IsShowBlock = int.Parse(arr[2]);
            }
            if (arr[0] != string.Empty)
            {
                t.Version = int.Parse(arr[0]);
            }
            // The entry goes into the CodeMap of the shared CommonContant.FavoritesBussiness
            // instance, keyed by code, so a repeated code keeps the last record.
            CommonContant.FavoritesBussiness.CodeMap[t.SpecialTopicCode] = t;
            return t;

        }

    }
}
