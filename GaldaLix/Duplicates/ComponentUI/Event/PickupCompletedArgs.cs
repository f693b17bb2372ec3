using System;
using System.Collections.Generic;

namespace GaldaLix.ComponentUI.Event
{
    /// <summary>
    /// 取得所有选取窗口的高度和关联指标代码事件参数
    /// </summary>
    public class PickupCompletedArgs<T> : EventArgs
    {
        /// <summary>
        /// 获取查询字段值
        /// </summary>
        private SortedList<double, T> items;
        /// <summary>
        /// Set when an indicator requires the field values to be picked again.
        /// </summary>
        private bool isRepicup;

        /// <summary>
        /// 返回从选择窗口中获取的对象集合
        /// </summary>
        public SortedList<double,T> Items
        {
            get { return items; }
            // Items is set only by the constructors; the list itself is shared with the caller,
            // not copied.
            private set
            {
                items = value;
            }
        }

        /// <summary>
        /// 指示当某指标要求重取字段值时，
        /// 需要重取字段值
        /// </summary>
        /// <value><c>true</c> if [is repicup]; otherwise, <c>false</c>.</value>
        public bool IsRepicup
        {
            get
            {
                return isRepicup;
            }
            set
            {
                isRepicup = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pickedupItems"></param>
        public PickupCompletedArgs(SortedList<double, T> pickedupItems)
        {
            // A null list is accepted and stored as is.
            Items = pickedupItems;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pickedupItems"></param>
        /// <param name="needRepicup"></param>
        public PickupCompletedArgs(SortedList<double, T> pickedupItems, bool needRepicup)
        {
            Items = pickedupItems;
            // The field is set directly; it is equivalent to setting IsRepicup.
            isRepicup = needRepicup;
        }
    }
}
