namespace EvvaTra
{
    partial class SetContrastParameter
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_levelDatas!=null)
                    _levelDatas.Clear();
                if (_valueDatas!=null)
                    _valueDatas.Clear();
                if (chConstrast != null)
                    chConstrast.Dispose();
                if (btnCancel != null)
                    btnCancel.Dispose();
                if (btnOK != null)
                    btnOK.Dispose();
                if (groupControl1 != null)
                    groupControl1.Dispose();
                if (chLevel3!=null)
                    chLevel3.Dispose();
                if (chLevel4!=null)
                    chLevel4.Dispose();
                if (chLevel2!=null)
                    chLevel2.Dispose();
                if (chLevel1!=null)
                    chLevel1.Dispose();
                if (labelControl6 != null)
                    labelControl6.Dispose();
                if (groupControl2 != null)
                    groupControl2.Dispose();
                if (spEndDate != null)
                    spEndDate.Dispose();
                if (spStartDate != null)
                    spStartDate.Dispose();
                if (labelControl4 != null)
                    labelControl4.Dispose();
                if (labelControl3 != null)
                    labelControl3.Dispose();
                if (labelControl5 != null)
                    labelControl5.Dispose();
                if (labelControl2 != null)
                    labelControl2.Dispose();
                if (labelControl1 != null)
                    labelControl1.Dispose();
                if (labelControl12 != null)
                    labelControl12.Dispose();
                if (groupControl3 != null)
                    groupControl3.Dispose();
                if (chIndustry4 != null)
                    chIndustry4.Dispose();
                if (chIndustry3 != null)
                    chIndustry3.Dispose();
                if (chIndustry2 != null)
                    chIndustry2.Dispose();
                if (chIndustry1 != null)
                    chIndustry1.Dispose();
                if (labelControl13 != null)
                    labelControl13.Dispose();
                if (groupControl4 != null)
                    groupControl4.Dispose();
                if (chValue1 != null)
                    chValue1.Dispose();
                if (chValue5 != null)
                    chValue5.Dispose();
                if (chValue4 != null)
                    chValue4.Dispose();
                if (chValue3 != null)
                    chValue3.Dispose();
                if (chValue2 != null)
                    chValue2.Dispose();
                if (labelControl7 != null)
                    labelControl7.Dispose();
                if (panelControl1 != null)
                    panelControl1.Dispose();
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write("企业绩效评价：dispose--", ex.Message + System.Environment.NewLine + ex.StackTrace, LanraVel.LogScope.Debug);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.chConstrast = new DevExpress.XtraEditors.CheckEdit();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.chLevel3 = new System.Windows.Forms.CheckBox();
            this.chLevel4 = new System.Windows.Forms.CheckBox();
            this.chLevel2 = new System.Windows.Forms.CheckBox();
            this.chLevel1 = new System.Windows.Forms.CheckBox();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.spEndDate = new DevExpress.XtraEditors.SpinEdit();
            this.spStartDate = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.chIndustry4 = new DevExpress.XtraEditors.CheckEdit();
            this.chIndustry3 = new DevExpress.XtraEditors.CheckEdit();
            this.chIndustry2 = new DevExpress.XtraEditors.CheckEdit();
            this.chIndustry1 = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.chValue1 = new DevExpress.XtraEditors.CheckEdit();
            this.chValue5 = new DevExpress.XtraEditors.CheckEdit();
            this.chValue4 = new DevExpress.XtraEditors.CheckEdit();
            this.chValue3 = new DevExpress.XtraEditors.CheckEdit();
            this.chValue2 = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.chConstrast.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spEndDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spStartDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chIndustry4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chIndustry3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chIndustry2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chIndustry1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chValue1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chValue5.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chValue4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chValue3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chValue2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chConstrast
            // 
            this.chConstrast.Location = new System.Drawing.Point(14, 281);
            this.chConstrast.Name = "chConstrast";
            this.chConstrast.Properties.Caption = "年度同比";
            this.chConstrast.Size = new System.Drawing.Size(75, 19);
            this.chConstrast.TabIndex = 2;
            this.chConstrast.Tag = "1";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(334, 277);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(199, 277);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.groupControl1.Appearance.Options.UseBackColor = true;
            this.groupControl1.Controls.Add(this.chLevel3);
            this.groupControl1.Controls.Add(this.chLevel4);
            this.groupControl1.Controls.Add(this.chLevel2);
            this.groupControl1.Controls.Add(this.chLevel1);
            this.groupControl1.Location = new System.Drawing.Point(10, 12);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.ShowCaption = false;
            this.groupControl1.Size = new System.Drawing.Size(398, 50);
            this.groupControl1.TabIndex = 6;
            this.groupControl1.Text = "groupControl1";
            // 
            // chLevel3
            // 
            this.chLevel3.AutoSize = true;
            this.chLevel3.Checked = true;
            this.chLevel3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chLevel3.Location = new System.Drawing.Point(206, 18);
            this.chLevel3.Name = "chLevel3";
            this.chLevel3.Size = new System.Drawing.Size(48, 16);
            this.chLevel3.TabIndex = 3;
            this.chLevel3.Text = "三级";
            this.chLevel3.UseVisualStyleBackColor = true;
            // 
            // chLevel4
            // 
            this.chLevel4.AutoSize = true;
            this.chLevel4.Checked = true;
            this.chLevel4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chLevel4.Location = new System.Drawing.Point(312, 19);
            this.chLevel4.Name = "chLevel4";
            this.chLevel4.Size = new System.Drawing.Size(48, 16);
            this.chLevel4.TabIndex = 4;
            this.chLevel4.Text = "四级";
            this.chLevel4.UseVisualStyleBackColor = true;
            // 
            // chLevel2
            // 
            this.chLevel2.AutoSize = true;
            this.chLevel2.Checked = true;
            this.chLevel2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chLevel2.Location = new System.Drawing.Point(111, 18);
            this.chLevel2.Name = "chLevel2";
            this.chLevel2.Size = new System.Drawing.Size(48, 16);
            this.chLevel2.TabIndex = 1;
            this.chLevel2.Text = "二级";
            this.chLevel2.UseVisualStyleBackColor = true;
            // 
            // chLevel1
            // 
            this.chLevel1.AutoSize = true;
            this.chLevel1.Checked = true;
            this.chLevel1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chLevel1.Location = new System.Drawing.Point(12, 18);
            this.chLevel1.Name = "chLevel1";
            this.chLevel1.Size = new System.Drawing.Size(48, 16);
            this.chLevel1.TabIndex = 2;
            this.chLevel1.Text = "一级";
            this.chLevel1.UseVisualStyleBackColor = true;
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(22, 5);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 7;
            this.labelControl6.Text = "行业级别";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.spEndDate);
            this.groupControl2.Controls.Add(this.spStartDate);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.labelControl3);
            this.groupControl2.Controls.Add(this.labelControl5);
            this.groupControl2.Controls.Add(this.labelControl2);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Location = new System.Drawing.Point(10, 74);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.ShowCaption = false;
            this.groupControl2.Size = new System.Drawing.Size(398, 50);
            this.groupControl2.TabIndex = 6;
            this.groupControl2.Text = "groupControl1";
            // 
            // spEndDate
            // 
            this.spEndDate.EditValue = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.spEndDate.Location = new System.Drawing.Point(262, 21);
            this.spEndDate.Name = "spEndDate";
            this.spEndDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spEndDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spEndDate.Properties.Mask.EditMask = "d";
            this.spEndDate.Properties.MaxValue = new decimal(new int[] {
            2100,
            0,
            0,
            0});
            this.spEndDate.Properties.MinValue = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.spEndDate.Size = new System.Drawing.Size(77, 20);
            this.spEndDate.TabIndex = 7;
            this.spEndDate.EditValueChanged += new System.EventHandler(this.spEndDate_EditValueChanged);
            this.spEndDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spEndDate_EditValueChanging);
            // 
            // spStartDate
            // 
            this.spStartDate.EditValue = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.spStartDate.Location = new System.Drawing.Point(70, 21);
            this.spStartDate.Name = "spStartDate";
            this.spStartDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spStartDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spStartDate.Properties.IsFloatValue = false;
            this.spStartDate.Properties.Mask.EditMask = "d";
            this.spStartDate.Properties.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.spStartDate.Properties.MinValue = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.spStartDate.Size = new System.Drawing.Size(77, 20);
            this.spStartDate.TabIndex = 8;
            this.spStartDate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spStartDate_EditValueChanging);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(208, 24);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(48, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "截止时间";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(178, 24);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(12, 14);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "至";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(351, 24);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(12, 14);
            this.labelControl5.TabIndex = 3;
            this.labelControl5.Text = "年";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(153, 24);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(12, 14);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "年";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(15, 21);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "起始时间";
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(22, 67);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(48, 14);
            this.labelControl12.TabIndex = 7;
            this.labelControl12.Text = "起止时间";
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.chIndustry4);
            this.groupControl3.Controls.Add(this.chIndustry3);
            this.groupControl3.Controls.Add(this.chIndustry2);
            this.groupControl3.Controls.Add(this.chIndustry1);
            this.groupControl3.Location = new System.Drawing.Point(11, 140);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.ShowCaption = false;
            this.groupControl3.Size = new System.Drawing.Size(398, 50);
            this.groupControl3.TabIndex = 6;
            this.groupControl3.Text = "groupControl1";
            // 
            // chIndustry4
            // 
            this.chIndustry4.Location = new System.Drawing.Point(284, 16);
            this.chIndustry4.Name = "chIndustry4";
            this.chIndustry4.Properties.Caption = "小型企业";
            this.chIndustry4.Size = new System.Drawing.Size(75, 19);
            this.chIndustry4.TabIndex = 7;
            this.chIndustry4.Tag = "003";
            // 
            // chIndustry3
            // 
            this.chIndustry3.Location = new System.Drawing.Point(190, 16);
            this.chIndustry3.Name = "chIndustry3";
            this.chIndustry3.Properties.Caption = "中型企业";
            this.chIndustry3.Size = new System.Drawing.Size(75, 19);
            this.chIndustry3.TabIndex = 8;
            this.chIndustry3.Tag = "002";
            // 
            // chIndustry2
            // 
            this.chIndustry2.Location = new System.Drawing.Point(91, 16);
            this.chIndustry2.Name = "chIndustry2";
            this.chIndustry2.Properties.Caption = "大型企业";
            this.chIndustry2.Size = new System.Drawing.Size(75, 19);
            this.chIndustry2.TabIndex = 5;
            this.chIndustry2.Tag = "001";
            // 
            // chIndustry1
            // 
            this.chIndustry1.EditValue = true;
            this.chIndustry1.Location = new System.Drawing.Point(10, 16);
            this.chIndustry1.Name = "chIndustry1";
            this.chIndustry1.Properties.Caption = "全行业";
            this.chIndustry1.Size = new System.Drawing.Size(63, 19);
            this.chIndustry1.TabIndex = 6;
            this.chIndustry1.Tag = "000";
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(22, 131);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(48, 14);
            this.labelControl13.TabIndex = 7;
            this.labelControl13.Text = "企业规模";
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.chValue1);
            this.groupControl4.Controls.Add(this.chValue5);
            this.groupControl4.Controls.Add(this.chValue4);
            this.groupControl4.Controls.Add(this.chValue3);
            this.groupControl4.Controls.Add(this.chValue2);
            this.groupControl4.Location = new System.Drawing.Point(10, 204);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.ShowCaption = false;
            this.groupControl4.Size = new System.Drawing.Size(398, 50);
            this.groupControl4.TabIndex = 6;
            this.groupControl4.Text = "groupControl1";
            // 
            // chValue1
            // 
            this.chValue1.Location = new System.Drawing.Point(10, 16);
            this.chValue1.Name = "chValue1";
            this.chValue1.Properties.Caption = "优秀值";
            this.chValue1.Size = new System.Drawing.Size(63, 19);
            this.chValue1.TabIndex = 11;
            this.chValue1.Tag = "1";
            // 
            // chValue5
            // 
            this.chValue5.Location = new System.Drawing.Point(298, 16);
            this.chValue5.Name = "chValue5";
            this.chValue5.Properties.Caption = "较差值";
            this.chValue5.Size = new System.Drawing.Size(62, 19);
            this.chValue5.TabIndex = 9;
            this.chValue5.Tag = "5";
            // 
            // chValue4
            // 
            this.chValue4.Location = new System.Drawing.Point(224, 16);
            this.chValue4.Name = "chValue4";
            this.chValue4.Properties.Caption = "较低值";
            this.chValue4.Size = new System.Drawing.Size(62, 19);
            this.chValue4.TabIndex = 10;
            this.chValue4.Tag = "4";
            // 
            // chValue3
            // 
            this.chValue3.EditValue = true;
            this.chValue3.Location = new System.Drawing.Point(152, 16);
            this.chValue3.Name = "chValue3";
            this.chValue3.Properties.Caption = "平均值";
            this.chValue3.Size = new System.Drawing.Size(65, 19);
            this.chValue3.TabIndex = 8;
            this.chValue3.Tag = "3";
            // 
            // chValue2
            // 
            this.chValue2.Location = new System.Drawing.Point(82, 16);
            this.chValue2.Name = "chValue2";
            this.chValue2.Properties.Caption = "良好值";
            this.chValue2.Size = new System.Drawing.Size(57, 19);
            this.chValue2.TabIndex = 7;
            this.chValue2.Tag = "2";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(19, 196);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(36, 14);
            this.labelControl7.TabIndex = 7;
            this.labelControl7.Text = "值类型";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.labelControl7);
            this.panelControl1.Controls.Add(this.chConstrast);
            this.panelControl1.Controls.Add(this.labelControl13);
            this.panelControl1.Controls.Add(this.btnOK);
            this.panelControl1.Controls.Add(this.labelControl12);
            this.panelControl1.Controls.Add(this.btnCancel);
            this.panelControl1.Controls.Add(this.groupControl1);
            this.panelControl1.Controls.Add(this.groupControl4);
            this.panelControl1.Controls.Add(this.groupControl2);
            this.panelControl1.Controls.Add(this.groupControl3);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(427, 318);
            this.panelControl1.TabIndex = 8;
            // 
            // SetContrastParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 318);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetContrastParameter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置参数";
            ((System.ComponentModel.ISupportInitialize)(this.chConstrast.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spEndDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spStartDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chIndustry4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chIndustry3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chIndustry2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chIndustry1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chValue1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chValue5.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chValue4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chValue3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chValue2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit chConstrast;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.CheckBox chLevel3;
        private System.Windows.Forms.CheckBox chLevel4;
        private System.Windows.Forms.CheckBox chLevel2;
        private System.Windows.Forms.CheckBox chLevel1;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.SpinEdit spEndDate;
        private DevExpress.XtraEditors.SpinEdit spStartDate;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.CheckEdit chIndustry4;
        private DevExpress.XtraEditors.CheckEdit chIndustry3;
        private DevExpress.XtraEditors.CheckEdit chIndustry2;
        private DevExpress.XtraEditors.CheckEdit chIndustry1;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.CheckEdit chValue1;
        private DevExpress.XtraEditors.CheckEdit chValue5;
        private DevExpress.XtraEditors.CheckEdit chValue4;
        private DevExpress.XtraEditors.CheckEdit chValue3;
        private DevExpress.XtraEditors.CheckEdit chValue2;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.PanelControl panelControl1;
    }
}
