/*
 * Keeps a registry of sector tree controls and pushes updates to them on their UI threads. The
 * static constructor starts a one-second System.Timers timer that calls RefreshIndexTreeData on a
 * thread-pool thread. That method queues UpdateMyBolckTree through BeginInvoke for each ready
 * control whose IsRefresh flag is set. RefreshAllBlockTreeData instead sends one add, rename or
 * delete, described by the static ParentId, BlockInfo and RefreshType fields, which callers must
 * set before calling it. Every pass over the list, and every register or unregister, locks the
 * list itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanraVel;
using DevExpress.XtraTreeList.Nodes;
using CyriTo;
using System.Timers;

namespace TorroVan.Data
{
    public enum RefreshType { NODE, ADD, MODIFY, DELETE , ALL }

    /// <summary>
    /// 一个静态类,负责监听与刷新板块树
    /// </summary>
    public static class BlockTreeControlList
    {
        /// <summary>
        /// RefreshAllBlockTreeData reads ParentId, BlockInfo and RefreshType at call time, so these
        /// fields describe one pending change at a time.
        /// </summary>
        public static string ParentId = "";
        public static BindingType BlockInfo = null;
        public static TreeListNode DelNode = null;

        public static RefreshType RefreshType = RefreshType.NODE;
        private static int Count = 0;

        private static List<BlockTreeList.BlockTreeList> _addedControlList = new List<BlockTreeList.BlockTreeList>();

        /// <summary>
        /// Resolved once, when the type is first initialized.
        /// </summary>
        private static IBlockService _blockService = ServiceHelper.GetService<IBlockService>();

        static BlockTreeControlList()
        {
            // With no SynchronizingObject set, Elapsed is raised every 1000 ms on a thread-pool
            // thread, so control updates must go through BeginInvoke.
            System.Timers.Timer timer = new System.Timers.Timer(1000);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.AutoReset = true;
            timer.Enabled = true;
        }

        private static void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            RefreshIndexTreeData();
        }

        #region delegated
        /// <summary>
        /// These signatures match AddBlock, RenameBlock, DeleteBlock and UpdateMyBolckTree and are
        /// used to queue those calls on a control's UI thread. BeginInvoke is not awaited, so
        /// return values are never seen here.
        /// </summary>
        delegate bool AddBlockTreeListDelegate(string parentId, BindingType blockInfo);
        delegate bool UpdateBlockTreeListNodeDelegate(BindingType blockInfo);
        delegate bool DeleteBlockTreeListDelegate(string parentId, BindingType blockInfo, bool isRefresh);
        delegate void UpdateBlockTreeListDelegate();
        #endregion

        /// <summary>
        /// 注册所有需要重新加载数据的UI(只加载其中需要的数据)
        /// </summary>
        /// <param name="indexTreeList"></param>
        public static void AddedControlToList(BlockTreeList.BlockTreeList indexTreeList)
        {
            lock (_addedControlList)
            {
                // A control already registered is not added twice, so it is handled once per tick.
                if (!_addedControlList.Contains(indexTreeList))
                {
                    _addedControlList.Add(indexTreeList);
                }
            }
        }

        /// <summary>
        /// 取消注册所有操作数据的UI(只加载其中需要的数据)
        /// </summary>
        /// <param name="indexTreeList"></param>
        public static void RemoveControlToList(BlockTreeList.BlockTreeList indexTreeList)
        {
            lock (_addedControlList)
            {
                if (_addedControlList.Contains(indexTreeList))
                {
                    _addedControlList.Remove(indexTreeList);
                }
            }
        }

        /// <summary>
        /// 刷新所有板块树控件
        /// </summary>
        private static void RefreshIndexTreeData()
        {
            lock (_addedControlList)
            {
                if (_addedControlList.Count == 0)
                {
                    return;
                }
                foreach (BlockTreeList.BlockTreeList myBlock in _addedControlList)
                {
                    //如果控件刷新数据需要的控件句柄还没有创建，则等待句柄创建以后再绑定数据
                    if (!myBlock.IsHandleCreated || myBlock.IsDisposed )
                    {
                        if (!myBlock.IsDisposed)
                            myBlock.IsNeedRefresh = true;
                        continue;
                    }

                    //如果需要刷新
                    if (myBlock.IsRefresh)
                    {
                        worker_BindToTreeList(myBlock);
                    }
                    Count++;
                }
            }
        }

        /// <summary>
        /// 刷新所有的板块树控件
        /// </summary>
        public static void RefreshAllBlockTreeData()
        {
            lock (_addedControlList)
            {
                if (_addedControlList.Count == 0)
                {
                    return;
                }
                foreach (BlockTreeList.BlockTreeList myBlock in _addedControlList)
                {
                    if (!myBlock.IsHandleCreated)
                    {
                        continue;
                    }
                    // Only controls that show both system and user blocks receive the change, and
                    // a NODE or ALL RefreshType dispatches nothing.
                    if (!myBlock.EmOnlyShowSysBlock && !myBlock.EmOnlyShowUserBlock)
                    {
                        if (RefreshType == RefreshType.ADD)
                            myBlock.BeginInvoke(new AddBlockTreeListDelegate(myBlock.AddBlock), new object[] { ParentId, BlockInfo });
                        else if (RefreshType == RefreshType.MODIFY)
                            myBlock.BeginInvoke(new UpdateBlockTreeListNodeDelegate(myBlock.RenameBlock), new object[] { BlockInfo });
                        else if (RefreshType == RefreshType.DELETE)
                            myBlock.BeginInvoke(new DeleteBlockTreeListDelegate(myBlock.DeleteBlock), new object[] { ParentId, BlockInfo, true });
                    }
                }
            }
        }

        //绑定数据到TreeList中，用于显示
        private static void worker_BindToTreeList(object e)
        {
            BlockTreeList.BlockTreeList myBlock = e as BlockTreeList.BlockTreeList;
            if (myBlock == null)
            {
                return;
            }
            if (!myBlock.IsHandleCreated && myBlock.IsDisposed)
            {
                return;
            }
            // IsRefresh is cleared as soon as the update is queued, not when it runs, so the next
            // tick queues nothing more unless IsRefresh is set again.
            myBlock.BeginInvoke(new UpdateBlockTreeListDelegate(myBlock.UpdateMyBolckTree));
            myBlock.IsRefresh = false;
        }
    }
}
