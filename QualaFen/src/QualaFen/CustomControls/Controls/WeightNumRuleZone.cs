/*
 * Hosts a DevExpress user control that edits an index's weighting rule, its bond and fund price
 * rules, and a set of integer timing rules plus a daily calculation hour. The typed properties
 * translate between editor state and rule values. Radio group positions are cast to and from
 * enums. The four integer text boxes and the hour spin editor are parsed into, or filled from, one
 * shared OtherRule object. UpdateIndexInfo reads all these properties and copies them onto a
 * WeightNumIndex, so it reflects whatever the editors hold when it is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using DevExpress.XtraEditors.Controls;
using RenviLin;

namespace QualaFen.CustomControls.Controls
{
    public partial class WeightNumRuleZone : RuleZoneControlBase
    {
        /// <summary>
        /// Every editor and layout field is created in InitializeComponent and released in Dispose.
        /// The properties read only txtWhenAdd, txtWhenRevert, txtWhenDel, txtLeft, txtCalTime and
        /// the three radio groups; the labels and group controls serve layout only.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.TextEdit txtLeft;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.TextEdit txtWhenRevert;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.TextEdit txtWhenDel;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.SpinEdit txtCalTime;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.TextEdit txtWhenAdd;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.RadioGroup rgFund;
        private DevExpress.XtraEditors.RadioGroup rgBond;
        private DevExpress.XtraEditors.GroupControl groupControlWeight;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.RadioGroup radioGroupWeight;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        /// <summary>
        /// Created once per control and never replaced. The OtherRule setter copies the given
        /// values into the editors rather than storing the object here.
        /// </summary>
        private RenviLin.OtherRule _otherRule = new RenviLin.OtherRule();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The enum value is the item's position in radioGroupWeight, so WeightNumRuleType members
        /// must stay in the same order as the five items added in InitializeComponent. With nothing
        /// selected, SelectedIndex is -1 and is cast as it stands.
        /// </summary>
        public WeightNumRuleType WeightNumRule
        {
            get { return (WeightNumRuleType)this.radioGroupWeight.SelectedIndex; }
            set { this.radioGroupWeight.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// Index 0 is full price and 1 is net value. PriceRule values must keep this order to match
        /// both radio groups.
        /// </summary>
        public PriceRule BondPriceRule
        {
            get { return (PriceRule)rgBond.SelectedIndex; }
            set { rgBond.SelectedIndex = (int)value; }
        }

        public PriceRule FundPriceRule
        {
            get { return (PriceRule)rgFund.SelectedIndex; }
            set { rgFund.SelectedIndex = (int)value; }
        }

        /// <summary>
        /// Each read copies the current editor contents into the same _otherRule instance and
        /// returns that instance, so callers share one object.
        /// </summary>
        public OtherRule OtherRule
        {
            get
            {
                // int.Parse throws FormatException on empty or non-numeric text. The f0 numeric
                // masks only limit what the user can type.
                _otherRule.WhenAddAfterRelease = int.Parse(txtWhenAdd.Text);
                _otherRule.WhenRevert = int.Parse(txtWhenRevert.Text);
                _otherRule.WhenDelAferStop = int.Parse(txtWhenDel.Text);
                _otherRule.LeftLimitMonths = int.Parse(this.txtLeft.Text);

                // 18:00 on 1/1/0001 is the fallback. It stays whenever the edit value does not
                // parse exactly as a whole hour of the day. The date part carries no meaning; only
                // the time of day is used.
                DateTime time = new DateTime(1, 1, 1, 18, 0, 0);
                _otherRule.CalTime = time;
                // EditValue must not be null, or ToString throws. A decimal 18 gives "18", which
                // "%H" reads as hour 18 (18:00), and 9 gives "9" and 09:00. A value of 24 or more,
                // or one with a fractional part, fails to parse and leaves the 18:00 fallback.
                if (DateTime.TryParseExact(this.txtCalTime.EditValue.ToString(), "%H",
                      CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                {
                    _otherRule.CalTime = time;
                }
                return _otherRule;
            }
            set
            {
                // value must not be null; its first member access throws NullReferenceException
                // before any editor changes.
                txtWhenAdd.Text = value.WhenAddAfterRelease.ToString();
                txtWhenRevert.Text = value.WhenRevert.ToString();
                txtWhenDel.Text = value.WhenDelAferStop.ToString();
                this.txtLeft.Text = value.LeftLimitMonths.ToString();
                // Only the hour is kept, so a CalTime of 18:30 is shown as 18 and later read back
                // as 18:00. Writing a decimal matches what the getter turns back into text for the
                // "%H" parse.
                this.txtCalTime.EditValue = (decimal)value.CalTime.Hour;
            }
        }

        public WeightNumRuleZone()
        {
            InitializeComponent();
            // The handler is attached after InitializeComponent, so the designer's initial
            // EditValue assignment does not fire it.
            this.radioGroupWeight.SelectedIndexChanged += new EventHandler(radioGroupWeight_SelectedIndexChanged);
        }

        /// <summary>
        /// The index must be a WeightNumIndex; any other CustomIndex makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override void UpdateIndexInfo(CustomIndex index)
        {
            WeightNumIndex i = (WeightNumIndex)index;
            i.WeightNumRule = this.WeightNumRule;
            // Reading OtherRule parses the text boxes. A parse failure throws here, after
            // WeightNumRule has already been written to the index.
            i.OtherRule = this.OtherRule;
            // The price rules are copied after OtherRule, so when parsing throws they keep their
            // previous values on the index.
            i.BondPriceRule = this.BondPriceRule;
            i.FundPriceRule = this.FundPriceRule;
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed only by Dispose(), not from the finalizer thread.
            if (disposing)
            {
                if (groupControl4 != null) groupControl4.Dispose();
                if (labelControl16 != null) labelControl16.Dispose();
                if (txtLeft != null) txtLeft.Dispose();
                if (labelControl17 != null) labelControl17.Dispose();
                if (labelControl18 != null) labelControl18.Dispose();
                if (labelControl19 != null) labelControl19.Dispose();
                if (txtWhenRevert != null) txtWhenRevert.Dispose();
                if (labelControl14 != null) labelControl14.Dispose();
                if (labelControl11 != null) labelControl11.Dispose();
                if (labelControl15 != null) labelControl15.Dispose();
                if (txtWhenDel != null) txtWhenDel.Dispose();
                if (labelControl20 != null) labelControl20.Dispose();
                if (txtCalTime != null) txtCalTime.Dispose();
                if (labelControl21 != null) labelControl21.Dispose();
                if (labelControl22 != null) labelControl22.Dispose();
                if (txtWhenAdd != null) txtWhenAdd.Dispose();
                if (groupControl5 != null) groupControl5.Dispose();
                if (rgFund != null) rgFund.Dispose();
                if (rgBond != null) rgBond.Dispose();
                if (groupControlWeight != null) groupControlWeight.Dispose();
                if (labelControl9 != null) labelControl9.Dispose();
                if (radioGroupWeight != null) radioGroupWeight.Dispose();
                if (labelControl1 != null) labelControl1.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three stacked groups: weight rules at the top (y 0, height 107), price rules
        /// below (y 107, height 53) and other rules last (y 160, height 139). The defaults are 10,
        /// 2, 20 and 10 in the integer boxes, hour 18 in txtCalTime and the first item of each
        /// radio group. Every BeginInit and SuspendLayout call is paired with EndInit and
        /// ResumeLayout at the end, so property setup must stay between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.txtLeft = new DevExpress.XtraEditors.TextEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.txtWhenRevert = new DevExpress.XtraEditors.TextEdit();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.txtWhenDel = new DevExpress.XtraEditors.TextEdit();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.txtCalTime = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.txtWhenAdd = new DevExpress.XtraEditors.TextEdit();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.rgFund = new DevExpress.XtraEditors.RadioGroup();
            this.rgBond = new DevExpress.XtraEditors.RadioGroup();
            this.groupControlWeight = new DevExpress.XtraEditors.GroupControl();
            this.radioGroupWeight = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLeft.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWhenRevert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWhenDel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWhenAdd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgFund.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgBond.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlWeight)).BeginInit();
            this.groupControlWeight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupWeight.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.labelControl1);
            this.groupControl4.Controls.Add(this.labelControl16);
            this.groupControl4.Controls.Add(this.txtLeft);
            this.groupControl4.Controls.Add(this.labelControl17);
            this.groupControl4.Controls.Add(this.labelControl18);
            this.groupControl4.Controls.Add(this.labelControl19);
            this.groupControl4.Controls.Add(this.txtWhenRevert);
            this.groupControl4.Controls.Add(this.labelControl14);
            this.groupControl4.Controls.Add(this.labelControl11);
            this.groupControl4.Controls.Add(this.labelControl15);
            this.groupControl4.Controls.Add(this.txtWhenDel);
            this.groupControl4.Controls.Add(this.labelControl20);
            this.groupControl4.Controls.Add(this.txtCalTime);
            this.groupControl4.Controls.Add(this.labelControl21);
            this.groupControl4.Controls.Add(this.labelControl22);
            this.groupControl4.Controls.Add(this.txtWhenAdd);
            this.groupControl4.Location = new System.Drawing.Point(0, 160);
            this.groupControl4.Margin = new System.Windows.Forms.Padding(0);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(551, 139);
            this.groupControl4.TabIndex = 20;
            this.groupControl4.Text = "其他规则";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelControl1.Appearance.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelControl1.Location = new System.Drawing.Point(2, 98);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(547, 39);
            this.labelControl1.TabIndex = 42;
            this.labelControl1.Text = "*上述内容对于指数和利率品种是无效的，其他品种如果没有对应属性，则视为选项约束不影响指数计算。\r\n\r\n";
            // 
            // labelControl16
            // 
            this.labelControl16.Location = new System.Drawing.Point(340, 46);
            this.labelControl16.Name = "labelControl16";
            this.labelControl16.Size = new System.Drawing.Size(60, 14);
            this.labelControl16.TabIndex = 40;
            this.labelControl16.Text = "月剔除期限";
            // 
            // txtLeft
            // 
            this.txtLeft.EditValue = "10";
            this.txtLeft.Location = new System.Drawing.Point(292, 43);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Properties.Mask.EditMask = "f0";
            this.txtLeft.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtLeft.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtLeft.Size = new System.Drawing.Size(46, 21);
            this.txtLeft.TabIndex = 41;
            // 
            // labelControl17
            // 
            this.labelControl17.Location = new System.Drawing.Point(241, 21);
            this.labelControl17.Name = "labelControl17";
            this.labelControl17.Size = new System.Drawing.Size(48, 14);
            this.labelControl17.TabIndex = 36;
            this.labelControl17.Text = "成份复牌";
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(340, 21);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(48, 14);
            this.labelControl18.TabIndex = 37;
            this.labelControl18.Text = "日后复权";
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(241, 46);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(48, 14);
            this.labelControl19.TabIndex = 39;
            this.labelControl19.Text = "剩余期限";
            // 
            // txtWhenRevert
            // 
            this.txtWhenRevert.EditValue = "2";
            this.txtWhenRevert.Location = new System.Drawing.Point(292, 19);
            this.txtWhenRevert.Name = "txtWhenRevert";
            this.txtWhenRevert.Properties.Mask.EditMask = "f0";
            this.txtWhenRevert.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtWhenRevert.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtWhenRevert.Size = new System.Drawing.Size(46, 21);
            this.txtWhenRevert.TabIndex = 38;
            // 
            // labelControl14
            // 
            this.labelControl14.Location = new System.Drawing.Point(131, 69);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(53, 14);
            this.labelControl14.TabIndex = 35;
            this.labelControl14.Text = "[GWT+8]";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(131, 45);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(48, 14);
            this.labelControl11.TabIndex = 31;
            this.labelControl11.Text = "日后撤权";
            // 
            // labelControl15
            // 
            this.labelControl15.Location = new System.Drawing.Point(10, 69);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(72, 14);
            this.labelControl15.TabIndex = 33;
            this.labelControl15.Text = "每日计算时间";
            // 
            // txtWhenDel
            // 
            this.txtWhenDel.EditValue = "20";
            this.txtWhenDel.Location = new System.Drawing.Point(83, 41);
            this.txtWhenDel.Name = "txtWhenDel";
            this.txtWhenDel.Properties.Mask.EditMask = "f0";
            this.txtWhenDel.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtWhenDel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtWhenDel.Size = new System.Drawing.Size(46, 21);
            this.txtWhenDel.TabIndex = 32;
            // 
            // labelControl20
            // 
            this.labelControl20.Location = new System.Drawing.Point(10, 21);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(48, 14);
            this.labelControl20.TabIndex = 27;
            this.labelControl20.Text = "成份上市";
            // 
            // txtCalTime
            // 
            this.txtCalTime.EditValue = new decimal(new int[] {
            18,
            0,
            0,
            0});
            this.txtCalTime.Location = new System.Drawing.Point(83, 66);
            this.txtCalTime.Name = "txtCalTime";
            this.txtCalTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtCalTime.Properties.DisplayFormat.FormatString = "t";
            this.txtCalTime.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtCalTime.Properties.EditFormat.FormatString = "t";
            this.txtCalTime.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtCalTime.Properties.IsFloatValue = false;
            this.txtCalTime.Properties.Mask.EditMask = "t";
            this.txtCalTime.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.txtCalTime.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtCalTime.Size = new System.Drawing.Size(46, 21);
            this.txtCalTime.TabIndex = 34;
            // 
            // labelControl21
            // 
            this.labelControl21.Location = new System.Drawing.Point(131, 21);
            this.labelControl21.Name = "labelControl21";
            this.labelControl21.Size = new System.Drawing.Size(96, 14);
            this.labelControl21.TabIndex = 28;
            this.labelControl21.Text = "日后计入指数计算";
            // 
            // labelControl22
            // 
            this.labelControl22.Location = new System.Drawing.Point(10, 45);
            this.labelControl22.Name = "labelControl22";
            this.labelControl22.Size = new System.Drawing.Size(48, 14);
            this.labelControl22.TabIndex = 30;
            this.labelControl22.Text = "成份停牌";
            // 
            // txtWhenAdd
            // 
            this.txtWhenAdd.EditValue = "10";
            this.txtWhenAdd.Location = new System.Drawing.Point(83, 19);
            this.txtWhenAdd.Name = "txtWhenAdd";
            this.txtWhenAdd.Properties.Mask.EditMask = "f0";
            this.txtWhenAdd.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtWhenAdd.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.txtWhenAdd.Size = new System.Drawing.Size(46, 21);
            this.txtWhenAdd.TabIndex = 29;
            // 
            // groupControl5
            // 
            this.groupControl5.Controls.Add(this.rgFund);
            this.groupControl5.Controls.Add(this.rgBond);
            this.groupControl5.Location = new System.Drawing.Point(0, 107);
            this.groupControl5.Margin = new System.Windows.Forms.Padding(0);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(551, 53);
            this.groupControl5.TabIndex = 21;
            this.groupControl5.Text = "价格规则";
            // 
            // rgFund
            // 
            this.rgFund.Dock = System.Windows.Forms.DockStyle.Right;
            this.rgFund.EditValue = ((short)(0));
            this.rgFund.Location = new System.Drawing.Point(373, 23);
            this.rgFund.Name = "rgFund";
            this.rgFund.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgFund.Properties.Appearance.Options.UseBackColor = true;
            this.rgFund.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgFund.Properties.Columns = 2;
            this.rgFund.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(0)), "基金价格"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(1)), "基金净值")});
            this.rgFund.Size = new System.Drawing.Size(176, 28);
            this.rgFund.TabIndex = 3;
            // 
            // rgBond
            // 
            this.rgBond.Dock = System.Windows.Forms.DockStyle.Left;
            this.rgBond.EditValue = ((short)(0));
            this.rgBond.Location = new System.Drawing.Point(2, 23);
            this.rgBond.Name = "rgBond";
            this.rgBond.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgBond.Properties.Appearance.Options.UseBackColor = true;
            this.rgBond.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgBond.Properties.Columns = 2;
            this.rgBond.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(0)), "债券全价"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(1)), "债券净值")});
            this.rgBond.Size = new System.Drawing.Size(176, 28);
            this.rgBond.TabIndex = 1;
            // 
            // groupControlWeight
            // 
            this.groupControlWeight.Controls.Add(this.radioGroupWeight);
            this.groupControlWeight.Controls.Add(this.labelControl9);
            this.groupControlWeight.Location = new System.Drawing.Point(0, 0);
            this.groupControlWeight.Margin = new System.Windows.Forms.Padding(0);
            this.groupControlWeight.Name = "groupControlWeight";
            this.groupControlWeight.Size = new System.Drawing.Size(551, 107);
            this.groupControlWeight.TabIndex = 19;
            this.groupControlWeight.Text = "权重规则";
            // 
            // radioGroupWeight
            // 
            this.radioGroupWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioGroupWeight.EditValue = 0;
            this.radioGroupWeight.Location = new System.Drawing.Point(2, 23);
            this.radioGroupWeight.Name = "radioGroupWeight";
            this.radioGroupWeight.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupWeight.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupWeight.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupWeight.Properties.Columns = 3;
            this.radioGroupWeight.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.radioGroupWeight.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "总股本"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "总股本(上证综治规则)"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "流通股本"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(3, "等比例权数"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(4, "自定义权数")});
            this.radioGroupWeight.Size = new System.Drawing.Size(547, 56);
            this.radioGroupWeight.TabIndex = 1;
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelControl9.Appearance.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl9.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelControl9.Location = new System.Drawing.Point(2, 79);
            this.labelControl9.Margin = new System.Windows.Forms.Padding(0);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(547, 26);
            this.labelControl9.TabIndex = 3;
            this.labelControl9.Text = "*总股份对于股票是对应上市公司总股本，对于基金是总份额，对于债券是发行额，对于证券是流通份数。\r\n";
            // 
            // WeightNumRuleZone
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.Controls.Add(this.groupControl4);
            this.Controls.Add(this.groupControl5);
            this.Controls.Add(this.groupControlWeight);
            this.Name = "WeightNumRuleZone";
            this.Size = new System.Drawing.Size(551, 300);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLeft.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWhenRevert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWhenDel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWhenAdd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgFund.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgBond.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlWeight)).EndInit();
            this.groupControlWeight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupWeight.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
