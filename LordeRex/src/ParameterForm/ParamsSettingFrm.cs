/*
 * A dialog for editing the parameters of several indicators, with one editor panel for each.
 * Callers queue rows with InsertParam or InsertParamForBlock, then call the matching StartLoad or
 * StartLoadForBlock. That builds a ParamSettingItem and a hidden FrmDataParamUC per row, stacks
 * the editors in pnlParam and lists the items in paramList. Confirm and Apply run SaveParamList,
 * which refills the shared items list, and hand that list to ModifyParamListEvent subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraGrid.Columns;
using LanraVel;
using LordeRex.Entity;
using DevExpress.XtraEditors;
using WellaNia;
using LordeRex.Util;

namespace LordeRex.ParameterForm
{
    public partial class ParamsSettingFrm : EMBaseForm
    {
        /// <summary>
        /// Each queued row is {key, parameter list, unit code item, caption}, and StartLoad reads
        /// it back by index, so both sides must keep this order.
        /// </summary>
        List<object[]> pList = new List<object[]>();
        /// <summary>
        /// This is the same list object that listeners receive; every SaveParamList clears and
        /// refills it in place, so a listener that keeps the reference sees it change.
        /// </summary>
        List<ParamSettingItem> items = new List<ParamSettingItem>();
        private static ParameterTypeHelper paraTypeHelper = new ParameterTypeHelper();
        /// <summary>
        /// This is the editor for the first queued row, which ShowFirstUc makes visible; it stays
        /// null when no rows were queued.
        /// </summary>
        private FrmDataParamUC firstUc;

        public ParamsSettingFrm()
        {
            InitializeComponent();
            Load += new EventHandler(ParamsSettingFrm_Load);
        }
        void ParamsSettingFrm_Load(object sender, EventArgs e)
        {
            // 添加统一的渲染
            AppRender.AddToRender(this, true);
        }

        /// <summary>
        /// The setter swaps in another list object, which later saves then clear and fill.
        /// </summary>
        public List<ParamSettingItem> Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// Matches each item's Column by reference, stops at the first hit, and does nothing on
        /// null or no match. It shows the editor itself because the selection handler is attached
        /// only when ShowFirstUc runs.
        /// </summary>
        public void SelectDefault(GridColumn selectedColumn)
        {
            if (selectedColumn != null)
            {
                foreach (ParamSettingItem item in paramList.Items)
                {
                    if (item.Column == selectedColumn)
                    {
                        paramList.SelectedItem = item;
                        if (item != null && item.FrmDataParamUC != null)
                        {
                            item.FrmDataParamUC.Visible = true;
                            item.FrmDataParamUC.BringToFront();
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Like SelectDefault, but compares indicatorNo as strings; items built by StartLoad have
        /// no indicatorNo, so only StartLoadForBlock items can match.
        /// </summary>
        public void SelectedDefaultForBlock(string indicatorNo)
        {
            if (string.IsNullOrEmpty(indicatorNo)) return;
            foreach (ParamSettingItem item in paramList.Items)
            {
                if (item.indicatorNo == indicatorNo)
                {
                    paramList.SelectedItem = item;
                    if (item != null && item.FrmDataParamUC != null)
                    {
                        item.FrmDataParamUC.Visible = true;
                        item.FrmDataParamUC.BringToFront();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Call this after all InsertParam calls, because rows queued later are not shown. A null
        /// caption in any row throws at ToString.
        /// </summary>
        public void StartLoad()
        {
            for (int i = 0; i < pList.Count; i++)
            {
                object[] obj2 = pList[i];
                GridColumn column = obj2[0] as GridColumn;
                List<ObjectParamter> objParaList = obj2[1] as List<ObjectParamter>;
                UnitCodeItem unitCodeItem = obj2[2] as UnitCodeItem;
                string caption = obj2[3].ToString();

                // 添加到参数编辑对话框中
                ParamSettingItem item = new ParamSettingItem();
                item.Column = column;
                FrmDataParamUC frmDataParamUC1 = new FrmDataParamUC();
                if (i == 0)
                {
                    this.firstUc = frmDataParamUC1;
                }
                frmDataParamUC1.Visible = false;
                frmDataParamUC1.InitParamFrmSetting(objParaList, unitCodeItem);
                item.FrmDataParamUC = frmDataParamUC1;
                item.Text = caption;

                // 对话框的添加必须放置在ParamList的SelectedIndexChanged事件之前，以保证界面的正确性。
                this.pnlParam.Controls.Add(frmDataParamUC1);
                // The size is read before Dock.Fill stretches the editor; the form grows but never
                // shrinks. For example, an editor 500 wide in a narrower form makes the form 748
                // wide.
                if (frmDataParamUC1.Width + 248 > this.Width)
                {
                    this.Width = frmDataParamUC1.Width + 248;
                }
                if (frmDataParamUC1.Height + 80 > this.Height)
                {
                    this.Height = frmDataParamUC1.Height + 80;
                }
                frmDataParamUC1.Dock = DockStyle.Fill;
                paramList.Items.Add(item);
            }

            lblCount.Text = "[共计 " + paramList.ItemCount.ToString() + " 个指标]";
            // 选中第一个（窗口句柄此时可能尚未创建，BeginInvoke需要句柄）
            if (!IsHandleCreated) CreateHandle();
            // ShowFirstUc runs only after the current message is handled, so a SelectDefault call
            // made right after StartLoad happens before the selection handler exists.
            BeginInvoke(new StartLoadDelegate(ShowFirstUc));

        }

        /// <summary>
        /// Same steps as StartLoad, but slot 0 is taken as an indicator number string rather than a
        /// GridColumn; a null there throws at ToString.
        /// </summary>
        public void StartLoadForBlock()
        {
            for (int i = 0; i < pList.Count; i++)
            {
                object[] obj2 = pList[i];
                string indicatorNo = obj2[0].ToString();
                List<ObjectParamter> objParaList = obj2[1] as List<ObjectParamter>;
                UnitCodeItem unitCodeItem = obj2[2] as UnitCodeItem;
                string caption = obj2[3].ToString();

                // 添加到参数编辑对话框中
                ParamSettingItem item = new ParamSettingItem();
                item.indicatorNo = indicatorNo;
                FrmDataParamUC frmDataParamUC1 = new FrmDataParamUC();
                if (i == 0)
                {
                    this.firstUc = frmDataParamUC1;
                }
                frmDataParamUC1.Visible = false;
                frmDataParamUC1.InitParamFrmSetting(objParaList, unitCodeItem);
                item.FrmDataParamUC = frmDataParamUC1;
                item.Text = caption;

                // 对话框的添加必须放置在ParamList的SelectedIndexChanged事件之前，以保证界面的正确性。
                this.pnlParam.Controls.Add(frmDataParamUC1);
                if (frmDataParamUC1.Width + 248 > this.Width)
                {
                    this.Width = frmDataParamUC1.Width + 248;
                }
                if (frmDataParamUC1.Height + 80 > this.Height)
                {
                    this.Height = frmDataParamUC1.Height + 80;
                }
                frmDataParamUC1.Dock = DockStyle.Fill;
                paramList.Items.Add(item);
            }

            lblCount.Text = "[共计 " + paramList.ItemCount.ToString() + " 个指标]";
            // 选中第一个（窗口句柄此时可能尚未创建，BeginInvoke需要句柄）
            if (!IsHandleCreated) CreateHandle();
            BeginInvoke(new StartLoadDelegate(ShowFirstUc));
        }

        private delegate void StartLoadDelegate();

        /// <summary>
        /// All editors are docked Fill in the same panel, so the one brought to front last is the
        /// one seen. Selection changes made before this point do not go through the handler.
        /// </summary>
        private void ShowFirstUc()
        {
            if (this.firstUc != null)
            {
                this.firstUc.Visible = true;
            }
            paramList.SelectedIndexChanged += new EventHandler(paramList_SelectedIndexChanged);
            Focus();
        }

        /// <summary>
        /// Saves, closes, then notifies listeners with items; stays open if saving failed.
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // An empty items list while a ParamSettingItem is selected means a save failed, so the
            // dialog stays open. With nothing selected it still closes, and listeners get an empty
            // list.
            SaveParamList();
            if (paramList.SelectedItem is ParamSettingItem && items.Count == 0)
            {
                return;
            }
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
            if (w != null)
            {
                w.Invoke(items);
            }
        }

        /// <summary>
        /// Rebuilds items from scratch, saving each item collected. In single mode, only the
        /// selected item is saved; a failed save returns with items empty.
        /// </summary>
        private void SaveParamList()
        {
            items.Clear();
            ParamSettingItem selectedItem = paramList.SelectedItem as ParamSettingItem;
            // In single mode only paramList.SelectedItem is saved; with nothing selected, no save
            // runs and items stays empty.
            if (IsSingleModify)
            {
                foreach (object obj2 in paramList.Items)
                {
                    ParamSettingItem item2 = obj2 as ParamSettingItem;
                    if (item2 != null && paramList.SelectedItem == obj2)
                    {
                        bool flag = item2.SaveParameter();
                        if (!flag)
                        {
                            return;
                        }
                        items.Add(item2);
                    }
                }
            }
            else
            {
                // Batch mode first copies values from the selected item, then saves each item.
                // Every visible parameter of the target whose Type matches a visible parameter of
                // the selected item takes that parameter's DefaultValue. If the selected item has
                // two visible parameters of one Type with values A then B, the target ends with B.
                // With no selection, nothing is added.
                foreach (object obj3 in paramList.Items)
                {
                    ParamSettingItem item3 = obj3 as ParamSettingItem;
                    if (item3 != null && selectedItem != null)
                    {
                        int j;
                        int k;
                        for (j = 0; j < selectedItem.FrmDataParamUC.CurrentList.Count; j++)
                        {
                            if (!selectedItem.FrmDataParamUC.CurrentList[j].IsHide)
                            {
                                for (k = 0; k < item3.FrmDataParamUC.CurrentList.Count; k++)
                                {
                                    if (item3.FrmDataParamUC.CurrentList[k].Type.Equals(selectedItem.FrmDataParamUC.CurrentList[j].Type)
                                        && !item3.FrmDataParamUC.CurrentList[k].IsHide)
                                    {                                        
                                        //选择的指标参数和批量修改的指标参数相等才会赋值                                                                                  
                                        item3.FrmDataParamUC.CurrentList[k].DefaultValue = selectedItem.FrmDataParamUC.CurrentList[j].DefaultValue;
                                    }
                                }
                            }
                        }
                        // On failure, items earlier in the list have already been overwritten and
                        // saved, while later ones are left untouched.
                        if (!item3.SaveParameter())
                        {
                            items.Clear();
                            return;
                        }
                        items.Add(item3);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when both editors have the same parameter count and their Types match
        /// index by index; two empty lists count as equal, and values are not compared.
        /// </summary>
        private bool IsEqual(ParamSettingItem targetItem, ParamSettingItem pItem)
        {
            if (targetItem.FrmDataParamUC.CurrentList.Count != pItem.FrmDataParamUC.CurrentList.Count)
            {
                return false;
            }
            for (int i = 0; i < targetItem.FrmDataParamUC.CurrentList.Count; i++)
            {
                if (!targetItem.FrmDataParamUC.CurrentList[i].Type.Equals(pItem.FrmDataParamUC.CurrentList[i].Type))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Saves without copying values between items: the selected item in single mode, otherwise
        /// every item. A failed save keeps the items saved before it in items.
        /// </summary>
        void SaveParamList2()
        {
            items.Clear();
            foreach (object obj2 in paramList.Items)
            {
                ParamSettingItem item2 = obj2 as ParamSettingItem;
                if (item2 != null)
                {
                    if (IsSingleModify && paramList.SelectedItem != obj2)
                    {
                        continue;
                    }
                    bool flag = item2.SaveParameter();
                    if (!flag)
                    {
                        return;
                    }
                    items.Add(item2);
                }
            }
        }

        /// <summary>
        /// The custom accessors let Confirm and Apply invoke this delegate directly; it is null
        /// when there are no subscribers, hence their null checks.
        /// </summary>
        private ModifyParamListEventHandle w;
        public event ModifyParamListEventHandle ModifyParamListEvent
        {
            add
            {
                w += value;
            }
            remove
            {
                w -= value;
            }
        }

        /// <summary>
        /// No save runs, and ModifyParamListEvent is not raised.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The editor that was shown before stays Visible behind the new one.
        /// </summary>
        private void paramList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (paramList.SelectedItem != null)
            {
                ParamSettingItem _item = paramList.SelectedItem as ParamSettingItem;
                if (_item != null && _item.FrmDataParamUC != null)
                {
                    _item.FrmDataParamUC.Visible = true;
                    _item.FrmDataParamUC.BringToFront();
                }
            }
        }

        public void InsertParam(GridColumn column, List<ObjectParamter> objParaList, UnitCodeItem unitCodeItem, string caption)
        {
            this.pList.Add(new object[] { column, objParaList, unitCodeItem, caption });
        }

        /// <summary>
        /// Pair this with StartLoadForBlock, because StartLoad casts slot 0 to GridColumn and gets
        /// null for a string.
        /// </summary>
        public void InsertParamForBlock(string indicatorNo, List<ObjectParamter> objParaList, UnitCodeItem unitCodeItem, string caption)
        {
            this.pList.Add(new object[] { indicatorNo, objParaList, unitCodeItem, caption });
        }

        /// <summary>
        /// The designer checks the single-edit button by default; when it is unchecked, batch mode
        /// applies.
        /// </summary>
        public bool IsSingleModify
        {
            get
            {
                if(rdSingleModify.Checked)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Listeners are called even when a save failed, and in that case they receive an empty
        /// list.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {           
            SaveParamList();
            if(w!=null)
            {
                w.Invoke(items);
            }
        }
    }

    /// <summary>
    /// One paramList entry: an editor, the key it was loaded under (Column or indicatorNo), its
    /// caption, and the report-period copies built by SaveParameter.
    /// </summary>
    public class ParamSettingItem
    {
        private FrmDataParamUC frmDataParamUC;
        private GridColumn column;
        public string indicatorNo;
        /// <summary>
        /// Holds per-year, per-quarter copies of report-period parameters; it stays null until a
        /// save builds at least one copy.
        /// </summary>
        private List<ObjectParamter> multiReportList;
        private string text;

        public FrmDataParamUC FrmDataParamUC
        {
            get { return frmDataParamUC; }
            set { frmDataParamUC = value; }
        }
        public GridColumn Column
        {
            get { return column; }
            set { column = value; }
        }
        public string IndicatorNo
        {
            get { return indicatorNo; }
            set { indicatorNo = value; }
        }
        public List<ObjectParamter> MultiReportList
        {
            get { return multiReportList; }
            set { multiReportList = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Returns Text, or an empty string when Text is null, so ToString never returns null.
        /// </summary>
        public override string ToString()
        {
            if (text != null)
            {
                return text.ToString();
            }
            return "";
        }
        /// <summary>
        /// Returns false only when a report-period parameter has no quarters selected, after a
        /// warning is shown; an exception is logged and still counts as success.
        /// </summary>
        public bool SaveParameter()
        {
            // This empties the list object itself, so anyone holding the previous MultiReportList
            // sees it cleared.
            if (MultiReportList != null)
            {
                MultiReportList.Clear();
            }

            #region
            try
            {
                List<ObjectParamter> _condition = frmDataParamUC.CurrentList;
                List<ObjectParamter> _multiConditionList = null;
                if (_condition != null && _condition.Count > 0)
                {
                    for (int k = 0; k < _condition.Count; k++)
                    {
                        ObjectParamter item = _condition[k];
                        //多报告期情况，将报告期按季度分开，重新拼接
                        //修改默认值
                        if (item.DefaultValue != null && item.DefaultValue is ReportDateItem)
                        {
                            ReportDateItem rd = (ReportDateItem)item.DefaultValue;
                            if (rd.ReportQuarterDate == null || rd.ReportQuarterDate.Length == 0)
                            {
                                IApp app = ServiceHelper.GetService<IApp>();
                                app.ShowMessageBox("提示", "至少选择一个报告期", MessageBoxButtonType.Ok, MessageBoxFormType.Warning);
                                // MultiReportList is left cleared, and copies built for earlier
                                // parameters are discarded.
                                return false;
                            }
                            if (_multiConditionList == null) _multiConditionList = new List<ObjectParamter>();
                            // A begin year that does not parse counts as the current year. Start
                            // after end adds nothing for this parameter.
                            int start = DateTime.Now.Year;
                            int end = DateTime.Now.Year;
                            if (!int.TryParse(rd.BeginYear, out start)) start = DateTime.Now.Year;
                            // If EndYear does not parse, end becomes 0 and the loop adds nothing.
                            // For example, begin N, end N+1 with QuarterOne and QuarterFour gives
                            // four copies: both quarters of N, then both of N+1.
                            int.TryParse(rd.EndYear, out end);
                            for (int year = start; year <= end; year++)
                            {
                                for (int i = 0; i < rd.ReportQuarterDate.Length; i++)
                                {
                                    // Each copy keeps Description, Name, ParaType, Sign and Type;
                                    // a quarter value outside the four cases leaves DefaultValue
                                    // unset, but the copy is still added.
                                    ObjectParamter paramter = new ObjectParamter();
                                    paramter.Description = item.Description;
                                    paramter.Name = item.Name;
                                    paramter.ParaType = item.ParaType;
                                    paramter.Sign = item.Sign;
                                    paramter.Type = item.Type;

                                    ReportDateByQuarter quaterDate = rd.ReportQuarterDate[i];

                                    switch (quaterDate)
                                    {
                                        case ReportDateByQuarter.QuarterOne:
                                            paramter.DefaultValue = TimeParameter.GetYearFirstQuarter(year);
                                            break;
                                        case ReportDateByQuarter.QuarterTwo:
                                            paramter.DefaultValue = TimeParameter.GetYearSecondQuarter(year);
                                            break;
                                        case ReportDateByQuarter.QuarterThree:
                                            paramter.DefaultValue = TimeParameter.GetYearThirdQuarter(year);
                                            break;
                                        case ReportDateByQuarter.QuarterFour:
                                            paramter.DefaultValue = TimeParameter.GetYear(year);
                                            break;
                                    }
                                    _multiConditionList.Add(paramter);
                                }
                            }


                        }
                    }
                }
                // When no copies were built, multiReportList keeps the cleared old list or stays
                // null.
                if (_multiConditionList != null && _multiConditionList.Count > 0)
                {
                    multiReportList = _multiConditionList;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("修改参数异常：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }

            return true;
            #endregion
        }
    }
}
