/*
 * Hosts a DevExpress checked list of stocks that the user fills from a manual-import dialog or a
 * type-ahead security matcher, capped at 20 on both of those paths, and mirrors the list into a
 * shared StocksAdapter. Checking, unchecking, check-all, delete and clear each record an action
 * and the affected stocks in StocksAdapter.Action and DiffStocks. They then call
 * OnSelectedStocksChanged, which rebuilds StocksAdapter.Stocks from the checked items in list
 * order and raises the host events. The WithOutEvent methods push adapter state back into the list
 * with the ItemCheck and CheckedChanged handlers detached, so no notification loop starts. A host
 * callback can veto checking when a column limit would be exceeded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WeltaTia.Entity;
using DevExpress.XtraEditors.Controls;
using TorroVan.BlockDetails;
using LanraVel;
using PriroVel;
using System.Data;
using PriroVel.Data;
using System.Threading;
using ItemCheckEventHandler = DevExpress.XtraEditors.Controls.ItemCheckEventHandler;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;

namespace WeltaTia.Component
{
    public class StockList : UserControl, PriroVel.ISecurityCallBack
    {
        #region 成员变量
        /// <summary>
        /// Holds the import dialog only while simpleButton_SelectStock_Click is showing it; that
        /// handler creates a new one on each click and disposes it afterwards.
        /// </summary>
        public ImportByManual imBM = null;

        /// <summary>
        /// Rows copied from the import dialog's sector view, with column 0 read as the code and
        /// column 1 as the Chinese name by AddDataToStocklist; disposed in Dispose.
        /// </summary>
        public DataTable dtStockSelected = null;
        public DataTable market = null;

        #endregion

        #region 属性

        /// <summary>
        /// These properties expose the inner designer controls so a host can reach them directly,
        /// for example to disable or relabel them.
        /// </summary>
        public CheckEdit check_MultyStockInSameColumn
        {
            get { return checkEdit_CheckAll; }
        }

        public CheckedListBoxControl lbc_StockList
        {
            get { return checkList_StockList; }
        }

        public TextEdit tb_StockCode
        {
            get { return textEdit_StockCode; }
        }

        public SimpleButton btn_ClearStock
        {
            get { return simpleButton_ClearStock; }
        }

        public SimpleButton btn_SelectStock
        {
            get { return simpleButton_SelectStock; }
        }

        public SimpleButton btn_DeleteStock
        {
            get { return simpleButton_DeleteStock; }
        }
        #endregion

        #region 事件

        /// <summary>
        /// Raised at the end of every OnSelectedStocksChanged, after StocksAdapter has been
        /// updated, when a handler is attached.
        /// </summary>
        public event DelegateEvent.SelectedStocksChanged EventSelectedStocksChanged;

        /// <summary>
        /// Raised by OnSelectedStocksChanged on every call, after MultyOrSingleStock has been set,
        /// so a handler must be attached before the list is changed.
        /// </summary>
        public event DelegateEvent.MultyOrSingleStock EventMultyOrSingleStock;

        /// <summary>
        /// Receives the message shown when more than 20 stocks would be listed, from
        /// AddDataToStocklist and SecurityCallBack.
        /// </summary>
        public event DelegateEvent.ShowMessage EventTooManyStock;

        /// <summary>
        /// Host callback given a stock count; returning true blocks the check that would produce
        /// that count, in CheckAll and in the per-item ItemCheck handler.
        /// </summary>
        public event DelegateEvent.IsOverColLimitByStockCount EventIsOverColLimitByStockCount;
        #endregion

        #region 构造

        public StockList()
        {
            InitializeComponent();
            // Created after InitializeComponent; the setter lets a host swap in a shared adapter,
            // and every handler reads the current one.
            StocksAdapter = new StocksAdapter();

        }

        #endregion
        private StocksAdapter _StocksAdapter;
        public StocksAdapter StocksAdapter
        {
            get { return _StocksAdapter; }
            set { _StocksAdapter = value; }
        }
        #region 主界面事件
        /// <summary>
        /// Opens the manual-import dialog on the user-block category; only on OK with a non-null
        /// sector view are its rows copied to dtStockSelected and appended to the list.
        /// </summary>
        private void simpleButton_SelectStock_Click(object sender, EventArgs e)
        {

            imBM = new ImportByManual();
            imBM.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.UserBlock;

            imBM.ShowDialog();
            if (imBM.DialogResult == DialogResult.OK)
            {
                if (imBM.OImportByManualControl.CurrentSectorView != null)
                {
                    dtStockSelected = imBM.OImportByManualControl.CurrentSectorView.ToTable();

                    AddDataToStocklist();
                }

            }
            // ShowDialog is modal, so the result has been read before the dialog is disposed; imBM
            // still refers to the disposed instance afterwards.
            imBM.Dispose();

        }

        /// <summary>
        /// 把股池中取到的数据插入到表中
        /// </summary>
        private void AddDataToStocklist()
        {  
            // Free slots left under the 20-stock cap; the loop stops once its row index reaches
            // this number.
            int diff = 20 - checkList_StockList.Items.Count;//限制小于等于20个票
            bool tooMany = false;
            // The warning is decided from the raw row count before duplicates are filtered out, so
            // 15 listed plus 6 selected warns even if one of the 6 is already listed.
            if (dtStockSelected.Rows.Count + checkList_StockList.Items.Count > 20)
            {
                tooMany = true;
            }
            string code;
            Stock stock;
            for (int i = 0; i < dtStockSelected.Rows.Count; i++)
            {
                if (i >= diff)
                {
                    break;
                }
                code = dtStockSelected.Rows[i][0].ToString();
                stock = new Stock();
                stock.Code = code;
                stock.CodeWithSuffix = code;
                stock.CNName = dtStockSelected.Rows[i][1].ToString();
                // A row whose code is already listed is skipped by AddStocks and does not use up a
                // slot, so diff grows by one. Example: 18 listed gives diff 2; with 4 rows where
                // row 0 is a duplicate, diff becomes 3, rows 1 and 2 are added, and the loop
                // breaks at i = 3 with 20 items.
                if (!AddStocks(stock, false, true))
                {
                    diff++;
                };
            }
            // New rows are added unchecked and marked as candidates; if check-all is on, CheckAll
            // checks them and sends a single notification.
            if (checkEdit_CheckAll.Checked)
            {
                CheckAll();
            }
            if (tooMany)
            {
                EventTooManyStock("股票数超过20，超过部分自动忽略");
            }

        }

        /// <summary>
        /// 删除Stock
        /// </summary>
        private void simpleButton_DeleteStock_Click(object sender, EventArgs e)
        {

            // Removes only the selected row; DiffStocks is set to that one stock, and it is
            // dropped from the candidates before the checked set is rebuilt.
            if (checkList_StockList.Items.Count > 0)
            {
                CheckedListBoxItem item = checkList_StockList.SelectedItem as CheckedListBoxItem;
                if (item != null)
                {
                    checkList_StockList.Items.RemoveAt(checkList_StockList.SelectedIndex);
                    StocksAdapter.Action = EnumStockAction.DeleteOne;
                    StocksAdapter.DiffStocks.Clear();
                    StocksAdapter.DiffStocks.Add(item.Value as Stock);
                    StocksAdapter.AllCandidateStocks.Remove(item.Value as Stock);
                    OnSelectedStocksChanged();

                }
            }
        }

        /// <summary>
        /// 清空Stock
        /// </summary>
        private void simpleButton_ClearStock_Click(object sender, EventArgs e)
        {

            // Removes every stock. DiffStocks is filled with the checked items before Items.Clear,
            // because after the clear CheckedItems would be empty.
            StocksAdapter.Action = EnumStockAction.ClearAll;
            StocksAdapter.DiffStocks.Clear();
            StocksAdapter.AllCandidateStocks.Clear();
            foreach (CheckedListBoxItem item in checkList_StockList.CheckedItems)
            {
                StocksAdapter.DiffStocks.Add(item.Value as Stock);
            }
            checkList_StockList.Items.Clear();
            OnSelectedStocksChanged();
        }

        /// <summary>
        /// 全选被点击
        /// 选中时全选股票，否则取消全部勾选
        /// </summary>
        private void checkEdit_CheckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Fires only on a user change, because every programmatic change of checkEdit_CheckAll
            // in this class detaches this handler first.
            if (checkEdit_CheckAll.Checked)
            {
                CheckAll();
            }
            else
            {
                UnCheckAll();

            }
        }

        /// <summary>
        /// Sets IsCheckedAll to false even on an empty list. The per-item handler is detached while
        /// unchecking, so one notification is sent instead of one per item, and DiffStocks is left
        /// empty.
        /// </summary>
        private void UnCheckAll()
        {
            StocksAdapter.IsCheckedAll = false;
            if (checkList_StockList.Items.Count <= 0)
            {
                return;
            }
            checkList_StockList.ItemCheck -= new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);

            StocksAdapter.DiffStocks.Clear();
            checkList_StockList.UnCheckAll();
            StocksAdapter.Action = EnumStockAction.UncheckAll;
            checkList_StockList.ItemCheck += new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);
            OnSelectedStocksChanged();

        }

        /// <summary>
        /// 代码实现，勾选时不触发单项勾选事件
        /// </summary>
        private void CheckAll()
        {
            // The host is asked about the total item count; on a veto the check-all box is reset
            // to unchecked with its own handler detached, so UnCheckAll is not triggered, and
            // nothing else changes.
            if (EventIsOverColLimitByStockCount != null && EventIsOverColLimitByStockCount(checkList_StockList.ItemCount))
            {
                checkEdit_CheckAll.CheckedChanged -= new EventHandler(checkEdit_CheckAll_CheckedChanged);
                checkEdit_CheckAll.Checked = false;
                checkEdit_CheckAll.CheckedChanged += new EventHandler(checkEdit_CheckAll_CheckedChanged);
                return;
            }
            StocksAdapter.IsCheckedAll = true;
            if (checkList_StockList.Items.Count <= 0)
            {
                return;
            }
            checkList_StockList.ItemCheck -= new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);

            StocksAdapter.DiffStocks.Clear();
            // Only items that were unchecked go into DiffStocks, so it holds exactly the stocks
            // this call newly checked; with ItemCheck detached, OnSelectedStocksChanged runs once
            // at the end.
            foreach (CheckedListBoxItem item in checkList_StockList.Items)
            {
                if (item.CheckState != CheckState.Checked && item.CheckState == CheckState.Unchecked)
                {
                    StocksAdapter.DiffStocks.Add(item.Value as Stock);
                    item.CheckState = CheckState.Checked;
                }
            }
            StocksAdapter.Action = EnumStockAction.CheckAll;
            checkList_StockList.ItemCheck += new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);
            OnSelectedStocksChanged();
        }
        #endregion

        #region 主界面其余方法
        /// <summary>
        /// 根据StocksAdapter中的备选股票重建checklist，不触发任何事件
        /// 1.先取消 *全选checkbox* 绑定事件，按StocksAdapter设置，再绑定
        /// 2.清空checklist，备选股票为空时新建
        /// 3.备选股票中已选的股票勾选，其余不勾选
        /// 4.根据勾选情况重新设置全选状态
        /// </summary>
        public void RefreshStoksWithOutEvent()
        {

            // Setting Checked with the handler detached keeps CheckAll or UnCheckAll from running
            // while the list is rebuilt.
            checkEdit_CheckAll.CheckedChanged -= new EventHandler(checkEdit_CheckAll_CheckedChanged);
            checkEdit_CheckAll.Checked = StocksAdapter.IsCheckedAll;
            checkEdit_CheckAll.CheckedChanged += new EventHandler(checkEdit_CheckAll_CheckedChanged);
            checkList_StockList.Items.Clear();
            if (StocksAdapter.AllCandidateStocks == null)
            {
                // Replaces a null candidate list with an empty one of capacity 20, so later Add
                // and Remove calls have a list to work on.
                StocksAdapter.AllCandidateStocks = new System.Collections.Generic.List<Entity.Stock>(20);
            }
            bool flag = true;
            if (StocksAdapter.AllCandidateStocks.Count != 0)
            {
                checkList_StockList.ItemCheck -= new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);
                foreach (Stock stock in StocksAdapter.AllCandidateStocks)
                {
                    // A candidate is rebuilt checked when StocksAdapter.Stocks contains it;
                    // passing false for ifAddCandidate keeps the candidates from being appended to
                    // while they are enumerated.
                    if (StocksAdapter.Stocks.Contains(stock))
                    {
                        AddStocks(stock, true, false);

                    }
                    else
                    {
                        AddStocks(stock, false, false);
                    }
                }
                checkList_StockList.ItemCheck += new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);
            }

            // flag starts true, so an empty list leaves check-all and IsCheckedAll set to true;
            // any unchecked item turns both off.
            if (checkList_StockList != null && checkList_StockList.Items.Count > 0)
            {
                for (int i = 0; i < checkList_StockList.Items.Count; i++)
                {
                    if (checkList_StockList.Items[i].CheckState != CheckState.Checked)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            checkEdit_CheckAll.CheckedChanged -= new EventHandler(checkEdit_CheckAll_CheckedChanged);
            // IsCheckedAll is overwritten from the actual check states, replacing the value
            // applied at the start of this method.
            checkEdit_CheckAll.Checked = StocksAdapter.IsCheckedAll = flag;
            checkEdit_CheckAll.CheckedChanged += new EventHandler(checkEdit_CheckAll_CheckedChanged);
            Refresh();
        }

        /// <summary>
        /// 使用默认赋值，不触发事件
        /// </summary>
        public void UseDefaultStoksWithOutEvent()
        {
            checkEdit_CheckAll.CheckedChanged -= new EventHandler(checkEdit_CheckAll_CheckedChanged);
            checkEdit_CheckAll.Checked = StocksAdapter.IsCheckedAll;
            checkEdit_CheckAll.CheckedChanged += new EventHandler(checkEdit_CheckAll_CheckedChanged);
            // Only when there are no candidates: all items are unchecked silently and each listed
            // stock becomes a candidate. With existing candidates, the list itself is left
            // untouched.
            if (StocksAdapter.AllCandidateStocks.Count == 0)
            {
                if (checkList_StockList.Items.Count == 0)
                {
                    return;
                }
                checkList_StockList.ItemCheck -= new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);
                checkList_StockList.UnCheckAll();
                checkList_StockList.ItemCheck += new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);
                foreach (CheckedListBoxItem cbi in checkList_StockList.Items)
                {
                    StocksAdapter.AllCandidateStocks.Add(cbi.Value as Stock);
                }
            }

            Refresh();
        }

        /// <summary>
        /// 不触发事件的全选
        /// 与全选时的做法相同，勾选所有未勾选的股票并记入DiffStocks
        /// </summary>
        public void CheckAllWithOutEvent()
        {
            // Checks all items like CheckAll but asks no column-limit callback, leaves
            // IsCheckedAll alone and does not call OnSelectedStocksChanged, so
            // StocksAdapter.Stocks stays as it was until the next notification.
            if (checkList_StockList.Items.Count <= 0)
            {
                return;
            }
            checkList_StockList.ItemCheck -= new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);

            StocksAdapter.DiffStocks.Clear();
            foreach (CheckedListBoxItem item in checkList_StockList.Items)
            {
                if (item.CheckState != CheckState.Checked && item.CheckState == CheckState.Unchecked)
                {
                    StocksAdapter.DiffStocks.Add(item.Value as Stock);
                    item.CheckState = CheckState.Checked;
                }
            }
            StocksAdapter.Action = EnumStockAction.CheckAll;
            checkList_StockList.ItemCheck += new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);
        }


        /// <summary>
        /// checkList中的股票改动（勾选，全选，删除一只股票，删除全部股票）后触发该方法
        /// 功能是修改StocksAdapter中当前股票的属性:stocks,count,changed,MultyOrSingleStock之类，
        /// 并且触发股票更改事件
        /// 
        /// 全选和取消全选时在界面线程中直接调用
        /// OnSelectedStocksChanged();
        /// </summary>
        private void OnSelectedStocksChanged()
        {
            // Brings the check-all box in line with the items without triggering its handler: all
            // checked turns it on, anything less turns it off; an empty list leaves it as it is.
            if (checkList_StockList.Items.Count != 0)
            {
                if (checkList_StockList.Items.Count == checkList_StockList.CheckedItems.Count)
                {
                    if (checkEdit_CheckAll.Checked == false)
                    {
                        checkEdit_CheckAll.CheckedChanged -= new EventHandler(checkEdit_CheckAll_CheckedChanged);
                        checkEdit_CheckAll.Checked = true;
                        checkEdit_CheckAll.CheckedChanged += new EventHandler(checkEdit_CheckAll_CheckedChanged);
                    }
                }
                else
                {
                    if (checkEdit_CheckAll.Checked == true)
                    {
                        checkEdit_CheckAll.CheckedChanged -= new EventHandler(checkEdit_CheckAll_CheckedChanged);
                        checkEdit_CheckAll.Checked = false;
                        checkEdit_CheckAll.CheckedChanged += new EventHandler(checkEdit_CheckAll_CheckedChanged);
                    }
                }
            }
            // The previous count and mode are saved before Stocks is rebuilt, so handlers can
            // compare old and new values.
            StocksAdapter.PreviousCount = StocksAdapter.Count;
            StocksAdapter.PreviousMultyOrSingle = StocksAdapter.MultyOrSingleStock;
            StocksAdapter.Stocks.Clear();
            // Stocks follows list order, which is why reordering two checked items must also
            // notify.
            foreach (CheckedListBoxItem item in checkList_StockList.Items)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    StocksAdapter.Stocks.Add(item.Value as Stock);
                }
            }
            // Changed is true only when the checked count differs. Example: 3 checked, one
            // unchecked gives previous 3 and now 2, so Changed is true; swapping two checked items
            // keeps 2 and 2, so Changed is false.
            if (StocksAdapter.Count != StocksAdapter.PreviousCount)
            {
                StocksAdapter.IsStockCountChanged = true;
                StocksAdapter.Changed = true;
            }
            else
            {
                StocksAdapter.IsStockCountChanged = true;
                StocksAdapter.Changed = false;
            }
            // More than one checked stock means Multy; one or zero means Single.
            if (StocksAdapter.Count > 1)
            {
                StocksAdapter.MultyOrSingleStock = EnumMultyOrSingleStock.Multy;
                EventMultyOrSingleStock();
            }
            else
            {
                StocksAdapter.MultyOrSingleStock = EnumMultyOrSingleStock.Single;
                EventMultyOrSingleStock();
            }
            if (EventSelectedStocksChanged != null)
            {
                EventSelectedStocksChanged();
            }



        }

        /// <summary>
        /// 勾选或者取消股票，勾选时判断是否超过列数限制
        /// </summary>
        private void checkedListboxControl_StockList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The item's CheckState is read as the state just applied by the click. A check the
            // host vetoes is undone with this handler detached, and the method returns without
            // notifying.
            CheckedListBoxItem item = checkList_StockList.Items[e.Index];
            if (item != null)
            {
                if (item.CheckState == CheckState.Checked)
                {
                    // CheckedItemsCount already includes the item just checked, so the host sees
                    // the count that would result.
                    if (EventIsOverColLimitByStockCount != null && EventIsOverColLimitByStockCount(checkList_StockList.CheckedItemsCount))
                    {
                        checkList_StockList.ItemCheck -= new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);
                        item.CheckState = CheckState.Unchecked;
                        checkList_StockList.ItemCheck += new ItemCheckEventHandler(checkedListboxControl_StockList_ItemCheck);
                        return;
                    }
                    StocksAdapter.Action = EnumStockAction.CheckOne;
                }
                else
                {
                    StocksAdapter.Action = EnumStockAction.UncheckOne;
                }
                StocksAdapter.DiffStocks.Clear();
                StocksAdapter.DiffStocks.Add(item.Value as Stock);
                OnSelectedStocksChanged();
            }

        }
        #endregion

        #region 股票匹配

        /// <summary>
        /// 输入框内容改变时显示匹配框
        /// </summary>
        private void textEdit_StockCode_EditValueChanged(object sender, EventArgs e)
        {
            // Every text change reopens the type-ahead matcher for stocks, with this control as
            // the callback target, so a chosen security comes back through SecurityCallBack.
            SecuAsstAPI.Show(this.textEdit_StockCode, this, this,
                SecuAsstBlockType.StockBlock);
        }

        /// <summary>
        /// 输入框按键交给匹配框处理
        /// </summary>
        private void textEdit_StockCode_KeyDown(object sender, KeyEventArgs e)
        {
            SecuAsstAPI.KeyDownEvent(this.textEdit_StockCode, e);
        }

        /// <summary>
        /// 匹配框回掉方法，添加Stock
        /// </summary>
        public void SecurityCallBack(Security security)
        {
            // Rejects a new security once 20 stocks are listed. Code and CodeWithSuffix both take
            // EmCode, and the stock is added checked and as a candidate.
            if (checkList_StockList.Items.Count >= 20)
            {
                EventTooManyStock("股票数超过20，请删除不需要的股票");
                return;
            }
            Stock stock = new Stock();
            stock.CNName = security.Chinese;
            stock.CodeWithSuffix = security.EmCode;
            stock.Code = security.EmCode;
            // ItemCheck stays attached here, unlike in the refresh paths, so any event raised by
            // setting the new item's check state goes through the usual handler.
            AddStocks(stock, true, true);

        }

        /// <summary>
        /// 添加股票和显示后面的checkbox
        /// 如果list中已有相同code的股票，则不添加
        /// </summary>
        /// <param name="stock">Stock_要添加的股票</param>
        /// <param name="ifChecked">bool_为True时勾选</param>
        /// <param name="ifAddCandidate">bool_为True时添加至备选股名单</param>
        private bool AddStocks(Stock stock, bool ifChecked, bool ifAddCandidate)
        {
            // Duplicates are found by a linear comparison of Code with every listed stock; on a
            // match nothing is changed and false is returned, which AddDataToStocklist counts on.
            bool contains = false;
            foreach (CheckedListBoxItem item in checkList_StockList.Items)
            {
                if ((item.Value as Stock).Code == stock.Code)
                {
                    contains = true;
                    break;
                }
            }
            if (contains)
            {
                return false;
            }
            if (ifAddCandidate)
            {
                StocksAdapter.AllCandidateStocks.Add(stock);
            }
            // The Stock object itself is the item value, which is why the handlers cast item.Value
            // back to Stock.
            int index = checkList_StockList.Items.Add(stock);
            checkList_StockList.Items[index].CheckState = ifChecked ? CheckState.Checked : CheckState.Unchecked;
            return true;
        }
        #endregion

        #region 股池两个按钮的相关操作
        /// <summary>
        /// 向上移动选中的item
        /// </summary>
        private void sb_up_MouseClick(object sender, MouseEventArgs e)
        {
            // Moves the selected item up by removing it and reinserting it one place earlier, then
            // reselects it at its new index; at index 0 nothing happens.
            if (checkList_StockList.SelectedItem != null)
            {
                int selectedIndex = checkList_StockList.SelectedIndex;
                if (selectedIndex == 0)
                {
                    return;
                }
                CheckedListBoxItem current = (CheckedListBoxItem)checkList_StockList.SelectedItem;
                CheckedListBoxItem before;
                before = checkList_StockList.Items[selectedIndex - 1];
                checkList_StockList.Items.RemoveAt(selectedIndex);
                checkList_StockList.Items.Insert(selectedIndex - 1, current);
                checkList_StockList.SelectedIndex = selectedIndex - 1;

                // Only when both swapped items are checked does the relative order of checked
                // stocks change, so only then is StocksAdapter.Stocks rebuilt.
                if (current.CheckState == CheckState.Checked && before.CheckState == CheckState.Checked)
                {
                    OnSelectedStocksChanged();
                }
            }
        }

        /// <summary>
        /// 向下移动选中的item
        /// </summary>
        private void sb_down_MouseClick(object sender, MouseEventArgs e)
        {
            if (checkList_StockList.SelectedItem != null)
            {
                int selectedIndex = checkList_StockList.SelectedIndex;
                // At the last index there is nothing below to swap with.
                if (selectedIndex == checkList_StockList.Items.Count - 1)
                {
                    return;
                }
                CheckedListBoxItem current = (CheckedListBoxItem)checkList_StockList.SelectedItem;
                CheckedListBoxItem after;
                after = checkList_StockList.Items[selectedIndex + 1];
                checkList_StockList.Items.RemoveAt(selectedIndex);
                checkList_StockList.Items.Insert(selectedIndex + 1, current);
                checkList_StockList.SelectedIndex = selectedIndex + 1;

                // Same rule as moving up: the rebuild is needed only when both swapped items are
                // checked.
                if (current.CheckState == CheckState.Checked && after.CheckState == CheckState.Checked)
                {
                    OnSelectedStocksChanged();
                }
            }
        }

        private void checkList_StockList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updates the move buttons for the new selection. A single item at index 0 matches no
            // branch, leaving the buttons as Items_ListChanged set them.
            int selectedIndex = checkList_StockList.SelectedIndex;
            if (selectedIndex == 0 && checkList_StockList.Items.Count > 1)
            {
                sb_up.Enabled = false;
                sb_down.Enabled = true;
            }
            else if (selectedIndex == checkList_StockList.Items.Count - 1 && checkList_StockList.Items.Count > 1)
            {
                sb_up.Enabled = true;
                sb_down.Enabled = false;
            }

            else if (selectedIndex != 0 && selectedIndex != -1 &&
                selectedIndex != checkList_StockList.Items.Count - 1)
            {
                sb_up.Enabled = sb_down.Enabled = true;
            }
        }


        /// <summary>
        /// item改变时
        /// </summary>
        private void Items_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            // With zero or one item neither move is possible, so both buttons are disabled; a
            // middle selection leaves them unchanged.
            if (checkList_StockList.Items.Count == 1 || checkList_StockList.Items.Count == 0)
            {
                sb_down.Enabled = sb_up.Enabled = false;
            }
            else if (checkList_StockList.SelectedIndex == 0)
            {
                sb_up.Enabled = false;
                sb_down.Enabled = true;
            }
            else if (checkList_StockList.SelectedIndex == checkList_StockList.Items.Count - 1)
            {
                sb_up.Enabled = true;
                sb_down.Enabled = false;
            }
        }
        #endregion

        /// <summary>
        /// Each table and control is disposed and its field set to null whatever the value of
        /// disposing; an exception here is only logged, so components and the base class are still
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (dtStockSelected != null)
                {
                    dtStockSelected.Dispose();
                    dtStockSelected = null;

                }
                if (market != null)
                {
                    market.Dispose();
                    market = null;
                }
                if (checkEdit_CheckAll != null)
                {
                    checkEdit_CheckAll.Dispose();
                    checkEdit_CheckAll = null;
                }
                if (textEdit_StockCode != null)
                {
                    textEdit_StockCode.Dispose();
                    textEdit_StockCode = null;
                }
                if (simpleButton_ClearStock != null)
                {
                    simpleButton_ClearStock.Dispose();
                    simpleButton_ClearStock = null;
                }
                if (simpleButton_SelectStock != null)
                {
                    simpleButton_SelectStock.Dispose();
                    simpleButton_SelectStock = null;
                }
                if (simpleButton_DeleteStock != null)
                {
                    simpleButton_DeleteStock.Dispose();
                    simpleButton_DeleteStock = null;
                }
                if (checkList_StockList != null)
                {
                    checkList_StockList.Dispose();
                    checkList_StockList = null;
                }
                if (panelControl1 != null)
                {
                    panelControl1.Dispose();
                    panelControl1 = null;
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Container for designer components; disposed only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label labelCheckAll;
        private CheckEdit checkEdit_CheckAll;
        private Label labelStockCode;
        private TextEdit textEdit_StockCode;
        private SimpleButton simpleButton_ClearStock;
        private SimpleButton simpleButton_SelectStock;
        private SimpleButton simpleButton_DeleteStock;
        private CheckedListBoxControl checkList_StockList;
        private PanelControl panelControl1;
        private SimpleButton sb_down;
        private SimpleButton sb_up;

        /// <summary>
        /// Builds the layout and wires the CheckedChanged, ItemCheck, SelectedIndexChanged and
        /// ListChanged handlers that other methods detach and reattach; sb_up and sb_down start
        /// disabled until the list changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.simpleButton_DeleteStock = new SimpleButton();
            this.simpleButton_SelectStock = new SimpleButton();
            this.simpleButton_ClearStock = new SimpleButton();
            this.textEdit_StockCode = new TextEdit();
            this.labelCheckAll = new Label();
            this.checkEdit_CheckAll = new CheckEdit();
            this.checkList_StockList = new CheckedListBoxControl();
            this.labelStockCode = new Label();
            this.panelControl1 = new PanelControl();
            this.sb_up = new SimpleButton();
            this.sb_down = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_StockCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_CheckAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkList_StockList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(228, 229, 233);
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Dock = DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Size = new System.Drawing.Size(237, 377);
            this.panelControl1.Controls.Add(this.labelCheckAll);
            this.panelControl1.Controls.Add(this.checkEdit_CheckAll);
            this.panelControl1.Controls.Add(this.checkList_StockList);
            this.panelControl1.Controls.Add(this.sb_up);
            this.panelControl1.Controls.Add(this.sb_down);
            this.panelControl1.Controls.Add(this.simpleButton_SelectStock);
            this.panelControl1.Controls.Add(this.simpleButton_DeleteStock);
            this.panelControl1.Controls.Add(this.simpleButton_ClearStock);
            this.panelControl1.Controls.Add(this.labelStockCode);
            this.panelControl1.Controls.Add(this.textEdit_StockCode);
            // 
            // labelCheckAll
            // 
            this.labelCheckAll.Location = new System.Drawing.Point(5, 6);
            this.labelCheckAll.Text = "股票列表";
            this.labelCheckAll.AutoSize = true;
            this.labelCheckAll.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // checkEdit_CheckAll
            // 
            this.checkEdit_CheckAll.Location = new System.Drawing.Point(90, 2);
            this.checkEdit_CheckAll.Margin = new Padding(0);
            this.checkEdit_CheckAll.Properties.Caption = "全选";
            this.checkEdit_CheckAll.Size = new System.Drawing.Size(130, 19);
            this.checkEdit_CheckAll.TabIndex = 6;
            this.checkEdit_CheckAll.CheckedChanged += new EventHandler(this.checkEdit_CheckAll_CheckedChanged);
            this.checkEdit_CheckAll.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // checkList_StockList
            // 
            this.checkList_StockList.CheckOnClick = true;
            this.checkList_StockList.Location = new System.Drawing.Point(2, 21);
            this.checkList_StockList.Margin = new Padding(0);
            this.checkList_StockList.RightToLeft = RightToLeft.No;
            this.checkList_StockList.Size = new System.Drawing.Size(202, 305);
            this.checkList_StockList.TabIndex = 7;
            this.checkList_StockList.ItemCheck += new ItemCheckEventHandler(this.checkedListboxControl_StockList_ItemCheck);
            this.checkList_StockList.SelectedIndexChanged += new EventHandler(this.checkList_StockList_SelectedIndexChanged);
            this.checkList_StockList.Items.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.Items_ListChanged);
            this.checkList_StockList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // sb_up
            // 
            this.sb_up.Location = new System.Drawing.Point(208, 150);
            this.sb_up.Enabled = false;
            this.sb_up.Size = new System.Drawing.Size(23, 22);
            this.sb_up.TabIndex = 8;
            this.sb_up.Text = "↑";
            this.sb_up.MouseClick += new MouseEventHandler(this.sb_up_MouseClick);
            this.sb_up.Anchor = AnchorStyles.Right;
            // 
            // sb_down
            // 
            this.sb_down.Location = new System.Drawing.Point(208, 191);
            this.sb_down.Enabled = false;
            this.sb_down.Size = new System.Drawing.Size(23, 22);
            this.sb_down.TabIndex = 9;
            this.sb_down.Text = "↓";
            this.sb_down.MouseClick += new MouseEventHandler(this.sb_down_MouseClick);
            this.sb_down.Anchor = AnchorStyles.Right;
            // 
            // simpleButton_SelectStock
            // 
            this.simpleButton_SelectStock.Location = new System.Drawing.Point(10, 330);
            this.simpleButton_SelectStock.Size = new System.Drawing.Size(60, 23);
            this.simpleButton_SelectStock.TabIndex = 1;
            this.simpleButton_SelectStock.Text = "选择股票";
            this.simpleButton_SelectStock.Click += new EventHandler(this.simpleButton_SelectStock_Click);
            this.simpleButton_SelectStock.Anchor = AnchorStyles.Bottom;
            // 
            // simpleButton_DeleteStock
            // 
            this.simpleButton_DeleteStock.Location = new System.Drawing.Point(85, 330);
            this.simpleButton_DeleteStock.Size = new System.Drawing.Size(60, 23);
            this.simpleButton_DeleteStock.TabIndex = 0;
            this.simpleButton_DeleteStock.Text = "删除";
            this.simpleButton_DeleteStock.Click += new EventHandler(this.simpleButton_DeleteStock_Click);
            this.simpleButton_DeleteStock.Anchor = AnchorStyles.Bottom;
            // 
            // simpleButton_ClearStock
            // 
            this.simpleButton_ClearStock.Location = new System.Drawing.Point(160, 330);
            this.simpleButton_ClearStock.Size = new System.Drawing.Size(60, 23);
            this.simpleButton_ClearStock.TabIndex = 2;
            this.simpleButton_ClearStock.Text = "清空";
            this.simpleButton_ClearStock.Click += new EventHandler(this.simpleButton_ClearStock_Click);
            this.simpleButton_ClearStock.Anchor = AnchorStyles.Bottom;
            // 
            // labelStockCode
            // 
            this.labelStockCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelStockCode.Location = new System.Drawing.Point(5, 359);
            this.labelStockCode.Text = "输入股票代码";
            this.labelStockCode.AutoSize = true;
            // 
            // textEdit_StockCode
            // 
            this.textEdit_StockCode.Location = new System.Drawing.Point(80, 355);
            this.textEdit_StockCode.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.textEdit_StockCode.Properties.Appearance.Options.UseBackColor = true;
            this.textEdit_StockCode.Properties.BorderStyle = BorderStyles.NoBorder;
            this.textEdit_StockCode.Size = new System.Drawing.Size(125, 19);
            this.textEdit_StockCode.TabIndex = 5;
            this.textEdit_StockCode.EditValueChanged += new EventHandler(this.textEdit_StockCode_EditValueChanged);
            this.textEdit_StockCode.KeyDown += new KeyEventHandler(this.textEdit_StockCode_KeyDown);
            this.textEdit_StockCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // StockList
            // 
            this.BackColor = System.Drawing.Color.FromArgb(228, 229, 233);
            this.Controls.Add(this.panelControl1);
            this.Size = new System.Drawing.Size(237, 377);
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_StockCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_CheckAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkList_StockList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
