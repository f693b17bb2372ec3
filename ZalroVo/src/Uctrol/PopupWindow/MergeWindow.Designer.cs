using ZalroVo.Utility;
using ZalroVo.Uctrol.CustomUserControl;

namespace ZalroVo.Uctrol.PopupWindow
{
    partial class MergeWindow
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeWindow));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this._customSpin = new SetCustomSpin();
            this.lblAimIndicaotorID = new DevExpress.XtraEditors.LabelControl();
            this.chkIsContinous = new DevExpress.XtraEditors.CheckEdit();
            this.chkIsUserTimeStart = new DevExpress.XtraEditors.CheckEdit();
            this.ddlSameFrequencyIndicators = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOption = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsContinous.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsUserTimeStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlSameFrequencyIndicators.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = StyleHelper.BackgroudColor;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Controls.Add(this._customSpin);
            this.panelControl1.Controls.Add(this.lblAimIndicaotorID);
            this.panelControl1.Controls.Add(this.chkIsUserTimeStart);
            this.panelControl1.Controls.Add(this.ddlSameFrequencyIndicators);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Location = new System.Drawing.Point(33, 39);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(351, 112);
            this.panelControl1.TabIndex = 0;
            // 
            // _customSpin
            // 
            this._customSpin.Location = new System.Drawing.Point(140, 75);
            this._customSpin.Margin = new System.Windows.Forms.Padding(0);
            this._customSpin.Name = "_customSpin";
            this._customSpin.DisplayText = "";
            this._customSpin.Size = new System.Drawing.Size(98, 22);
            // 
            // lblAimIndicaotorID
            // 
            this.lblAimIndicaotorID.Location = new System.Drawing.Point(17, 45);
            this.lblAimIndicaotorID.Name = "lblAimIndicaotorID";
            this.lblAimIndicaotorID.Size = new System.Drawing.Size(70, 14);
            this.lblAimIndicaotorID.TabIndex = 5;
            this.lblAimIndicaotorID.Text = "labelControl2";
            // 
            // chkIsContinous
            // 
            this.chkIsContinous.Location = new System.Drawing.Point(17, 85);
            this.chkIsContinous.Name = "chkIsContinous";
            this.chkIsContinous.Properties.Caption = "连续";
            this.chkIsContinous.Size = new System.Drawing.Size(49, 19);
            this.chkIsContinous.TabIndex = 4;
            // 
            // chkIsUserTimeStart
            // 
            this.chkIsUserTimeStart.Location = new System.Drawing.Point(140, 43);
            this.chkIsUserTimeStart.Margin = new System.Windows.Forms.Padding(0);
            this.chkIsUserTimeStart.Name = "chkIsUserTimeStart";
            this.chkIsUserTimeStart.Properties.Caption = "观察值起始于";
            this.chkIsUserTimeStart.Size = new System.Drawing.Size(101, 19);
            this.chkIsUserTimeStart.TabIndex = 2;
            this.chkIsUserTimeStart.CheckedChanged += new System.EventHandler(this.chkIsUserTimeStart_CheckedChanged);
            // 
            // ddlSameFrequencyIndicators
            // 
            this.ddlSameFrequencyIndicators.Location = new System.Drawing.Point(121, 15);
            this.ddlSameFrequencyIndicators.Name = "ddlSameFrequencyIndicators";
            this.ddlSameFrequencyIndicators.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlSameFrequencyIndicators.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ddlSameFrequencyIndicators.Size = new System.Drawing.Size(217, 20);
            this.ddlSameFrequencyIndicators.TabIndex = 1;
            this.ddlSameFrequencyIndicators.SelectedIndexChanged += new System.EventHandler(this.ddlSameFrequencyIndicators_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(17, 18);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "合并指标";
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnConfirm.Location = new System.Drawing.Point(56, 193);
            this.btnConfirm.Margin = new System.Windows.Forms.Padding(64, 3, 3, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(91, 20);
            this.btnConfirm.TabIndex = 18;
            this.btnConfirm.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.Location = new System.Drawing.Point(163, 193);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(91, 20);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "取消";
            // 
            // btnOption
            // 
            this.btnOption.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOption.Location = new System.Drawing.Point(270, 193);
            this.btnOption.Name = "btnOption";
            this.btnOption.Size = new System.Drawing.Size(91, 20);
            this.btnOption.TabIndex = 20;
            this.btnOption.Text = "选项";
            // 
            // MergeWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(417, 236);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOption);
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MergeWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "指标合并";
            this.Text = "指标合并";
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsContinous.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsUserTimeStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlSameFrequencyIndicators.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit ddlSameFrequencyIndicators;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkIsContinous;
        private DevExpress.XtraEditors.CheckEdit chkIsUserTimeStart;
        private DevExpress.XtraEditors.SimpleButton btnConfirm;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOption;
        private DevExpress.XtraEditors.LabelControl lblAimIndicaotorID;
        private SetCustomSpin _customSpin;
    }
}
