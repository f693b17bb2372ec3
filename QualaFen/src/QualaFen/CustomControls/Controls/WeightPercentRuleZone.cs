/*
 * Moves index rule settings between editor controls and rule objects in both directions. Property
 * setters load an index's values into the radio groups, text boxes and spin editor, and getters
 * read them back. Getters map radio positions to enums by index and parse text boxes into two
 * cached rule objects. UpdateIndexInfo runs every getter and copies the results onto a
 * WeightPercentIndex, so any parse error appears at that call. The controls exist only after
 * InitializeComponent, which the constructor calls before wiring any event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RenviLin;

namespace QualaFen.CustomControls.Controls
{
	/// <summary>
	/// Settings panel that reads the weighting, rate and price rules and the constituent day counts
	/// and copies them onto a WeightPercentIndex.
	/// </summary>
	public class WeightPercentRuleZone : RuleZoneControlBase
	{
		/// <summary>
		/// One instance is kept for the life of the panel and refilled on each OtherRule read, so
		/// every read returns the same object, and anything holding an earlier result sees the
		/// later values.
		/// </summary>
		private OtherRule _otherRule = new OtherRule();
		/// <summary>
		/// Reused the same way by RateRule: each read overwrites and returns this one object.
		/// </summary>
		private RateRule _rateRule = new RateRule();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.GroupControl groupControlWeight;
		private DevExpress.XtraEditors.RadioGroup radioGroupWeight;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.TextEdit txtLeft;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.TextEdit txtWhenRevert;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.LabelControl labelControl12;
		private DevExpress.XtraEditors.TextEdit txtWhenDel;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SpinEdit txtCalTime;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.TextEdit txtWhenAdd;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.LabelControl labelControl10;
		private DevExpress.XtraEditors.TextEdit txtDaysOfYear;
		private DevExpress.XtraEditors.CheckEdit rbtnIsAfterTax;
		private DevExpress.XtraEditors.RadioGroup rgRate;
		private DevExpress.XtraEditors.GroupControl groupControl3;
		private DevExpress.XtraEditors.RadioGroup rgFund;
		private DevExpress.XtraEditors.RadioGroup rgBond;
		private DevExpress.XtraEditors.LabelControl labelControl14;
		/// <summary>
		/// The selected radio index is cast straight to the enum, so the item order in
		/// radioGroupWeight must match the WeightPercentRuleType values. With no item selected, the
		/// index is -1 and casts to -1.
		/// </summary>
		public WeightPercentRuleType WeightPerRule
		{
			get {
				return (WeightPercentRuleType)(radioGroupWeight.SelectedIndex);
			}

			set
			{
				radioGroupWeight.SelectedIndex = (int)value;
			}
		}

		/// <summary>
		/// Same index-to-enum mapping as WeightPerRule. Item 0 is full price and item 1 is net
		/// value, and PriceRule must follow that order.
		/// </summary>
		public PriceRule BondPriceRule
		{
			get {
				return (PriceRule)(rgBond.SelectedIndex);
			}
			set {
				rgBond.SelectedIndex = (int)value;
			}
		}

		/// <summary>
		/// Same position-to-enum mapping as BondPriceRule, applied to rgFund, whose first item is
		/// the price and second the net value.
		/// </summary>
		public PriceRule FundPriceRule
		{
			get
			{
				return (PriceRule)(rgFund.SelectedIndex);
			}
			set
			{
				rgFund.SelectedIndex = (int)value;
			}
		}

		/// <summary>
		/// Every read overwrites the cached object's fields from the text boxes. int.Parse throws
		/// FormatException on empty or non-numeric text, so a blank field fails the whole read.
		/// </summary>
		public OtherRule OtherRule
		{
			get
			{
				// Fields are filled in this order, so if a later text box fails to parse, the
				// earlier fields of the cached object are already overwritten.
				_otherRule.WhenAddAfterRelease = int.Parse(txtWhenAdd.Text);
				_otherRule.WhenRevert = int.Parse(txtWhenRevert.Text);
				_otherRule.WhenDelAferStop = int.Parse(txtWhenDel.Text);
				_otherRule.LeftLimitMonths = int.Parse(txtLeft.Text);

				// The fallback is 18:00 on day one of year one, and only the time of day is kept.
				// It stays in place whenever the editor text does not parse.
				DateTime val = new DateTime(1,1,1,18,0,0);
				_otherRule.CalTime = val;
				// The spin editor holds a whole hour of the day, such as the decimal 18.
				if (DateTime.TryParseExact(txtCalTime.EditValue.ToString(),"%H",System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None,out val))
				{
					// With only an hour in the pattern and DateTimeStyles.None, the date part
					// becomes the current date; for example, EditValue 18 gives the string "18"
					// and a result of today at 18:00.
					_otherRule.CalTime = val;
				}

				return _otherRule;
			}
			set
			{
				// Each count is written with ToString and read back by int.Parse in the getter, so
				// 10 becomes "10" and returns as 10.
				txtWhenAdd.Text = value.WhenAddAfterRelease.ToString();
				txtWhenRevert.Text = value.WhenRevert.ToString();
				txtWhenDel.Text = value.WhenDelAferStop.ToString();
				txtLeft.Text = value.LeftLimitMonths.ToString();
				// Only the hour survives the round trip: a CalTime of 18:30 loads as 18 and reads
				// back as 18:00.
				txtCalTime.EditValue = (decimal)value.CalTime.Hour;
			}
		}

		public RateRule RateRule
		{
			get
			{
				// Item 0 is compound and item 1 is simple, and RateCategory must keep that order.
				_rateRule.RateCategory = (RateCategory)(rgRate.SelectedIndex);
				_rateRule.IsAfterTaxRate = rbtnIsAfterTax.Checked;
				// int.Parse throws here as well if the day count is left empty.
				_rateRule.DaysOneYear = int.Parse(txtDaysOfYear.Text);
				return _rateRule;
			}
			set
			{
				// Writes the enum's integer straight into the radio index, the inverse of the
				// getter's cast, so a Simple category selects item 1.
				rgRate.SelectedIndex = (int)value.RateCategory;
				rbtnIsAfterTax.Checked = value.IsAfterTaxRate;
				txtDaysOfYear.Text = value.DaysOneYear.ToString();
			}
		}

		public WeightPercentRuleZone()
		{
			// InitializeComponent creates radioGroupWeight, so it must run before the handler is
			// attached; otherwise the field would still be null.
			InitializeComponent();

			radioGroupWeight.SelectedIndexChanged += new System.EventHandler(radioGroupWeight_SelectedIndexChanged);
		}

		/// <summary>
		/// Throws InvalidCastException unless the index is a WeightPercentIndex. OtherRule and
		/// RateRule are read fresh here, so any parse error surfaces at this call.
		/// </summary>
		public override void UpdateIndexInfo(CustomIndex index)
		{
			WeightPercentIndex wIndex = (WeightPercentIndex)index;
			wIndex.WeightPerRule = this.WeightPerRule;
			// Each of these reads refills the panel's cached rule object and hands that same
			// instance to the index.
			wIndex.OtherRule = this.OtherRule;
			wIndex.RateRule = this.RateRule;
			wIndex.BondPriceRule = this.BondPriceRule;
			wIndex.FundPriceRule = this.FundPriceRule;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child controls are disposed only by Dispose(), not from the finalizer thread.
			if (disposing)
			{
				// Each field is null-checked, so a panel whose InitializeComponent stopped partway
				// can still be disposed.
				if (groupControlWeight != null) groupControlWeight.Dispose();
				if (radioGroupWeight != null) radioGroupWeight.Dispose();
				if (groupControl1 != null) groupControl1.Dispose();
				if (labelControl5 != null) labelControl5.Dispose();
				if (txtLeft != null) txtLeft.Dispose();
				if (labelControl6 != null) labelControl6.Dispose();
				if (labelControl7 != null) labelControl7.Dispose();
				if (labelControl8 != null) labelControl8.Dispose();
				if (txtWhenRevert != null) txtWhenRevert.Dispose();
				if (labelControl13 != null) labelControl13.Dispose();
				if (labelControl3 != null) labelControl3.Dispose();
				if (labelControl12 != null) labelControl12.Dispose();
				if (txtWhenDel != null) txtWhenDel.Dispose();
				if (labelControl1 != null) labelControl1.Dispose();
				if (txtCalTime != null) txtCalTime.Dispose();
				if (labelControl2 != null) labelControl2.Dispose();
				if (labelControl4 != null) labelControl4.Dispose();
				if (txtWhenAdd != null) txtWhenAdd.Dispose();
				if (groupControl2 != null) groupControl2.Dispose();
				if (labelControl9 != null) labelControl9.Dispose();
				if (labelControl11 != null) labelControl11.Dispose();
				if (labelControl10 != null) labelControl10.Dispose();
				if (txtDaysOfYear != null) txtDaysOfYear.Dispose();
				if (rbtnIsAfterTax != null) rbtnIsAfterTax.Dispose();
				if (rgRate != null) rgRate.Dispose();
				if (groupControl3 != null) groupControl3.Dispose();
				if (rgFund != null) rgFund.Dispose();
				if (rgBond != null) rgBond.Dispose();
				if (labelControl14 != null) labelControl14.Dispose();
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base class is disposed last, after the child editors and the component
			// container.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.groupControlWeight = new DevExpress.XtraEditors.GroupControl();
			this.radioGroupWeight = new DevExpress.XtraEditors.RadioGroup();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.txtLeft = new DevExpress.XtraEditors.TextEdit();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.txtWhenRevert = new DevExpress.XtraEditors.TextEdit();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
			this.txtWhenDel = new DevExpress.XtraEditors.TextEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.txtCalTime = new DevExpress.XtraEditors.SpinEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.txtWhenAdd = new DevExpress.XtraEditors.TextEdit();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
			this.txtDaysOfYear = new DevExpress.XtraEditors.TextEdit();
			this.rbtnIsAfterTax = new DevExpress.XtraEditors.CheckEdit();
			this.rgRate = new DevExpress.XtraEditors.RadioGroup();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.rgFund = new DevExpress.XtraEditors.RadioGroup();
			this.rgBond = new DevExpress.XtraEditors.RadioGroup();
			((System.ComponentModel.ISupportInitialize)(this.groupControlWeight)).BeginInit();
			this.groupControlWeight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioGroupWeight.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtLeft.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWhenRevert.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWhenDel.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCalTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWhenAdd.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtDaysOfYear.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbtnIsAfterTax.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgRate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rgFund.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgBond.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// groupControlWeight
			// 
			this.groupControlWeight.Controls.Add(this.radioGroupWeight);
			this.groupControlWeight.Location = new System.Drawing.Point(0, 0);
			this.groupControlWeight.Margin = new System.Windows.Forms.Padding(0);
			this.groupControlWeight.Name = "groupControlWeight";
			this.groupControlWeight.Size = new System.Drawing.Size(551, 53);
			this.groupControlWeight.TabIndex = 18;
			this.groupControlWeight.Text = "权重规则";
			// 
			// radioGroupWeight
			// 
			this.radioGroupWeight.EditValue = 0;
			this.radioGroupWeight.Location = new System.Drawing.Point(12, 24);
			this.radioGroupWeight.Name = "radioGroupWeight";
			this.radioGroupWeight.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.radioGroupWeight.Properties.Appearance.Options.UseBackColor = true;
			this.radioGroupWeight.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.radioGroupWeight.Properties.Columns = 3;
			this.radioGroupWeight.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.radioGroupWeight.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "等权重"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "自定义权重")});
			this.radioGroupWeight.Size = new System.Drawing.Size(160, 27);
			this.radioGroupWeight.TabIndex = 1;
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.labelControl14);
			this.groupControl1.Controls.Add(this.labelControl5);
			this.groupControl1.Controls.Add(this.txtLeft);
			this.groupControl1.Controls.Add(this.labelControl6);
			this.groupControl1.Controls.Add(this.labelControl7);
			this.groupControl1.Controls.Add(this.labelControl8);
			this.groupControl1.Controls.Add(this.txtWhenRevert);
			this.groupControl1.Controls.Add(this.labelControl13);
			this.groupControl1.Controls.Add(this.labelControl3);
			this.groupControl1.Controls.Add(this.labelControl12);
			this.groupControl1.Controls.Add(this.txtWhenDel);
			this.groupControl1.Controls.Add(this.labelControl1);
			this.groupControl1.Controls.Add(this.txtCalTime);
			this.groupControl1.Controls.Add(this.labelControl2);
			this.groupControl1.Controls.Add(this.labelControl4);
			this.groupControl1.Controls.Add(this.txtWhenAdd);
			this.groupControl1.Location = new System.Drawing.Point(0, 204);
			this.groupControl1.Margin = new System.Windows.Forms.Padding(0);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(551, 122);
			this.groupControl1.TabIndex = 19;
			this.groupControl1.Text = "其他规则";
			// 
			// labelControl14
			// 
			this.labelControl14.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelControl14.Appearance.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.labelControl14.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl14.Location = new System.Drawing.Point(2, 94);
			this.labelControl14.Margin = new System.Windows.Forms.Padding(0);
			this.labelControl14.Name = "labelControl14";
			this.labelControl14.Size = new System.Drawing.Size(547, 39);
			this.labelControl14.TabIndex = 42;
			this.labelControl14.Text = "*上述内容对于指数和利率品种是无效的，其他品种如果没有对应属性，则视为选项约束不影响指数计算。\r\n\r\n";
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(403, 52);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(60, 14);
			this.labelControl5.TabIndex = 40;
			this.labelControl5.Text = "月剔除期限";
			// 
			// txtLeft
			// 
			this.txtLeft.EditValue = "10";
			this.txtLeft.Location = new System.Drawing.Point(355, 49);
			this.txtLeft.Name = "txtLeft";
			this.txtLeft.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.txtLeft.Size = new System.Drawing.Size(40, 21);
			this.txtLeft.TabIndex = 41;
			// 
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(293, 29);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(48, 14);
			this.labelControl6.TabIndex = 36;
			this.labelControl6.Text = "成份复牌";
			// 
			// labelControl7
			// 
			this.labelControl7.Location = new System.Drawing.Point(403, 29);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(48, 14);
			this.labelControl7.TabIndex = 37;
			this.labelControl7.Text = "日后复权";
			// 
			// labelControl8
			// 
			this.labelControl8.Location = new System.Drawing.Point(293, 52);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(48, 14);
			this.labelControl8.TabIndex = 39;
			this.labelControl8.Text = "剩余期限";
			// 
			// txtWhenRevert
			// 
			this.txtWhenRevert.EditValue = "2";
			this.txtWhenRevert.Location = new System.Drawing.Point(355, 26);
			this.txtWhenRevert.Name = "txtWhenRevert";
			this.txtWhenRevert.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.txtWhenRevert.Size = new System.Drawing.Size(40, 21);
			this.txtWhenRevert.TabIndex = 38;
			// 
			// labelControl13
			// 
			this.labelControl13.Location = new System.Drawing.Point(140, 73);
			this.labelControl13.Name = "labelControl13";
			this.labelControl13.Size = new System.Drawing.Size(53, 14);
			this.labelControl13.TabIndex = 35;
			this.labelControl13.Text = "[GWT+8]";
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(140, 51);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(48, 14);
			this.labelControl3.TabIndex = 31;
			this.labelControl3.Text = "日后撤权";
			// 
			// labelControl12
			// 
			this.labelControl12.Location = new System.Drawing.Point(12, 73);
			this.labelControl12.Name = "labelControl12";
			this.labelControl12.Size = new System.Drawing.Size(72, 14);
			this.labelControl12.TabIndex = 33;
			this.labelControl12.Text = "每日计算时间";
			// 
			// txtWhenDel
			// 
			this.txtWhenDel.EditValue = "20";
			this.txtWhenDel.Location = new System.Drawing.Point(93, 47);
			this.txtWhenDel.Name = "txtWhenDel";
			this.txtWhenDel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.txtWhenDel.Size = new System.Drawing.Size(40, 21);
			this.txtWhenDel.TabIndex = 32;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(12, 28);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(48, 14);
			this.labelControl1.TabIndex = 27;
			this.labelControl1.Text = "成份上市";
			// 
			// txtCalTime
			// 
			this.txtCalTime.EditValue = new decimal(new int[] {
            18,
            0,
            0,
            0});
			this.txtCalTime.Location = new System.Drawing.Point(93, 70);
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
			this.txtCalTime.Size = new System.Drawing.Size(40, 21);
			this.txtCalTime.TabIndex = 34;
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(140, 28);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(96, 14);
			this.labelControl2.TabIndex = 28;
			this.labelControl2.Text = "日后计入指数计算";
			// 
			// labelControl4
			// 
			this.labelControl4.Location = new System.Drawing.Point(12, 51);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(48, 14);
			this.labelControl4.TabIndex = 30;
			this.labelControl4.Text = "成份停牌";
			// 
			// txtWhenAdd
			// 
			this.txtWhenAdd.EditValue = "10";
			this.txtWhenAdd.Location = new System.Drawing.Point(93, 24);
			this.txtWhenAdd.Name = "txtWhenAdd";
			this.txtWhenAdd.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.txtWhenAdd.Size = new System.Drawing.Size(40, 21);
			this.txtWhenAdd.TabIndex = 29;
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.labelControl11);
			this.groupControl2.Controls.Add(this.labelControl10);
			this.groupControl2.Controls.Add(this.txtDaysOfYear);
			this.groupControl2.Controls.Add(this.rbtnIsAfterTax);
			this.groupControl2.Controls.Add(this.rgRate);
			this.groupControl2.Controls.Add(this.labelControl9);
			this.groupControl2.Location = new System.Drawing.Point(0, 53);
			this.groupControl2.Margin = new System.Windows.Forms.Padding(0);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Size = new System.Drawing.Size(551, 98);
			this.groupControl2.TabIndex = 20;
			this.groupControl2.Text = "利率规则";
			// 
			// labelControl11
			// 
			this.labelControl11.Location = new System.Drawing.Point(407, 37);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new System.Drawing.Size(36, 14);
			this.labelControl11.TabIndex = 6;
			this.labelControl11.Text = "天计算";
			// 
			// labelControl10
			// 
			this.labelControl10.Location = new System.Drawing.Point(307, 37);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(48, 14);
			this.labelControl10.TabIndex = 5;
			this.labelControl10.Text = "一年按照";
			// 
			// txtDaysOfYear
			// 
			this.txtDaysOfYear.EditValue = "365";
			this.txtDaysOfYear.Location = new System.Drawing.Point(361, 37);
			this.txtDaysOfYear.Name = "txtDaysOfYear";
			this.txtDaysOfYear.Properties.DisplayFormat.FormatString = "f0";
			this.txtDaysOfYear.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtDaysOfYear.Properties.EditFormat.FormatString = "f0";
			this.txtDaysOfYear.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtDaysOfYear.Properties.Mask.EditMask = "n0";
			this.txtDaysOfYear.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtDaysOfYear.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.txtDaysOfYear.Size = new System.Drawing.Size(40, 21);
			this.txtDaysOfYear.TabIndex = 4;
			// 
			// rbtnIsAfterTax
			// 
			this.rbtnIsAfterTax.Location = new System.Drawing.Point(225, 37);
			this.rbtnIsAfterTax.Name = "rbtnIsAfterTax";
			this.rbtnIsAfterTax.Properties.Caption = "税后利率";
			this.rbtnIsAfterTax.Size = new System.Drawing.Size(76, 19);
			this.rbtnIsAfterTax.TabIndex = 3;
			// 
			// rgRate
			// 
			this.rgRate.Dock = System.Windows.Forms.DockStyle.Left;
			this.rgRate.EditValue = ((short)(0));
			this.rgRate.Location = new System.Drawing.Point(2, 23);
			this.rgRate.Name = "rgRate";
			this.rgRate.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgRate.Properties.Appearance.Options.UseBackColor = true;
			this.rgRate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgRate.Properties.Columns = 2;
			this.rgRate.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(0)), "复利利率"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(1)), "单利利率")});
			this.rgRate.Size = new System.Drawing.Size(160, 60);
			this.rgRate.TabIndex = 1;
			// 
			// labelControl9
			// 
			this.labelControl9.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelControl9.Appearance.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.labelControl9.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControl9.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelControl9.Location = new System.Drawing.Point(2, 83);
			this.labelControl9.Margin = new System.Windows.Forms.Padding(0);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(547, 13);
			this.labelControl9.TabIndex = 2;
			this.labelControl9.Text = "*此栏是指数包含利率时的计算规则，如果构建指数中不含利率，则该栏目的选项计算不会使用。\r\n";
			// 
			// groupControl3
			// 
			this.groupControl3.Controls.Add(this.rgFund);
			this.groupControl3.Controls.Add(this.rgBond);
			this.groupControl3.Location = new System.Drawing.Point(0, 151);
			this.groupControl3.Margin = new System.Windows.Forms.Padding(0);
			this.groupControl3.Name = "groupControl3";
			this.groupControl3.Size = new System.Drawing.Size(551, 53);
			this.groupControl3.TabIndex = 21;
			this.groupControl3.Text = "价格规则";
			// 
			// rgFund
			// 
			this.rgFund.EditValue = ((short)(0));
			this.rgFund.Location = new System.Drawing.Point(285, 24);
			this.rgFund.Name = "rgFund";
			this.rgFund.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgFund.Properties.Appearance.Options.UseBackColor = true;
			this.rgFund.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgFund.Properties.Columns = 2;
			this.rgFund.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(0)), "基金价格"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(1)), "基金净值")});
			this.rgFund.Size = new System.Drawing.Size(160, 27);
			this.rgFund.TabIndex = 3;
			// 
			// rgBond
			// 
			this.rgBond.EditValue = ((short)(0));
			this.rgBond.Location = new System.Drawing.Point(12, 24);
			this.rgBond.Name = "rgBond";
			this.rgBond.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgBond.Properties.Appearance.Options.UseBackColor = true;
			this.rgBond.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgBond.Properties.Columns = 2;
			this.rgBond.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(0)), "债券全价"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((short)(1)), "债券净值")});
			this.rgBond.Size = new System.Drawing.Size(160, 27);
			this.rgBond.TabIndex = 1;
			// 
			// WeightPercentRuleZone
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
			this.Controls.Add(this.groupControlWeight);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.groupControl2);
			this.Controls.Add(this.groupControl3);
			this.Name = "WeightPercentRuleZone";
			this.Size = new System.Drawing.Size(551, 326);
			((System.ComponentModel.ISupportInitialize)(this.groupControlWeight)).EndInit();
			this.groupControlWeight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioGroupWeight.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtLeft.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWhenRevert.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWhenDel.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCalTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtWhenAdd.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.groupControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtDaysOfYear.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbtnIsAfterTax.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgRate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rgFund.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgBond.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
