/*
 * Wraps one ImportByManualControlFund in a fixed tool-window dialog for choosing hot products. The
 * form keeps no selection state of its own. Each public property passes straight through to the
 * control, including the selected table, block node, block category and tree-list category. The
 * constructor builds the control through InitializeComponent, and Dispose releases that control
 * before the designer components and the base form.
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
	/// <summary>
	/// Dialog for picking hot products. It reuses ImportByManualControlFund with its own titles,
	/// the first node collapsed, and a limit of 10.
	/// </summary>
	public class ImportByManualMoney : CyriTo.EMBaseForm
    {
        #region //声明变量
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The only child control. It is created in InitializeComponent, exposed through
        /// OImportByManualControl, and backs every property below.
        /// </summary>
        private ImportByManualControlFund importByManualControl1;
        #endregion

        #region //初始化变量
        public ImportByManualMoney()
        {
            this.InitializeComponent();
        }
        #endregion

        #region //属性方法

        /// <summary>
        /// 当前窗口获取的基金结果集合（包括选中的基金）
        /// </summary>
        public DataTable CurrentSelectedMoney
        {
            set
            {
                // Despite the Money name, this writes the control's CurrentSelectedFunds, the same
                // member the fund dialog uses. The getter returns whatever table the control holds
                // at the time of the call.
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
        /// 板块类型
        /// </summary>
        public EBlockCategory OEBlockCategoryCode
        {
            // Forwarded to the control, so it takes effect only if set before the control uses the
            // category.
            set
            {
                this.OImportByManualControl.OEBlockCategoryCode = value;
            }
            get
            {
                return this.OImportByManualControl.OEBlockCategoryCode;
            }            
        }

        /// <summary>
        /// 编辑界面调用类型
        /// </summary>
        public TorroVan.Comm.BlockTreeListCategory OEBlockTreeListCategory
        {
            set
            {
                // The names differ here: this form's OEBlockTreeListCategory maps to
                // OEBlockTreeListCategoryCode on the control.
                this.OImportByManualControl.OEBlockTreeListCategoryCode = value;
            }
            get
            {
                return this.OImportByManualControl.OEBlockTreeListCategoryCode;
            }
        }

        /// <summary>
        /// Gives callers direct access to control members that this form does not forward.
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

        /// <summary>
        /// Same order as the fund dialog: dispose the inner control, log any failure, then release
        /// components and call the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.importByManualControl1 != null)
                {
                    // Runs whether disposing is true or false, unlike the components check below,
                    // which needs disposing to be true.
                    this.importByManualControl1.Dispose();
                }
            }
            catch (Exception ce)
            {
                LogWriter.Write(TorroVan.Comm.Const.LOG_TITLE_BLOCK, "销毁资源发生错误：" + ce.Message + "\r\n" + ce.StackTrace, LogScope.Error);
            }
            // components stays null unless something assigns it, because InitializeComponent never
            // creates it, so this check guards the call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region//设计器
        /// <summary>
        /// MaxAddBlockElementCount is set before Dock, as the existing note requires; keep the 10
        /// here in step with the "10" in the SelectedLimitCondition text.
        /// </summary>
        private void InitializeComponent()
        {
            this.importByManualControl1 = new TorroVan.BlockDetails.ImportByManualControlFund();
            this.SuspendLayout();
            // 
            // importByManualControl1
            // 
            //获取的最大个数信息，必须在ImportByManualControl的Dock属性赋值为DockStyle.Fill前赋值
            this.importByManualControl1.GrcResultTitle = "已选热点产品列表";
            this.importByManualControl1.SelectedLimitCondition = "注释:已选热点产品列表最多支持10只产品!";
            this.importByManualControl1.GrcResultSelectTitle = "已选热点产品列表 (总数:{0})";
            this.importByManualControl1.SelectedLimitConditionTip = "选择的热点产品个数已达最大{0}个。";
            this.importByManualControl1.EmFirstNodeCollapse = true;
            this.importByManualControl1.MaxAddBlockElementCount = 10;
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
            this.Text = "热点产品选择";
            this.Controls.Add(this.importByManualControl1);

            this.ResumeLayout(false);
        }

        #endregion
    }
}
