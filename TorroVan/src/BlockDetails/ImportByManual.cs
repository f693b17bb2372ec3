using System;
using System.Data;
using System.Drawing;
using LanraVel;

namespace TorroVan.BlockDetails
{
    /// <summary>
    /// Dialog that hosts ImportByManualControl for picking securities by hand, from blocks or by block
    /// calculation. Callers set OImportByManualControl.OEBlockCategoryCode before showing it and read
    /// OImportByManualControl.CurrentSectorView after it closes with OK.
    /// </summary>
    public class ImportByManual : CyriTo.EMBaseForm
    {
        #region //声明变量
        private System.ComponentModel.IContainer components;
        private ImportByManualControl importByManualControl1;
        #endregion

        #region //初始化变量
        public ImportByManual()
        {
            this.InitializeComponent();
        }
        #endregion

        #region //属性方法

        /// <summary>
        /// 选择控件(板块类型、已选证券)
        /// </summary>
        public ImportByManualControl OImportByManualControl
        {
            get
            {
                return this.importByManualControl1;
            }
        }

        #endregion

        #region//释放资源

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && this.importByManualControl1 != null)
                {
                    this.importByManualControl1.Dispose();
                }
            }
            catch (Exception ce)
            {
                LogWriter.Write(TorroVan.Comm.Const.LOG_TITLE_BLOCK, "销毁资源发生错误：" + ce.Message + "\r\n" + ce.StackTrace, LogScope.Error);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region//设计器
        private void InitializeComponent()
        {
            this.importByManualControl1 = new TorroVan.BlockDetails.ImportByManualControl();
            this.SuspendLayout();
            // 
            // importByManualControl1
            // 
            this.importByManualControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.importByManualControl1.Location = new System.Drawing.Point(0, 0);
            this.importByManualControl1.Name = "importByManualControl1";
            this.importByManualControl1.TabIndex = 1;
            // 
            // ImportByManual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Size = new System.Drawing.Size(710, 435);
            this.BackColor = Color.FromArgb(235, 236, 239);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "ImportByManual";
            this.ShowInTaskbar = false;
            this.Text = "证券选择";
            this.Controls.Add(this.importByManualControl1);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
