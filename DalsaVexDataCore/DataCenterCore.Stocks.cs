using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using LorreNor;

namespace DalsaVexDataCore
{
    /// <summary>
    /// 自选股板块（代码以 ".U" 结尾，"0.U" 为默认的自选股）与股票标记。
    /// 自选股与板块管理同存 user/login/&lt;用户ID&gt;/CustomBlock/：板块树 UserBlocks.dat（"代码$名称$上级$...$类型}"），
    /// 每板块一个成分文件（"EmCode$名称}..."），每次都重读以见板块管理的改动；标记存在字段 STOCK_TAG / STOCK_TAGTEXT。
    /// 另有按证券取的资讯列表、机构评级、布尔字段与板块发布代码。
    /// </summary>
    public partial class DataCenterCore
    {
        private const string DefaultUserBlock = "0.U";
        private Dictionary<string, string> _userBlockNames;
        private Dictionary<string, List<int>> _userBlockCodes;

        /// <summary>是否自选股板块</summary>
        public static bool IsCustomerBlock(string blockId)
        {
            return !string.IsNullOrEmpty(blockId) && blockId.EndsWith(".U", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>自选股板块（按文件中的顺序）：代码 -> 名称</summary>
        public List<KeyValuePair<string, string>> UserBlock
        {
            get
            {
                lock (_sync)
                {
                    LoadUserBlocks();
                    return _userBlockNames.ToList();
                }
            }
        }

        /// <summary>自选股板块的现行代码：板块还在返回原代码，已删除返回空串</summary>
        public string CheckCustomerBlockID(string blockId)
        {
            lock (_sync)
            {
                LoadUserBlocks();
                return blockId != null && _userBlockNames.ContainsKey(blockId) ? blockId : string.Empty;
            }
        }

        /// <summary>加入自选股；已在其中或板块不存在返回 false</summary>
        public bool AddUserSecurity(string blockId, int code)
        {
            lock (_sync)
            {
                LoadUserBlocks();
                List<int> codes;
                if (code == 0 || !_userBlockCodes.TryGetValue(blockId, out codes) || codes.Contains(code))
                {
                    return false;
                }
                codes.Add(code);
                SaveUserBlocks();
            }
            RaiseUserBlockChanged(blockId, code, false);
            return true;
        }

        /// <summary>从自选股删除；不在其中返回 false</summary>
        public bool DeleteUserSecurity(string blockId, int code)
        {
            lock (_sync)
            {
                LoadUserBlocks();
                List<int> codes;
                if (!_userBlockCodes.TryGetValue(blockId, out codes) || !codes.Remove(code))
                {
                    return false;
                }
                SaveUserBlocks();
            }
            RaiseUserBlockChanged(blockId, code, true);
            return true;
        }

        /// <summary>打开着的自选股列表(自选股监控、首页自选股、自选股页)按板块服务的成分变化通知重取成分</summary>
        private static void RaiseUserBlockChanged(string blockId, int code, bool deleted)
        {
            CyriTo.IBlockService blockService = CyriTo.ServiceHelper.GetService<CyriTo.IBlockService>();
            if (blockService != null)
            {
                List<string> changed;
                lock (DetailData.EmCodeToUnicode)
                {
                    changed = DetailData.EmCodeToUnicode.Where(kv => kv.Value == code).Select(kv => kv.Key).Take(1).ToList();
                }
                blockService.RaiseElementUpdated(blockId, deleted ? null : changed, deleted ? changed : null);
            }
        }

        /// <summary>标记股票（数字标记或文本标记 S10 及其文本）</summary>
        public void SetStockTag(int code, StockTag tag, string text)
        {
            DllImportHelper.SetFieldData(code, FieldIndex.STOCK_TAG, (int)tag);
            DllImportHelper.SetFieldData(code, FieldIndex.STOCK_TAGTEXT, text ?? string.Empty);
        }

        /// <summary>删除股票的标记</summary>
        public void DeletStockTag(int code)
        {
            DllImportHelper.SetFieldData(code, FieldIndex.STOCK_TAG, (int)StockTag.None);
            DllImportHelper.SetFieldData(code, FieldIndex.STOCK_TAGTEXT, string.Empty);
        }

        /// <summary>标记的图标（文本标记与数字标记各一）</summary>
        public Image GetStockFlagImage(int code, StockTag tag)
        {
            return tag == StockTag.S10 ? StockTag_Text_Image : Placeholder("StockTag_" + (int)tag + "_Image");
        }

        /// <summary>板块（指数）证券的发布代码：其 emCode 的代码部分（"001004.BK" 为 "001004"）；没有为空串</summary>
        public string GetEmIndexPublishCode(int code)
        {
            foreach (KeyValuePair<string, int> pair in DetailData.EmCodeToUnicode)
            {
                if (pair.Value == code)
                {
                    int dot = pair.Key.IndexOf('.');
                    return dot < 0 ? pair.Key : pair.Key.Substring(0, dot);
                }
            }
            return string.Empty;
        }

        /// <summary>某证券某类资讯（新到旧）；没有为空表</summary>
        public List<OneInfoMineOrgDataRec> GetStockInfo(int code, InfoMineOrg type)
        {
            Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> all = GetInfoMineOrg(code);
            List<OneInfoMineOrgDataRec> list;
            return all != null && all.TryGetValue(type, out list) ? new List<OneInfoMineOrgDataRec>(list) : new List<OneInfoMineOrgDataRec>();
        }

        /// <summary>机构评级（资讯服务器应答到后才有，没有为 null）</summary>
        public OrgRateDataRec GetOrgRate(int code)
        {
            return Kept<OrgRateDataRec>("OrgRate", code);
        }

        /// <summary>布尔字段（没有为 false）</summary>
        public bool GetFieldDataBoolean(int code, FieldIndex field)
        {
            object value = DllImportHelper.GetFieldData(code, field);
            return value != null && Convert.ToBoolean(value);
        }

        private static string UserBlockDir
        {
            get { return Path.Combine(PathUtilities.RootPath, "user", "login", CyriTo.Authentication.UserID, "CustomBlock"); }
        }

        private void LoadUserBlocks()
        {
            _userBlockNames = new Dictionary<string, string>();
            _userBlockCodes = new Dictionary<string, List<int>>();
            string tree = Path.Combine(UserBlockDir, "UserBlocks.dat");
            foreach (string record in File.Exists(tree) ? File.ReadAllText(tree).Split(new[] { '}' }, StringSplitOptions.RemoveEmptyEntries) : new string[0])
            {
                string[] parts = record.Split('$');
                if (parts.Length < 8 || !IsCustomerBlock(parts[0]) || parts[7] == "2")
                {
                    continue;
                }
                _userBlockNames[parts[0]] = parts[1];
            }
            if (!_userBlockNames.ContainsKey(DefaultUserBlock))
            {
                _userBlockNames[DefaultUserBlock] = "自选股";
            }
            foreach (string blockId in _userBlockNames.Keys)
            {
                string file = Path.Combine(UserBlockDir, blockId);
                int code;
                lock (DetailData.EmCodeToUnicode)
                {
                    _userBlockCodes[blockId] = (File.Exists(file) ? File.ReadAllText(file) : "").Split(new[] { '}' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(e => DetailData.EmCodeToUnicode.TryGetValue(e.Split('$')[0], out code) ? code : 0).Where(c => c != 0).ToList();
                }
            }
        }

        private void SaveUserBlocks()
        {
            try
            {
                Directory.CreateDirectory(UserBlockDir);
                Dictionary<int, string> emCodes;
                lock (DetailData.EmCodeToUnicode)
                {
                    emCodes = DetailData.EmCodeToUnicode.GroupBy(kv => kv.Value).ToDictionary(g => g.Key, g => g.First().Key);
                }
                foreach (KeyValuePair<string, List<int>> block in _userBlockCodes)
                {
                    File.WriteAllText(Path.Combine(UserBlockDir, block.Key), string.Concat(block.Value.Where(emCodes.ContainsKey).Select(c => emCodes[c] + "$" + GetFieldDataString(c, FieldIndex.Name) + "}")));
                }
                // 数据进程的板块服务按文件重新加载自选板块（板块管理由它取成分）
                DraviNix.ClientCallBack.GetInstance().Send(new DraviNix.ProcessMessage { RequestType = "LOADBLOCKDATA" });
            }
            catch (IOException ex)
            {
                LogUtilities.LogMessage("自选股保存失败：" + ex.Message);
            }
        }
    }
}
