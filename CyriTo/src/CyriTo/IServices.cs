using System.Collections;
using System.Collections.Generic;
using System.Data;
using LanraVel;

namespace CyriTo
{
    /// <summary>网页窗口服务</summary>
    public interface IWebViewService
    {
        EMBaseForm GetWebViewForm(string title, string url);
    }

    /// <summary>URL解析：EM://模块?k=v&amp;... 的参数</summary>
    public interface IUrlParser
    {
        /// <summary>取模块名(EM://之后、?之前)，参数放入parameters</summary>
        string Parse(string url, Hashtable parameters);
    }

    /// <summary>证券信息服务</summary>
    public interface ISecurityHelper
    {
    }

    public delegate void BlockLoadSuccessEventHandle();

    /// <summary>板块数据回调：板块代码和数据(DataTable或板块列表)</summary>
    public delegate void GetBlockElementsHandle(string blockCode, object data);

    /// <summary>板块树回调：板块列表和请求号</summary>
    public delegate void LoadBlockTreeHandle(object blockTree, string guid);

    /// <summary>
    /// 板块服务(系统板块树、自选板块及其成分)
    /// </summary>
    public interface IBlockService
    {
        /// <summary>当前自选板块</summary>
        string CurrentCustomBlockID { get; }

        event BlockUpdateEventHandle OnBlockUpdated;
        event BlockElementUpdateEventHandle OnBlockElementUpdated;
        event BlockLoadSuccessEventHandle OnBlockSyncSuccess;

        /// <summary>板块树(系统板块按categorys过滤：板块分类枚举值的列表，见TorroVan.Comm.BlockTreeListCategory)</summary>
        List<BindingType> SynLoadAllBlockTreeData(string guid, bool showUserBlock, IList categorys, bool showUserBlockRoot);
        void LoadAllBlockTreeData(string guid, bool showUserBlock, IList categorys, bool showUserBlockRoot, LoadBlockTreeHandle callBack);
        List<BindingType> SynLoadUserListToTreeList(string guid);
        void LoadUserListToTreeList(string guid, LoadBlockTreeHandle callBack);
        DataTable SynGetBlockElementsByBindingType(BindingType block);
        void GetBlockElementsByBindingType(BindingType block, GetBlockElementsHandle callBack);
        void GetBlockElements(string blockId, GetBlockElementsHandle callBack);
        void GetTreeListDataByPublishCodes(List<string> publishCodes, GetBlockElementsHandle callBack);
        bool AddUserBlockTreeData(BindingType block);
        bool ModifyUserBlockTreeData(BindingType block);
        bool AddBlockTreeElementData(BindingType block, DataTable elements);
        bool AddBlockTreeElementCodesForSpecial(BindingType block, List<string> codes);
        /// <summary>自选板块列表</summary>
        List<UserBlockData> GetUserBlocks(string guid);
        /// <summary>证券加入板块</summary>
        void AddBlockElementsForSpecial(string blockCode, List<string> codes);
        /// <summary>别处改了自选板块成分(如数据中心的从自选股删除)：发 OnBlockElementUpdated</summary>
        void RaiseElementUpdated(string blockId, List<string> updated, List<string> deleted);
    }
}
