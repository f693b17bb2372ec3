/*
 * Provides a labelled drop-down filter whose list of choices is narrowed by filters that arrive
 * from other controls. Callers call InitCommon to attach the selection handler, fill Items with
 * the full candidate list, and then push filters through ReceiveFilter. ReceiveFilter picks the
 * candidates that match the incoming value, optionally limits them to a date, reloads the editor
 * with clones and selects the first one. Selecting an entry writes a computed value and the chosen
 * item into the inherited FilterModeItem, so both ReceiveFilter and the selection handler need
 * FilterModeItem to be set. Reset drops the filter item, the candidates and the Completed
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors;
using WellaNia.Filters.Base;
using WellaNia.XtraEditors;

namespace TalreRo.BaseControls.Items
{
    /// <summary>
    /// 关联下拉条件例子
    /// </summary>
    public class SCBondCombox : SCItemControl, SpecialEntity.IRecFilter, SpecialEntity.IComboxItems,
                                        SpecialEntity.IDateModeFilter, SpecialEntity.Interface.ResetControl
    {
        /// <summary>
        /// 必须的变量
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// 指定标签
        /// </summary>
        private EMLabelControl lblText;
        /// <summary>
        /// 指定显示类型
        /// </summary>
        public EMComboBoxEdit cbInfo;
        /// <summary>
        /// 绑定下拉条件集合
        /// </summary>
        private SpecialEntity.Entity.ComboxItem[] _items = null;
        /// <summary>
        /// 判断是否整个集合初始化完成
        /// </summary>
        private bool _blnReady = false;
        /// <summary>
        /// 条件
        /// </summary>
        private SpecialEntity.Entity.FilterMode[] _filterModes;
        /// <summary>
        /// 绑定下拉条件集合
        /// </summary>
        #region SpecialEntity.Interface.IComboxItems 成员
        public SpecialEntity.Entity.ComboxItem[] Items
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// 判断是否整个集合初始化完成
        /// </summary>
        public bool BlnReady
        {
            get { return _blnReady; }
            set { _blnReady = value; }
        }
        #endregion

        /// <summary>
        /// 初始化完成
        /// </summary>
        public event SpecialEntity.BindCompleted Completed;

        /// <summary>
        /// 用于处理数据源已经绑定后的同步事件
        /// </summary>
        public event EventHandler SysEventHandler;

        /// <summary>
        /// 启动同步处理事件
        /// </summary>
        public void StartHandler()
        {
            // Raises SysEventHandler with null event args; nothing happens when no handler is
            // attached.
            if (SysEventHandler != null)
            {
                SysEventHandler(this, null);
            }
        }

        #region System.ComponentModel.IContainer 成员
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Any exception here is logged through CommonService.Log and swallowed; an exception
            // part way through skips the remaining steps in the try block, including base.Dispose.
            try
            {
                if (lblText != null)
                {
                    lblText.Dispose();
                }
                if (cbInfo != null)
                {
                    // The editor's item list is emptied before the editor itself is disposed.
                    cbInfo.Properties.Items.Clear();
                    cbInfo.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                SpecialCommon.CommonService.Log(ex);
            }
            
        }

        #endregion

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.cbInfo = new WellaNia.XtraEditors.EMComboBoxEdit();
            this.lblText = new WellaNia.XtraEditors.EMLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cbInfo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbInfo
            // 
            this.cbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbInfo.EMName = null;
            this.cbInfo.Location = new System.Drawing.Point(82, 0);
            this.cbInfo.Margin = new System.Windows.Forms.Padding(0);
            this.cbInfo.Name = "spInfo";
            this.cbInfo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbInfo.Size = new System.Drawing.Size(133, 21);
            this.cbInfo.TabIndex = 1;
            // 
            // lblText
            // 
            this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblText.EMName = null;
            this.lblText.Location = new System.Drawing.Point(0, 2);
            this.lblText.Name = "lblText";
            this.lblText.Padding = new System.Windows.Forms.Padding(5, 4, 5, 0);
            this.lblText.Size = new System.Drawing.Size(82, 18);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "";
            this.lblText.Resize += new System.EventHandler(this.lblText_Resize);
            // 
            // SCCombox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbInfo);
            this.Controls.Add(this.lblText);
            this.Name = "SCCombox";
            this.Size = new System.Drawing.Size(215, 24);
            ((System.ComponentModel.ISupportInitialize)(this.cbInfo.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        /// <summary>
        /// 初始化
        /// </summary>
        public SCBondCombox()
        {
            InitializeComponent();
            // Typing is disabled, so the value can only come from the list, whose entries are
            // ComboxItem objects added by ReceiveFilter.
            cbInfo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        }
        /// <summary>
        /// 设置undcontrol中Label的值
        /// </summary>
        public override string TextInfo
        {
            get { return lblText.Text; }
            set
            {
                // A null assignment is ignored and keeps the current caption; other values are
                // trimmed, so " Name " is shown as "Name".
                if (value != null)
                    lblText.Text = value.Trim();
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public override void InitCommon()
        {
            // The handler is attached here rather than in the constructor, so selection changes
            // only update FilterModeItem after InitCommon has run; each further call attaches it
            // once more.
            cbInfo.SelectedValueChanged += CbInfoSelectedValueChanged;
        }

        /// <summary>
        /// 项目选中事件
        /// </summary>
        private void CbInfoSelectedValueChanged(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 means nothing is selected, for example after the list has been
            // cleared, and the filter value is then cleared.
            if (cbInfo.SelectedIndex > -1)
            {
                SpecialEntity.Entity.ComboxItem item = (SpecialEntity.Entity.ComboxItem)cbInfo.SelectedItem;
                // An item with a MainType gets its filter value computed by
                // LayoutlHelper.GetFilterValue from MainType, SubType, Type and Value, and is kept
                // in FilterModeItem.Tag; otherwise the value "ALL" clears the filter and any other
                // value is passed through as it is.
                if (item != null && !string.IsNullOrEmpty(item.MainType) )
                {
                    FilterModeItem.Value = SpecialCommon.LayoutlHelper.GetFilterValue(item.MainType, item.SubType, item.Type,item.Value);
                    FilterModeItem.Tag = item;
                }
                else if (item.Value == "ALL")
                    FilterModeItem.Value = null;
                else 
                    FilterModeItem.Value = item.Value;
            }
            else
            {
                FilterModeItem.Value = null;
            }
        }

        /// <summary>
        /// 设置并调整控件的宽度
        /// </summary>
        private void lblText_Resize(object sender, EventArgs e)
        {
            // Recomputes the editor bounds whenever the auto-sized label changes width: the editor
            // starts at the label's right edge, 2 pixels down, and fills the rest. For example,
            // with the control at 215×24 and the label 82 wide, the editor goes to (82, 2) with
            // size 133×22.
            var ptLocation = new System.Drawing.Point(lblText.Width, 2);
            var sizeInfo = new System.Drawing.Size(Width - ptLocation.X, Height - ptLocation.Y);
            // Docking is switched off first, because a Fill dock would override the explicit
            // Location and Size.
            cbInfo.Dock = System.Windows.Forms.DockStyle.None;
            cbInfo.Location = ptLocation;
            cbInfo.Size = sizeInfo;
        }

        /// <summary>
        /// 接收 过滤条件
        /// </summary>
        public object ReceiveFilter(object obj)
        {
            // Delegates to the two-argument overload with isFirst set to false.
            return ReceiveFilter(obj, false);
        }
        /// <summary>
        /// 接收第一个 过滤条件
        /// </summary>
        public object ReceiveFilter(object obj, bool isFirst)
        {
            // Two modes, chosen by FilterModeItem.BlnChangeComboValue: when it is set, obj is a
            // list of filter modes in which a date control supplies the reference date and each
            // other entry's Value selects candidates by SourceName; otherwise obj is a single
            // filter mode that must come from the bound ChangedFilterName.
            if (FilterModeItem.BlnChangeComboValue)
            {
                var items = obj as List<SpecialEntity.Entity.FilterMode>;
                List<SpecialEntity.Entity.ComboxItem> comboxItems = new List<SpecialEntity.Entity.ComboxItem>();
                if (items != null)
                {
                    List<SpecialEntity.Entity.ComboxItem> comboxItemList = new List<SpecialEntity.Entity.ComboxItem>();
                    SpecialEntity.Entity.FilterMode filterMode = null;
                    foreach (var obj1 in items)
                    {
                        // An entry is only used when candidates exist, the bound filter accepts
                        // incoming filters (RecFilter) and the entry is not null.
                        if (Items != null && FilterModeItem.BindFilter.RecFilter && obj1 != null)
                        {
                            // With several date controls in the list, the last one wins, because
                            // filterMode is overwritten on each of them.
                            if (obj1.ControlType == SpecialEntity.Entity.FilterMode.ContnrolModeType.DateControl)
                            {
                                filterMode = new SpecialEntity.Entity.FilterMode();
                                filterMode = obj1.Clone() as SpecialEntity.Entity.FilterMode;
                            }
                            else
                            {
                                foreach (var comboxItem in Items)
                                {
                                    // Candidates whose SourceName equals the entry's string Value
                                    // are cloned, so the editor never holds the objects stored in
                                    // Items.
                                    if (comboxItem.SourceName == (string)obj1.Value)
                                    {
                                        comboxItemList.Add(comboxItem.Clone() as SpecialEntity.Entity.ComboxItem);
                                    }
                                }
                            }
                        }
                    }
                    // The editor is reloaded only when a date filter was found; without one the
                    // current list stays as it is, even if SourceName matches were collected.
                    if (FilterModeItem.BlnChangeComboValue && comboxItemList != null && filterMode != null)
                    {

                        foreach (var comboxItem in comboxItemList)
                        {
                            // Candidates without a StartDate are always kept; dated ones are kept
                            // only when the reference date lies between StartDate and EndDate,
                            // both ends included.
                            if (comboxItem.StartDate == null)
                                comboxItems.Add(comboxItem.Clone() as SpecialEntity.Entity.ComboxItem);
                            else
                            {
                                if (Convert.ToDateTime(filterMode.Value) <= Convert.ToDateTime(comboxItem.EndDate) && Convert.ToDateTime(filterMode.Value) >= Convert.ToDateTime(comboxItem.StartDate))
                                {
                                    comboxItems.Add(comboxItem.Clone() as SpecialEntity.Entity.ComboxItem);
                                }
                            }

                        }
                        // The list is cleared and the text blanked before the new items are added,
                        // so no old text remains when the new list is empty.
                        cbInfo.Properties.Items.Clear();
                        //清除缓存
                        cbInfo.Text = "";
                        cbInfo.Properties.Items.AddRange(comboxItems);
                        // Selecting index 0 raises SelectedValueChanged, which, once InitCommon
                        // has attached the handler, updates FilterModeItem from the first
                        // candidate.
                        if (comboxItems.Count > 0)
                            cbInfo.SelectedIndex = 0;
                    }
                }
            }
            else
            {
                var item = obj as SpecialEntity.Entity.FilterMode;
                List<SpecialEntity.Entity.ComboxItem> comboxItems = new List<SpecialEntity.Entity.ComboxItem>();
                if (Items != null && FilterModeItem.BindFilter.RecFilter && item != null)
                {
                    // Only a filter whose BindParam equals the bound ChangedFilterName triggers a
                    // reload; every other filter is ignored.
                    if (item.BindParam == FilterModeItem.BindFilter.ChangedFilterName)
                    {
                        foreach (var comboxItem in Items)
                        {
                            var value = (string)item.Value;
                            // Candidates with an empty SourceName match every source value, so
                            // they appear in each reloaded list.
                            if (comboxItem.SourceName == value || comboxItem.SourceName == string.Empty)
                            {
                                comboxItems.Add(comboxItem.Clone() as SpecialEntity.Entity.ComboxItem);
                            }
                        }
                        cbInfo.Properties.Items.Clear();
                        //清除缓存
                        cbInfo.Text = "";
                        cbInfo.Properties.Items.AddRange(comboxItems);
                        if (comboxItems.Count > 0)
                            cbInfo.SelectedIndex = 0;
                        else
                        {
                            foreach (var comboxItem in comboxItems)
                            {
                                if (comboxItem.Value == (string)item.Value)
                                    FilterModeItem.Tag = comboxItem;
                            }
                            // When no candidate matches, the filter value is cleared so that
                            // nothing stale is applied.
                            FilterModeItem.Value = null;
                        }
                    }
                }
            }
            // The result is delivered through the editor and FilterModeItem, not through the
            // return value.
            return null;

        }


        /// <summary>
        /// 接收时间类型，根据日期控件来判断
        /// </summary>
        /// <value></value>
        public SpecialEntity.Entity.FilterMode[] FilterModes
        {
            get { return _filterModes; }
            set { _filterModes = value; }
        }
        #region Implementation of Interface.ResetControl
        /// <summary>
        /// 重置数据控件
        /// </summary>
        public void Reset()
        {
            // After Reset, FilterModeItem must be assigned again before ReceiveFilter or a
            // selection change runs, since both read it.
            FilterModeItem = null;
            Items = null;
            cbInfo.Properties.Items.Clear();
            Completed = null;
        }
        #endregion
    }
}
