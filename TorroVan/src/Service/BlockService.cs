using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using CyriTo;
using DraviNix;
using LanraVel;
using TorroVan.Comm;

namespace TorroVan.Service
{
    /// <summary>
    /// 板块服务(客户端)：经数据进程的板块服务(ServerBlockService)取系统板块树、自选板块树和板块成分，
    /// 增改自选板块。主程序启动时以 ServiceHelper.Register&lt;IBlockService&gt;(new BlockService()) 登记。
    /// 板块树记录 "代码$名称$上级代码$分类代码$分类名称$行情模板$序号$类型}"(见Utility.SplitBlockTree)，
    /// 成分 "板块代码}代码$名称$发布代码$分类}...~"(见Utility.SplitBlockElement)。
    /// </summary>
    public class BlockService : IBlockService
    {
        /// <summary>自选板块树的根节点ID(自选板块的上级)</summary>
        public const string USER_ROOT_ID = "-100.U";
        /// <summary>自选板块树的根节点名称</summary>
        public const string USER_ROOT_NAME = "自定义板块";
        /// <summary>板块树记录的类型：分类节点(没有成分)；"1"或空为成分在数据进程的板块，"0"为成分在文件的板块</summary>
        public const string TYPE_CATEGORY = "2";
        private const string TYPE_BLOCK = "1";

        /// <summary>等数据进程应答的毫秒数</summary>
        public int Timeout = 30000;

        private string _currentCustomBlockID = "";
        private bool _listening;
        private bool _userBlocksLoaded;

        public event BlockUpdateEventHandle OnBlockUpdated;
        public event BlockElementUpdateEventHandle OnBlockElementUpdated;
        public event BlockLoadSuccessEventHandle OnBlockSyncSuccess;

        public BlockService()
        {
            Listen();
        }

        /// <summary>最近一次取成分的自选板块</summary>
        public string CurrentCustomBlockID
        {
            get { return _currentCustomBlockID; }
        }

        #region 板块树

        public List<BindingType> SynLoadAllBlockTreeData(string guid, bool showUserBlock, IList categorys, bool showUserBlockRoot)
        {
            List<BindingType> result = new List<BindingType>();
            // 应答 "请求?系统板块树?自选板块树"
            string[] trees = Request("GETBLOCKTREE", guid, '?', 3);
            if (trees == null)
            {
                return result;
            }
            result.AddRange(FilterByCategory(ToBindingTypes(trees[1], false), categorys));
            if (showUserBlock)
            {
                if (showUserBlockRoot)
                {
                    result.Add(UserRoot());
                }
                result.AddRange(ToBindingTypes(trees[2], true));
            }
            return result;
        }

        public void LoadAllBlockTreeData(string guid, bool showUserBlock, IList categorys, bool showUserBlockRoot, LoadBlockTreeHandle callBack)
        {
            RunAsync(delegate { return SynLoadAllBlockTreeData(guid, showUserBlock, categorys, showUserBlockRoot); },
                delegate (object result) { callBack(result, guid); });
        }

        /// <summary>自选板块树(不含根节点)</summary>
        public List<BindingType> SynLoadUserListToTreeList(string guid)
        {
            return ToBindingTypes(LoadUserTreeText(guid), true);
        }

        public void LoadUserListToTreeList(string guid, LoadBlockTreeHandle callBack)
        {
            RunAsync(delegate { return SynLoadUserListToTreeList(guid); },
                delegate (object result) { callBack(result, guid); });
        }

        public List<UserBlockData> GetUserBlocks(string guid)
        {
            List<UserBlockData> blocks = new List<UserBlockData>();
            foreach (BindingType block in SynLoadUserListToTreeList(string.IsNullOrEmpty(guid) ? NewId() : guid))
            {
                if (block.Category == "0")
                {
                    UserBlockData data = new UserBlockData();
                    data.BlockId = block.ID;
                    data.BlockName = block.Name;
                    blocks.Add(data);
                }
            }
            return blocks;
        }

        /// <summary>自选板块树加一个板块或分类</summary>
        public bool AddUserBlockTreeData(BindingType block)
        {
            if (block == null)
            {
                return false;
            }
            List<BlockTreeInfo> tree = LoadUserTree();
            if (tree == null)
            {
                return false;
            }
            Replace(tree, block);
            return UpdateUserTree(tree, "");
        }

        /// <summary>改自选板块(名称等)；树里没有该板块时返回false</summary>
        public bool ModifyUserBlockTreeData(BindingType block)
        {
            if (block == null)
            {
                return false;
            }
            List<BlockTreeInfo> tree = LoadUserTree();
            if (tree == null || !Replace(tree, block))
            {
                return false;
            }
            return UpdateUserTree(tree, "");
        }

        /// <summary>删除自选板块及其下级(连同成分)；返回是否成功</summary>
        public bool DeleteUserBlockTreeData(string blockId)
        {
            List<BlockTreeInfo> tree = LoadUserTree();
            if (tree == null || tree.FindIndex(i => i.PublishCode == blockId) < 0)
            {
                return false;
            }
            List<string> deleted = new List<string>();
            CollectSubtree(tree, blockId, deleted);
            tree.RemoveAll(i => deleted.Contains(i.PublishCode));
            if (!UpdateUserTree(tree, string.Join("$", deleted.ToArray())))
            {
                return false;
            }
            foreach (string id in deleted)
            {
                RaiseElementUpdated(id, new List<string>(), null);
            }
            return true;
        }

        #endregion

        #region 板块成分

        public DataTable SynGetBlockElementsByBindingType(BindingType block)
        {
            if (block == null)
            {
                return Utility.FormatDataTable();
            }
            BlockSectorEntity entity = block.Entity as BlockSectorEntity;
            if ((entity != null && entity.IsUser == "1") || block.ID.EndsWith(".U"))
            {
                _currentCustomBlockID = block.ID;
            }
            return LoadElements(new string[] { block.ID });
        }

        public void GetBlockElementsByBindingType(BindingType block, GetBlockElementsHandle callBack)
        {
            RunAsync(delegate { return SynGetBlockElementsByBindingType(block); },
                delegate (object result) { callBack(block == null ? "" : block.ID, result); });
        }

        public void GetBlockElements(string blockId, GetBlockElementsHandle callBack)
        {
            RunAsync(delegate { return LoadElements(new string[] { blockId }); },
                delegate (object result) { callBack(blockId, result); });
        }

        /// <summary>多个板块的成分(合在一张表里)</summary>
        public void GetTreeListDataByPublishCodes(List<string> publishCodes, GetBlockElementsHandle callBack)
        {
            string[] codes = publishCodes == null ? new string[0] : publishCodes.ToArray();
            RunAsync(delegate { return LoadElements(codes); },
                delegate (object result) { callBack(string.Join("$", codes), result); });
        }

        /// <summary>新建自选板块并写入成分(表的列见Utility.FormatDataTable)</summary>
        public bool AddBlockTreeElementData(BindingType block, DataTable elements)
        {
            List<BlockTreeInfo> tree = LoadUserTree();
            if (block == null || tree == null)
            {
                return false;
            }
            Replace(tree, block);
            string detail = Utility.FormatStringFormDataTable(Rows(elements));
            // 请求 "请求号?自选板块树?成分?板块代码"，应答 "请求号}True|False"
            string[] reply = Request("ADDUSERBLOCKTREEELEMENTS", NewId() + "?" + TreeText(tree) + "?" + detail + "?" + block.ID, '}', 2);
            bool ok = reply != null && reply[1] == "True";
            if (ok)
            {
                RaiseElementUpdated(block.ID, Codes(elements), null);
            }
            return ok;
        }

        /// <summary>新建自选板块，成分按代码加入(数据进程按代码查证券)</summary>
        public bool AddBlockTreeElementCodesForSpecial(BindingType block, List<string> codes)
        {
            List<BlockTreeInfo> tree = LoadUserTree();
            if (block == null || tree == null)
            {
                return false;
            }
            Replace(tree, block);
            // 应答 "请求号}加入的代码$..."
            string[] reply = Request("ADDBLOCKTREEELEMENTCODES", NewId() + "?" + TreeText(tree) + "?" + JoinCodes(codes) + "?" + block.ID, '}', 2);
            if (reply == null)
            {
                return false;
            }
            RaiseElementUpdated(block.ID, SplitCodes(reply[1]), null);
            return true;
        }

        /// <summary>证券按代码加入已有的自选板块</summary>
        public void AddBlockElementsForSpecial(string blockCode, List<string> codes)
        {
            string[] reply = Request("ADDBLOCKELEMENTS", NewId() + "?" + blockCode + "?" + JoinCodes(codes), '}', 2);
            if (reply != null)
            {
                RaiseElementUpdated(blockCode, SplitCodes(reply[1]), null);
            }
        }

        /// <summary>替换自选板块的全部成分；返回是否成功</summary>
        public bool UpdateUserBlockElements(string blockId, DataTable elements)
        {
            List<string> before = Codes(LoadElements(new string[] { blockId }));
            List<string> after = Codes(elements);
            // 请求 "请求号?板块代码?成分"，应答 "请求号}True|False"
            string[] reply = Request("UPDATEUSERBLOCKELEMENTS", NewId() + "?" + blockId + "?" + Utility.FormatStringFormDataTable(Rows(elements)), '}', 2);
            bool ok = reply != null && reply[1] == "True";
            if (ok)
            {
                RaiseElementUpdated(blockId, after, before.FindAll(c => !after.Contains(c)));
            }
            return ok;
        }

        #endregion

        #region 解析与组装

        /// <summary>板块树文本 -> 树节点；有下级或类型为分类的是分类节点(Category "1")，其余为板块(Category "0")</summary>
        public static List<BindingType> ToBindingTypes(string treeText, bool isUser)
        {
            List<BindingType> result = new List<BindingType>();
            List<BlockTreeInfo> infos = ParseTree(treeText);
            HashSet<string> parents = new HashSet<string>();
            foreach (BlockTreeInfo info in infos)
            {
                parents.Add(info.ParentCode);
            }
            foreach (BlockTreeInfo info in infos)
            {
                BlockSectorEntity entity = new BlockSectorEntity();
                entity.Id = info.PublishCode;
                entity.PublishCode = info.PublishCode;
                entity.PublishName = info.PublishName;
                entity.ParentCode = info.ParentCode;
                entity.CategoryCode = info.CategoryCode;
                entity.CategoryName = info.CategoryName;
                entity.OrderNum = info.OrderNum;
                entity.IsUser = isUser ? "1" : "0";
                bool isCategory = info.Type == TYPE_CATEGORY || parents.Contains(info.PublishCode);
                BindingType bt = new BindingType(info.PublishCode, info.PublishName, info.ParentCode, isCategory ? "1" : "0", entity, info.CategoryCode);
                bt.QuotoTemplateType = Utility.GetQuotoTempalteType(info.QuotoTemplateType);
                bt.OrderNum = info.OrderNum;
                result.Add(bt);
            }
            return result;
        }

        /// <summary>
        /// 按分类过滤系统板块：空或含ALL时全部；值不小于100的分类是板块代码，取该板块及其下级；
        /// 其余按行情模板取板块(模板不明的分类取全部)，连同其上级分类
        /// </summary>
        public static List<BindingType> FilterByCategory(List<BindingType> all, IList categorys)
        {
            if (categorys == null || categorys.Count == 0)
            {
                return all;
            }
            HashSet<string> keep = new HashSet<string>();
            foreach (object category in categorys)
            {
                int code = Convert.ToInt32(category);
                if (code == (int)BlockTreeListCategory.ALL)
                {
                    return all;
                }
                if (code >= 100)
                {
                    List<string> subtree = new List<string>();
                    CollectSubtree(all, code.ToString(), subtree);
                    keep.UnionWith(subtree);
                    continue;
                }
                string[] templates = TemplatesOf((BlockTreeListCategory)code);
                if (templates == null)
                {
                    return all;
                }
                foreach (BindingType block in all)
                {
                    if (block.Category == "0" && Array.IndexOf(templates, block.QuotoTemplateType) >= 0)
                    {
                        keep.Add(block.ID);
                    }
                }
            }
            // 连同上级分类，树才接得上
            Dictionary<string, BindingType> byId = new Dictionary<string, BindingType>();
            foreach (BindingType block in all)
            {
                byId[block.ID] = block;
            }
            foreach (string id in new List<string>(keep))
            {
                BindingType node;
                string parent = byId[id].ParentID;
                while (parent != null && byId.TryGetValue(parent, out node) && keep.Add(parent))
                {
                    parent = node.ParentID;
                }
            }
            return all.FindAll(b => keep.Contains(b.ID));
        }

        /// <summary>板块分类对应的行情模板(见Utility.GetQuotoTempalteType)；不按模板分的分类为null</summary>
        private static string[] TemplatesOf(BlockTreeListCategory category)
        {
            switch (category)
            {
                case BlockTreeListCategory.STOCK:
                    return new string[] { "11" };
                case BlockTreeListCategory.HKSTOCK:
                    return new string[] { "61" };
                case BlockTreeListCategory.FUND:
                case BlockTreeListCategory.OPENFUND:
                case BlockTreeListCategory.MOETARYFUND:
                    return new string[] { "71", "111" };
                case BlockTreeListCategory.BOND:
                case BlockTreeListCategory.EXCHANGEBOND:
                    return new string[] { "91" };
                case BlockTreeListCategory.FUTURE:
                    return new string[] { "52" };
                case BlockTreeListCategory.INDICATOR:
                    return new string[] { "81" };
                default:
                    return null;
            }
        }

        private static List<BlockTreeInfo> ParseTree(string treeText)
        {
            List<BlockTreeInfo> infos = new List<BlockTreeInfo>();
            if (!string.IsNullOrEmpty(treeText))
            {
                int count = 0;
                Utility.SplitBlockTree(treeText, infos, int.MaxValue, ref count);
            }
            return infos;
        }

        /// <summary>一条板块树记录</summary>
        private static string Record(BlockTreeInfo info)
        {
            return string.Format("{0}${1}${2}${3}${4}${5}${6}${7}}}", info.PublishCode, info.PublishName, info.ParentCode,
                info.CategoryCode, info.CategoryName, info.QuotoTemplateType, info.OrderNum, info.Type);
        }

        private static string TreeText(List<BlockTreeInfo> tree)
        {
            StringBuilder sb = new StringBuilder();
            foreach (BlockTreeInfo info in tree)
            {
                sb.Append(Record(info));
            }
            return sb.ToString();
        }

        private static BlockTreeInfo ToInfo(BindingType block, int orderNum)
        {
            BlockTreeInfo info = new BlockTreeInfo();
            info.PublishCode = block.ID;
            info.PublishName = block.Name;
            info.ParentCode = block.ParentID;
            info.CategoryCode = block.CategoryCode ?? "";
            BlockSectorEntity entity = block.Entity as BlockSectorEntity;
            info.CategoryName = entity == null ? "" : entity.CategoryName;
            info.QuotoTemplateType = block.QuotoTemplateType ?? "";
            info.OrderNum = orderNum;
            info.Type = block.Category == "1" ? TYPE_CATEGORY : TYPE_BLOCK;
            return info;
        }

        /// <summary>树里有同ID的记录则替换(保留序号)，否则加在最后；返回是否替换</summary>
        private static bool Replace(List<BlockTreeInfo> tree, BindingType block)
        {
            int index = tree.FindIndex(i => i.PublishCode == block.ID);
            if (index >= 0)
            {
                tree[index] = ToInfo(block, tree[index].OrderNum);
                return true;
            }
            tree.Add(ToInfo(block, tree.Count));
            return false;
        }

        private static void CollectSubtree(List<BlockTreeInfo> tree, string id, List<string> ids)
        {
            ids.Add(id);
            foreach (BlockTreeInfo info in tree)
            {
                if (info.ParentCode == id && !ids.Contains(info.PublishCode))
                {
                    CollectSubtree(tree, info.PublishCode, ids);
                }
            }
        }

        private static void CollectSubtree(List<BindingType> tree, string id, List<string> ids)
        {
            if (!tree.Exists(b => b.ID == id))
            {
                return;
            }
            ids.Add(id);
            foreach (BindingType block in tree)
            {
                if (block.ParentID == id && !ids.Contains(block.ID))
                {
                    CollectSubtree(tree, block.ID, ids);
                }
            }
        }

        private static BindingType UserRoot()
        {
            BlockSectorEntity entity = new BlockSectorEntity();
            entity.Id = USER_ROOT_ID;
            entity.PublishCode = USER_ROOT_ID;
            entity.PublishName = USER_ROOT_NAME;
            entity.IsUser = "1";
            return new BindingType(USER_ROOT_ID, USER_ROOT_NAME, "", "1", entity, "");
        }

        private static List<object[]> Rows(DataTable elements)
        {
            List<object[]> rows = new List<object[]>();
            if (elements != null)
            {
                foreach (DataRow row in elements.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    object[] values = new object[4];
                    for (int i = 0; i < 4; i++)
                    {
                        values[i] = i < elements.Columns.Count ? row[i] : "";
                    }
                    rows.Add(values);
                }
            }
            return rows;
        }

        private static List<string> Codes(DataTable elements)
        {
            List<string> codes = new List<string>();
            foreach (object[] row in Rows(elements))
            {
                codes.Add(Convert.ToString(row[0]));
            }
            return codes;
        }

        private static string JoinCodes(List<string> codes)
        {
            return codes == null ? "" : string.Join("$", codes.ToArray());
        }

        private static List<string> SplitCodes(string codes)
        {
            return new List<string>((codes ?? "").Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries));
        }

        #endregion

        #region 与数据进程通信

        private string LoadUserTreeText(string guid)
        {
            // 应答 "请求?自选板块树"
            string[] reply = Request("GETUSERBLOCKTREE", guid, '?', 2);
            return reply == null ? "" : reply[1];
        }

        /// <summary>当前自选板块树；数据进程没有应答时null</summary>
        private List<BlockTreeInfo> LoadUserTree()
        {
            string guid = NewId();
            string[] reply = Request("GETUSERBLOCKTREE", guid, '?', 2);
            return reply == null ? null : ParseTree(reply[1]);
        }

        /// <summary>保存自选板块树(deletedIds："$"分隔的删除了的板块，其成分一并清掉)</summary>
        private bool UpdateUserTree(List<BlockTreeInfo> tree, string deletedIds)
        {
            // 请求 "请求号?自选板块树?删除的板块"，应答 "请求号}True|False"
            string[] reply = Request("UPDATEUSERBLOCKTREE", NewId() + "?" + TreeText(tree) + "?" + deletedIds, '}', 2);
            return reply != null && reply[1] == "True";
        }

        /// <summary>板块成分：请求 "请求号}代码$代码"，应答 "请求号}代码$代码}" 之后每个板块 "代码}成分~"</summary>
        private DataTable LoadElements(string[] blockIds)
        {
            DataTable table = Utility.FormatDataTable();
            if (blockIds.Length == 0)
            {
                return table;
            }
            string[] reply = Request("FILTERBLOCK", NewId() + "}" + string.Join("$", blockIds), '}', 3);
            if (reply == null)
            {
                return table;
            }
            List<BlockElementInfo> elements = new List<BlockElementInfo>();
            int count = 0;
            Utility.SplitBlockElement(reply[2], elements, int.MaxValue, ref count);
            foreach (BlockElementInfo element in elements)
            {
                DataRow row = table.NewRow();
                row[0] = element.SecurityCode;
                row[1] = element.SecurityChineseName;
                row[2] = element.PublishCode;
                row[3] = element.CategoryType;
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// 发出请求并等应答，把应答按separator分成parts段(最后一段是其余全部)；没有应答或段数不够时null
        /// </summary>
        private string[] Request(string requestType, string requestString, char separator, int parts)
        {
            Listen();
            LoadUserBlocks();
            ProcessMessage message = new ProcessMessage();
            message.RequestType = requestType;
            message.RequestString = requestString;
            ProcessMessage reply = ClientCallBack.GetInstance().SendSync(message, Timeout);
            if (reply == null || reply.RequestString == null)
            {
                LogWriter.Write("板块管理", "数据进程没有应答:" + requestType, LogScope.Error);
                return null;
            }
            string[] result = reply.RequestString.Split(new char[] { separator }, parts);
            return result.Length == parts ? result : null;
        }

        /// <summary>
        /// 登录后第一次用板块时请数据进程加载当前用户的自选板块(LOADBLOCKDATA，没有时建默认的"我的自选股")
        /// </summary>
        private void LoadUserBlocks()
        {
            if (_userBlocksLoaded)
            {
                return;
            }
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "LOADBLOCKDATA";
            _userBlocksLoaded = ClientCallBack.GetInstance().SendSync(message, Timeout) != null;
        }

        /// <summary>收数据进程的板块通知(消息窗口建好之后)</summary>
        private void Listen()
        {
            ClientCallBackFrm frm = ClientCallBack.GetInstance().ClientCallBackFrm;
            if (_listening || frm == null)
            {
                return;
            }
            _listening = true;
            frm.MessageReceived += new ClientCallBackFrm.MessageReceivedHandler(MessageReceived);
        }

        private void MessageReceived(ProcessMessage message)
        {
            switch ((message.RequestType ?? "").ToUpper())
            {
                case "CHECKUSERBLOCKCHANGE":
                    // 自选板块改了(数据进程每次修改后发 "true|")
                    if ((message.RequestString ?? "").StartsWith("true"))
                    {
                        BlockUpdateEventHandle updated = OnBlockUpdated;
                        if (updated != null)
                        {
                            updated();
                        }
                    }
                    break;
                case "RELOADBLOCKSUCCESS":
                case "USERBLOCKCHANGED":
                    BlockLoadSuccessEventHandle synced = OnBlockSyncSuccess;
                    if (synced != null)
                    {
                        synced();
                    }
                    break;
            }
        }

        public void RaiseElementUpdated(string blockId, List<string> updated, List<string> deleted)
        {
            BlockElementUpdateEventHandle handler = OnBlockElementUpdated;
            if (handler != null)
            {
                handler(blockId, updated ?? new List<string>(), deleted ?? new List<string>());
            }
        }

        private static string NewId()
        {
            return Utils.GUIDHelper.Instance.GetGuid().ToString();
        }

        /// <summary>在线程池里做，结果交回调用方的界面线程(有的话)</summary>
        private static void RunAsync(Func<object> work, Action<object> done)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(delegate
            {
                object result = null;
                try
                {
                    result = work();
                }
                catch (Exception ex)
                {
                    LogWriter.Write("板块管理", ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
                }
                if (context != null)
                {
                    context.Post(delegate { done(result); }, null);
                }
                else
                {
                    done(result);
                }
            });
        }

        #endregion
    }
}
