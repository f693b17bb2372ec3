/*
 * A reporting-period picker built on DevExpress controls. It shows a tree of year rows, each with
 * period rows, and lets the user set a year range ("all" or custom), four period checkboxes (0331,
 * 0630, 0930 and 1231), a sort order and a report type. Two PeriodAdapter objects hold the state.
 * The "New" adapter is filled from the UI whenever the year range changes, and DataHelper diffs it
 * against the "Stored" adapter. The tree is then patched according to the resulting Action, and
 * Stored becomes a clone of New. On OK, the UI settings and every tree node's checked state are
 * written into Stored, which is flagged Changed before the ensure event is raised. The constructor
 * registers events last, so the default values it sets do not trigger any handlers.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraEditors;

using WeltaTia.Entity;
using WeltaTia.Tools;
using DevExpress.XtraBars;

namespace WeltaTia.Component
{
    /// <summary>
    /// 报告期选择器
    /// </summary>
    public partial class PeriodSelector : XtraUserControl
    {
        #region"报告期选择器"属性
        /// <summary>
        /// 旧的报告期适配器
        /// </summary>
        private PeriodAdapter _StatementsPeriodAddapterStored;

        /// <summary>
        /// Holds the state of the previous tree update. UpdateDataOfTreeList and
        /// FirstLoadDataToTreeList reassign it with New.Clone(), so it is the baseline the next
        /// diff compares against. GetCurrentConfig overwrites its settings and Periods when the
        /// user confirms.
        /// </summary>
        public PeriodAdapter StatementsPeriodAddapterStored
        {
            get { return _StatementsPeriodAddapterStored; }
            set { _StatementsPeriodAddapterStored = value; }
        }
        /// <summary>
        /// 当前的报告期适配器
        /// </summary>
        private PeriodAdapter _StatementsPeriodAddapterNew;

        /// <summary>
        /// Holds the state being built from the UI. GetConfigOnUI writes the control values into
        /// it, and DataHelper.CreateDifferentialStatementsPeriod sets the Action and DeffWithPre
        /// that UpdateTreeListAccordingToDifference reads. Its Expanded flag follows the
        /// expand/collapse menu items.
        /// </summary>
        public PeriodAdapter StatementsPeriodAddapterNew
        {
            get { return _StatementsPeriodAddapterNew; }
            set { _StatementsPeriodAddapterNew = value; }
        }
        /// <summary>
        /// 起始年份
        /// </summary>
        public int MinYear = 1988;
        /// <summary>
        /// 当前年份
        /// </summary>
        public int CurrentYear = DateTime.Now.Year;
        /// <summary>
        /// 自定义时候的起始年份
        /// </summary>
        public int CustStartYear;
        /// <summary>
        /// 自定义时候的结束年份
        /// </summary>
        public int CustEndYear;
        #endregion

        #region "报告期选择器"事件
        /// <summary>
        /// 确定
        /// </summary>
        public event WeltaTia.Entity.DelegateEvent.StatementsPeriodEnsure EventSatementsPeriodEnsure;
        /// <summary>
        /// 取消
        /// </summary>
        public event WeltaTia.Entity.DelegateEvent.StatementsPeriodCancel EventStatementsPeriodCancel;
        #endregion

        private delegate void MyDelegate();

        #region"报告期选择器"方法
        /// <summary>
        /// 构建方法
        /// </summary>
        public PeriodSelector()
        {
            //初始化控件
            InitializeComponent();
            //初始化“以前”的Adapter
            StatementsPeriodAddapterStored = new PeriodAdapter(true);
            //初始化现在的Adapter
            StatementsPeriodAddapterNew = new PeriodAdapter(true);
            // This starts New as expanded, so the first ExpandAndCheck in FirstLoadDataToTreeList
            // opens every year node. The flag is later carried into Stored through the clone.
            StatementsPeriodAddapterNew.Expanded = true;

            //构建树形视图
            ConfigTreeListHowToShow();
            //配置UI的默认状态
            ConfigDefaultValueOfUI();
            //配置默认的已经选择的参数
            ConfigDefaultValueOfAdapter(StatementsPeriodAddapterStored);
            //注册事件
            RegisterEvent();
        }
        /// <summary>
        /// 配置默认的已经选择的参数
        /// </summary>
        /// <param name="StatementsPeriodAddapterStored"></param>
        private void ConfigDefaultValueOfAdapter(PeriodAdapter StatementsPeriodAddapterStored)
        {
            // This runs after ConfigDefaultValueOfUI has loaded the tree. Stored therefore gets
            // the default UI settings first, and then a Periods list rebuilt from the tree nodes
            // with their current checked states. The parameter shadows the property of the same
            // name, but the constructor passes that property, so both refer to the same object.
            GetConfigOnUI(StatementsPeriodAddapterStored);
            GetAllPeriod(StatementsPeriodAddapterStored);
        }
        /// <summary>
        /// 全部展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ExpandAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Recording the flag on New matters because ExpandAndCheck reapplies it after each
            // year-range rebuild. Without it, a later range change would collapse the tree again.
            treeList_StatementsPeriod.ExpandAll();
            StatementsPeriodAddapterNew.Expanded = true;
        }
        /// <summary>
        /// 全部收缩
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AllCollapse_ItemClick(object sender, EventArgs e)
        {
            // Mirrors ExpandAll_ItemClick. After the next year-range change, ExpandAndCheck
            // collapses the tree again because New.Expanded is false.
            treeList_StatementsPeriod.CollapseAll();
            StatementsPeriodAddapterNew.Expanded = false;
        }
        /// <summary>
        /// 右键菜单显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeList_StatementsPeriod_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the right button opens the Expand/Collapse menu. The menu appears at the
            // cursor's screen position, and left clicks are left to the tree's own checkbox
            // handling.
            if (e.Button == MouseButtons.Right)
            {
                this.popupMenu.ShowPopup(Cursor.Position);
            }
        }
        /// <summary>
        /// 年报变更自定义
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void radioButton_Customize_CheckedChanged(object sender, EventArgs e)
        {
            // Both branches detach the spin-edit handlers before writing the two years. Otherwise
            // each assignment would rebuild the tree on its own, and the first rebuild would use
            // the new start year with the old end year. Both branches then call OnYearRangeChanged
            // once, after both values are in place. Removing the handler with a fresh delegate
            // works because delegate equality compares the target object and the method.
            if (this.radioButton_Customize.Checked == true)
            {
                //首先移除年报改变事件
                spinEdit_StartYear.EditValueChanged -= new EventHandler(spinEdit_StartYear_EditValueChanged);
                spinEdit_EndYear.EditValueChanged -= new EventHandler(spinEdit_EndYear_EditValueChanged);
                // These restore the custom range remembered in CustStartYear and CustEndYear. The
                // two fields are only updated by the spin handlers while Customize is checked, so
                // they survive a switch to "all" and back.
                spinEdit_StartYear.Value = CustStartYear;
                spinEdit_EndYear.Value = CustEndYear;
                //重新注册年报发生改变需要的事件
                spinEdit_StartYear.EditValueChanged += new EventHandler(spinEdit_StartYear_EditValueChanged);
                spinEdit_EndYear.EditValueChanged += new EventHandler(spinEdit_EndYear_EditValueChanged);
                // This makes a single rebuild for the new custom range, made after the handlers
                // are reattached so later edits are tracked again.
                OnYearRangeChanged();

                // The year spin edits can be edited only in custom mode.
                EnableCustomization();
            }
            else
            {
                //首先移除年报改变事件
                spinEdit_StartYear.EditValueChanged -= new EventHandler(spinEdit_StartYear_EditValueChanged);
                spinEdit_EndYear.EditValueChanged -= new EventHandler(spinEdit_EndYear_EditValueChanged);
                // In "all" mode the range is fixed at MinYear (1988) to CurrentYear - 1. Setting
                // Value here does not touch CustStartYear or CustEndYear, because the handlers are
                // detached and Customize is unchecked.
                spinEdit_StartYear.Value = MinYear;
                spinEdit_EndYear.Value = CurrentYear - 1;
                //重新注册年报发生改变需要的事件
                spinEdit_StartYear.EditValueChanged += new EventHandler(spinEdit_StartYear_EditValueChanged);
                spinEdit_EndYear.EditValueChanged += new EventHandler(spinEdit_EndYear_EditValueChanged);
                // This rebuilds the tree once for the fixed full range.
                OnYearRangeChanged();

                // Locks the spin edits so the fixed range cannot be edited while "all" is
                // selected.
                DisableCustomization();
            }

        }
        /// <summary>
        /// 自定义起始年发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void spinEdit_StartYear_EditValueChanged(object sender, EventArgs e)
        {
            // A typed year is remembered only in custom mode. The tree is rebuilt in both modes,
            // since the value can also change while "all" is active.
            if (this.radioButton_Customize.Checked == true)
            {
                CustStartYear = (int)spinEdit_StartYear.Value;
            }
            OnYearRangeChanged();
        }
        /// <summary>
        /// 自定义截止年发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void spinEdit_EndYear_EditValueChanged(object sender, EventArgs e)
        {
            // Same rule as the start year. CustEndYear follows the spin edit only while Customize
            // is checked.
            if (this.radioButton_Customize.Checked == true)
            {
                CustEndYear = (int)spinEdit_EndYear.Value;
            }
            OnYearRangeChanged();
        }
        /// <summary>
        /// 年度改变
        /// </summary>
        private void OnYearRangeChanged()
        {
            // UpdateDataOfTreeList reads the UI into New, diffs New against Stored, patches the
            // tree, and then reapplies expansion and period checks. Finally it replaces Stored
            // with a clone of New. The order matters: the diff needs Stored to still hold the
            // previous range, and cloning last makes this range the baseline for the next change.
            UpdateDataOfTreeList();
        }
        /// <summary>
        /// 当时间范围发生变化的时候，更新树形列表
        /// </summary>
        private void UpdateDataOfTreeList()
        {
            //更新"以后"的列表项
            GetConfigOnUI(StatementsPeriodAddapterNew);
            //创建差异化的列表
            DataHelper.CreateDifferentialStatementsPeriod(StatementsPeriodAddapterStored, StatementsPeriodAddapterNew);
            //更新UI的TreeList
            UpdateTreeListAccordingToDifference();
            //根据“以后”sp的来展开和收缩树形视图
            ExpandAndCheck(StatementsPeriodAddapterNew);
            //把旧的版本更新到"以后"版本
            StatementsPeriodAddapterStored = StatementsPeriodAddapterNew.Clone();
        }
        /// <summary>
        /// 根据差异化列表和动作来更新UI。
        /// </summary>
        private void UpdateTreeListAccordingToDifference()
        {
            // Wrapping the switch in BeginUpdate/EndUpdate makes the tree repaint once, even when
            // a branch deletes or appends many nodes.
            treeList_StatementsPeriod.BeginUpdate();
            // Action and DeffWithPre were set on New by
            // DataHelper.CreateDifferentialStatementsPeriod just before this call. An Action not
            // listed here leaves the tree unchanged.
            switch (StatementsPeriodAddapterNew.Action)
            {
                case EnumTreeSourceAction.AppendAtEnding:
                    // Appends the year rows and period rows in DeffWithPre to the existing tree.
                    AppendAtEndingOfTreeList(StatementsPeriodAddapterNew.DeffWithPre);
                    break;
                case EnumTreeSourceAction.DeleteFromEnding:
                    // Removes the year nodes listed in DeffWithPre.
                    DeleteFromEndingOfTreeList(StatementsPeriodAddapterNew.DeffWithPre);
                    break;
                case EnumTreeSourceAction.DeleteFromHead:
                    // Also removes the listed year nodes, using the same lookup as for the tail.
                    DeleteFromHeadOfTreeList(StatementsPeriodAddapterNew.DeffWithPre);
                    break;
                case EnumTreeSourceAction.NewSource:
                    // Rebinds the tree to the differential list itself.
                    NewSourceOfTreeList(StatementsPeriodAddapterNew.DeffWithPre);
                    break;
                case EnumTreeSourceAction.PushAtHead:
                    // Rebuilds the whole period list and rebinds.
                    PushAtHeadOfTreeList(StatementsPeriodAddapterNew.DeffWithPre);
                    break;
                default:
                    break;
            }
            treeList_StatementsPeriod.EndUpdate();
        }
        /// <summary>
        /// 在头部推进新的数据源
        /// </summary>
        /// <param name="list"></param>
        private void PushAtHeadOfTreeList(List<StatementsPeriod> list)
        {
            // The passed list is not read here. DataHelper.CreateStatementsPeriod regenerates
            // New.Periods from New's settings, and rebinding the tree to it replaces every node at
            // once.
            DataHelper.CreateStatementsPeriod(StatementsPeriodAddapterNew);
            treeList_StatementsPeriod.DataSource = StatementsPeriodAddapterNew.Periods;
        }
        /// <summary>
        /// 新版本的树形视图
        /// </summary>
        /// <param name="list"></param>
        private void NewSourceOfTreeList(List<StatementsPeriod> list)
        {
            // The assignment runs once for each element, so a non-empty list becomes the data
            // source. If the list is empty, the data source stays as it was.
            foreach (StatementsPeriod sp in list)
            {
                treeList_StatementsPeriod.DataSource = list;
            }
        }
        /// <summary>
        /// 从头部删除年份
        /// </summary>
        /// <param name="list"></param>
        private void DeleteFromHeadOfTreeList(List<StatementsPeriod> list)
        {
            // Only year rows (IsCategory "1") are looked up and deleted. Their period rows are
            // their child nodes, so they go with them. The matching is done by YearName through
            // GetTreeNode.
            foreach (StatementsPeriod sp in list)
            {
                if (sp.IsCategory == "1")
                {
                    TreeListNode node = GetTreeNode(sp);
                    this.treeList_StatementsPeriod.DeleteNode(node);
                }
            }
        }
        /// <summary>
        /// 从可视树形视图的尾部删除年份
        /// </summary>
        /// <param name="list"></param>
        private void DeleteFromEndingOfTreeList(List<StatementsPeriod> list)
        {
            // Same as DeleteFromHeadOfTreeList. The head-or-tail distinction only matters to
            // DataHelper when it picks which rows go into the list.
            foreach (StatementsPeriod sp in list)
            {
                if (sp.IsCategory == "1")
                {
                    TreeListNode node = GetTreeNode(sp);
                    this.treeList_StatementsPeriod.DeleteNode(node);
                }
            }
        }
        /// <summary>
        /// 从可视树形视图的尾部增加年份
        /// </summary>
        /// <param name="list"></param>
        private void AppendAtEndingOfTreeList(List<StatementsPeriod> list)
        {
            // The list must put each year row before its period rows. GetTreeNode finds a period's
            // parent among root nodes by YearName, so a period row that arrives before its year
            // gets a null parent and is appended at the root level.
            foreach (StatementsPeriod sp in list)
            {
                // Year rows are added at root level and period rows under their year node. Values
                // are copied by column name, so the names must match the columns built in
                // ConfigTreeListHowToShow.
                TreeListNode parent = sp.IsCategory == "1" ? null : GetTreeNode(sp);
                // The node is created with no data object and filled cell by cell below.
                TreeListNode node = treeList_StatementsPeriod.AppendNode(null, parent);
                node["ID"] = sp.ID;
                node["PID"] = sp.PID;
                node["IsCategory"] = sp.IsCategory;
                node["Caption"] = sp.Caption;
                node["PeriodName"] = sp.PeriodName;
                node["YearName"] = sp.YearName;
                node["Month"] = sp.Month;
                node["Day"] = sp.Day;
            }
        }
        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            //注册选中的Radio事件
            this.radioButton_Customize.CheckedChanged += new EventHandler(radioButton_Customize_CheckedChanged);
            //注册自定义年份的变化事件
            spinEdit_StartYear.EditValueChanged += new EventHandler(spinEdit_StartYear_EditValueChanged);
            // These are the same two handlers that radioButton_Customize_CheckedChanged detaches
            // and reattaches. Renaming or replacing one means changing it in both places.
            spinEdit_EndYear.EditValueChanged += new EventHandler(spinEdit_EndYear_EditValueChanged);
            //右键菜单的生成
            treeList_StatementsPeriod.MouseClick += new MouseEventHandler(treeList_StatementsPeriod_MouseClick);
            //右键菜单全部展开
            ExpandAll.ItemClick += new ItemClickEventHandler(ExpandAll_ItemClick);
            //右键菜单全部收缩
            CollapseAll.ItemClick += new ItemClickEventHandler(AllCollapse_ItemClick);
            //一季报
            emCheckEdit_FirstQuarter.CheckStateChanged += new EventHandler(emCheckEdit_FirstQuarter_CheckStateChanged);
            //中报
            emCheckEdit_CenterStatements.CheckStateChanged += new EventHandler(emCheckEdit_CenterStatements_CheckStateChanged);
            //三季
            emCheckEdit_ThirdQuartor.CheckStateChanged += new EventHandler(emCheckEdit_ThirdQuartor_CheckStateChanged);
            //年报
            emCheckEdit_AnnualStatements.CheckStateChanged += new EventHandler(emCheckEdit_AnnualStatements_CheckStateChanged);

            //注册emSimpleButton_MakeSure事件
            emSimpleButton_MakeSure.Click += new EventHandler(emSimpleButton_MakeSure_Click);
            //注册emSimpleButton_Cancel事件
            emSimpleButton_Cancel.Click += new EventHandler(emSimpleButton_Cancel_Click);

            //选中了一个TreeNode
            this.treeList_StatementsPeriod.AfterCheckNode += new NodeEventHandler(treeList_AfterCheckNode);
        }
        /// <summary>
        /// 年报改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void emCheckEdit_AnnualStatements_CheckStateChanged(object sender, EventArgs e)
        {
            // The Checked property is a bool, so the two branches cover every state. CheckPeriod
            // or UnCheckPeriod then touches the "1231" row under every year and recomputes each
            // year's tri-state.
            this.treeList_StatementsPeriod.BeginUpdate();
            if (this.emCheckEdit_AnnualStatements.Checked == true)
            {
                CheckPeriod("1231");
            }
            else if (this.emCheckEdit_AnnualStatements.Checked == false)
            {
                UnCheckPeriod("1231");
            }
            this.treeList_StatementsPeriod.EndUpdate();
        }
        /// <summary>
        /// 三季报改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void emCheckEdit_ThirdQuartor_CheckStateChanged(object sender, EventArgs e)
        {
            // Same pattern as the annual handler, applied to every "0930" period row.
            this.treeList_StatementsPeriod.BeginUpdate();
            if (this.emCheckEdit_ThirdQuartor.Checked == true)
            {
                CheckPeriod("0930");
            }
            else if (this.emCheckEdit_ThirdQuartor.Checked == false)
            {
                UnCheckPeriod("0930");
            }
            this.treeList_StatementsPeriod.EndUpdate();
        }
        /// <summary>
        /// 中报改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void emCheckEdit_CenterStatements_CheckStateChanged(object sender, EventArgs e)
        {
            // Same pattern, applied to every "0630" period row. The description box explains how
            // this period is read for ordinary and single-quarter figures.
            this.treeList_StatementsPeriod.BeginUpdate();
            if (this.emCheckEdit_CenterStatements.Checked == true)
            {
                CheckPeriod("0630");
            }
            else if (this.emCheckEdit_CenterStatements.Checked == false)
            {
                UnCheckPeriod("0630");
            }
            this.treeList_StatementsPeriod.EndUpdate();
        }
        /// <summary>
        /// 一季报改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void emCheckEdit_FirstQuarter_CheckStateChanged(object sender, EventArgs e)
        {
            // Same pattern, applied to every "0331" period row.
            this.treeList_StatementsPeriod.BeginUpdate();
            if (this.emCheckEdit_FirstQuarter.Checked == true)
            {
                CheckPeriod("0331");
            }
            else if (this.emCheckEdit_FirstQuarter.Checked == false)
            {
                UnCheckPeriod("0331");
            }
            this.treeList_StatementsPeriod.EndUpdate();
        }
        /// <summary>
        /// 返回节点
        /// </summary>
        /// <param name="sp"></param>
        /// <returns></returns>
        private TreeListNode GetTreeNode(StatementsPeriod sp)
        {
            // Only root nodes are searched, so this finds a year node from either a year row or a
            // period row, since both carry YearName. The first match is returned, and null is
            // returned when no year matches.
            foreach (TreeListNode tn in this.treeList_StatementsPeriod.Nodes)
            {
                if (tn.GetValue("YearName").ToString() == sp.YearName)
                {
                    return tn;
                }
            }
            return null;
        }
        /// <summary>
        /// 选中某个年报的某个元素
        /// </summary>
        /// <param name="period"></param>
        private void CheckPeriod(string period)
        {
            // For each year, children whose PeriodName equals the code are checked, then all
            // checked children are counted, including ones checked earlier. For example, a year
            // with four periods of which 0630 and 1231 are checked gives k = 2, which is neither 0
            // nor 4, so the year becomes Indeterminate.
            foreach (TreeListNode tn1 in this.treeList_StatementsPeriod.Nodes)
            {
                //计数
                int k = 0;
                //子节点
                foreach (TreeListNode tn2 in tn1.Nodes)
                {
                    // PeriodName is compared as a string, so codes must match exactly, including
                    // the leading zero in "0331".
                    if (tn2["PeriodName"].ToString() == period)
                    {
                        tn2.Checked = true;
                    }
                    if (tn2.Checked == true)
                    {
                        k++;
                    }
                }
                // Testing k == 0 first means a year with no child rows ends up Unchecked rather
                // than Checked, even though 0 also equals its child count.
                if (k == 0)
                {
                    tn1.CheckState = CheckState.Unchecked;
                }
                else if (k == tn1.Nodes.Count)
                {
                    tn1.CheckState = CheckState.Checked;
                }
                else
                {
                    tn1.CheckState = CheckState.Indeterminate;
                }
            }
        }
        /// <summary>
        /// 取消选中某个年报的某个元素
        /// </summary>
        /// <param name="period"></param>
        private void UnCheckPeriod(string period)
        {
            // Mirrors CheckPeriod but clears the matching rows. Other periods keep their state and
            // are still counted, so unchecking 1231 in a year where only 0630 stays checked gives
            // k = 1 of 4, which is Indeterminate.
            foreach (TreeListNode tn1 in this.treeList_StatementsPeriod.Nodes)
            {
                //计数
                int k = 0;
                //子节点
                foreach (TreeListNode tn2 in tn1.Nodes)
                {
                    if (tn2["PeriodName"].ToString() == period)
                    {
                        tn2.Checked = false;
                    }
                    if (tn2.Checked == true)
                    {
                        k++;
                    }
                }
                if (k == 0)
                {
                    tn1.CheckState = CheckState.Unchecked;
                }
                else if (k == tn1.Nodes.Count)
                {
                    tn1.CheckState = CheckState.Checked;
                }
                else
                {
                    tn1.CheckState = CheckState.Indeterminate;
                }
            }
        }
        /// <summary>
        /// 配置UI的默认状态
        /// </summary>
        private void ConfigDefaultValueOfUI()
        {
            //年份的配置
            try
            {
                // BeginUpdate/EndUpdate in try/finally keeps the properties from being left
                // mid-update if a setter throws. This mask replaces the one set in
                // InitializeComponent, and the numeric limits restrict the value to MinYear
                // through CurrentYear.
                this.spinEdit_StartYear.Properties.BeginUpdate();

                this.spinEdit_StartYear.Properties.MinValue = MinYear;
                this.spinEdit_StartYear.Properties.MaxValue = CurrentYear;
                this.spinEdit_StartYear.Properties.Mask.EditMask = "(19|20)[0-9]{2}";
                // The chained assignment stores CurrentYear - 5 in both CustStartYear and the spin
                // edit. The handlers are not registered yet, so no tree rebuild happens here.
                this.spinEdit_StartYear.Value = CustStartYear = (CurrentYear - 5);

            }
            finally
            {
                this.spinEdit_StartYear.Properties.EndUpdate();
            }
            try
            {
                this.spinEdit_EndYear.Properties.BeginUpdate();

                this.spinEdit_EndYear.Properties.MinValue = MinYear;
                this.spinEdit_EndYear.Properties.MaxValue = CurrentYear;
                this.spinEdit_EndYear.Properties.Mask.EditMask = "(19|20)[0-9]{2}";
                // With CurrentYear - 1 as the end, the default custom range covers five years,
                // from CurrentYear - 5 to CurrentYear - 1 inclusive.
                this.spinEdit_EndYear.Value = CustEndYear = (CurrentYear - 1);
            }
            finally
            {
                this.spinEdit_EndYear.Properties.EndUpdate();
            }
            //时间组合的Radio
            this.radioButton_Customize.Checked = true;
            //季报中列选中的选项
            this.emCheckEdit_FirstQuarter.Checked = false;
            // Only the annual box starts checked. Since the CheckStateChanged handlers are not
            // attached yet, the tree is checked later by ExpandAndCheck, which reads these flags
            // through GetConfigOnUI.
            this.emCheckEdit_CenterStatements.Checked = false;
            this.emCheckEdit_ThirdQuartor.Checked = false;
            this.emCheckEdit_AnnualStatements.Checked = true;
            //排序
            this.radioButton_Descending.Checked = true;
            // Defaults for the rest of the form: descending sort and consolidated statements.
            // GetConfigOnUI reads them into IsAscending and IsConsolidatedFinancialStatements.
            this.radioButton_ConsolidatedFinancialStatements.Checked = true;
            //首次加载树形列表
            FirstLoadDataToTreeList();
        }
        /// <summary>
        /// 第一次加载数据到树形视图中
        /// </summary>
        private void FirstLoadDataToTreeList()
        {
            // The UI must be read into New before DataHelper builds Periods, because the list
            // depends on the year range and flags. Binding a flat list works only because
            // ConfigTreeListHowToShow already set KeyFieldName to ID and ParentFieldName to PID.
            GetConfigOnUI(StatementsPeriodAddapterNew);
            DataHelper.CreateStatementsPeriod(StatementsPeriodAddapterNew);
            try
            {
                treeList_StatementsPeriod.BeginUnboundLoad();
                this.treeList_StatementsPeriod.DataSource = StatementsPeriodAddapterNew.Periods;
            }
            finally
            {
                // Because the clone is in the finally block, Stored is assigned even if binding
                // throws. It gives the first year-range change a baseline to diff against.
                treeList_StatementsPeriod.EndUnboundLoad();
                //把新版本克隆到旧版本
                StatementsPeriodAddapterStored = StatementsPeriodAddapterNew.Clone();
            }
            //根据配置来展开和冲按TreeNode的值
            ExpandAndCheck(StatementsPeriodAddapterNew);
        }
        /// <summary>
        /// 根据配置来展开和冲按TreeNode的值
        /// </summary>
        /// <param name="sp"></param>
        private void ExpandAndCheck(PeriodAdapter sp)
        {
            // Periods whose flag is true are checked, but nothing here unchecks rows. Rows keep
            // their state when a flag is false, while newly appended rows start unchecked.
            try
            {
                treeList_StatementsPeriod.BeginUpdate();
                //判断是否展开
                if (sp.Expanded == true)
                {
                    treeList_StatementsPeriod.ExpandAll();
                }
                else
                {
                    treeList_StatementsPeriod.CollapseAll();
                }
                //判断列
                if (sp.FirstQuarter == true)
                {
                    CheckPeriod("0331");
                }
                if (sp.CenterStatements == true)
                {
                    CheckPeriod("0630");
                }
                if (sp.ThirdQuartor == true)
                {
                    CheckPeriod("0930");
                }
                if (sp.AnnualStatements == true)
                {
                    CheckPeriod("1231");
                }
            }
            finally
            {
                treeList_StatementsPeriod.EndUpdate();
            }
        }
        /// <summary>
        /// 获取UI中现在的参数
        /// </summary>
        /// <param name="spa"></param>
        private void GetConfigOnUI(PeriodAdapter spa)
        {
            // These are plain copies of the control states. IsAll is true only when the "all"
            // radio button is checked, and the years are the spin values converted to int.
            spa.IsAll = this.radioButton_All.Checked == true ? true : false;
            spa.StartYear = Convert.ToInt32(this.spinEdit_StartYear.Value);
            spa.EndYear = Convert.ToInt32(spinEdit_EndYear.Value);
            spa.FirstQuarter = emCheckEdit_FirstQuarter.Checked;
            spa.CenterStatements = emCheckEdit_CenterStatements.Checked;
            spa.ThirdQuartor = emCheckEdit_ThirdQuartor.Checked;
            spa.AnnualStatements = emCheckEdit_AnnualStatements.Checked;
            spa.IsAscending = this.radioButton_Ascending.Checked == true ? true : false;
            spa.IsConsolidatedFinancialStatements = this.radioButton_ConsolidatedFinancialStatements.Checked == true ? true : false;
        }
        /// <summary>
        /// 创建树形视图的的样式
        /// </summary>
        private void ConfigTreeListHowToShow()
        {
            // One hidden column is built per public property of StatementsPeriod, with the name,
            // field name and caption all equal to the property name. That is why
            // AppendAtEndingOfTreeList and GetAllPeriod can index nodes by property names. The
            // array has exactly nine slots, so more than nine public properties would throw
            // IndexOutOfRangeException.
            try
            {
                treeList_StatementsPeriod.BeginUpdate();
                //获取StatementsPeriod类型
                Type type = typeof(StatementsPeriod);
                //获取Columns

                TreeListColumn[] columns = new TreeListColumn[9];
                int columnsIndex = 0;
                foreach (PropertyInfo pty in type.GetProperties())
                {
                    TreeListColumn c = new TreeListColumn();
                    c.Name = pty.Name;
                    c.FieldName = pty.Name;
                    c.Caption = pty.Name;
                    c.UnboundType = UnboundColumnType.String;
                    c.Visible = false;
                    columns[columnsIndex] = c;
                    columnsIndex++;
                }
                treeList_StatementsPeriod.Columns.AddRange(columns);
                treeList_StatementsPeriod.Columns["Caption"].Visible = true;
                treeList_StatementsPeriod.KeyFieldName = "ID";
                treeList_StatementsPeriod.ParentFieldName = "PID";
            }
            finally
            {
                treeList_StatementsPeriod.EndUpdate();
            }
        }
        /// <summary>
        /// 启用自定义年份
        /// </summary>
        private void EnableCustomization()
        {
            // Lets the user type custom start and end years.
            this.spinEdit_StartYear.Enabled = true;
            this.spinEdit_EndYear.Enabled = true;
        }
        /// <summary>
        /// 禁用自定义年份
        /// </summary>
        private void DisableCustomization()
        {
            // Greys out the year spin edits while the "all" range is active.
            this.spinEdit_StartYear.Enabled = false;
            this.spinEdit_EndYear.Enabled = false;
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void emSimpleButton_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel changes no adapter state and only notifies subscribers, if there are any.
            if (EventStatementsPeriodCancel != null)
            {
                EventStatementsPeriodCancel();
            }
        }
        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void emSimpleButton_MakeSure_Click(object sender, EventArgs e)
        {
            // Stored is refreshed from the current UI and tree before it is flagged Changed, so
            // handlers of the ensure event see the confirmed selection.
            GetCurrentConfig();
            StatementsPeriodAddapterStored.Changed = true;

            if (EventSatementsPeriodEnsure != null)
            {
                EventSatementsPeriodEnsure();
            }
        }
        /// <summary>
        /// 获取界面上现在该的参数
        /// </summary>
        public void GetCurrentConfig()
        {
            // This writes into Stored, not New. After a confirm, the next year-range diff compares
            // against this snapshot of the tree.
            GetConfigOnUI(StatementsPeriodAddapterStored);
            GetAllPeriod(StatementsPeriodAddapterStored);

        }
        /// <summary>
        /// 获取所有的的报告期
        /// </summary>
        /// <param name="spaOld"></param>
        private void GetAllPeriod(PeriodAdapter spaOld)
        {
            // Only two levels are walked: each root year node and its direct children, in tree
            // order. The result is a flat list where every year row is followed by its periods.
            // IsChecked is stored as "1" or "0", and the new list replaces spaOld.Periods.
            List<StatementsPeriod> listAll = new List<StatementsPeriod>();
            foreach (TreeListNode tn1 in this.treeList_StatementsPeriod.Nodes)
            {
                StatementsPeriod sp = new StatementsPeriod();
                sp.ID = tn1["ID"].ToString();
                sp.PID = tn1["PID"].ToString();
                sp.Caption = tn1["Caption"].ToString();
                sp.IsCategory = tn1["IsCategory"].ToString();
                sp.PeriodName = tn1["PeriodName"].ToString();
                sp.YearName = tn1["YearName"].ToString();
                sp.Month = tn1["Month"].ToString();
                sp.Day = tn1["Day"].ToString();
                sp.IsChecked = tn1.Checked == true ? "1" : "0";
                listAll.Add(sp);
                foreach (TreeListNode tn in tn1.Nodes)
                {
                    StatementsPeriod sp2 = new StatementsPeriod();
                    sp2.ID = tn["ID"].ToString();
                    sp2.PID = tn["PID"].ToString();
                    sp2.Caption = tn["Caption"].ToString();
                    sp2.IsCategory = tn["IsCategory"].ToString();
                    sp2.PeriodName = tn["PeriodName"].ToString();
                    sp2.YearName = tn["YearName"].ToString();
                    sp2.Month = tn["Month"].ToString();
                    sp2.Day = tn["Day"].ToString();
                    sp2.IsChecked = tn.Checked == true ? "1" : "0";
                    listAll.Add(sp2);
                }
            }
            spaOld.Periods = listAll;
        }
        /// <summary>
        /// 设置父子节点的CheckedState
        /// </summary>
        /// <param name="treeListNode"></param>
        /// <param name="checkState"></param>
        public void SetCheckedChildNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // The state is pushed down recursively, so every descendant, not just direct children,
            // gets the same CheckState.
            for (int i = 0; i < treeListNode.Nodes.Count; i++)
            {
                treeListNode.Nodes[i].CheckState = checkState;
                SetCheckedChildNodes(treeListNode.Nodes[i], checkState);
            }
        }
        /// <summary>
        /// 设置父节点的CheckedState
        /// </summary>
        /// <param name="treeListNode"></param>
        /// <param name="checkState"></param>
        public void SetCheckedParentNodes(TreeListNode treeListNode, CheckState checkState)
        {
            // The parent takes checkState only if every sibling, the node included, already has
            // that state. Otherwise it becomes Indeterminate. For example, checking one period
            // while another stays unchecked makes the year Indeterminate. The recursion passes the
            // original checkState upward, not the parent's computed state.
            if (treeListNode.ParentNode == null) return;
            CheckState state = treeListNode.ParentNode.CheckState;
            for (int i = 0; i < treeListNode.ParentNode.Nodes.Count; i++)
            {
                CheckState currentState = treeListNode.ParentNode.Nodes[i].CheckState;
                if (!checkState.Equals(currentState))
                {
                    state = CheckState.Indeterminate;
                    break;
                }
                state = checkState;
            }
            treeListNode.ParentNode.CheckState = state;
            SetCheckedParentNodes(treeListNode.ParentNode, checkState);
        }
        /// <summary>
        /// 节点发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            // When the user checks a node, its descendants are set to match, and then each
            // ancestor is set to Checked, Unchecked or Indeterminate from its children. Clicking a
            // year toggles all its periods, and clicking a period updates its year.
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
        }
        /// <summary>
        /// 根据已保存的报告期刷新界面
        /// </summary>
        internal void RefreshUIAccordingToPeriodStored()
        {
        }
        #endregion
    }
}
