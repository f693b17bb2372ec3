using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WellaNia.XtraEditors;
using TalreRo.SpecialCommon;

namespace TalreRo.BaseControls.Items
{
    public partial class SCGroupCombox
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cbInfo = new EMComboBoxEdit();
            this.lblText = new EMLabelControl();
            (this.cbInfo.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // cbInfo
            // 
            this.cbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbInfo.EMName = null;
            this.cbInfo.Location = new System.Drawing.Point(82, 0);
            this.cbInfo.Margin = new System.Windows.Forms.Padding(0);
            this.cbInfo.Name = "spInfo";
            ((DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)(this.cbInfo.Properties)) .Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Down)});
            this.cbInfo.Size = new System.Drawing.Size(133, 21);
            this.cbInfo.TabIndex = 1;
            // 
            // lblText
            // 
            this.lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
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
            (this.cbInfo.Properties).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private EMLabelControl lblText;
        public EMComboBoxEdit cbInfo;
    }
}
