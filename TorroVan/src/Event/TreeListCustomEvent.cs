using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanraVel;

namespace TorroVan.Event
{
    /// <summary>
    /// 树控件自定义事件集合
    /// </summary>
    public class TreeListCustomEvent
    {
        /// <summary>
        /// 树控件自定义事件－树控件单击事件；
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">事件参数</param>
        /// <param name="rows">绑定类</param>
        public delegate void TreeListOnceClickEventHandle(object sender, MouseEventArgs e, BindingType rows);

        /// <summary>
        /// 树控件自定义事件－树控件双击事件；
        /// </summary>
        public delegate void TreeListDoubleClickEventHandle(object sender, MouseEventArgs e, BindingType rows);

        /// <summary>
        /// 树控件自定义事件－树控件鼠标抬起事件；
        /// </summary>
        public delegate void TreeListMouseUpEventHandle(object sender, MouseEventArgs e);

        /// <summary>
        /// 树控件自定义事件－树控件按键事件；
        /// </summary>
        public delegate void TreeListKeyDownEventHandle(object sender, KeyEventArgs e);

        /// <summary>
        /// 树节点复选框改变之后：当前节点的绑定类(可为null)
        /// </summary>
        public delegate void TreeAfterCheckNode(object sender, EventArgs e, BindingType rows);

        /// <summary>
        /// 板块成分：板块代码和成分数据(DataTable)
        /// </summary>
        public delegate void GetBlockElementsHandle(string blockCode, object data);

        /// <summary>
        /// 重载树控件事件；
        /// </summary>
        /// <param name="bindingType">绑定类集合</param>
        public delegate void TreeListReflash(List<BindingType> bindingType);

        /// <summary>
        /// 树控件自定义搜索按钮事件
        /// </summary>
        public delegate void TreeListFilterClickEventHandle(string keyWords);

        /// <summary>
        /// 文本框文本改变事件
        /// </summary>
        public delegate void FilterTextChangedEventHandle();

        /// <summary>
        /// 搜索弹出框选中一项：选中项的ID
        /// </summary>
        public delegate void TreeListFilterSelectItemEventHandle(object sender, string id);

        /// <summary>
        /// 搜索选中项定位到树节点之后：节点的绑定类
        /// </summary>
        public delegate void TreeListFilterAfterSelectItemEventHandle(object sender, BindingType rows);

        /// <summary>
        /// 搜索时取树的可搜索数据
        /// </summary>
        public delegate List<TreeListBindData> TreeListGetBindDataEventHandle();

        /// <summary>
        /// 板块更名
        /// </summary>
        public delegate void RenameBlock(BindingType blockInfo);

        /// <summary>
        /// 新增板块：父节点ID和新板块
        /// </summary>
        public delegate void AddBlock(string parentId, BindingType blockInfo);

        /// <summary>
        /// 已选成分改变
        /// </summary>
        public delegate void BlockElementChangedHandle();
    }
}
