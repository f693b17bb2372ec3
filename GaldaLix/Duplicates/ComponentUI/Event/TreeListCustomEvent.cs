using System.Collections.Generic;
using System.Windows.Forms;
using GalraNix.Entity;

namespace GaldaLix.ComponentUI.Event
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
        /// 树控件自定义事件－树控件双击时间；
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">事件参数</param>
        /// <param name="rows">绑定类</param>
        public delegate void TreeListDoubleClickEventHandle(object sender, MouseEventArgs e, BindingType rows);

        /// <summary>
        /// 树控件自定义事件－树控件鼠标抬起事件；
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">事件参数</param>
        public delegate void TreeListMouseUpEventHandle(object sender, MouseEventArgs e);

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
    }
}
