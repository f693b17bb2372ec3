namespace SolveZa.FormulaUI
{
    partial class FrmImportFormulas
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
            if (disposing)
            {
                if (panel1 != null)
                {
                    panel1.Dispose();
                }

                if (panel2 != null)
                {
                    panel2.Dispose();
                }

                if (btnOK != null)
                {
                    btnOK.Dispose();
                }

                if (btnCancel != null)
                {
                    btnCancel.Dispose();
                }

                if (txtSource != null)
                {
                    txtSource.Dispose();
                }

                if (tabControl1 != null)
                {
                    tabControl1.Dispose();
                }

                if (tpageSystem != null)
                {
                    tpageSystem.Dispose();
                }

                if (tvSystemFormulas != null)
                {
                    tvSystemFormulas.Dispose();
                }

                if (tpageAll != null)
                {
                    tpageAll.Dispose();
                }

                if (tvAllFormulas != null)
                {
                    tvAllFormulas.Dispose();
                }

                if (tpageUser != null)
                {
                    tpageUser.Dispose();
                }

                if (tvUserFormulas != null)
                {
                    tvUserFormulas.Dispose();
                }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpageSystem = new System.Windows.Forms.TabPage();
            this.tvSystemFormulas = new System.Windows.Forms.TreeView();
            this.tpageAll = new System.Windows.Forms.TabPage();
            this.tvAllFormulas = new System.Windows.Forms.TreeView();
            this.tpageUser = new System.Windows.Forms.TabPage();
            this.tvUserFormulas = new System.Windows.Forms.TreeView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtSource = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpageSystem.SuspendLayout();
            this.tpageAll.SuspendLayout();
            this.tpageUser.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Location = new System.Drawing.Point(2, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(429, 252);
            this.panel1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpageSystem);
            this.tabControl1.Controls.Add(this.tpageAll);
            this.tabControl1.Controls.Add(this.tpageUser);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(429, 252);
            this.tabControl1.TabIndex = 5;
            // 
            // tpageSystem
            // 
            this.tpageSystem.Controls.Add(this.tvSystemFormulas);
            this.tpageSystem.Location = new System.Drawing.Point(4, 24);
            this.tpageSystem.Name = "tpageSystem";
            this.tpageSystem.Size = new System.Drawing.Size(421, 224);
            this.tpageSystem.TabIndex = 1;
            this.tpageSystem.Text = "系统公式";
            this.tpageSystem.UseVisualStyleBackColor = true;
            // 
            // tvSystemFormulas
            // 
            this.tvSystemFormulas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvSystemFormulas.Location = new System.Drawing.Point(0, 0);
            this.tvSystemFormulas.Name = "tvSystemFormulas";
            this.tvSystemFormulas.Size = new System.Drawing.Size(421, 224);
            this.tvSystemFormulas.TabIndex = 0;
            this.tvSystemFormulas.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvSystemFormulas_AfterSelect);
            this.tvSystemFormulas.DoubleClick += new System.EventHandler(this.tvSystemFormulas_DoubleClick);
            // 
            // tpageAll
            // 
            this.tpageAll.Controls.Add(this.tvAllFormulas);
            this.tpageAll.Location = new System.Drawing.Point(4, 24);
            this.tpageAll.Name = "tpageAll";
            this.tpageAll.Size = new System.Drawing.Size(421, 224);
            this.tpageAll.TabIndex = 0;
            this.tpageAll.Text = "全部公式";
            this.tpageAll.UseVisualStyleBackColor = true;
            // 
            // tvAllFormulas
            // 
            this.tvAllFormulas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvAllFormulas.Location = new System.Drawing.Point(0, 0);
            this.tvAllFormulas.Name = "tvAllFormulas";
            this.tvAllFormulas.Size = new System.Drawing.Size(421, 224);
            this.tvAllFormulas.TabIndex = 0;
            this.tvAllFormulas.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvAllFormulas_AfterSelect);
            this.tvAllFormulas.DoubleClick += new System.EventHandler(this.tvAllFormulas_DoubleClick);
            // 
            // tpageUser
            // 
            this.tpageUser.Controls.Add(this.tvUserFormulas);
            this.tpageUser.Location = new System.Drawing.Point(4, 24);
            this.tpageUser.Name = "tpageUser";
            this.tpageUser.Size = new System.Drawing.Size(421, 224);
            this.tpageUser.TabIndex = 2;
            this.tpageUser.Text = "用户公式";
            this.tpageUser.UseVisualStyleBackColor = true;
            // 
            // tvUserFormulas
            // 
            this.tvUserFormulas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvUserFormulas.Location = new System.Drawing.Point(0, 0);
            this.tvUserFormulas.Name = "tvUserFormulas";
            this.tvUserFormulas.Size = new System.Drawing.Size(421, 224);
            this.tvUserFormulas.TabIndex = 0;
            this.tvUserFormulas.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvUserFormulas_AfterSelect);
            this.tvUserFormulas.DoubleClick += new System.EventHandler(this.tvUserFormulas_DoubleClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtSource);
            this.panel2.Location = new System.Drawing.Point(2, 263);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(429, 160);
            this.panel2.TabIndex = 1;
            // 
            // txtSource
            // 
            this.txtSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSource.Location = new System.Drawing.Point(0, 0);
            this.txtSource.Multiline = true;
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(429, 160);
            this.txtSource.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(232, 429);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(337, 429);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmImportFormulas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 467);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmImportFormulas";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "请选择要引入的公式";
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpageSystem.ResumeLayout(false);
            this.tpageAll.ResumeLayout(false);
            this.tpageUser.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtSource;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpageSystem;
        private System.Windows.Forms.TreeView tvSystemFormulas;
        private System.Windows.Forms.TabPage tpageAll;
        private System.Windows.Forms.TreeView tvAllFormulas;
        private System.Windows.Forms.TabPage tpageUser;
        private System.Windows.Forms.TreeView tvUserFormulas;
    }
}
