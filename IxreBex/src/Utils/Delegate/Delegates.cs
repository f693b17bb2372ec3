/*
 * Event argument types that carry tree-view selections from the sector and index trees to their
 * handlers. Two of them extend the WinForms tree-view argument classes, so the node, action or
 * mouse details travel with the extra payload. The rest extend EventArgs and carry only a payload.
 * Every payload sits in a settable property, and each constructor stores the reference passed in,
 * so later changes by the sender stay visible to handlers.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using IxreBex.Domain;
using QuateMex.Entity;
namespace IxreBex.Utils.Delegate
{
    public class SectorStockEventArgs : TreeViewEventArgs
    {
        /// <summary>
        /// The element type is object, so handlers must cast each entry themselves.
        /// </summary>
        private IList<object> _CheckSectorList;

        public SectorStockEventArgs(TreeNode node, IList<object> checkSectorList)
            : base(node)
        {
            CheckSectorList = checkSectorList;
        }

        public SectorStockEventArgs(TreeNode node, TreeViewAction action, IList<object> checkSectorList)
            : base(node, action)
        {
            CheckSectorList = checkSectorList;
        }
        public IList<object> CheckSectorList
        {
            get { return _CheckSectorList; }
            set { _CheckSectorList = value; }
        }
    }

    public class IndexesSelectedEventArgs : TreeNodeMouseClickEventArgs
    {
        private SysIndexObj _CheckedIndex;

        /// <summary>
        /// Button, click count and coordinates go to the TreeNodeMouseClickEventArgs base; only the
        /// index object is kept here.
        /// </summary>
        public IndexesSelectedEventArgs(TreeNode node, MouseButtons button, int clicks, int x, int y, SysIndexObj obj)
            : base(node, button, clicks, x, y)
        {
            CheckedIndex = obj;
        }

        public SysIndexObj CheckedIndex
        {
            get { return _CheckedIndex; }
            set { _CheckedIndex = value; }
        }

    }
    public class IndexesTreeListEventArgs : EventArgs
    {
        private SysIndexObj _CheckedIndex;

        public IndexesTreeListEventArgs(SysIndexObj ind)
        {
            CheckedIndex = ind;
        }

        public SysIndexObj CheckedIndex
        {
            get { return _CheckedIndex; }
            set { _CheckedIndex = value; }
        }
    }

    /// <summary>
    /// 批量发送多个用到资源指标集的事件参数
    /// </summary>
    public class MultipleIndexRecordEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the caller's list itself, with no copy and no null check.
        /// </summary>
        private IList<IndexListRecord> _RecordsList;

        public MultipleIndexRecordEventArgs(IList<IndexListRecord> indRecords)
        {
            RecordsList = indRecords;
        }

        public IList<IndexListRecord> RecordsList
        {
            get { return _RecordsList; }
            set { _RecordsList = value; }
        }

    }

    /// <summary>
    /// 批量发送多个用到的指标事件参数
    /// </summary>
    public class MultipleIndexEventArgs : EventArgs
    {
        private IList<SysIndexObj> _CheckedIndex;

        public MultipleIndexEventArgs(IList<SysIndexObj> ind)
        {
            CheckedIndex = ind;
        }

        public IList<SysIndexObj> CheckedIndex
        {
            get { return _CheckedIndex; }
            set { _CheckedIndex = value; }
        }

    }

    /// <summary>
    /// 发送用到的报表日期事件参数 
    /// </summary>
    public class ReportDateEventArgs : EventArgs
    {
        /// <summary>
        /// Typed as object, so the shape of the date selection is left to the sender and the
        /// handler to agree on.
        /// </summary>
        private object _CheckedReportDateList;
        public ReportDateEventArgs(object obj)
        {
            CheckedReportDateList = obj;
        }
        /// <summary>
        /// Leaves CheckedReportDateList null until a sender or handler sets it.
        /// </summary>
        public ReportDateEventArgs()
        {

        }
        public object CheckedReportDateList
        {
            get { return _CheckedReportDateList; }
            set { _CheckedReportDateList = value; }
        }
    }
    
}
