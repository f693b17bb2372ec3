/*
 * A fixed tool-window dialog that hosts one ImportByManualControlFund, docked to fill the form,
 * and exposes that control's selected-funds table and selected block node as its own properties,
 * so callers read and write them through the form. InitializeComponent builds and captions the
 * control. Dispose releases the control, then the designer container, then the base form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LanraVel;
using CyriTo;

namespace TorroVan.BlockDetails
{
	public class ImportByManualFund : CyriTo.EMBaseForm
    {
        #region //声明变量
        private System.ComponentModel.IContainer components;
        private ImportByManualControlFund importByManualControl1;
        #endregion

        #region //初始化变量
        public ImportByManualFund()
        {
            this.InitializeComponent();
        }
        #endregion

        #region //属性方法

        /// <summary>
        /// 当前窗口获取的基金结果集合（包括选中的基金）
        /// </summary>
        public DataTable CurrentSelectedFunds
        {
            set
            {
                // Both properties only forward to the hosted control and keep no copy on the form,
                // so a value set here is exactly what the control holds and later returns.
                this.OImportByManualControl.CurrentSelectedFunds = value;
            }
            get
            {
                return this.OImportByManualControl.CurrentSelectedFunds;
            }
        }

        /// <summary>
        /// 选择的板块结点
        /// </summary>
        public string SelectBlockTreeNode
        {
            set
            {
                this.OImportByManualControl.SelectBlockTreeNode = value;
            }
            get
            {
                return this.OImportByManualControl.SelectBlockTreeNode;
            }
        }

        /// <summary>
        /// Returns the field created by InitializeComponent in the constructor, so it is set for
        /// every constructed instance.
        /// </summary>
        public ImportByManualControlFund OImportByManualControl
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
            // The hosted control is disposed whatever the value of disposing. Any exception is
            // logged under the block-management title and swallowed, so the container and base
            // disposal below still run.
            try
            {
                if (this.importByManualControl1 != null)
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
        /// <summary>
        /// Captions, limit texts and the empty selection are assigned before Dock, Controls.Add and
        /// ResumeLayout(false), and the resume does no immediate layout pass, so the control first
        /// lays out with its texts in place.
        /// </summary>
        private void InitializeComponent()
        {
            this.importByManualControl1 = new TorroVan.BlockDetails.ImportByManualControlFund();
            this.SuspendLayout();
            // 
            // importByManualControl1
            // 
            //获取的最大个数信息，必须在ImportByManualControl的Dock属性赋值为DockStyle.Fill前赋值
            this.importByManualControl1.GrcResultTitle = "已选产品列表";
            this.importByManualControl1.SelectedLimitCondition = "注释:已选产品列表最多支持15只基金!";
            this.importByManualControl1.GrcResultSelectTitle = "已选产品列表 (总数:{0})";
            this.importByManualControl1.SelectedLimitConditionTip = "产品比较个数已经到达最大{0}个。";
            this.importByManualControl1.EmFirstNodeCollapse = false;
            this.importByManualControl1.CurrentSelectedFunds = null;

            this.importByManualControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.importByManualControl1.Location = new System.Drawing.Point(0, 0);
            this.importByManualControl1.Name = "importByManualControl1";
            this.importByManualControl1.TabIndex = 1;
            // 
            // ImportByManual
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Size = new System.Drawing.Size(710, 435);
            this.BackColor = Color.FromArgb(235, 236, 239);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "ImportByManual";
            this.ShowInTaskbar = false;
            this.Text = "产品选择";
            this.Controls.Add(this.importByManualControl1);

            this.ResumeLayout(false);
        }

        #endregion
    }
}
