namespace QualaFen.CustomControls.Controls
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;

    public class BondRuleZoneControl : RuleZoneControlBase
    {
        private CheckEdit checkEdit1;
        private IContainer components = null;
        private GroupControl groupControl1;//其他规则
        private GroupControl groupControl2;
        private GroupControl groupControlWeight;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;//月剔除期限
        private LabelControl labelControl4;//剩余期限
        private RadioGroup radioGroup1;
        private RadioGroup radioGroupWeight;
        private TextEdit textEdit1;
        private TextEdit textEdit2;

        public BondRuleZoneControl()
        {
            this.InitializeComponent();
            this.radioGroupWeight.SelectedIndexChanged += new EventHandler(this.radioGroupWeight_SelectedIndexChanged);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.checkEdit1 != null)
            {
                this.checkEdit1.Dispose();
            }
            if (this.radioGroup1 != null)
            {
                this.radioGroup1.Dispose();
            }
            if (this.textEdit1 != null)
            {
                this.textEdit1.Dispose();
            }
            if (this.labelControl2 != null)
            {
                this.labelControl2.Dispose();
            }
            if (this.groupControlWeight != null)
            {
                this.groupControlWeight.Dispose();
            }
            if (this.radioGroupWeight != null)
            {
                this.radioGroupWeight.Dispose();
            }
            if (this.groupControl1 != null)
            {
                this.groupControl1.Dispose();
            }
            if (this.labelControl1 != null)
            {
                this.labelControl1.Dispose();
            }
            if (this.groupControl2 != null)
            {
                this.groupControl2.Dispose();
            }

            if (this.textEdit2 != null)
            {
                this.textEdit2.Dispose();
            }
            if (this.labelControl3 != null)
            {
                this.labelControl3.Dispose();
            }
            if (this.labelControl4 != null)
            {
                this.labelControl4.Dispose();
            }

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.checkEdit1 = new CheckEdit();
            this.radioGroup1 = new RadioGroup();
            this.textEdit1 = new TextEdit();
            this.labelControl2 = new LabelControl();
            this.groupControlWeight = new GroupControl();
            this.radioGroupWeight = new RadioGroup();
            this.groupControl1 = new GroupControl();
            this.textEdit2 = new TextEdit();
            this.labelControl3 = new LabelControl();
            this.labelControl4 = new LabelControl();
            this.labelControl1 = new LabelControl();
            this.groupControl2 = new GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlWeight)).BeginInit();
            this.groupControlWeight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupWeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            base.SuspendLayout();
            // 
            // checkEdit1
            // 
            this.checkEdit1.EditValue = true;
            this.checkEdit1.Location = new System.Drawing.Point(14, 54);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "每日收盘后立即计算该指数";
            this.checkEdit1.Size = new System.Drawing.Size(184, 19);
            this.checkEdit1.TabIndex = 18;
            // 
            // radioGroup1
            // 
            this.radioGroup1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioGroup1.EditValue = ((short)(0));
            this.radioGroup1.Location = new System.Drawing.Point(2, 23);
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroup1.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroup1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroup1.Properties.Columns = 2;
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem((short)0, "债券全价"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem((short)1, "债券净值")});
            this.radioGroup1.Size = new System.Drawing.Size(547, 38);
            this.radioGroup1.TabIndex = 1;
            // 
            // textEdit1
            // 
            this.textEdit1.EditValue = "10";
            this.textEdit1.Location = new System.Drawing.Point(74, 27);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.textEdit1.Size = new System.Drawing.Size(56, 21);
            this.textEdit1.TabIndex = 15;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(132, 29);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(96, 14);
            this.labelControl2.TabIndex = 10;
            this.labelControl2.Text = "日后计入指数计算";
            // 
            // groupControlWeight
            // 
            this.groupControlWeight.Controls.Add(this.radioGroupWeight);
            this.groupControlWeight.Location = new System.Drawing.Point(-1, -1);
            this.groupControlWeight.Name = "groupControlWeight";
            this.groupControlWeight.Size = new System.Drawing.Size(551, 63);
            this.groupControlWeight.TabIndex = 7;
            this.groupControlWeight.Text = "权重规则";
            // 
            // radioGroupWeight
            // 
            this.radioGroupWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioGroupWeight.EditValue = ((short)(0));
            this.radioGroupWeight.Location = new System.Drawing.Point(2, 23);
            this.radioGroupWeight.Name = "radioGroupWeight";
            this.radioGroupWeight.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupWeight.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupWeight.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupWeight.Properties.Columns = 3;
            this.radioGroupWeight.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem((short)0, "发行额"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem((short)1, "等比例份数"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem((short)2, "自定义份数")});
            this.radioGroupWeight.Size = new System.Drawing.Size(547, 38);
            this.radioGroupWeight.TabIndex = 1;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.textEdit2);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.checkEdit1);
            this.groupControl1.Controls.Add(this.textEdit1);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Location = new System.Drawing.Point(-1, 125);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(551, 75);
            this.groupControl1.TabIndex = 8;
            this.groupControl1.Text = "其他规则";
            // 
            // textEdit2
            // 
            this.textEdit2.EditValue = "1";
            this.textEdit2.Location = new System.Drawing.Point(310, 27);
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.textEdit2.Size = new System.Drawing.Size(56, 21);
            this.textEdit2.TabIndex = 21;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(369, 29);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(60, 14);
            this.labelControl3.TabIndex = 20;
            this.labelControl3.Text = "月剔除期限";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(267, 29);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 19;
            this.labelControl4.Text = "剩余期限";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(14, 29);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 9;
            this.labelControl1.Text = "成份上市";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.radioGroup1);
            this.groupControl2.Location = new System.Drawing.Point(-1, 62);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(551, 63);
            this.groupControl2.TabIndex = 9;
            this.groupControl2.Text = "价格规则";
            // 
            // BondRuleZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(214, 214, 214);
            this.Controls.Add(this.groupControlWeight);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.groupControl2);
            this.Name = "BondRuleZoneControl";
            this.Size = new System.Drawing.Size(551, 200);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlWeight)).EndInit();
            this.groupControlWeight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupWeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
