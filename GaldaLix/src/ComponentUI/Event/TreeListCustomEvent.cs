using System.Collections.Generic;
using GalraNix.Helper;
using System.Windows.Forms;
using GalraNix.Entity;

namespace GaldaLix.ComponentUI.Event
{
    /// <summary>
    /// 自定义TreeList事件
    /// </summary>
    public class TreeListCustomEvent
    {
        /// <summary>
        /// 构造
        /// </summary>
        public TreeListCustomEvent()
        {

        }

        /// <summary>
        /// 树型父节点改变
        /// </summary>
        /// <param name="keyWords"></param>
        public delegate void TreeListFilterClickEventHandle(string keyWords);
        /// <summary>
        /// 双击选中树节点
        /// </summary>
        public delegate void TreeListDoubleClickEventHandle(object sender, MouseEventArgs e, BindingType rows);
        /// <summary>
        /// 节点单击事件
        /// </summary>
        public delegate void TreeListOnceClickEventHandle(object sender, MouseEventArgs e, BindingType rows);
        /// <summary>
        /// 刷新树控件
        /// </summary>
        public delegate void TreeListReflash(List<BindingType> bindingType);
        /// <summary>
        /// 过滤文本框文本变化
        /// </summary>
        public delegate void FilterTextChangedEventHandle();
        /// <summary>
        /// 鼠标点击
        /// </summary>
        public delegate void TreeListMouseUpEventHandle(object sender, MouseEventArgs e);
    }
}
