using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DraviNix
{
    /// <summary>
    /// 板块存储。
    /// 板块树(系统：data\sdata\NecessaryData\BLK_BLOCKTREE；用户：user\login\&lt;用户ID&gt;\CustomBlock\UserBlocks.dat)：
    /// 每个板块一条记录 "板块ID$名称$上级ID$序号$备注$证券类别$标志$成分来源}"，成分来源"1"(或空)为本存储，"0"为StockBlockData下的文件。
    /// 成分：每个成分一条记录 "代码$名称}"；单个板块的成分文件以板块ID为文件名。
    /// 系统板块成分的大文件(StockBlockDataCombine\BlockDetailTotal)依次为各板块的 "板块ID}成分~"，
    /// 索引文件(BlockDetailTotalIndex)每个板块一条 "板块ID$起始位置$长度}"(按字符计)。
    /// 加载结果：0成功，2板块树文件损坏，3索引文件损坏，4大文件损坏。
    /// </summary>
    public static partial class EMGData
    {
        /// <summary>板块树记录中"成分来源"字段的位置</summary>
        private const int TREE_TYPE_FIELD = 7;
        private const string SECTION_END = "~";

        private static List<string[]> systemTree = new List<string[]>();
        private static List<string[]> stagedSystemTree;
        private static Dictionary<string, string> systemDetails = new Dictionary<string, string>();
        private static Dictionary<string, string> stagedSystemDetails;
        private static List<string[]> userTree = new List<string[]>();
        private static Dictionary<string, string> userDetails = new Dictionary<string, string>();
        /// <summary>上次合并进来的单个板块成分文件(EMGDeleteFile删除)</summary>
        private static List<string> mergedFiles = new List<string>();

        public static int EMGInitSystemBlock(string systemBlockfolder, string systemBlockTreeFile)
        {
            lock (dataLock)
            {
                List<string[]> tree;
                if (!ReadTree(systemBlockTreeFile, out tree))
                {
                    return 2;
                }
                Dictionary<string, string> details = new Dictionary<string, string>();
                mergedFiles = ReadDetailFiles(systemBlockfolder, tree, details);
                systemTree = tree;
                systemDetails = details;
                return 0;
            }
        }

        /// <summary>读板块树到待更新区(CopySystemBlockTreeForUpdate后生效)</summary>
        public static int EMGUpdateSystemBlockTree(string systemBlockTreeFile)
        {
            lock (dataLock)
            {
                List<string[]> tree;
                if (!ReadTree(systemBlockTreeFile, out tree))
                {
                    return 2;
                }
                stagedSystemTree = tree;
                return 0;
            }
        }

        public static int CopySystemBlockTreeForUpdate()
        {
            lock (dataLock)
            {
                if (stagedSystemTree == null)
                {
                    return 1;
                }
                systemTree = stagedSystemTree;
                stagedSystemTree = null;
                return 0;
            }
        }

        public static int CopySystemBlockDetailForUpdate()
        {
            lock (dataLock)
            {
                if (stagedSystemDetails == null)
                {
                    return 1;
                }
                systemDetails = stagedSystemDetails;
                stagedSystemDetails = null;
                return 0;
            }
        }

        /// <summary>加载用户板块树和目录里各板块的成分文件</summary>
        public static int EMGInitUserBlock(string userBlockfolder, string userBlockTreeFile)
        {
            lock (dataLock)
            {
                List<string[]> tree;
                if (!ReadTree(userBlockTreeFile, out tree))
                {
                    return 2;
                }
                Dictionary<string, string> details = new Dictionary<string, string>();
                ReadDetailFiles(userBlockfolder, tree, details);
                userTree = tree;
                userDetails = details;
                return 0;
            }
        }

        /// <summary>板块成分；板块不存在返回1</summary>
        public static int EMGFindBlockDetail(string blockId, StringBuilder blockResult)
        {
            lock (dataLock)
            {
                string members = FindMembers(blockId);
                Output(blockResult, members ?? string.Empty);
                return members == null ? 1 : 0;
            }
        }

        public static int EMGFindBlockTree(StringBuilder systemBlockTree, StringBuilder userBlockTree)
        {
            lock (dataLock)
            {
                Output(systemBlockTree, TreeText(systemTree));
                Output(userBlockTree, TreeText(userTree));
                return 0;
            }
        }

        /// <summary>替换板块成分(系统板块树里有的为系统板块，否则为用户板块)</summary>
        public static int EMGUpdateBlockDetail(string blockID, string blockDetail)
        {
            if (string.IsNullOrEmpty(blockID))
            {
                return 1;
            }
            lock (dataLock)
            {
                if (FindRecord(userTree, blockID) == null && FindRecord(systemTree, blockID) != null)
                {
                    systemDetails[blockID] = Members(blockDetail);
                }
                else
                {
                    userDetails[blockID] = Members(blockDetail);
                }
                return 0;
            }
        }

        public static int EMGUpdateUserBlockTree(string userBlockTreeDetails)
        {
            lock (dataLock)
            {
                List<string[]> tree;
                if (!ParseTree(userBlockTreeDetails, out tree))
                {
                    return 2;
                }
                userTree = tree;
                return 0;
            }
        }

        /// <summary>板块的成分来源("1"或空：本存储，"0"：StockBlockData下的文件)；板块不存在返回1</summary>
        public static int EMGQueryBlockTreeType(string blockID, StringBuilder blockType)
        {
            lock (dataLock)
            {
                string[] record = FindRecord(systemTree, blockID) ?? FindRecord(userTree, blockID);
                Output(blockType, record != null && record.Length > TREE_TYPE_FIELD ? record[TREE_TYPE_FIELD] : string.Empty);
                return record == null ? 1 : 0;
            }
        }

        /// <summary>清空用户板块(逗号分隔的ID)的成分</summary>
        public static int EMGDeleteUserBlockIds(string blockIDs)
        {
            lock (dataLock)
            {
                foreach (string blockId in (blockIDs ?? string.Empty).Split(','))
                {
                    userDetails.Remove(blockId);
                }
                return 0;
            }
        }

        /// <summary>代码是用户板块的成分返回1，不是返回0</summary>
        public static int EMGElementsIsUserElement(string userBlockId, string userElementsId)
        {
            lock (dataLock)
            {
                string members;
                return userDetails.TryGetValue(userBlockId ?? string.Empty, out members) && ContainsCode(members, userElementsId) ? 1 : 0;
            }
        }

        public static int EMGUninitBlock()
        {
            lock (dataLock)
            {
                systemTree = new List<string[]>();
                systemDetails = new Dictionary<string, string>();
                userTree = new List<string[]>();
                userDetails = new Dictionary<string, string>();
                stagedSystemTree = null;
                stagedSystemDetails = null;
                return 0;
            }
        }

        /// <summary>
        /// 按代码把证券(代码$名称，取自键盘精灵数据或系统板块成分)加到用户板块最前；结果为 "板块ID}成分"。代码查不到返回1
        /// </summary>
        public static int EMGAddElement2UserBlock(string userblockID, string userElementId, StringBuilder addedBlockDetails)
        {
            lock (dataLock)
            {
                string entry = StockEntry(userElementId);
                if (entry == null)
                {
                    Output(addedBlockDetails, string.Empty);
                    return 1;
                }
                string members = AddMember(userblockID, entry);
                Output(addedBlockDetails, userblockID + RECORD + members);
                return 0;
            }
        }

        /// <summary>板块包含该代码时结果为板块的成分，否则为空；板块不存在返回1</summary>
        public static int EMGFindFirstBlockContainsGivingElements(string userblockIDs, string userElementId, StringBuilder result)
        {
            lock (dataLock)
            {
                string members = FindMembers(userblockIDs);
                Output(result, members != null && ContainsCode(members, userElementId) ? members : string.Empty);
                return members == null ? 1 : 0;
            }
        }

        /// <summary>ID以blockId开头且长度为blockIdLength的板块，结果为 "板块ID$名称}..."</summary>
        public static int EMGFindBlockIDAndNameByBlockIdStartWithAndLength(string userblockID, string blockIdLength, StringBuilder result)
        {
            int length;
            if (!int.TryParse(blockIdLength, out length))
            {
                Output(result, string.Empty);
                return 1;
            }
            lock (dataLock)
            {
                StringBuilder found = new StringBuilder();
                foreach (List<string[]> tree in new List<string[]>[] { systemTree, userTree })
                {
                    foreach (string[] record in tree)
                    {
                        if (record[0].Length == length && record[0].StartsWith(userblockID ?? string.Empty, StringComparison.Ordinal))
                        {
                            found.Append(record[0]).Append(FIELD).Append(record[1]).Append(RECORD);
                        }
                    }
                }
                Output(result, found.ToString());
                return 0;
            }
        }

        /// <summary>删除上次合并进大文件的单个板块成分文件</summary>
        public static int EMGDeleteFile()
        {
            lock (dataLock)
            {
                int result = 0;
                foreach (string file in mergedFiles)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        Log("EMGDeleteFile:" + ex.Message);
                        result = 1;
                    }
                }
                mergedFiles = new List<string>();
                return result;
            }
        }

        /// <summary>证券更名 "代码~新名称}..."：改各板块成分里该代码的名称</summary>
        public static int EMGUpdateBlockDetailInfo(string content)
        {
            lock (dataLock)
            {
                foreach (string rename in Records(content))
                {
                    int index = rename.IndexOf('~');
                    if (index <= 0)
                    {
                        return 1;
                    }
                    Rename(systemDetails, rename.Substring(0, index), rename.Substring(index + 1));
                    Rename(userDetails, rename.Substring(0, index), rename.Substring(index + 1));
                }
                return 0;
            }
        }

        /// <summary>
        /// 同EMGAddElement2UserBlock；unicode为加上的证券的完整代码(已是成分时为空)。代码查不到返回1
        /// </summary>
        public static int EMGAddElementUserBlockByCode(string userblockID, string userElementId, StringBuilder addedBlockDetails, StringBuilder unicode)
        {
            lock (dataLock)
            {
                string entry = StockEntry(userElementId);
                string members;
                userDetails.TryGetValue(userblockID ?? string.Empty, out members);
                if (entry == null)
                {
                    Output(unicode, string.Empty);
                    Output(addedBlockDetails, userblockID + RECORD + (members ?? string.Empty));
                    return 1;
                }
                bool isMember = members != null && ContainsCode(members, KeyOf(entry));
                members = AddMember(userblockID, entry);
                Output(unicode, isMember ? string.Empty : KeyOf(entry));
                Output(addedBlockDetails, userblockID + RECORD + members);
                return 0;
            }
        }

        /// <summary>证券信息 "代码$名称}"；查不到返回1</summary>
        public static int EMGGetStockInfoByCode(string userElementId, StringBuilder elementInfo)
        {
            lock (dataLock)
            {
                string entry = StockEntry(userElementId);
                Output(elementInfo, entry == null ? string.Empty : entry + RECORD);
                return entry == null ? 1 : 0;
            }
        }

        /// <summary>由大文件和索引加载系统板块成分，再合并目录里单个板块的成分文件</summary>
        public static int EMGInitSystemBlockDetail(string systemBlockDetailsFolder, string systemBlockDetailTotal, string systemBlockDetailTotalIndex)
        {
            lock (dataLock)
            {
                Dictionary<string, string> details;
                int result = ReadTotal(systemBlockDetailTotal, systemBlockDetailTotalIndex, out details);
                if (result != 0)
                {
                    return result;
                }
                mergedFiles = ReadDetailFiles(systemBlockDetailsFolder, systemTree, details);
                systemDetails = details;
                return 0;
            }
        }

        /// <summary>只加载系统板块树(成分清空)</summary>
        public static int EMGInitSystemBlockTree(string systemBlockTreeFile)
        {
            lock (dataLock)
            {
                List<string[]> tree;
                if (!ReadTree(systemBlockTreeFile, out tree))
                {
                    return 2;
                }
                systemTree = tree;
                systemDetails = new Dictionary<string, string>();
                return 0;
            }
        }

        /// <summary>大文件(没有时用当前成分)合并目录里单个板块的成分文件，放到待更新区(CopySystemBlockDetailForUpdate后生效)</summary>
        public static int EMGUpdateSystemBlockDetail(string systemBlockDetailsFolder, string systemBlockDetailTotal, string systemBlockDetailTotalIndex)
        {
            lock (dataLock)
            {
                Dictionary<string, string> details;
                if (File.Exists(systemBlockDetailTotal) || File.Exists(systemBlockDetailTotalIndex))
                {
                    int result = ReadTotal(systemBlockDetailTotal, systemBlockDetailTotalIndex, out details);
                    if (result != 0)
                    {
                        return result;
                    }
                }
                else
                {
                    details = new Dictionary<string, string>(systemDetails);
                }
                mergedFiles = ReadDetailFiles(systemBlockDetailsFolder, stagedSystemTree ?? systemTree, details);
                stagedSystemDetails = details;
                return 0;
            }
        }

        /// <summary>把系统板块成分写成大文件和索引</summary>
        public static int EMGSaveBlockAndIndexFile(string systemBlockDetailTotal, string systemBlockDetailTotalIndex)
        {
            lock (dataLock)
            {
                try
                {
                    WriteTotal(systemBlockDetailTotal, systemBlockDetailTotalIndex, systemTree, systemDetails);
                    return 0;
                }
                catch (Exception ex)
                {
                    Log("EMGSaveBlockAndIndexFile:" + ex.Message);
                    return 1;
                }
            }
        }

        /// <summary>由板块树和目录里单个板块的成分文件生成大文件和索引，并加载</summary>
        public static int EMGCombineBlockDetail(string systemBlockTreeFile, string systemBlockDetailsFolder, string systemBlockDetailTotal, string systemBlockDetailTotalIndex)
        {
            lock (dataLock)
            {
                List<string[]> tree;
                if (!ReadTree(systemBlockTreeFile, out tree))
                {
                    return 2;
                }
                Dictionary<string, string> details = new Dictionary<string, string>();
                List<string> files = ReadDetailFiles(systemBlockDetailsFolder, tree, details);
                try
                {
                    WriteTotal(systemBlockDetailTotal, systemBlockDetailTotalIndex, tree, details);
                }
                catch (Exception ex)
                {
                    Log("EMGCombineBlockDetail:" + ex.Message);
                    return 1;
                }
                systemTree = tree;
                systemDetails = details;
                mergedFiles = files;
                return 0;
            }
        }

        /// <summary>加载系统板块树和成分(大文件、索引，再合并目录里单个板块的成分文件)</summary>
        public static int EMGInitSystemBlockBlockTreeDetail(string systemBlockTreeFile, string systemBlockDetailsFolder, string systemBlockDetailTotal, string systemBlockDetailTotalIndex)
        {
            lock (dataLock)
            {
                List<string[]> tree;
                if (!ReadTree(systemBlockTreeFile, out tree))
                {
                    return 2;
                }
                Dictionary<string, string> details;
                int result = ReadTotal(systemBlockDetailTotal, systemBlockDetailTotalIndex, out details);
                if (result != 0)
                {
                    return result;
                }
                mergedFiles = ReadDetailFiles(systemBlockDetailsFolder, tree, details);
                systemTree = tree;
                systemDetails = details;
                return 0;
            }
        }

        /// <summary>重新加载系统板块树和成分；失败时保留原有数据</summary>
        public static int EMGUpdateSystemBlockBlockTreeDetail(string systemBlockTreeFile, string systemBlockDetailsFolder, string systemBlockDetailTotal, string systemBlockDetailTotalIndex)
        {
            return EMGInitSystemBlockBlockTreeDetail(systemBlockTreeFile, systemBlockDetailsFolder, systemBlockDetailTotal, systemBlockDetailTotalIndex);
        }

        /// <summary>只更新系统板块树(成分不变)</summary>
        public static int EMGOnlyUpdateSystemBlockTree(string systemBlockTreeFileName)
        {
            lock (dataLock)
            {
                List<string[]> tree;
                if (!ReadTree(systemBlockTreeFileName, out tree))
                {
                    return 2;
                }
                systemTree = tree;
                return 0;
            }
        }

        #region 内部

        private static bool ReadTree(string file, out List<string[]> tree)
        {
            tree = null;
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
            {
                Log("板块树文件不存在:" + file);
                return false;
            }
            if (!ParseTree(File.ReadAllText(file, Encoding.UTF8), out tree))
            {
                Log("板块树文件损坏:" + file);
                return false;
            }
            return true;
        }

        /// <summary>每条记录至少有ID、名称、上级ID三个字段</summary>
        private static bool ParseTree(string text, out List<string[]> tree)
        {
            tree = new List<string[]>();
            foreach (string record in Records(text))
            {
                string line = record.Trim('\r', '\n');
                if (line.Length == 0)
                {
                    continue;
                }
                string[] fields = line.Split(FIELD);
                if (fields.Length < 3 || fields[0].Length == 0)
                {
                    return false;
                }
                tree.Add(fields);
            }
            return true;
        }

        private static string TreeText(List<string[]> tree)
        {
            StringBuilder text = new StringBuilder();
            foreach (string[] record in tree)
            {
                text.Append(string.Join(FIELD.ToString(), record)).Append(RECORD);
            }
            return text.ToString();
        }

        private static string[] FindRecord(List<string[]> tree, string blockId)
        {
            foreach (string[] record in tree)
            {
                if (record[0] == blockId)
                {
                    return record;
                }
            }
            return null;
        }

        /// <summary>板块的成分：用户板块在先；板块不存在为null</summary>
        private static string FindMembers(string blockId)
        {
            string members;
            if (blockId == null)
            {
                return null;
            }
            if (userDetails.TryGetValue(blockId, out members) || systemDetails.TryGetValue(blockId, out members))
            {
                return members;
            }
            return FindRecord(userTree, blockId) != null || FindRecord(systemTree, blockId) != null ? string.Empty : null;
        }

        /// <summary>成分文本：去掉首尾换行，非空时以"}"结尾</summary>
        private static string Members(string text)
        {
            text = (text ?? string.Empty).Trim('\r', '\n');
            return text.Length == 0 || text[text.Length - 1] == RECORD ? text : text + RECORD;
        }

        private static bool ContainsCode(string members, string code)
        {
            foreach (string entry in Records(members))
            {
                if (string.Equals(KeyOf(entry), code, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>不是成分时加到用户板块最前，返回板块的成分</summary>
        private static string AddMember(string blockId, string entry)
        {
            string members;
            userDetails.TryGetValue(blockId, out members);
            members = members ?? string.Empty;
            if (!ContainsCode(members, KeyOf(entry)))
            {
                members = entry + RECORD + members;
                userDetails[blockId] = members;
            }
            return members;
        }

        private static void Rename(Dictionary<string, string> details, string code, string name)
        {
            foreach (string blockId in new List<string>(details.Keys))
            {
                StringBuilder members = new StringBuilder();
                bool changed = false;
                foreach (string entry in Records(details[blockId]))
                {
                    string[] fields = entry.Split(FIELD);
                    if (string.Equals(fields[0], code, StringComparison.OrdinalIgnoreCase))
                    {
                        if (fields.Length > 1)
                        {
                            fields[1] = name;
                        }
                        else
                        {
                            fields = new string[] { fields[0], name };
                        }
                        changed = true;
                    }
                    members.Append(string.Join(FIELD.ToString(), fields)).Append(RECORD);
                }
                if (changed)
                {
                    details[blockId] = members.ToString();
                }
            }
        }

        /// <summary>
        /// 证券 "代码$名称"：先查键盘精灵数据(完整代码、短代码或去掉市场后缀的代码)，再查系统板块成分；查不到为null
        /// </summary>
        private static string StockEntry(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }
            string[] secu = FindSecuRecord(code);
            if (secu != null)
            {
                return secu[0] + FIELD + secu[1];
            }
            foreach (Dictionary<string, string> details in new Dictionary<string, string>[] { systemDetails, userDetails })
            {
                foreach (string members in details.Values)
                {
                    foreach (string entry in Records(members))
                    {
                        string key = KeyOf(entry);
                        if (string.Equals(key, code, StringComparison.OrdinalIgnoreCase) || string.Equals(ShortCode(key), code, StringComparison.OrdinalIgnoreCase))
                        {
                            string[] fields = entry.Split(FIELD);
                            return fields.Length > 1 ? fields[0] + FIELD + fields[1] : fields[0];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>去掉市场后缀的代码("600000.SH"为"600000")</summary>
        private static string ShortCode(string code)
        {
            int dot = code.IndexOf('.');
            return dot < 0 ? code : code.Substring(0, dot);
        }

        /// <summary>目录里以板块ID为名的成分文件读进details，返回读了的文件</summary>
        private static List<string> ReadDetailFiles(string folder, List<string[]> tree, Dictionary<string, string> details)
        {
            List<string> files = new List<string>();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
            {
                return files;
            }
            foreach (string[] record in tree)
            {
                if (record[0].IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || record[0].Contains(".."))
                {
                    continue;
                }
                string file = Path.Combine(folder, record[0]);
                if (File.Exists(file))
                {
                    details[record[0]] = Members(File.ReadAllText(file, Encoding.UTF8));
                    files.Add(file);
                }
            }
            return files;
        }

        private static int ReadTotal(string totalFile, string indexFile, out Dictionary<string, string> details)
        {
            details = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(indexFile) || !File.Exists(indexFile))
            {
                return 3;
            }
            if (string.IsNullOrEmpty(totalFile) || !File.Exists(totalFile))
            {
                return 4;
            }
            string total = File.ReadAllText(totalFile, Encoding.UTF8);
            foreach (string record in Records(File.ReadAllText(indexFile, Encoding.UTF8)))
            {
                string[] fields = record.Trim('\r', '\n').Split(FIELD);
                int start, length;
                if (fields.Length < 3 || !int.TryParse(fields[1], out start) || !int.TryParse(fields[2], out length) || start < 0 || length < 0)
                {
                    return 3;
                }
                string head = fields[0] + RECORD;
                if (start + length > total.Length || length < head.Length + SECTION_END.Length)
                {
                    return 4;
                }
                string section = total.Substring(start, length);
                if (!section.StartsWith(head, StringComparison.Ordinal) || !section.EndsWith(SECTION_END, StringComparison.Ordinal))
                {
                    return 4;
                }
                details[fields[0]] = section.Substring(head.Length, section.Length - head.Length - SECTION_END.Length);
            }
            return 0;
        }

        private static void WriteTotal(string totalFile, string indexFile, List<string[]> tree, Dictionary<string, string> details)
        {
            StringBuilder total = new StringBuilder();
            StringBuilder index = new StringBuilder();
            List<string> order = new List<string>();
            foreach (string[] record in tree)
            {
                if (details.ContainsKey(record[0]) && !order.Contains(record[0]))
                {
                    order.Add(record[0]);
                }
            }
            foreach (string blockId in details.Keys)
            {
                if (!order.Contains(blockId))
                {
                    order.Add(blockId);
                }
            }
            foreach (string blockId in order)
            {
                int start = total.Length;
                total.Append(blockId).Append(RECORD).Append(details[blockId]).Append(SECTION_END);
                index.Append(blockId).Append(FIELD).Append(start).Append(FIELD).Append(total.Length - start).Append(RECORD);
            }
            File.WriteAllText(totalFile, total.ToString(), new UTF8Encoding(false));
            File.WriteAllText(indexFile, index.ToString(), new UTF8Encoding(false));
        }

        #endregion
    }
}
