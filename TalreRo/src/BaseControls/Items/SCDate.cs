/*
 * A labelled date filter field: a caption label docked left, with a date editor to its right whose
 * chosen day is written into FilterModeItem.Value. The constructor seeds both the editor and the
 * filter with the server's current date. InitCommon must then run to attach the edit and
 * mouse-leave handlers. Those handlers cap the day at today when BlnMaxDayIsToday is set. They
 * pass the day through CommonService.GetTradingDay when BlnNeedToTradingDay is set on a SERVER
 * client. Releasing the Up or Down key reuses the edit handler, and a label resize moves the
 * editor.
 */
using System;
using WellaNia.XtraEditors;
using TalreRo.SpecialCommon;
using DevExpress.XtraEditors.Controls;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.BaseControls.Items
{
    /// <summary>
    /// 日期
    /// </summary>
    public class SCDate :SCItemControl
    {
        private System.ComponentModel.IContainer components;
        private EMLabelControl lblText;
        /// <summary>
        /// Public, so callers can read or set the editor directly.
        /// </summary>
        public EMDateEdit dateValue;

        public SCDate()
        {
            // InitializeComponent must run first, because it creates dateValue and lblText, which
            // the next lines use.
            InitializeComponent();
            // No handlers are attached yet, so this seed reaches FilterModeItem directly below,
            // without the today cap or the trading-day step.
            dateValue.DateTime = CommonContant.ServerDateTime.Date;
            // FilterModeItem comes from the base class; a new FilterMode is made only when none is
            // assigned, so an existing one is kept.
            if (FilterModeItem == null)
            {
                FilterModeItem = new FilterMode();
            }
            FilterModeItem.Value = dateValue.DateTime.Date;
        }
        #region Class:SpecialWatch Members
        /// <summary>
        /// 设置日期控制默认显示值
        /// </summary>
        public override string Text
        {
            get { return lblText.Text; }
            set
            {
                if (value != null)
                {
                    lblText.Text = value.Trim();
                }
            }
        }
        /// <summary>
        /// 标题显示
        /// </summary>
        public override string TextInfo
        {
            get { return lblText.Text; }
            set
            {
                if (value == null)
                    return;
                lblText.Text = value.Trim();
            }
        }
        #endregion
        #region 成员变量定义
        /// <summary>
        /// Field initializers run before the constructor, so this keeps the server time, time of
        /// day included, from when the control is built. Both handlers put it back when the editor
        /// text is emptied.
        /// </summary>
        private DateTime _defaultDateTime = CommonContant.ServerDateTime;
        public DateTime DefaultDateTime
        {
            get { return _defaultDateTime; }
            set { _defaultDateTime = value; }
        }
        #endregion
        #region 公共方法
        /// <summary>
        /// 初始化事件
        /// </summary>
        public override void InitCommon()
        {
            // Each call adds another subscription, so calling InitCommon twice makes each handler
            // run twice per event.
            dateValue.EditValueChanged += DateValueEditValueChanged;
            dateValue.MouseLeave += DateValueMouseLeave;
        }

        /// <summary>
        /// Runs the same steps as DateValueEditValueChanged when the pointer leaves the editor. It
        /// also calls CommonService.InitTimeData when DateExchange is empty, before GetTradingDay.
        /// </summary>
        void DateValueMouseLeave(object sender, EventArgs e)
        {
            if (dateValue.Text == null || dateValue.Text.Length == 0)
            {
                // When the text is empty, the editor is reset and FilterModeItem.Value is not
                // changed in this branch.
                dateValue.DateTime = _defaultDateTime;
            }
            else
            {
                DateTime dVal = dateValue.DateTime.Date;
                if (FilterModeItem.BlnMaxDayIsToday)
                {
                    // dVal is midnight of the chosen day, while ServerDateTime keeps the time, so
                    // today passes. For example, at 14:30 a pick of tomorrow (00:00) is later and
                    // is replaced by today's date.
                    if (dVal > CommonContant.ServerDateTime)
                    {
                        dVal = CommonContant.ServerDateTime.Date;
                    }
                }
                if (FilterModeItem.BlnNeedToTradingDay
                    &&CommonService.ISCLIENT == ClientType.SERVER)
                {
                    if (CommonService.DateExchange.Count == 0)
                    {
                        CommonService.InitTimeData();
                    }
                    dVal = CommonService.GetTradingDay(dVal);
                }
                // The capped or snapped day goes only into the filter; it is not written back to
                // the editor.
                FilterModeItem.Value = dVal;
            }
        }

        void DateValueEditValueChanged(object sender, EventArgs e)
        {
            if (dateValue.Text == null || dateValue.Text.Length == 0)
            {
                dateValue.DateTime = _defaultDateTime;
            }
            else
            {
                DateTime dVal = dateValue.DateTime.Date;
                if (FilterModeItem.BlnMaxDayIsToday)
                {
                    if (dVal > CommonContant.ServerDateTime)
                    {
                        dVal = CommonContant.ServerDateTime.Date;
                    }
                }
                if (FilterModeItem.BlnNeedToTradingDay
                     && CommonService.ISCLIENT == ClientType.SERVER)
                {
                    dVal = CommonService.GetTradingDay(dVal);
                }
                FilterModeItem.Value = dVal;
            }

        }

               void LblTextResize(object sender, EventArgs e)
        { 
            // Undocks the editor and puts it just right of the auto-sized label, filling the rest.
            // For example, a 218 x 28 control with a 60-wide label gives an editor at (60, 2)
            // sized 158 x 26.
            var location = new System.Drawing.Point(lblText.Width, 2);
            System.Drawing.Size size =
               new System.Drawing.Size(Width - location.X, Height - location.Y);
            dateValue.Dock = System.Windows.Forms.DockStyle.None;
            dateValue.Location = location;
            dateValue.Size = size;
        } 

        /// <summary>
        /// The Up and Down keys store the date with the same cap and trading-day snap as an edit,
        /// and mark the key as handled.
        /// </summary>
        void DateValueKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Up || e.KeyCode == System.Windows.Forms.Keys.Down)
            {
                DateValueEditValueChanged(sender, e);
                e.Handled = true;
            }
        } 
 
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Children are disposed directly, then components when disposing. An exception is
            // logged and swallowed, and it skips the steps after it, base.Dispose included.
            try
            {
                if (lblText != null)
                    lblText.Dispose();
                if (dateValue != null)
                    dateValue.Dispose();
                if (disposing && (components != null))
                    components.Dispose();
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// The label's Resize is hooked to LblTextResize and KeyUp to DateValueKeyUp here, so both
        /// work before InitCommon is called.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblText = new WellaNia.XtraEditors.EMLabelControl();
            this.dateValue = new WellaNia.XtraEditors.EMDateEdit();
            ((System.ComponentModel.ISupportInitialize) (this.dateValue.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.dateValue.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblText.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblText.EMName = null;
            this.lblText.Location = new System.Drawing.Point(0, 0);
            this.lblText.Name = "lblText";
            this.lblText.Padding = new System.Windows.Forms.Padding(5, 4, 5, 0);
            this.lblText.Size = new System.Drawing.Size(10, 18);
            this.lblText.TabIndex = 0;
            this.lblText.Resize += new System.EventHandler(this.LblTextResize);
            // 
            // dateValue
            // 
            this.dateValue.EditValue = null;
            this.dateValue.EMName = null;
            this.dateValue.Location = new System.Drawing.Point(82, 4);
            this.dateValue.Name = "dateValue";
            this.dateValue.Properties.Buttons.AddRange(new EditorButton[]
                {
                    new EditorButton(ButtonPredefines.Combo)
                });
            this.dateValue.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[]
                {
                    new EditorButton()
                });
            this.dateValue.Size = new System.Drawing.Size(133, 21);
            this.dateValue.TabIndex = 1;
            this.dateValue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DateValueKeyUp);
            // 
            // SCDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateValue);
            this.Controls.Add(this.lblText);
            this.Name = "SCDate";
            this.Size = new System.Drawing.Size(218, 28);
            ((System.ComponentModel.ISupportInitialize) (this.dateValue.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.dateValue.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
