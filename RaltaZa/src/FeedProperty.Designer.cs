namespace RaltaZa
{
    partial class FeedProperty
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labUpdateTimeFromRSS;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labFeedName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        public DevExpress.XtraEditors.TextEdit txtCustomName;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labUri;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private System.Windows.Forms.TextBox txtDescription;
        private DevExpress.XtraEditors.LabelControl labDateTime;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private RSSButton rssButtonOK;
        private RSSButton rssButtonCancel;
        private DevExpress.XtraEditors.CheckEdit checkEditNoUpdate;
        private DevExpress.XtraEditors.CheckEdit checkEditCustomUpdate;
        private DevExpress.XtraEditors.CheckEdit checkEditAdviceUpdate;
        private DevExpress.XtraEditors.SpinEdit spinEditCustomUpdate;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labErrorMessage;
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (groupControl1 != null)
                {
                    groupControl1.Dispose();
                }

                if (labelControl1 != null)
                {
                    labelControl1.Dispose();
                }

                if (labFeedName != null)
                {
                    labFeedName.Dispose();
                }

                if (labelControl2 != null)
                {
                    labelControl2.Dispose();
                }

                if (txtCustomName != null)
                {
                    txtCustomName.Dispose();
                }
                if (labelControl4 != null)
                {
                    labelControl4.Dispose();
                }
                if (labUri != null)
                {
                    labUri.Dispose();
                }
                if (labelControl3 != null)
                {
                    labelControl3.Dispose();
                }
                if (txtDescription != null)
                {
                    txtDescription.Dispose();
                }
                if (labDateTime != null)
                {
                    labDateTime.Dispose();
                }
                if (labelControl5 != null)
                {
                    labelControl5.Dispose();
                }
                if (groupControl2 != null)
                {
                    groupControl2.Dispose();
                }
                if (labelControl6 != null)
                {
                    labelControl6.Dispose();
                }
                if (labelControl7 != null)
                {
                    labelControl7.Dispose();
                }
                if (labelControl9 != null)
                {
                    labelControl9.Dispose();
                }
                if (labUpdateTimeFromRSS != null)
                {
                    labUpdateTimeFromRSS.Dispose();
                }
                if (labelControl8 != null)
                {
                    labelControl8.Dispose();
                }
                if (labelControl10 != null)
                {
                    labelControl10.Dispose();
                }
                if (labelControl11 != null)
                {
                    labelControl11.Dispose();
                }
                if (rssButtonOK != null)
                {
                    rssButtonOK.Dispose();
                }
                if (rssButtonCancel != null)
                {
                    rssButtonCancel.Dispose();
                }
                if (checkEditNoUpdate != null)
                {
                    checkEditNoUpdate.Dispose();
                }
                if (checkEditCustomUpdate != null)
                {
                    checkEditCustomUpdate.Dispose();
                }
                if (checkEditAdviceUpdate != null)
                {
                    checkEditAdviceUpdate.Dispose();
                }
                if (spinEditCustomUpdate != null)
                {
                    spinEditCustomUpdate.Dispose();
                }
                if (labErrorMessage != null)
                {
                    labErrorMessage.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                LanraVel.LogWriter.Write("阅读器FeedProperty", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.appException);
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
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labErrorMessage = new DevExpress.XtraEditors.LabelControl();
            this.labDateTime = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labUri = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labFeedName = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtCustomName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.spinEditCustomUpdate = new DevExpress.XtraEditors.SpinEdit();
            this.checkEditCustomUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditAdviceUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditNoUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labUpdateTimeFromRSS = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.rssButtonCancel = new RSSButton();
            this.rssButtonOK = new RSSButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditCustomUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCustomUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAdviceUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditNoUpdate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labErrorMessage);
            this.groupControl1.Controls.Add(this.labDateTime);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.txtDescription);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.labUri);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.labFeedName);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.txtCustomName);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(454, 250);
            this.groupControl1.TabIndex = 0;
            this.groupControl1.Text = "属性";
            // 
            // labErrorMessage
            // 
            this.labErrorMessage.Appearance.ForeColor = System.Drawing.Color.Red;
            this.labErrorMessage.Location = new System.Drawing.Point(365, 27);
            this.labErrorMessage.Name = "labErrorMessage";
            this.labErrorMessage.Size = new System.Drawing.Size(76, 14);
            this.labErrorMessage.TabIndex = 10;
            this.labErrorMessage.Text = "名称不能为空!";
            this.labErrorMessage.Visible = false;
            // 
            // labDateTime
            // 
            this.labDateTime.Location = new System.Drawing.Point(100, 222);
            this.labDateTime.Name = "labDateTime";
            this.labDateTime.Size = new System.Drawing.Size(0, 14);
            this.labDateTime.TabIndex = 9;
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(13, 222);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(76, 14);
            this.labelControl5.TabIndex = 8;
            this.labelControl5.Text = "最后更新时间:";
            // 
            // txtDescription
            // 
            this.txtDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(247)))));
            this.txtDescription.Location = new System.Drawing.Point(100, 123);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            this.txtDescription.Size = new System.Drawing.Size(257, 80);
            this.txtDescription.TabIndex = 7;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(13, 124);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(28, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "说明:";
            // 
            // labUri
            // 
            this.labUri.Location = new System.Drawing.Point(100, 93);
            this.labUri.Name = "labUri";
            this.labUri.Size = new System.Drawing.Size(0, 14);
            this.labUri.TabIndex = 5;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(13, 93);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(28, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "位置:";
            // 
            // labFeedName
            // 
            this.labFeedName.Location = new System.Drawing.Point(100, 63);
            this.labFeedName.Name = "labFeedName";
            this.labFeedName.Size = new System.Drawing.Size(0, 14);
            this.labFeedName.TabIndex = 3;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(13, 63);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(52, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "频道名称:";
            // 
            // txtCustomName
            // 
            this.txtCustomName.Location = new System.Drawing.Point(100, 24);
            this.txtCustomName.Name = "txtCustomName";
            this.txtCustomName.Size = new System.Drawing.Size(257, 21);
            this.txtCustomName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(13, 27);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(64, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "自定义名称:";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.spinEditCustomUpdate);
            this.groupControl2.Controls.Add(this.checkEditCustomUpdate);
            this.groupControl2.Controls.Add(this.checkEditAdviceUpdate);
            this.groupControl2.Controls.Add(this.checkEditNoUpdate);
            this.groupControl2.Controls.Add(this.labelControl11);
            this.groupControl2.Controls.Add(this.labelControl10);
            this.groupControl2.Controls.Add(this.labelControl9);
            this.groupControl2.Controls.Add(this.labUpdateTimeFromRSS);
            this.groupControl2.Controls.Add(this.labelControl8);
            this.groupControl2.Controls.Add(this.labelControl7);
            this.groupControl2.Controls.Add(this.labelControl6);
            this.groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl2.Location = new System.Drawing.Point(0, 250);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(454, 215);
            this.groupControl2.TabIndex = 1;
            this.groupControl2.Text = "更新";
            // 
            // spinEditCustomUpdate
            // 
            this.spinEditCustomUpdate.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinEditCustomUpdate.Location = new System.Drawing.Point(155, 166);
            this.spinEditCustomUpdate.Name = "spinEditCustomUpdate";
            this.spinEditCustomUpdate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditCustomUpdate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEditCustomUpdate.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.spinEditCustomUpdate.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinEditCustomUpdate.Size = new System.Drawing.Size(63, 21);
            this.spinEditCustomUpdate.TabIndex = 12;
            // 
            // checkEditCustomUpdate
            // 
            this.checkEditCustomUpdate.Location = new System.Drawing.Point(11, 144);
            this.checkEditCustomUpdate.Name = "checkEditCustomUpdate";
            this.checkEditCustomUpdate.Properties.Caption = "自定义时间更新";
            this.checkEditCustomUpdate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditCustomUpdate.Properties.RadioGroupIndex = 1;
            this.checkEditCustomUpdate.Size = new System.Drawing.Size(110, 19);
            this.checkEditCustomUpdate.TabIndex = 11;
            this.checkEditCustomUpdate.TabStop = false;
            // 
            // checkEditAdviceUpdate
            // 
            this.checkEditAdviceUpdate.Location = new System.Drawing.Point(11, 82);
            this.checkEditAdviceUpdate.Name = "checkEditAdviceUpdate";
            this.checkEditAdviceUpdate.Properties.Caption = "根据发行商建议更新";
            this.checkEditAdviceUpdate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditAdviceUpdate.Properties.RadioGroupIndex = 1;
            this.checkEditAdviceUpdate.Size = new System.Drawing.Size(137, 19);
            this.checkEditAdviceUpdate.TabIndex = 10;
            this.checkEditAdviceUpdate.TabStop = false;
            // 
            // checkEditNoUpdate
            // 
            this.checkEditNoUpdate.Location = new System.Drawing.Point(11, 37);
            this.checkEditNoUpdate.Name = "checkEditNoUpdate";
            this.checkEditNoUpdate.Properties.Caption = "不自动更新";
            this.checkEditNoUpdate.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditNoUpdate.Properties.RadioGroupIndex = 1;
            this.checkEditNoUpdate.Size = new System.Drawing.Size(89, 19);
            this.checkEditNoUpdate.TabIndex = 9;
            this.checkEditNoUpdate.TabStop = false;
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(224, 169);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(125, 14);
            this.labelControl11.TabIndex = 8;
            this.labelControl11.Text = "分钟。(最小值为1分钟)";
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(72, 169);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(76, 14);
            this.labelControl10.TabIndex = 6;
            this.labelControl10.Text = "更新间隔时间:";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(214, 124);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(36, 14);
            this.labelControl9.TabIndex = 5;
            this.labelControl9.Text = "分钟。";
            // 
            // labUpdateTimeFromRSS
            // 
            this.labUpdateTimeFromRSS.Location = new System.Drawing.Point(166, 124);
            this.labUpdateTimeFromRSS.Name = "labUpdateTimeFromRSS";
            this.labUpdateTimeFromRSS.Size = new System.Drawing.Size(0, 14);
            this.labUpdateTimeFromRSS.TabIndex = 4;
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(72, 124);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(88, 14);
            this.labelControl8.TabIndex = 3;
            this.labelControl8.Text = "发行商提供时间:";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(72, 104);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(285, 14);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "根据发行商的建议更新，更新时间由RSS发行商提供。";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(72, 62);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(204, 14);
            this.labelControl6.TabIndex = 1;
            this.labelControl6.Text = "不自动更新，由用户通过操作手动更新";
            // 
            // rssButtonCancel
            // 
            this.rssButtonCancel.Location = new System.Drawing.Point(282, 481);
            this.rssButtonCancel.Name = "rssButtonCancel";
            this.rssButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.rssButtonCancel.TabIndex = 3;
            this.rssButtonCancel.Text = "取消";
            this.rssButtonCancel.Click += new System.EventHandler(this.rssButtonCancel_Click);
            // 
            // rssButtonOK
            // 
            this.rssButtonOK.Location = new System.Drawing.Point(185, 481);
            this.rssButtonOK.Name = "rssButtonOK";
            this.rssButtonOK.Size = new System.Drawing.Size(75, 23);
            this.rssButtonOK.TabIndex = 2;
            this.rssButtonOK.Text = "确定";
            this.rssButtonOK.Click += new System.EventHandler(this.rssButtonOK_Click);
            // 
            // FeedProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(236)))), ((int)(((byte)(239)))));
            this.ClientSize = new System.Drawing.Size(454, 519);
            this.Controls.Add(this.rssButtonCancel);
            this.Controls.Add(this.rssButtonOK);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FeedProperty";
            this.Text = "订阅属性";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditCustomUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCustomUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAdviceUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditNoUpdate.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
