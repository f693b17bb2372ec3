/*
 * Shows a modal dialog for editing a working copy of a config's indicator list: reordering,
 * deleting, clearing, restoring, and changing each indicator's unit either singly or in batch.
 * ShowDialog(cc) must run first, because it fills the bound Indicators list with clones from
 * cc.IndicatorAdapter and snapshots the originals into IndicatorsRecover. Selecting a row rebuilds
 * the auto-unit radio group from the indicator's UnitType and updates the move buttons. Picking a
 * unit writes the item's description text into Indicator.Unit. The confirm button copies the
 * working list back into the adapter, closes the form and starts the subscribers of both events
 * asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using CyriTo;
using LanraVel;
using WeltaTia.Entity;
using static WeltaTia.Entity.DelegateEvent;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WeltaTia.Component
{
    public partial class IndicatorModifier : EMBaseForm
    {
        #region 字段

        /// <summary>
        /// Working list used as the list box DataSource, so list indexes and list box indexes
        /// match, which the move handlers rely on. Every reorder, delete, clear and unit edit acts
        /// on this list, and only the confirm button copies its elements into the adapter.
        /// </summary>
        public List<Indicator> Indicators = new List<Indicator>();
        /// <summary>
        /// Snapshot filled in ShowDialog(cc) with the adapter's own indicator instances rather than
        /// the clones. The recover button clones these again each time, so the same snapshot can be
        /// restored more than once.
        /// </summary>
        public List<Indicator> IndicatorsRecover = new List<Indicator>();
        /// <summary>
        /// Config passed to ShowDialog(cc). Its IndicatorAdapter is read when the dialog opens and
        /// overwritten on confirm.
        /// </summary>
        public CustomerConfig customerConfig = new CustomerConfig();
        /// <summary>
        /// Indicator moved most recently by the up or down button; the recover handler tries to
        /// reselect it after rebuilding the list.
        /// </summary>
        public Indicator IndicatorCurrent = new Indicator();

        #endregion 字段

        public IndicatorModifier()
        {
            InitializeComponent();

            // Runs after InitializeComponent because every handler it attaches needs the controls
            // to exist already.
            RegisterEvent();

            MaximizeBox = false;
            MinimizeBox = false;
            Text = "修改单位";
            // Binds the still-empty list, so the count label reads 指标数[0] until ShowDialog(cc)
            // refills the same list instance.
            emListBoxControl_Indicators.DataSource = Indicators;
            SetIndicatorCount();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            emListBoxControl_Indicators.SelectedIndexChanged += this.emListBoxControl_Indicators_SelectedIndexChanged;
            emRadioGroup_StockUnit.SelectedIndexChanged += this.emRadioGroup_StockUnit_SelectedIndexChanged;
            emRadioGroup_AssetsUnit.SelectedIndexChanged += this.emRadioGroup_AssetsUnit_SelectedIndexChanged;
            emRadioGroup_Proportion.SelectedIndexChanged += this.emRadioGroup_Proportion_SelectedIndexChanged;
            emRadioGroup_AutoUnit.SelectedIndexChanged += this.emRadioGroup_AutoUnit_SelectedIndexChanged;

            rbSingle.CheckedChanged += this.rbSingle_CheckedChanged;
            rbBatch.CheckedChanged += this.rbBatch_CheckedChanged;
            this.Load += this.IndicatorModifier_Load;
            this.VisibleChanged += this.IndicatorModifier_VisibleChanged;
        }

        #region 成员变量
        /// <summary>
        /// True while the batch radio button is checked. The auto-unit handler reads it to decide
        /// whether a unit choice spreads to every indicator that has the selected one's UnitType.
        /// </summary>
        bool _isBatchModifyUnit = false;
        #endregion 成员变量

        private void rbBatch_CheckedChanged(object sender, EventArgs e)
        {
            if (rbBatch.Checked)
            {
                _isBatchModifyUnit = true;

                // Switching to batch applies the selected indicator's current Unit straight away.
                // For example, if the selection has UnitType "2" and Unit "万股", every indicator
                // with UnitType "2" becomes "万股". If nothing is selected, nothing changes.
                Indicator selectedIndicator = emListBoxControl_Indicators.SelectedItem as Indicator;
                if (selectedIndicator != null)
                {
                    foreach (Indicator item in Indicators)
                    {
                        if (item.UnitType == selectedIndicator.UnitType)
                        {
                            item.Unit = selectedIndicator.Unit;
                        }
                    }

                    // List<T> raises no change notifications, so the list box and the radio group
                    // are redrawn explicitly to show the new units.
                    emListBoxControl_Indicators.Refresh();
                    emRadioGroup_AutoUnit.Refresh();
                }
            }
        }

        private void rbSingle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSingle.Checked)
            {
                // Only clears the flag; units already copied in batch mode stay as they are.
                _isBatchModifyUnit = false;
            }
        }

        #region 添加事件

        private void IndicatorModifier_Load(object sender, EventArgs e)
        {
            // The list box has Dock None, so it is sized here to the table and moved 20 pixels
            // down, leaving the top strip for the count label and mode buttons.
            this.emListBoxControl_Indicators.Width = this.tableLayoutPanel1.Width;
            this.emListBoxControl_Indicators.Height = this.tableLayoutPanel1.Height - 20;
            this.emListBoxControl_Indicators.Location = new Point(0, 20);
        }

        private void IndicatorModifier_VisibleChanged(object sender, EventArgs e)
        {
            // Runs when the form is hidden as well as when it is shown. Setting index 0 raises the
            // selection handler, which sets the move buttons and the unit panel for the first row.
            // A null or empty list leaves the selection untouched.
            if (Indicators != null && Indicators.Count != 0)
            {
                emListBoxControl_Indicators.SelectedIndex = 0;
            }
        }

        private void emRadioGroup_AutoUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the chosen item's Description, the Chinese text such as "千元", and not its
            // value. GetIndex later maps that text back to a position.
            if (emListBoxControl_Indicators.SelectedItem != null)
            {
                if (emRadioGroup_AutoUnit.SelectedIndex != -1)
                {
                    (emListBoxControl_Indicators.SelectedItem as Indicator).Unit = emRadioGroup_AutoUnit.Properties.Items[emRadioGroup_AutoUnit.SelectedIndex].Description;

                    // In batch mode the unit just stored is copied to all indicators sharing the
                    // selected one's UnitType; otherwise only the selected indicator changes.
                    // Either way the controls are redrawn.
                    if (_isBatchModifyUnit)
                    {
                        Indicator selectedIndicator = emListBoxControl_Indicators.SelectedItem as Indicator;
                        if (selectedIndicator != null)
                        {
                            foreach (Indicator item in Indicators)
                            {
                                if (item.UnitType == selectedIndicator.UnitType)
                                {
                                    item.Unit = selectedIndicator.Unit;
                                }
                            }

                            emListBoxControl_Indicators.Refresh();
                            emRadioGroup_AutoUnit.Refresh();
                        }
                    }
                    else
                    {
                        emListBoxControl_Indicators.Refresh();
                        emRadioGroup_AutoUnit.Refresh();
                    }

                }
            }
        }

        private void emRadioGroup_Proportion_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (emListBoxControl_Indicators.SelectedItem != null)
            {
                // Like the other two fixed unit groups, this writes only to the selected indicator
                // and ignores batch mode; -1 means no item is chosen.
                if (emRadioGroup_Proportion.SelectedIndex != -1)
                {
                    (emListBoxControl_Indicators.SelectedItem as Indicator).Unit = emRadioGroup_Proportion.Properties.Items[emRadioGroup_Proportion.SelectedIndex].Description;

                    emListBoxControl_Indicators.Refresh();
                }
            }
        }

        private void emRadioGroup_AssetsUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (emListBoxControl_Indicators.SelectedItem != null)
            {
                if (emRadioGroup_AssetsUnit.SelectedIndex != -1)
                {
                    (emListBoxControl_Indicators.SelectedItem as Indicator).Unit = emRadioGroup_AssetsUnit.Properties.Items[emRadioGroup_AssetsUnit.SelectedIndex].Description;

                    emListBoxControl_Indicators.Refresh();
                }
            }
        }

        private void emRadioGroup_StockUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (emListBoxControl_Indicators.SelectedItem != null)
            {
                if (emRadioGroup_StockUnit.SelectedIndex != -1)
                {
                    (emListBoxControl_Indicators.SelectedItem as Indicator).Unit = emRadioGroup_StockUnit.Properties.Items[emRadioGroup_StockUnit.SelectedIndex].Description;

                    emListBoxControl_Indicators.Refresh();
                }
            }
        }

        private void simpleButton_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion 添加事件

        /// <summary>
        /// 弹出指标修改窗口
        /// </summary>
        public void ShowDialog(CustomerConfig cc)
        {
            // The previous contents are discarded, so each call starts from the adapter's current
            // list.
            customerConfig = cc;
            Indicators.Clear();
            int count = customerConfig.IndicatorAdapter.Indicators.Count;
            Indicator[] indicators = new Indicator[count];

            for (int i = 0; i < count; i++)
            {
                Indicator indicator =
                customerConfig.IndicatorAdapter.Indicators[i];

                // Each entry is replaced by its Clone(), so the working list holds different
                // instances from the adapter's list while keeping its order.
                indicators[i] = (Indicator)indicator.Clone();
            }

            Indicators.AddRange(indicators);

            // Binding the same list again makes the list box reload after the in-place refill.
            emListBoxControl_Indicators.DataSource = Indicators;
            SetIndicatorCount();

            IndicatorsRecover.Clear();
            // The recovery snapshot keeps the adapter's original instances; the clones above are
            // the ones that get edited.
            IndicatorsRecover.AddRange(
                customerConfig.IndicatorAdapter.Indicators.ToArray());

            // Stays disabled until a move, delete or clear enables it.
            simpleButton_Recover.Enabled = false;

            // The blank panel covers the unit panels until a row selection brings the matching one
            // to the front.
            emPanelControl_Empty.BringToFront();

            // Calls the base parameterless ShowDialog, so this call is modal and returns only
            // after the form closes.
            this.ShowDialog();
        }

        /// <summary>
        /// 上移--点击
        /// </summary>
        /// <param name="sender">泛型参数，不选</param>
        /// <param name="e">泛型参数，不选</param>
        private void simpleButton_Up_Click(object sender, EventArgs e)
        {
            if (emListBoxControl_Indicators.SelectedItem != null)
            {
                int selectedIndex = emListBoxControl_Indicators.SelectedIndex;

                // Index 0 is already at the top, so nothing is swapped.
                if (selectedIndex > 0)
                {
                    //交换
                    int swapIndex = selectedIndex - 1;
                    Indicator indicator = Indicators[swapIndex];
                    Indicator selectedIndicator = Indicators[selectedIndex];

                    // The two list slots are swapped while the list box is not drawing. Example:
                    // index 2 moves up, so slots 1 and 2 swap and the selection moves to 1.
                    emListBoxControl_Indicators.BeginUpdate();
                    Indicators[swapIndex] = selectedIndicator;
                    Indicators[selectedIndex] = indicator;
                    emListBoxControl_Indicators.EndUpdate();

                    //改变选中项
                    emListBoxControl_Indicators.SelectedIndex = swapIndex;
                    // Remembered so that the recover handler can try to reselect it.
                    IndicatorCurrent = selectedIndicator;
                    EnableRecoverButton();
                    //首位时，消失“上移”按钮
                    if (emListBoxControl_Indicators.SelectedIndex == 0)
                    {
                        // Once the item reaches index 0 it cannot move further up.
                        this.simpleButton_Up.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// 下移--点击
        /// </summary>
        /// <param name="sender">泛型参数，不选</param>
        /// <param name="e">泛型参数，不选</param>
        private void simpleButton_Down_Click(object sender, EventArgs e)
        {
            int selectedIndex = emListBoxControl_Indicators.SelectedIndex;

            // -1 means nothing is selected, for example after a clear.
            if (selectedIndex < 0)
            { return; }

            // The last row cannot move down. With 5 items, index 4 fails this test, while index 3
            // swaps with 4 and then disables the down button.
            if (selectedIndex >= 0 && selectedIndex < Indicators.Count - 1)
            {
                //交换
                int swapIndex = selectedIndex + 1;
                Indicator indicator = Indicators[selectedIndex];
                Indicator swapIndicator = Indicators[swapIndex];

                emListBoxControl_Indicators.BeginUpdate();
                Indicators[swapIndex] = indicator;
                Indicators[selectedIndex] = swapIndicator;
                emListBoxControl_Indicators.EndUpdate();

                //改变选中项
                emListBoxControl_Indicators.SelectedIndex = swapIndex;
                IndicatorCurrent = indicator;
                EnableRecoverButton();
                if (emListBoxControl_Indicators.SelectedIndex == Indicators.Count - 1)
                {
                    this.simpleButton_Down.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 清空--点击
        /// </summary>
        /// <param name="sender">泛型参数，不选</param>
        /// <param name="e">泛型参数，不选</param>
        private void simpleButton_Clear_Click(object sender, EventArgs e)
        {
            // Empties the working list only; the adapter and the recovery snapshot keep their
            // items, so recover can undo this.
            emListBoxControl_Indicators.BeginUpdate();
            Indicators.Clear();
            emListBoxControl_Indicators.EndUpdate();
            SetIndicatorCount();
            EnableRecoverButton();
        }

        /// <summary>
        /// 设置指标数量
        /// </summary>
        private void SetIndicatorCount()
        {
            // A null list, which is what Dispose leaves behind, counts as zero. For example, 3
            // items give "指标数[3]".
            int count = 0;
            if (Indicators != null)
            {
                count = Indicators.Count;
            }
            labelIndicaotrCount.Text = "指标数[" + count + "]";
        }

        /// <summary>
        /// 恢复--点击
        /// </summary>
        /// <param name="sender">泛型参数，不选</param>
        /// <param name="e">泛型参数，不选</param>
        private void simpleButton_Recover_Click(object sender, EventArgs e)
        {
            // Rebuilds the working list from fresh clones of the snapshot, undoing every move,
            // delete, clear and unit edit made since the dialog opened.
            simpleButton_Recover.Enabled = false;
            emListBoxControl_Indicators.BeginUpdate();
            Indicators.Clear();
            Indicators.AddRange(IndicatorsRecover.ConvertAll(item => (Indicator)item.Clone()));
            emListBoxControl_Indicators.EndUpdate();
            // The restored entries are new clones, so whether IndicatorCurrent matches one of them
            // depends on how Indicator compares instances.
            emListBoxControl_Indicators.SelectedItem = IndicatorCurrent;
            SetIndicatorCount();
        }

        /// <summary>
        /// 恢复键-可用
        /// </summary>
        private void EnableRecoverButton()
        {
            this.simpleButton_Recover.Enabled = true;
        }

        /// <summary>
        /// 确定--点击
        /// </summary>
        /// <param name="sender">泛型参数，不选</param>
        /// <param name="e">泛型参数，不选</param>
        private void simpleButton_Ensure_Click(object sender, EventArgs e)
        {
            CustomerConfig cc = customerConfig;
            IndicatorAdatper adp = cc.IndicatorAdapter;
            // The adapter's list is cleared and refilled with the working list's instances, so
            // after confirm the adapter holds the edited clones in their new order.
            adp.Indicators.Clear();
            adp.Indicators.AddRange(Indicators.ToArray());
            // The form closes before the subscribers are started.
            this.Close();
            if (EventIndicatorModifierEnsure != null)
            {
                // Each subscriber is started with BeginInvoke, so none is awaited and each runs
                // off the UI thread. The config-changed event is raised only when the ensure event
                // has at least one subscriber.
                foreach (IndicatorModifierEnsure handler in EventIndicatorModifierEnsure.GetInvocationList())
                {
                    handler.BeginInvoke(null, null);
                }
                if (EventIndicatorConfigChanged != null)
                {
                    foreach (CustomerConfigChanged handler in EventIndicatorConfigChanged.GetInvocationList())
                    {
                        handler.BeginInvoke(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Raised asynchronously after confirm, once the adapter holds the edited list.
        /// </summary>
        public event IndicatorModifierEnsure EventIndicatorModifierEnsure;

        /// <summary>
        /// Raised asynchronously after the ensure event, and only if the ensure event has
        /// subscribers.
        /// </summary>
        public event CustomerConfigChanged EventIndicatorConfigChanged;

        /// <summary>
        /// 删除--点击
        /// </summary>
        /// <param name="sender">泛型参数，不选</param>
        /// <param name="e">泛型参数，不选</param>
        private void simpleButton_Delete_Click(object sender, EventArgs e)
        {
            emListBoxControl_Indicators.BeginUpdate();
            // With no selection, the cast gives null and List.Remove returns false, so the list
            // stays unchanged while recover is still enabled.
            Indicators.Remove(emListBoxControl_Indicators.SelectedItem as Indicator);
            emListBoxControl_Indicators.EndUpdate();
            EnableRecoverButton();
            SetIndicatorCount();
        }

        /// <summary>
        /// Index 0 disables up, the last index disables down, and any other index enables both.
        /// With an empty list, index -1 equals Count - 1, so the second branch disables both
        /// buttons; with one item at index 0, both are disabled too.
        /// </summary>
        private void emListBoxControl_Indicators_SelectedIndexChanged(object sender, EventArgs e)
        {
            //调整启用上下移按钮状态
            if (emListBoxControl_Indicators.SelectedIndex == 0)
            {
                if (Indicators.Count > 1)
                {
                    this.simpleButton_Down.Enabled = true;
                }
                else
                {
                    this.simpleButton_Down.Enabled = false;
                }
                this.simpleButton_Up.Enabled = false;
            }
            else if (emListBoxControl_Indicators.SelectedIndex == Indicators.Count - 1)
            {
                if (Indicators.Count > 1)
                {
                    this.simpleButton_Up.Enabled = true;
                }
                else
                {
                    this.simpleButton_Up.Enabled = false;
                }
                this.simpleButton_Down.Enabled = false;
            }
            else
            {
                this.simpleButton_Up.Enabled = true;
                this.simpleButton_Down.Enabled = true;
            }

            var indicator = emListBoxControl_Indicators.SelectedItem as Indicator;
            if (indicator != null)
            {
                // The auto-unit group is rebuilt for every selection, so its items always match
                // the selected indicator's UnitType.
                emRadioGroup_AutoUnit.Properties.Items.Clear();

                // UnitType "21" gets the yuan scale, "2" the share scale and "4" only "%". Any
                // other code shows the blank panel with the group left empty.
                switch (indicator.UnitType)
                {
                    case "21":
                        this.emPanelControl_AutoUnit.BringToFront();
                        emRadioGroup_AutoUnit.Properties.Items.AddRange(
                            new RadioGroupItem[] {
                            new RadioGroupItem("Yuan", "元"),
                            new RadioGroupItem("ThousandYuan","千元"),
                            new RadioGroupItem("TenThousandYuan","万元"),
                            new RadioGroupItem("MillionYuan","百万元"),
                            new RadioGroupItem("OneHundredMillionYuan","亿元"),
                            new RadioGroupItem("BillionYuan","十亿元")
                            });

                        // The height is set for the six-item lists; the single "%" item gets 90.
                        emRadioGroup_AutoUnit.Height = 180;
                        break;
                    case "2":
                        this.emPanelControl_AutoUnit.BringToFront();

                        emRadioGroup_AutoUnit.Properties.Items.AddRange(
                            new RadioGroupItem[] {
                            new RadioGroupItem("Stock", "股"),
                            new RadioGroupItem("ThousandStocks","千股"),
                            new RadioGroupItem("TenThousandStocks","万股"),
                            new RadioGroupItem("MillionStocks","百万股"),
                            new RadioGroupItem("OneHundredMillionStocks","亿股"),
                            new RadioGroupItem("BillionStocks","十亿股")
                            });
                        emRadioGroup_AutoUnit.Height = 180;
                        break;
                    case "4":
                        this.emPanelControl_AutoUnit.BringToFront();
                        emRadioGroup_AutoUnit.Properties.Items.AddRange(
                            new RadioGroupItem[] {
                            new RadioGroupItem("%", "%")
                            });

                        emRadioGroup_AutoUnit.Height = 90;
                        break;

                    default:
                        this.emPanelControl_Empty.BringToFront();

                        break;
                }

                // Setting the index can raise the auto-unit handler when the index changes, which
                // writes that item's description back into Unit. An unrecognised unit under "21"
                // therefore becomes "元", and in batch mode the change spreads to the same
                // UnitType.
                emRadioGroup_AutoUnit.SelectedIndex = GetIndex(indicator.Unit);
                emRadioGroup_AutoUnit.Refresh();
            }
        }

        /// <summary>
        /// Maps a unit description to its position in the auto-unit group. The yuan and share lists
        /// share positions 0 to 5, so "百万股" and "百万元" both give 3. "%" and any unknown text give 0.
        /// </summary>
        private int GetIndex(string p)
        {
            switch (p)
            {
                case "元":
                    return 0;
                case "千元":
                    return 1;
                case "万元":
                    return 2;
                case "百万元":
                    return 3;
                case "亿元":
                    return 4;
                case "十亿元":
                    return 5;
                case "股":
                    return 0;
                case "千股":
                    return 1;
                case "万股":
                    return 2;
                case "百万股":
                    return 3;
                case "亿股":
                    return 4;
                case "十亿股":
                    return 5;
                case "%":
                    return 0;
                default:
                    return 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                #region 解除事件

                // The handlers attached in RegisterEvent are detached first, each checked for null
                // in case the control is already gone.
                if (emListBoxControl_Indicators != null)
                { emListBoxControl_Indicators.SelectedIndexChanged -= emListBoxControl_Indicators_SelectedIndexChanged; }
                if (emRadioGroup_StockUnit != null)
                { emRadioGroup_StockUnit.SelectedIndexChanged -= emRadioGroup_StockUnit_SelectedIndexChanged; }
                if (emRadioGroup_AssetsUnit != null)
                { emRadioGroup_AssetsUnit.SelectedIndexChanged -= emRadioGroup_AssetsUnit_SelectedIndexChanged; }
                if (emRadioGroup_Proportion != null)
                { emRadioGroup_Proportion.SelectedIndexChanged -= emRadioGroup_Proportion_SelectedIndexChanged; }
                if (emRadioGroup_AutoUnit != null)
                { emRadioGroup_AutoUnit.SelectedIndexChanged -= emRadioGroup_AutoUnit_SelectedIndexChanged; }

                if (rbSingle != null)
                { rbSingle.CheckedChanged -= rbSingle_CheckedChanged; }
                if (rbBatch != null)
                { rbBatch.CheckedChanged -= rbBatch_CheckedChanged; }

                this.Load -= IndicatorModifier_Load;
                this.VisibleChanged -= IndicatorModifier_VisibleChanged;

                #endregion 解除事件

                // The lists are emptied and set to null; SetIndicatorCount and the visibility
                // handler both check for null.
                if (this.Indicators != null)
                {
                    this.Indicators.Clear();
                    this.Indicators = null;
                }

                if (this.IndicatorsRecover != null)
                {
                    this.IndicatorsRecover.Clear();
                    this.IndicatorsRecover = null;
                }

                // Controls are disposed one by one; the last few are disposed without resetting
                // their fields to null.
                if (this.emPanelControl1 != null)
                {
                    this.emPanelControl1.Dispose();
                    this.emPanelControl1 = null;
                }
                if (this.tableLayoutPanel1 != null)
                {
                    this.tableLayoutPanel1.Dispose();
                    this.tableLayoutPanel1 = null;
                }
                if (this.emListBoxControl_Indicators != null)
                {
                    this.emListBoxControl_Indicators.Dispose();
                    this.emListBoxControl_Indicators = null;
                }
                if (this.emPanelControl_Unit != null)
                {
                    this.emPanelControl_Unit.Dispose();
                    this.emPanelControl_Unit = null;
                }
                if (this.tableLayoutPanel2 != null)
                {
                    this.tableLayoutPanel2.Dispose();
                    this.tableLayoutPanel2 = null;
                }
                if (this.simpleButton_Cancel != null)
                {
                    this.simpleButton_Cancel.Dispose();
                    this.simpleButton_Cancel = null;
                }
                if (this.simpleButton_Ensure != null)
                {
                    this.simpleButton_Ensure.Dispose();
                    this.simpleButton_Ensure = null;
                }
                if (this.tableLayoutPanel3 != null)
                {
                    this.tableLayoutPanel3.Dispose();
                    this.tableLayoutPanel3 = null;
                }
                if (this.simpleButton_Up != null)
                {
                    this.simpleButton_Up.Dispose();
                    this.simpleButton_Up = null;
                }
                if (this.simpleButton_Down != null)
                {
                    this.simpleButton_Down.Dispose();
                    this.simpleButton_Down = null;
                }
                if (this.simpleButton_Clear != null)
                {
                    this.simpleButton_Clear.Dispose();
                    this.simpleButton_Clear = null;
                }
                if (this.simpleButton_Recover != null)
                {
                    this.simpleButton_Recover.Dispose();
                    this.simpleButton_Recover = null;
                }
                if (this.emPanelControl_AssetsUnit != null)
                {
                    this.emPanelControl_AssetsUnit.Dispose();
                    this.emPanelControl_AssetsUnit = null;
                }
                if (this.emPanelControl_StockUnit != null)
                {
                    this.emPanelControl_StockUnit.Dispose();
                    this.emPanelControl_StockUnit = null;
                }
                if (this.simpleButton_Delete != null)
                {
                    this.simpleButton_Delete.Dispose();
                    this.simpleButton_Delete = null;
                }
                if (this.emPanelControl_Proportion != null)
                {
                    this.emPanelControl_Proportion.Dispose();
                    this.emPanelControl_Proportion = null;
                }
                if (this.emRadioGroup_Proportion != null)
                {
                    this.emRadioGroup_Proportion.Dispose();
                    this.emRadioGroup_Proportion = null;
                }
                if (this.emRadioGroup_AssetsUnit != null)
                {
                    this.emRadioGroup_AssetsUnit.Dispose();
                    this.emRadioGroup_AssetsUnit = null;
                }
                if (this.emRadioGroup_StockUnit != null)
                {
                    this.emRadioGroup_StockUnit.Dispose();
                    this.emRadioGroup_StockUnit = null;
                }
                if (this.emRadioGroup_AutoUnit != null)
                {
                    this.emRadioGroup_AutoUnit.Dispose();
                    this.emRadioGroup_AutoUnit = null;
                }
                if (this.emPanelControl_AutoUnit != null)
                {
                    this.emPanelControl_AutoUnit.Dispose();
                    this.emPanelControl_AutoUnit = null;
                }
                if (this.emPanelControl_Empty != null)
                {
                    this.emPanelControl_Empty.Dispose();
                    this.emPanelControl_Empty = null;
                }

                if (this.GroupBox_Unit != null)
                {
                    GroupBox_Unit.Dispose();
                }

                if (this.labelIndicaotrCount != null)
                {
                    labelIndicaotrCount.Dispose();
                }

                if (this.emPanelControlIndCountSingleBatch != null)
                {
                    this.emPanelControlIndCountSingleBatch.Dispose();
                }

                if (this.labelUnitModyfy != null)
                {
                    labelUnitModyfy.Dispose();
                }

                if (this.rbSingle != null)
                {
                    this.rbSingle.Dispose();
                }

                if (this.rbBatch != null)
                {
                    this.rbBatch.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure during cleanup is logged instead of thrown, so the components
                // container and the base Dispose below still run.
                LogWriter.Write("数据浏览器：财务纵比dispose--", ex.Message +
                    Environment.NewLine + ex.StackTrace, LogScope.Error);
            }

            // Disposes designer-owned components only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
