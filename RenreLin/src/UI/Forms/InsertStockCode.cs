/*
 * Lets the user pick securities in an embedded block picker and writes their codes, optionally
 * with short names, into the active Excel sheet starting at the active cell. The constructor makes
 * sure a block service is registered, builds the controls, and then limits the picker's
 * categories. The Load handler hides the picker's own buttons. On submit, GetData reads the
 * picker's current table, orders it through GetSortedRows and shapes it into a 2-D array by the
 * chosen direction and content. The handler then formats the target block as text, fills it from
 * that array and closes the dialog. Cancel and Escape close the dialog without writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using TorroVan.BlockDetails;
using RenreLin.Utils;
using Range = Microsoft.Office.Interop.Excel.Range;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using LanraVel;

namespace RenreLin.UI.Forms
{
    public class InsertStockCode : Form
    {
        #region 初始化数据

        /// <summary>
        /// The service is registered before InitializeComponent creates the picker.
        /// SetBlockCategory must come after InitializeComponent, because sscSecuCodes is only
        /// assigned there and would be null earlier.
        /// </summary>
        public InsertStockCode()
        {
            // 板块树用的板块服务：插件进程里没有主程序替它登记
            if (CyriTo.ServiceHelper.GetService<CyriTo.IBlockService>() == null) CyriTo.ServiceHelper.Register<CyriTo.IBlockService>(new TorroVan.Service.BlockService());
            InitializeComponent();
            // InitializeComponent sets Text to "InsertStockCode"; assigning it here replaces that
            // designer caption.
            Text = "插入代码";
            SetBlockCategory();
        }

        /// <summary>
        /// Limits the block categories the picker offers to the ones listed here.
        /// </summary>
        private void SetBlockCategory()
        {
            // Seven categories are collected and handed to the picker as one list.
            List<LanraVel.EBlockCategory> lstLowerCategories = new List<LanraVel.EBlockCategory>();
            lstLowerCategories.Add(LanraVel.EBlockCategory.Industries);
            lstLowerCategories.Add(LanraVel.EBlockCategory.Themes);
            lstLowerCategories.Add(LanraVel.EBlockCategory.Marks);
            lstLowerCategories.Add(LanraVel.EBlockCategory.IndexFutures);
            lstLowerCategories.Add(LanraVel.EBlockCategory.Fund);

            lstLowerCategories.Add(LanraVel.EBlockCategory.Abroad);
            lstLowerCategories.Add(LanraVel.EBlockCategory.Hongkong);
            sscSecuCodes.LstEBlockCategoryCode = lstLowerCategories;
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        private object[,] GetData()
        {
            // Returns null when nothing is selected or the table has no rows; the submit handler
            // then leaves the sheet untouched and keeps the dialog open.
            if (sscSecuCodes.CurrentSectorView == null) return null;
                // Column 0 of this table is read as the code and column 1 as the short name; any
                // other columns are ignored.
                DataTable dtbl = sscSecuCodes.CurrentSectorView.Table;
            if (dtbl == null||dtbl.Rows.Count==0 )  return null;

            // Checked by default in the designer. Filling down gives one row per code (N x 1, or N
            // x 2 with names); filling right gives 1 x N, or 2 x N with the names in the second
            // row.
            bool fillByCol = rdbFilledBelow.Checked;
            // Stays null when "不排序" is checked, because neither branch below sets it.
            // GetSortedRows turns null into an empty sort expression.
            bool? isAscending = null;
            bool onlyCode = rdbCode.Checked;
            if (rdbAscend.Checked)
            {
                isAscending = true;
            }
            else if(rdbDescend.Checked)
            {
                isAscending = false;
            }

            DataRow[] dataRows = GetSortedRows(dtbl, isAscending);
            object[,] data;
            // Select is called with an empty filter, so this count equals the table's row count.
            int dataLength = dataRows.Length;
            int index = 0;
            if (!fillByCol)//横向填充
            {
                // With three rows and "代码+简称" chosen, the array is [2, 3]: codes fill row 0 and
                // names fill row 1. With only codes it is [1, 3].
                data = onlyCode ? new object[1, dataLength] : new object[2, dataLength];
                foreach(DataRow row in dataRows)
                {
                    // Unless the full code is wanted, the text after the last '.' is cut off, so
                    // "600000.SH" becomes "600000"; a code with no '.' is passed through as it
                    // stands.
                    data[0, index] = cbUseEMCode.Checked ? row[0]:
                         row[0].ToString().Contains(".") ? row[0].ToString().Substring(0, row[0].ToString().LastIndexOf('.')) : row[0];

                    // The second column holds the short name and is written only when "代码+简称" is
                    // chosen.
                    if (!onlyCode) data[1, index]= row[1];
                   
                    index++;
                }
            }
            else
            {
                // With three rows and only codes, the array is [3, 1]. With names it is [3, 2],
                // and each name sits beside its code.
                data = onlyCode ? new object[dataLength, 1] : new object[dataLength, 2];
                foreach (DataRow row in dataRows)
                {
                    // The same cut as in the horizontal branch applies. It uses LastIndexOf, so
                    // "A.B.C" becomes "A.B" and only the final segment is dropped.
                    data[index, 0] = cbUseEMCode.Checked ? row[0]
                            : row[0].ToString().Contains(".") ? row[0].ToString().Substring(0, row[0].ToString().LastIndexOf('.')) : row[0];
                    
                    if (!onlyCode) data[index, 1] = row[1];
                    index++;
                }
            }

            return data;
        }

        /// <summary>
        /// 获取排序后的行
        /// </summary>
        /// <param name="data">数据</param>
        /// <param name="isAscending">是否升序</param>
        /// <returns></returns>
        static DataRow[] GetSortedRows(DataTable data, bool? isAscending)
        {
            DataRow[] rows;
            // Sorting is always by the first column, the code column that GetData reads as row[0].
            string columnName = data.Columns[0].ColumnName;
            // The leading space keeps the direction apart from the column name once they are
            // concatenated, giving "<column> asc" or "<column> desc".
            string orderDirection = " asc";
            if (isAscending.HasValue)
            {
                if (isAscending.Value)
                {
                    orderDirection = " asc";
                }
                else
                {
                    orderDirection = " desc";
                }
            }
            else
            {
                // Both parts are cleared so the sort expression is exactly "" rather than " ".
                orderDirection = "";
                columnName = "";
            }
            // An empty filter keeps every row. With no direction the sort expression is empty, so
            // "不排序" keeps the table's original row order.
            rows =  data.Select("",columnName+orderDirection);
            return rows;
        }

        #endregion

        #region 事件监听

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSumbit_Click(object sender, EventArgs e)
        {
            object[,] data = GetData();
            if (data!=null)
            {
                // activeRng anchors both the block that gets the text format and the fill itself.
                var activeRng = ExcelHelper.CreateActivateSingleCell();
                // The block is resized to exactly the array's dimensions, counted from the active
                // cell.
                Range range = activeRng.Resize[data.GetLength(0), data.GetLength(1)];
                try
                {
                    // The target cells are set to text format before filling, so codes with
                    // leading zeros keep them. Any failure here is ignored and the fill still goes
                    // ahead.
                    range.NumberFormatLocal = "@";
                }
                catch
                {
                }
                // The fill starts at the single active cell; the resized range above serves only
                // for the text format.
                ExcelHelper.FillRange(activeRng, data, true);
                // The dialog closes only after a fill. When GetData returns null, the dialog stays
                // open.
                Close();
            }
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }



        /// <summary>
        /// Escape closes the dialog. Returning false lets every key, Escape included, go on to
        /// normal processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // These are the Win32 key-down message ids. WM_SYSKEYDOWN is the one sent while Alt is
            // held, so Escape is caught with or without Alt.
            const int WM_KEYDOWN = 0x100;
            const int WM_SYSKEYDOWN = 0x104;

            if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
            {
                switch (keyData)
                {
                    case (Keys.Escape):
                        Close();
                        break;
                }
            }
            return false;
        }



        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InsertStockCode_Load(object sender, EventArgs e)
        {
            // The embedded picker has its own "确定"/"取消" buttons. They are hidden down to three
            // levels of nesting, so this form's buttons are the only ones that act; deeper
            // controls are not searched.
            foreach (Control control in sscSecuCodes.Controls)
            {
                // Matching compares the exact Text at each level. The picker's children, their
                // children and their grandchildren are checked in that order.
                if (control.Text == "确定" || control.Text == "取消")
                {
                    control.Visible = false;
                }
                foreach (Control control1 in control.Controls)
                {
                    if (control1.Text == "确定" || control1.Text == "取消")
                    {
                        control1.Visible = false;
                    }
                    foreach (Control control2 in control1.Controls)
                    {
                        if (control2.Text == "确定" || control2.Text == "取消")
                        {
                            control2.Visible = false;
                        }
                    }
                }
            }
            
        }
        #endregion

        #region 窗体设计器生成的代码

        /// <summary>
        /// Stays null unless the designer adds components to it, so Dispose releases it only when
        /// it has been assigned.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The container is released only on an explicit dispose, not from a finalizer. The base
        /// class then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are configured and resumed at the end. The
        /// designer defaults are codes only, ascending order, full codes and fill downward, because
        /// rdbCode, rdbAscend, cbUseEMCode and rdbFilledBelow start checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelControl2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelControl7 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panelContentType = new System.Windows.Forms.Panel();
            this.rdbCode = new System.Windows.Forms.RadioButton();
            this.rdbCodeAndName = new System.Windows.Forms.RadioButton();
            this.pnlDateSort = new System.Windows.Forms.Panel();
            this.rdbAscend = new System.Windows.Forms.RadioButton();
            this.rdbDescend = new System.Windows.Forms.RadioButton();
            this.rdbOrderNone = new System.Windows.Forms.RadioButton();
            this.cbUseEMCode = new System.Windows.Forms.CheckBox();
            this.pnlOutDirection = new System.Windows.Forms.Panel();
            this.rdbFilledBelow = new System.Windows.Forms.RadioButton();
            this.rdbFilledRight = new System.Windows.Forms.RadioButton();
            this.btnSumbit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.sscSecuCodes = new TorroVan.BlockDetails.ImportByManualControl();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panelContentType.SuspendLayout();
            this.pnlDateSort.SuspendLayout();
            this.pnlOutDirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.pnlOutDirection);
            this.groupBox2.Controls.Add(this.cbUseEMCode);
            this.groupBox2.Location = new System.Drawing.Point(0, 423);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(734, 45);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "输出设置";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(368, 18);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(74, 14);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "排序方式：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pnlDateSort);
            this.groupBox1.Controls.Add(this.panelContentType);
            this.groupBox1.Controls.Add(this.labelControl2);
            this.groupBox1.Controls.Add(this.labelControl7);
            this.groupBox1.Location = new System.Drawing.Point(0, 372);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox1.Size = new System.Drawing.Size(734, 45);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "代码设置";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(56, 18);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(55, 14);
            this.labelControl7.TabIndex = 3;
            this.labelControl7.Text = "内容：";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.sscSecuCodes);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(734, 366);
            this.groupBox3.TabIndex = 19;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "代码选择";
            // 
            // sscSecuCodes
            // 
            this.sscSecuCodes.CurrentSectorView = null;
            this.sscSecuCodes.CurrentSectorViewReadToChoose = null;
            this.sscSecuCodes.Location = new System.Drawing.Point(0, 12);
            this.sscSecuCodes.Name = "sscSecuCodes";
            this.sscSecuCodes.OEBlockCategoryCode = default(LanraVel.EBlockCategory);
            this.sscSecuCodes.Size = new System.Drawing.Size(734, 372);
            this.sscSecuCodes.TabIndex = 1;
            this.sscSecuCodes.VisibleOKAndClose = true;
            // 
            // panelContentType
            // 
            this.panelContentType.Controls.Add(this.rdbCodeAndName);
            this.panelContentType.Controls.Add(this.rdbCode);
            this.panelContentType.Location = new System.Drawing.Point(98, 12);
            this.panelContentType.Name = "panelContentType";
            this.panelContentType.Size = new System.Drawing.Size(234, 25);
            this.panelContentType.TabIndex = 9;
            // 
            // rdbCode
            // 
            this.rdbCode.AutoSize = true;
            this.rdbCode.Checked = true;
            this.rdbCode.Location = new System.Drawing.Point(16, 4);
            this.rdbCode.Name = "rdbCode";
            this.rdbCode.Size = new System.Drawing.Size(47, 16);
            this.rdbCode.TabIndex = 0;
            this.rdbCode.TabStop = true;
            this.rdbCode.Text = "代码";
            this.rdbCode.UseVisualStyleBackColor = true;
            // 
            // rdbCodeAndName
            // 
            this.rdbCodeAndName.AutoSize = true;
            this.rdbCodeAndName.Location = new System.Drawing.Point(100, 4);
            this.rdbCodeAndName.Name = "rdbCodeAndName";
            this.rdbCodeAndName.Size = new System.Drawing.Size(77, 16);
            this.rdbCodeAndName.TabIndex = 1;
            this.rdbCodeAndName.TabStop = true;
            this.rdbCodeAndName.Text = "代码+简称";
            this.rdbCodeAndName.UseVisualStyleBackColor = true;
            // 
            // pnlDateSort
            // 
            this.pnlDateSort.Controls.Add(this.rdbOrderNone);
            this.pnlDateSort.Controls.Add(this.rdbDescend);
            this.pnlDateSort.Controls.Add(this.rdbAscend);
            this.pnlDateSort.Location = new System.Drawing.Point(442, 12);
            this.pnlDateSort.Name = "pnlDateSort";
            this.pnlDateSort.Size = new System.Drawing.Size(239, 25);
            this.pnlDateSort.TabIndex = 10;
            // 
            // rdbAscend
            // 
            this.rdbAscend.AutoSize = true;
            this.rdbAscend.Checked = true;
            this.rdbAscend.Location = new System.Drawing.Point(12, 6);
            this.rdbAscend.Name = "rdbAscend";
            this.rdbAscend.Size = new System.Drawing.Size(47, 16);
            this.rdbAscend.TabIndex = 0;
            this.rdbAscend.TabStop = true;
            this.rdbAscend.Text = "升序";
            this.rdbAscend.UseVisualStyleBackColor = true;
            // 
            // rdbDescend
            // 
            this.rdbDescend.AutoSize = true;
            this.rdbDescend.Location = new System.Drawing.Point(84, 6);
            this.rdbDescend.Name = "rdbDescend";
            this.rdbDescend.Size = new System.Drawing.Size(47, 16);
            this.rdbDescend.TabIndex = 0;
            this.rdbDescend.TabStop = true;
            this.rdbDescend.Text = "降序";
            this.rdbDescend.UseVisualStyleBackColor = true;
            // 
            // rdbOrderNone
            // 
            this.rdbOrderNone.AutoSize = true;
            this.rdbOrderNone.Location = new System.Drawing.Point(151, 6);
            this.rdbOrderNone.Name = "rdbOrderNone";
            this.rdbOrderNone.Size = new System.Drawing.Size(59, 16);
            this.rdbOrderNone.TabIndex = 0;
            this.rdbOrderNone.TabStop = true;
            this.rdbOrderNone.Text = "不排序";
            this.rdbOrderNone.UseVisualStyleBackColor = true;
            // 
            // cbUseEMCode
            // 
            this.cbUseEMCode.AutoSize = true;
            this.cbUseEMCode.Checked = true;
            this.cbUseEMCode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUseEMCode.Location = new System.Drawing.Point(98, 20);
            this.cbUseEMCode.Name = "cbUseEMCode";
            this.cbUseEMCode.Size = new System.Drawing.Size(96, 16);
            this.cbUseEMCode.TabIndex = 14;
            this.cbUseEMCode.Text = "使用东财代码";
            this.cbUseEMCode.UseVisualStyleBackColor = true;
            // 
            // pnlOutDirection
            // 
            this.pnlOutDirection.Controls.Add(this.rdbFilledRight);
            this.pnlOutDirection.Controls.Add(this.rdbFilledBelow);
            this.pnlOutDirection.Location = new System.Drawing.Point(294, 17);
            this.pnlOutDirection.Name = "pnlOutDirection";
            this.pnlOutDirection.Size = new System.Drawing.Size(387, 22);
            this.pnlOutDirection.TabIndex = 15;
            // 
            // rdbFilledBelow
            // 
            this.rdbFilledBelow.AutoSize = true;
            this.rdbFilledBelow.Checked = true;
            this.rdbFilledBelow.Location = new System.Drawing.Point(13, 4);
            this.rdbFilledBelow.Name = "rdbFilledBelow";
            this.rdbFilledBelow.Size = new System.Drawing.Size(143, 16);
            this.rdbFilledBelow.TabIndex = 0;
            this.rdbFilledBelow.TabStop = true;
            this.rdbFilledBelow.Text = "单元格所在列向下填充";
            this.rdbFilledBelow.UseVisualStyleBackColor = true;
            // 
            // rdbFilledRight
            // 
            this.rdbFilledRight.AutoSize = true;
            this.rdbFilledRight.Location = new System.Drawing.Point(172, 4);
            this.rdbFilledRight.Name = "rdbFilledRight";
            this.rdbFilledRight.Size = new System.Drawing.Size(143, 16);
            this.rdbFilledRight.TabIndex = 0;
            this.rdbFilledRight.Text = "单元格所在行向右填充";
            this.rdbFilledRight.UseVisualStyleBackColor = true;
            // 
            // btnSumbit
            // 
            this.btnSumbit.Location = new System.Drawing.Point(510, 478);
            this.btnSumbit.Name = "btnSumbit";
            this.btnSumbit.Size = new System.Drawing.Size(75, 23);
            this.btnSumbit.TabIndex = 20;
            this.btnSumbit.Text = "确定(&S)";
            this.btnSumbit.UseVisualStyleBackColor = true;
            this.btnSumbit.Click += new System.EventHandler(this.btnSumbit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(606, 478);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // InsertStockCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 512);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSumbit);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "InsertStockCode";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InsertStockCode";
            this.Load += new System.EventHandler(this.InsertStockCode_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panelContentType.ResumeLayout(false);
            this.panelContentType.PerformLayout();
            this.pnlDateSort.ResumeLayout(false);
            this.pnlDateSort.PerformLayout();
            this.pnlOutDirection.ResumeLayout(false);
            this.pnlOutDirection.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// WinForms groups radio buttons by parent container. The buttons in panelContentType,
        /// pnlDateSort and pnlOutDirection therefore form three independent choices.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label labelControl2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelControl7;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel panelContentType;
        private System.Windows.Forms.RadioButton rdbCodeAndName;
        private System.Windows.Forms.RadioButton rdbCode;
        private System.Windows.Forms.Panel pnlDateSort;
        private System.Windows.Forms.RadioButton rdbAscend;
        private System.Windows.Forms.RadioButton rdbOrderNone;
        private System.Windows.Forms.RadioButton rdbDescend;
        private System.Windows.Forms.CheckBox cbUseEMCode;
        private System.Windows.Forms.Panel pnlOutDirection;
        private System.Windows.Forms.RadioButton rdbFilledBelow;
        private System.Windows.Forms.RadioButton rdbFilledRight;
        private System.Windows.Forms.Button btnSumbit;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// This is the embedded picker. Its CurrentSectorView supplies the table that GetData
        /// reads, and SetBlockCategory sets its LstEBlockCategoryCode.
        /// </summary>
        private TorroVan.BlockDetails.ImportByManualControl sscSecuCodes;

        #endregion
    }

}
