/*
 * Keeps shared static paths and settings for the macro-industry template views, and reads and
 * writes the files behind them. The static constructor roots everything at a MacroIndustry folder
 * under the user's info directory. GetConfigDir then fills TempletePath with a system and a user
 * folder for one data type, and TempleteType picks which of the two SetTemplatePath and the
 * loaders use, so both must be set first or the paths are null. The loaders walk a template folder
 * breadth-first into a flat list of BindingType rows linked by parent ID. DoOperation edits that
 * list and writes it back to the user config file. Other methods save custom folder records and
 * option settings as JSON, and write indicator lists in a count-prefixed binary form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows.Forms;

using LanraVel;
using CyriTo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ZalroVo.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.DAL;
using ZalroVo.Model.Entity.Formula;
using System.Security.Cryptography;


namespace ZalroVo.Utility
{
    /// <summary>
    /// All state lives in static fields shared by every caller, so setting TempleteType or calling
    /// GetConfigDir changes what every later load or path lookup returns.
    /// </summary>
    public static class CsmDefineFloder
    {

         /// <summary>
        /// 文件未保存时显示的文件名称
        /// </summary>
        public static string OpenFileName;
        /// <summary>
        ///  文件路径的类
        /// </summary>
        public static STempletePath TempletePath = new STempletePath();

        /// <summary>
        /// 本地存储路径，即个人报表管理路径
        /// </summary>
        public static string LocalStorageRootDir;

        /// <summary>
        /// Any value other than User makes SetTemplatePath, LoadListToTreeList and
        /// LoadListToTemplateTreeList use the system folder.
        /// </summary>
        public static ETempleteType TempleteType=ETempleteType.Default;
        public static string EdbFileName=null;
        /// <summary>
        /// Null until GetCustomPath fills it; once set it is never recomputed.
        /// </summary>
        public static string CustomInfoPath;
        /// <summary>
        /// Set once in the static constructor. The save, delete and option methods build their
        /// MacroIndustry paths from it directly, which gives the same folder as
        /// LocalStorageRootDir.
        /// </summary>
        private static string UserPath;

     
        /// <summary>
        /// 静态构造方法
        /// </summary>
        static CsmDefineFloder()
        {
            // The static constructor runs before any member is first used, so the MacroIndustry
            // folder exists before any path below is combined from it.
            UserPath = Authentication.UserInfoDir;

            LocalStorageRootDir = System.IO.Path.Combine(UserPath, "MacroIndustry");
            if (!Directory.Exists(LocalStorageRootDir))
            {
                Directory.CreateDirectory(LocalStorageRootDir);
            }
        }

        /// <summary>
        /// 区分报表指标编辑器中自定义筛选信息和空白编辑器中的自定义信息
        /// </summary>
        public static void GetCustomPath()
        {
            // The path is computed only on the first call; later calls keep the stored value
            // without checking the folder again.
            if (CustomInfoPath == null)
            {
                string localPath = System.IO.Path.Combine(LocalStorageRootDir, "CustomInfo");
                if (!Directory.Exists(localPath))
                {
                    Directory.CreateDirectory(localPath);
                }
                // Only the folder is created here; the CustomInfo.xml file itself is not.
                CustomInfoPath = System.IO.Path.Combine(localPath, "CustomInfo.xml");
            }
        }

        /// <summary>
        /// 根据不同的指标类型获取模板存储的路径（EDB文件和配置文件Template）
        /// </summary>
        /// <param name="type"></param>
        public static void GetConfigDir(MacroDataType type)
        {
            // System paths are SdataDir\<type name>\Templates.xml, with the subfolder named by the
            // enum's ToString. Unlike the user folder, they are not created here.
            TempletePath.SysTempleteObjPath = Path.Combine(ConstValues.App.SdataDir, type.ToString());
            TempletePath.SysTempleteConfigPath = Path.Combine(TempletePath.SysTempleteObjPath, "Templates.xml");

            // The user copy mirrors that layout under LocalStorageRootDir and is created if
            // missing, so a later write to UserTempleteConfigPath, as in DoOperation, finds its
            // folder.
            TempletePath.UserTempleteObjPath = Path.Combine(LocalStorageRootDir, type.ToString());
            if (!Directory.Exists(TempletePath.UserTempleteObjPath))
            {
                Directory.CreateDirectory(TempletePath.UserTempleteObjPath);
            }
            TempletePath.UserTempleteConfigPath = Path.Combine(TempletePath.UserTempleteObjPath, "Templates.xml");
        }
        /// <summary>
        /// The type argument is unused; the result depends only on TempleteType and on the paths
        /// from the last GetConfigDir call.
        /// </summary>
        public static string SetTemplatePath(MacroDataType type)
        {
            return TempleteType == ETempleteType.User ?
                TempletePath.UserTempleteObjPath : TempletePath.SysTempleteObjPath;
        }

        #region  保存自定义指标

        /// <summary>
        /// Wraps one folder in a one-element list so it can go through InitBindingType.
        /// </summary>
        private static List<CsmDefineTemFolder> InitIndexCategory(CsmDefineTemFolder cdtf)
        {
            List<CsmDefineTemFolder> temfList = new List<CsmDefineTemFolder>();
            temfList.AddRange(new CsmDefineTemFolder[] { cdtf });
            return temfList;
        }

        //保存用户自定义报表和文件夹

        public static void SaveCsmDefineMaIndustryTemp(CsmDefineTemFolder ix)
        {
            // Turns the folder into a single BindingType record and makes sure a same-named folder
            // exists on disk. It then merges the record by ID into the JSON list kept in the
            // CSM_DEFINE_FOLDER file: a record with the same ID is replaced, otherwise the new one
            // is appended.
            List<BindingType> BTlist = new List<BindingType>();
            List<CsmDefineTemFolder> temfList = InitIndexCategory(ix);
            InitBindingType(BTlist, temfList);
            string infoPathEM = Path.Combine(UserPath, "MacroIndustry");
            string fileName = Path.Combine(infoPathEM, ix.FolderName);
            if (!Directory.Exists(fileName))
            {
                Directory.CreateDirectory(fileName);
            }
            string LocalCsmDefinePath = Path.Combine(infoPathEM, "CSM_DEFINE_FOLDER");
            string LocalCSMDefineJson = LocalJsonHelper.Instance.LoadLocalFileToJson(LocalCsmDefinePath);
            // A null or empty result falls to the else branch, which saves just the new record.
            List<BindingType> localCsmDefineBindingType = JSONHelper.DeserializeObject<List<BindingType>>(LocalCSMDefineJson);

            //本地的json发序列化为集合和要保存的集合合并覆盖数据重复的文件，保存整个合并后的集合
            if (localCsmDefineBindingType != null && localCsmDefineBindingType.Count > 0)
            {
                int k = 0;
                // Dictionary.Add throws on a repeated key, so the stored list must hold each ID
                // only once.
                Dictionary<string, BindingType> BTListHash = new Dictionary<string, BindingType>();
                for (int i = 0; i < localCsmDefineBindingType.Count; i++)
                {
                    BTListHash.Add(localCsmDefineBindingType[i].ID, localCsmDefineBindingType[i]);
                    //获取选中的下标
                    if (BTlist[0].ID == localCsmDefineBindingType[i].ID)
                    {
                        // k ends at the last index whose ID matches. It is used only after
                        // ContainsKey confirms a match, so its starting value of 0 never
                        // overwrites an unrelated record.
                        k = i;
                    }
                }
                if (BTListHash != null)
                {
                    if (BTListHash.ContainsKey(BTlist[0].ID))
                    {
                        // Replacing by index keeps the record in its saved position.
                        localCsmDefineBindingType[k] = BTlist[0];
                    }
                    else
                    {
                        localCsmDefineBindingType.Add(BTlist[0]);
                    }
                }
            }
            else
            {
                localCsmDefineBindingType = BTlist;
            }

            string BTListJson = JSONHelper.SerializeObject(localCsmDefineBindingType);


            // The whole merged list is written over the file, not appended to it.
            LocalJsonHelper.Instance.SaveJsonToLocal(BTListJson, LocalCsmDefinePath);
        }

        //更新保存temp文件重命名、修改和删除等本地数据
        public static void UpdateDefineIndexLoaclData(List<BindingType> btlist)
        {
            // Overwrites the stored CSM_DEFINE_FOLDER list with exactly the given list, so after a
            // rename, edit or delete the caller must pass the complete set.
            string infoPathEM = Path.Combine(UserPath, "MacroIndustry");
            string LocalCsmDefinePath = Path.Combine(infoPathEM, "CSM_DEFINE_FOLDER");

            string BTListJson = JSONHelper.SerializeObject(btlist);
            LocalJsonHelper.Instance.SaveJsonToLocal(BTListJson, LocalCsmDefinePath);
        }

        private static void InitBindingType(List<BindingType> bindingTypeList, List<CsmDefineTemFolder> cdtfList)
        {
            // Each folder becomes a record with its own ID, name and parent ID, the type code "0"
            // that the loaders use for folders, the folder object as Entity, and an empty last
            // field.
            IEnumerable<BindingType> btListTemp = cdtfList
                .Select(index => new BindingType
                (
                     index.FolderId,
                     index.FolderName,
                     index.FolderParentId,
                     "0", index,
                     string.Empty
                )
                {
                }
            );
            // Appends to the caller's list rather than returning a new one.
            bindingTypeList.AddRange(btListTemp);
        }
        //删除用户自定义报表
        internal static void DelCsmDefineMaIndustryTemp(CsmDefineTemFolder cdtf)
        {
            // Deletes the folder named after cdtf.FolderName; a missing folder is a no-op. The
            // record in CSM_DEFINE_FOLDER is not touched here.
            string infoPathEM = Path.Combine(UserPath, "MacroIndustry");
            string fileName = Path.Combine(infoPathEM, cdtf.FolderName);
            if (!Directory.Exists(fileName))
            {
                return;
            }
            // The recursive flag removes contained files and subfolders too; without it
            // Directory.Delete throws on a non-empty folder.
            Directory.Delete(fileName, true);
        }
        #endregion

        /// <summary>
        /// 读取固定根目录，递归读取模板配置信息到List
        /// </summary>
        /// <param name="currentDir"></param>
        private static List<BindingType> LoadMyTempleteData(string currentDir)
        {
            // Stays null when currentDir does not exist, so callers then get null rather than an
            // empty list.
            List<BindingType> tempList = null;
            try
            {
                DirectoryInfo dInfo = null;

                //获取该文件下所有文件和文件夹
                if ((dInfo = new DirectoryInfo(currentDir)).Exists)
                {
                    tempList = new List<BindingType>();

                    // Only .edb files lying directly in the root are collected here. They are
                    // added after every folder row, at the end of the list.
                    FileInfo[] fis = dInfo.GetFiles("*.edb");
                    DirectoryInfo[] dis = dInfo.GetDirectories();

                    // Top-level folders are ordered by creation time, oldest first, which fixes
                    // their order as root rows.
                    dis = dis.OrderBy(x => x.CreationTime).ToArray();
                    BindingType bt = null;
                    int a = -1;
                    if (dis.Length > 0)
                    {
                        // The queue gives a breadth-first walk: every top-level folder is listed
                        // first, then each folder's contents in the order the folders were
                        // dequeued.
                        Queue<BindingType> btQueue = new Queue<BindingType>();

                        //===========================BEG===============================
                        FileSystemInfo fsInfo = null;
                        FileSystemInfo[] fss = null;
                        for (int i = 0; i < dis.Length; i++)
                        {
                            fsInfo = dis[i];

                             // At the top level, hidden, system and names ending in .svn are
                             // skipped; the deeper loop below skips only hidden and system
                             // entries.
                             bool isHidden = (fsInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;//判断隐藏属性

                         bool isSystem = (fsInfo.Attributes & FileAttributes.System) == FileAttributes.System;
                         if (!isHidden && !isSystem && !fsInfo.Name.EndsWith(".svn"))
                         {

                             string[] effectNames = fsInfo.FullName.Split(new char[] { Path.DirectorySeparatorChar });
                             //避免出现id重复情况
                             int effectLen = effectNames.Length;

                             // The ID is the name plus the count of path segments. For example,
                             // C:\a\Macro\Foo gives 4 segments, so the ID is "Foo4". Top-level
                             // folders share one parent, so their names keep them apart; entries
                             // further down take their full path as ID.
                             bt = new BindingType(string.Format("{0}{1}", fsInfo.Name, effectLen),
                                 fsInfo.Name, "0", "0", fsInfo.FullName, "0");

                             // Each kept top-level folder is queued so its contents are walked
                             // below, and it joins the result as a root row with parent "0".
                             btQueue.Enqueue(bt);
                             tempList.Add(bt);
                         }
                        }

                        //===========================END===============================
                        //============== 子文件夹 ==============
                        FileSystemInfo fsiTemp = null;
                        bool isBottom = false;
                        while (btQueue.Count > 0)
                        {
                            // Entity holds the folder's full path, which is reopened here to list
                            // its contents.
                            BindingType tempbt = btQueue.Dequeue();

                            dInfo = new DirectoryInfo(tempbt.Entity.ToString());
                            //获取该文件夹下所有文件和文件夹
                            fss = dInfo.GetFileSystemInfos();

                            // GetFileSystemInfos returns files and folders together, so within one
                            // folder the .edb rows and subfolder rows keep the order the file
                            // system returns.
                            for (int jj = 1; jj <= fss.Length; jj++)
                            {
                                fsiTemp = fss[jj - 1];

                                bool isHidden = (fsiTemp.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;//判断隐藏属性
                                bool isSystem = (fsiTemp.Attributes & FileAttributes.System) == FileAttributes.System;

                                if (isHidden || isSystem)
                                {
                                    continue;
                                }
                                isBottom = fsiTemp is FileInfo;

                                // Files without the .edb extension are dropped. Subfolders are
                                // always kept, even when empty.
                                if (isBottom && !fsiTemp.Extension.EndsWith(".edb")) continue;

                                string nodeType = isBottom ? "1" : "0";
                                // The ID is the full path, so same-named entries under different
                                // folders stay apart, and the parent ID is the ID of the folder
                                // being walked.
                                bt = new BindingType(fsiTemp.FullName,
                                    fsiTemp.Name, tempbt.ID,
                                    nodeType, fsiTemp.FullName, nodeType);

                                //确定结点id和结点名称
                                if (isBottom)
                                {
                                    // The display name is cut at the first ".edb": report.edb
                                    // becomes report, and a.edb.edb becomes a.
                                    a = fsiTemp.Name.IndexOf(".edb");
                                    if (a > -1)
                                    {
                                        bt.Name = fsiTemp.Name.Substring(0, a);
                                       
                                    }
                                }
                                else
                                {
                                    // Only folders are queued, so the walk ends once every
                                    // subfolder has been listed.
                                    btQueue.Enqueue(bt);
                                }
                                tempList.Add(bt);
                            }
                        }

                    }

                    //============= edb文件 =============
                    if (fis.Length > 0)
                    {
                        FileInfo fiTemp = null;
                        for (int k = 0; k < fis.Length; k++)
                        {
                            fiTemp = fis[k];
                            // Root-level files get an ID made of the full file name plus the path
                            // segment count. For example, C:\T\x.edb splits into 3 segments,
                            // giving x.edb3, and the parent is "0".
                            a = fiTemp.Name.IndexOf(".edb");

                            string[] enames = fiTemp.FullName.Split(new char[] { Path.DirectorySeparatorChar });
                            //避免出现id重复情况
                            int elen = enames.Length;

                            bt = new BindingType(string.Format("{0}{1}", fiTemp.Name, elen), a > -1 ?
                                fiTemp.Name.Substring(0, a) : fiTemp.Name, "0", "1", fiTemp.FullName, "1");
                            tempList.Add(bt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs and rethrows, so the caller still receives the original exception.
                Logger.Write(ex);
                throw;
            }

            return tempList;
        }

        /// <summary>
        /// folderName is unused; the folder comes from TempleteType and the TempletePath set by
        /// GetConfigDir.
        /// </summary>
        public static List<BindingType> LoadListToTreeList(string folderName)
        {
            string currentDir = TempleteType == ETempleteType.User ?
                TempletePath.UserTempleteObjPath : TempletePath.SysTempleteObjPath;

            return LoadMyTempleteData(currentDir);

        }

        public static List<BindingType> LoadListToTemplateTreeList(MacroDataType type)
        {
            // Same breadth-first walk and ID scheme as LoadMyTempleteData, with two differences.
            // .edb display names are looked up in the Templates.xml INI file under a section named
            // after type, and hidden, system and .svn entries are not filtered out.
            List<BindingType> tempList = null;

            try
            {
                // The names file and the folder both follow TempleteType, so system and user
                // templates each read their own Templates.xml.
                string path = TempleteType == ETempleteType.User ?
                TempletePath.UserTempleteConfigPath : TempletePath.SysTempleteConfigPath;
                DirectoryInfo dInfo = null;
                string currentDir = SetTemplatePath(type);
                // Lookups are keyed by the file name without its extension, and the value read
                // replaces that name for display.
                INIClass macroIni = new INIClass(path);
                FileInfo[] fis = null;
                int a = -1;
                BindingType bt;
                //新增判断当前目录是否存在
                if ((dInfo = new DirectoryInfo(currentDir)).Exists)
                {
                    tempList = new List<BindingType>();

                    fis = dInfo.GetFiles("*.edb");
                    DirectoryInfo[] dis = dInfo.GetDirectories();

                    dis = dis.OrderBy(x => x.CreationTime).ToArray();
                    int count = dis.Length;
                    bt = null;
                    a = -1;
                    if (count > 0)
                    {
                        Queue<BindingType> btQueue = new Queue<BindingType>();

                        //===========================BEG===============================
                        FileSystemInfo fsInfo = null;
                        FileSystemInfo[] fss = null;
                        for (int i = 0; i < dis.Length; i++)
                        {
                            fsInfo = dis[i];
                            // Top-level folders use the same name-plus-segment-count IDs as in
                            // LoadMyTempleteData, so a child's parent ID matches these.
                            string[] effectNames = fsInfo.FullName.Split(new char[] { Path.DirectorySeparatorChar });
                            //避免出现id重复情况
                            int effectLen = effectNames.Length;

                            bt = new BindingType(string.Format("{0}{1}", fsInfo.Name, effectLen),
                                fsInfo.Name, "0", "0", fsInfo.FullName, "0");
                            btQueue.Enqueue(bt);
                            tempList.Add(bt);
                        }

                        //===========================END===============================
                        //============== 子文件夹 ==============
                        FileSystemInfo fsiTemp = null;
                        bool isBottom = false;
                        string nodeName = string.Empty;
                        while (btQueue.Count > 0)
                        {
                            BindingType tempbt = btQueue.Dequeue();
                            dInfo = new DirectoryInfo(tempbt.Entity.ToString());
                            //获取该文件夹下所有文件和文件夹
                            fss = dInfo.GetFileSystemInfos();

                            for (int jj = 1; jj <= fss.Length; jj++)
                            {
                                fsiTemp = fss[jj - 1];
                                isBottom = fsiTemp is FileInfo;

                                if (isBottom && !fsiTemp.Extension.EndsWith(".edb")) continue;
                                string nodeType = isBottom ? "1" : "0";
                                bt = new BindingType(fsiTemp.FullName,
                                    fsiTemp.Name, tempbt.ID,
                                    nodeType, fsiTemp.FullName, nodeType);

                                //确定结点id和结点名称
                                if (isBottom)
                                {
                                    a = fsiTemp.Name.IndexOf(".edb");
                                    if (a > -1)
                                    {
                                        bt.Name = fsiTemp.Name.Substring(0, a);
                                        // The .edb extension check above ensures the name contains
                                        // ".edb", so every kept file here gets its INI lookup.
                                        bt.Name = macroIni.IniReadValue(type.ToString(), bt.Name);
                                    }
                                }
                                else
                                {
                                    btQueue.Enqueue(bt);
                                }
                                tempList.Add(bt);
                            }
                        }

                    }
                }
                //============= edb文件 =============
                if (fis != null && fis.Length > 0)
                {
                    // Reached only when fis was filled, which means the folder existed. If it did
                    // not, tempList is returned as null. Root files keep the
                    // name-plus-segment-count ID, while their display name comes from the INI
                    // file.
                    FileInfo fiTemp = null;
                    for (int k = 0; k < fis.Length; k++)
                    {
                        fiTemp = fis[k];
                        a = fiTemp.Name.IndexOf(".edb");
                        string[] fnames = fiTemp.FullName.Split(new char[] { Path.DirectorySeparatorChar });
                        //避免出现id重复情况
                        int elen = fnames.Length;

                        string idTemp = a > -1 ?
                        fiTemp.Name.Substring(0, a) : fiTemp.Name;
                        string nameTemp = macroIni.IniReadValue(type.ToString(), idTemp);
                        bt = new BindingType(string.Format("{0}{1}", fiTemp.Name, elen), nameTemp,
                            "0", "1", fiTemp.FullName, "1");
                        tempList.Add(bt);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                throw;
            }

            return tempList;
        }

        /// <summary>
        /// Scans every folder below dirPath, at any depth, whose name starts with defaultDirName,
        /// and reads the number after that prefix. It returns the smallest number from 1 upward not
        /// in use, appended to the fixed 新建目录 prefix. For example, suffixes 0, 1 and 3 give 2,
        /// while suffixes 1 and 2 give 3.
        /// </summary>
        private static string GetNewDirectoryName(string dirPath, string defaultDirName)
        {
            var dirs = new DirectoryInfo(dirPath).GetDirectories(string.Format("{0}*", defaultDirName), SearchOption.AllDirectories);
            List<int> nameNumFile = new List<int>();
            var posIndex = 0;
            foreach (var item in dirs)
            {
                // TryParse leaves posIndex at 0 when the suffix is empty or not numeric. Since 0
                // is never a candidate, such folders never block a number.
                int.TryParse(item.Name.Substring(defaultDirName.Length), out posIndex);
                nameNumFile.Add(posIndex);
            }
            // 找到是否存在小于count数值
            for (int i = 1; i <= nameNumFile.Count; i++)
            {
                // 只有小于数组长度的可能才有空穴可找
                if (!nameNumFile.Contains(i))
                {
                    return string.Format("{0}{1}", "新建目录", i);
                }
            }
            // 如果没有找到，那么直接命名为新文件夹
            return string.Format("{0}{1}", "新建目录", nameNumFile.Count+1);
        }

     
         /// <summary>
         /// Edits the flat BindingType list bound to the tree, writes it to the user Templates.xml,
         /// then clears it. Returns false without writing when the tree is not bound to a
         /// List&lt;BindingType&gt;, when a delete is cancelled, or when the delete targets the
         /// first root node. Also returns false when any step throws.
         /// </summary>
         public static bool DoOperation(FolderOperateType type, TreeList treeList,MacroDataType treeType,bool isChild)
         {
             bool isOk = true;

             try
             {
                 List<BindingType> bindingTypes = treeList.DataSource as List<BindingType>;
                 if (bindingTypes == null) return false;

                 TreeListNode focusNode = treeList.FocusedNode;
                 var focusType = treeList.GetDataRecordByNode(focusNode) as BindingType;

                 switch (type)
                 {
                     case FolderOperateType.New:

                         // A new folder goes to the root ("0") unless isChild is set and a node is
                         // focused; then it becomes a child of that node.
                         var parentId = "0";
                         if (focusType != null)
                         {
                             if (isChild)
                             {
                                 parentId = focusType.ID;
                             }
                         }

                         // The new row's ID comes from TemplateRetriver.GetSortNum over the
                         // current list.
                         string sortNum = TemplateRetriver.GetSortNum(bindingTypes);

                         List<int> nameNumFile = new List<int>();
                         // Collects the numbers of earlier new folders: rows with no Entity whose
                         // name starts with the four-character prefix. The bare name counts as 0.
                         // int.Parse throws on a non-numeric rest, which the catch turns into a
                         // false result.
                         foreach (var item in bindingTypes)
                         {
                             if (item.Entity == null)
                             {
                                 if (item.Name == "新建目录")
                                 {
                                     nameNumFile.Add(0);
                                 }
                                 else if (item.Name.StartsWith("新建目录"))
                                 {
                                     nameNumFile.Add(int.Parse(item.Name.Substring(4)));
                                 }
                             }

                         }
                         string newName = "新建目录";
                         // A number is appended only when TemplateRetriver.SortNum gives a
                         // non-zero value; with no earlier new folders the name stays the bare
                         // prefix.
                         if (nameNumFile.Count != 0 && TemplateRetriver.SortNum(nameNumFile) != 0)
                         {
                             newName += TemplateRetriver.SortNum(nameNumFile);
                         }
                         // Entity is null, which is what the scan above uses to recognize rows
                         // like this one.
                         BindingType bty = new BindingType(sortNum, newName, parentId, "0", null, "1");

                         if (isChild)
                         {//插入在当前节点（所有后代节点的后边）
                             // As a child, the row is placed after the focused node and all its
                             // descendants, so it shows as that node's last child. Otherwise it
                             // goes to the end of the list.
                             bindingTypes.Insert(GetIndex(focusType, bindingTypes, false), bty);
                         }
                         else
                         {
                             bindingTypes.Add(bty);
                         }

                         break;
                     case FolderOperateType.Delete:
                         // Category "0" marks a folder, so its message warns that all templates
                         // inside go too.
                         string delMsg = focusType.Category == "0" ?
                             string.Format("确定要删除{0}{1}{2}及其包含的所有模板文件吗？", '\"', focusType.Name, '\"') :
                                 string.Format("确定要删除{0}{1}{2}吗？", '\"', focusType.Name, '\"');

                         DialogResult result = CustomEMMessageBox.Show(delMsg, MessageBoxButtonType.OKCancel, MessageBoxFormType.QuestionInfo);

                         if (result == DialogResult.Cancel) return false;
                         
                         if (focusNode != null)
                         {
                             // The first root node cannot be deleted, and nothing is written in
                             // that case.
                             if (treeList.Nodes[0] == focusNode) return false;

                             DeleteBindTypes(focusNode, treeList, bindingTypes);
                         }
                         break;
                     case FolderOperateType.Rename:

                         break;
                     default:
                         break;
                 }

                 // Written for every operation that reaches here, including Rename, which changes
                 // nothing. The target is always the user config path, whatever TempleteType is.
                 System.IO.File.WriteAllText(TempletePath.UserTempleteConfigPath, TemplateRetriver.Serialize(bindingTypes));

                 if (bindingTypes != null)
                 {
                     // The list is the same object as the tree's data source, so the tree has no
                     // rows until it is reloaded.
                     bindingTypes.Clear();
                 }



             }
             catch (Exception)
             {
                 isOk = false;
             }

             return isOk;
         }



         /// <summary>
         /// Returns where to insert relative to bt. With isAddFile it is right after bt; otherwise
         /// it is after bt and all its descendants, as counted by TemplateRetriver.Getposterity. A
         /// null or missing bt gives the end of the list. For example, bt at index 2 with 3
         /// descendants gives 6. This assumes the descendants sit directly after bt.
         /// </summary>
         public static int GetIndex(BindingType bt, List<BindingType> bts, bool isAddFile)
         {
             int posIndex = bts.Count;
             if (bt == null)
             {
                 return posIndex;
             }
             // If several rows share bt.ID, the last match decides the index.
             for (int i = 0; i < bts.Count; i++)
             {
                 if (bts[i].ID == bt.ID)
                 {
                     if (isAddFile)
                     {
                         posIndex = i + 1;
                     }
                     else
                     {
                         posIndex = TemplateRetriver.Getposterity(bt, bts).Count + i + 1;

                     }


                 }
             }

             return posIndex;
         }


         /// <summary>
         /// Same insertion-index rule for DetailBindingType lists, counting descendants with
         /// CustomRetriver.Getposterity.
         /// </summary>
         public static int GetIndex(DetailBindingType bt, List<DetailBindingType> bts, bool isAddFile)
         {
             int posIndex = bts.Count;
             if (bt == null)
             {
                 return posIndex;
             }
             for (int i = 0; i < bts.Count; i++)
             {
                 if (bts[i].ID == bt.ID)
                 {
                     if (isAddFile)
                     {
                         posIndex = i + 1;
                     }
                     else
                     {
                         posIndex = CustomRetriver.Getposterity(bt, bts).Count + i + 1;

                     }


                 }
             }

             return posIndex;
         }

      

         /// <summary>
         /// Gathers dad and every descendant in depth-first pre-order, then walks that list
         /// reversed so children are handled before their parents. Each row is removed from
         /// resource, and if its Entity names an existing file, that file is deleted. Directories
         /// are not removed from disk, because File.Exists is false for a directory path.
         /// </summary>
         public static  void DeleteBindTypes(TreeListNode dad, TreeList tree, List<BindingType> resource)
         {
             List<TreeListNode> treelist = new List<TreeListNode>();
             treelist.Add(dad);
             foreach (TreeListNode node in dad.Nodes)
             {
                 treelist.Add(node);
                 if (node.Nodes.Count > 0)
                 {
                     DoGetNodes(treelist, node);
                 }
             }
             treelist.Reverse();
             foreach (TreeListNode node in treelist)//此处要反序删除
             {
                 var typeCurrent = tree.GetDataRecordByNode(node) as BindingType;
                 if (typeCurrent != null)
                 {
                     resource.Remove(typeCurrent);
                     if (typeCurrent.Entity != null)
                     {
                         string fileName = typeCurrent.Entity.ToString();
                         if (System.IO.File.Exists(fileName))
                         {
                             System.IO.File.Delete(fileName);
                         }
                     }
                 }
             }
         }

         /// <summary>
         /// Appends each node below parentNode in pre-order, recursing into nodes that have
         /// children.
         /// </summary>
         public static void DoGetNodes(List<TreeListNode> list, TreeListNode parentNode)
         {
             foreach (TreeListNode node in parentNode.Nodes)
             {
                 list.Add(node);
                 if (node.Nodes.Count > 0)
                 {
                     DoGetNodes(list, node);
                 }
             }
         }
     

      


    #region 序列化对象、媒介对

        #region 媒介对

        /// <summary>
        /// Writes an Int32 count, then each indicator's own binary form, replacing any existing
        /// file. Returns false without touching the file when the list is null or empty or fileName
        /// is null. I/O errors are logged and rethrown.
        /// </summary>
        public static bool SerializeMacroIndicator(List<MacroIndicator> list, string fileName)
         {
             bool isOk = false;
             try
             {

                 if (list != null && list.Count > 0 && fileName != null)
                 {
                     using (FileStream fileStream= new FileStream(fileName,FileMode.Create,FileAccess.Write))
                     {
                          // DeSerializeMacroIndicator reads with the same Encoding.Default, which
                          // strings need in order to read back unchanged.
                          using (BinaryWriter binWriter = new BinaryWriter(fileStream, Encoding.Default))
                          {
                              binWriter.Write(list.Count);
                              foreach (MacroIndicator microIndictor in list)
                              {
                                  microIndictor.Serialize(binWriter);
                              }
                          }
                     }
                     
                     isOk = true;
                 }
             }
             catch (Exception ex)
             {

                 Logger.Write(ex);
                 throw;
             }

             return isOk;

         }

        /// <summary>
        /// Reads the layout written above: an Int32 count, then that many indicators, each given a
        /// CurrentFrequencyText derived from its CurrFrequency. The type argument is unused. A null
        /// fileName gives null; on failure the partial list is cleared and the error is logged and
        /// rethrown.
        /// </summary>
        public static List<MacroIndicator> DeSerializeMacroIndicator(string fileName,MacroDataType type)
        {

            List<MacroIndicator> microIndictorList = null;
             try
             {

                 if (fileName != null)
                 {
                     using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                     {
                         using (BinaryReader binReader = new BinaryReader(fileStream, Encoding.Default))
                         
                         {
                             microIndictorList = new List<MacroIndicator>();
                             MacroIndicator microIndictor = null;
                             // The stored count drives the loop, so a file shorter than its count
                             // makes the reader throw once it reaches the end of the stream.
                             int countTemp = binReader.ReadInt32();
                             for (int i = 0; i < countTemp; i++)
                             {
                                 microIndictor = MacroIndicator.DeSerialize(binReader);
                                 //增加一列（当前频率）
                                 microIndictor.CurrentFrequencyText = CommonHelper.KeepSameWithCurrFrequency(microIndictor.CurrFrequency);
                                 microIndictorList.Add(microIndictor);
                             }
                         }
                     }
                 }
             }
             catch (Exception ex)
             {

                 Logger.Write(ex);
                 if (microIndictorList != null)
                 {
                     microIndictorList.Clear();
                 }
                 throw;
             }
             return microIndictorList;
         }

#endregion

        #region 序列化


        /// <summary>
        /// Generic form of the same count-prefixed layout for any IRetrive&lt;T&gt; type, with the
        /// same null and empty rules and return value.
        /// </summary>
        public static bool Serialize<T>(List<T> list, string fileName ) where T : IRetrive<T>
        {
         bool isOk = false;
         try
         {

             if (list != null && list.Count > 0 && fileName != null)
             {
                 using (FileStream fileStream= new FileStream(fileName,FileMode.Create,FileAccess.Write))
                 {
                      using (BinaryWriter binWriter = new BinaryWriter(fileStream, Encoding.Default))
                      {
                          binWriter.Write(list.Count);

                          foreach (var t in list)
                          {
                              t.Serialize(binWriter);
                          }
                      }
                 }
                 

                 isOk = true;
             }
         }
         catch (Exception ex)
         {
             Logger.Write(ex);
             throw;
         }

         return isOk;
     }

        /// <summary>
        /// Saves the shared option setting as JSON at
        /// MacroIndustry\IndicatorOptionSetting\OptionSetting, creating the folder if needed and
        /// deleting any old file first.
        /// </summary>
        public static void SaveOption2File(OptionSetting setting)
        {
            string infoPathEM = Path.Combine(UserPath, "MacroIndustry");
            string infoPath = Path.Combine(infoPathEM, "IndicatorOptionSetting");
            if (!Directory.Exists(infoPath))
            {
                Directory.CreateDirectory(infoPath);
            }
            string filePath = Path.Combine(infoPath, "OptionSetting");
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            string jsonSetting = JSONHelper.SerializeObject(setting);
            LocalJsonHelper.Instance.SaveJsonToLocal(jsonSetting, filePath);
        }

        /// <summary>
        /// Saves any object as JSON directly under LocalStorageRootDir; ReadOptionFromFile reads it
        /// back from the same relative fileName.
        /// </summary>
        public static void SaveOption2File<T>(T t, string fileName)
        {
            string filePath = Path.Combine(LocalStorageRootDir, fileName);
            string jsonSetting = JSONHelper.SerializeObject(t);
            LocalJsonHelper.Instance.SaveJsonToLocal(jsonSetting, filePath);
        }

        public static T ReadOptionFromFile<T>(string fileName) where T : class
        {
            T entity = null;
            string filePath = Path.Combine(LocalStorageRootDir, fileName);
            string jsonContent = LocalJsonHelper.Instance.LoadLocalFileToJson(filePath);
            // Empty content leaves entity null.
            if (jsonContent.Length > 0)
            {
                entity = JSONHelper.DeserializeObject<T>(jsonContent);
            }
            return entity;
        }

        /// <summary>
        /// Removes the file that SaveOption2File(OptionSetting) writes. Like the other option
        /// methods, it creates the folder if it is missing and leaves it in place.
        /// </summary>
        public static void DeleteSetting()
        {
            string infoPathEM = Path.Combine(UserPath, "MacroIndustry");
            string infoPath = Path.Combine(infoPathEM, "IndicatorOptionSetting");
            if (!Directory.Exists(infoPath))
            {
                Directory.CreateDirectory(infoPath);
            }
            string filePath = Path.Combine(infoPath, "OptionSetting");
            if (File.Exists(filePath))
            {
              File.Delete(filePath);
            }
        }

        /// <summary>  
        /// 从文件中读出序列化的对象  
        /// </summary>  
        /// <param name="option"></param>  
        /// <returns></returns>  
        public static bool TryFile2Option(out OptionSetting option)
        {
            // Returns true whenever the file exists, without checking what deserialization
            // produced. It returns false with option set to null when there is no file.
            string infoPathEM = Path.Combine(UserPath, "MacroIndustry");
            string infoPath = Path.Combine(infoPathEM, "IndicatorOptionSetting");
            if (!Directory.Exists(infoPath))
            {
                Directory.CreateDirectory(infoPath);
            }
            string filePath = Path.Combine(infoPath, "OptionSetting");
            if (File.Exists(filePath))
            {
                string jsonContent = LocalJsonHelper.Instance.LoadLocalFileToJson(filePath);
                option = JSONHelper.DeserializeObject<OptionSetting>(jsonContent);
                return true;
            }
            else
            {
                option = null;
                return false; //无公共设置文件
            }
        }
        /// <summary>  
        /// 对象反序列化  
        /// </summary>  
        /// <param name="fileName">文件路径</param> 
        public static List<T> DeSerialize<T>(string fileName) where T:IRetrive<T>,new()
        {
            // Reads the layout that Serialize<T> writes. Unlike the other readers here, any
            // failure is swallowed and gives null, not a partial list or an exception.
            List<T> collection = null;
            try
            {

                // A null fileName also gives null.
                if (fileName != null)
                {
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        using (BinaryReader binReader = new BinaryReader(fileStream, Encoding.Default))
                        {

                            collection = new List<T>();
                            
                            // DeSerialize is an instance member of IRetrive<T>, so a throwaway T
                            // created through new() does the reading; each call returns the next
                            // item from the stream.
                            T  entity = new T();

                            T t = default(T);


                            int countTemp = binReader.ReadInt32();
                            for (int i = 0; i < countTemp; i++)
                            {

                                t = entity.DeSerialize(binReader);
                                collection.Add(t);
                            }
                        }
                    }
                    
                }
            }
            catch
            {
                collection = null;
            }
            return collection;
        }
        #endregion
    #endregion

    }
}
