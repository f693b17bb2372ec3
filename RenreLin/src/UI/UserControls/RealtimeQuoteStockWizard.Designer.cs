namespace RenreLin.UI.UserControls
{
    partial class RealtimeQuoteStockWizard
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnInsert = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.threeStateOfficeTree1 = new GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree();
            this.spSecuPool = new GaldaLix.ComponentUI.UserControls.SecuritiesPool();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.btnInsert, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36.16236F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 63.83764F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(260, 563);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // btnInsert
            // 
            this.btnInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInsert.Location = new System.Drawing.Point(182, 537);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(75, 23);
            this.btnInsert.TabIndex = 2;
            this.btnInsert.Text = "插入数据";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.spSecuPool_InsertEvent);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.spSecuPool);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(254, 186);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择股票";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.threeStateOfficeTree1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 195);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(254, 333);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "选择指标";
            // 
            // threeStateOfficeTree1
            // 
            this.threeStateOfficeTree1.BackColor = System.Drawing.Color.White;
            this.threeStateOfficeTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.threeStateOfficeTree1.Location = new System.Drawing.Point(3, 17);
            this.threeStateOfficeTree1.Name = "threeStateOfficeTree1";
            this.threeStateOfficeTree1.Size = new System.Drawing.Size(248, 313);
            this.threeStateOfficeTree1.TabIndex = 2;
            this.threeStateOfficeTree1.TriStateStyleProperty = GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree.TriStateStyles.ActionCategoryTriState;
            // 
            // spSecuPool
            // 
            this.spSecuPool.LoadSecuType = GaldaLix.ComponentUI.UserControls.SecuAsstLoadType.沪深股票;
            this.spSecuPool.Location = new System.Drawing.Point(3, 21);
            this.spSecuPool.Margin = new System.Windows.Forms.Padding(0);
            this.spSecuPool.ModuleSectorCategorys = GaldaLix.ComponentUI.UserControls.SectorCategorys.scAll;
            this.spSecuPool.Name = "spSecuPool";
            this.spSecuPool.OpenFlag = false;
            this.spSecuPool.SecurityForm = null;
            this.spSecuPool.Size = new System.Drawing.Size(249, 162);
            this.spSecuPool.TabIndex = 0;
            // 
            // RealtimeQuoteStockWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "RealtimeQuoteStockWizard";
            this.Size = new System.Drawing.Size(260, 563);
            this.Load += new System.EventHandler(this.RealtimeQuoteStockWizard_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree threeStateOfficeTree1;
        private GaldaLix.ComponentUI.UserControls.SecuritiesPool spSecuPool;

    }
}
