namespace SolveZa.FormulaUI
{
    partial class FrmFormulaList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (btnCancel != null)
                {
                    btnCancel.Dispose();
                }
                if (btnSetting != null)
                {
                    btnSetting.Dispose();
                }
                if (btnImport != null)
                {
                    btnImport.Dispose();
                }
                if (btnExport != null)
                {
                    btnExport.Dispose();
                }
                if (btnEdit != null)
                {
                    btnEdit.Dispose();
                }
                if (tabControl1 != null)
                {
                    tabControl1.Dispose();
                }
                if (tpageAll != null)
                {
                    tpageAll.Dispose();
                }
                if (tpageSystem != null)
                {
                    tpageSystem.Dispose();
                }
                if (btnOk != null)
                {
                    btnOk.Dispose();
                }
                if (btnDelete != null)
                {
                    btnDelete.Dispose();
                }
                if (btnNew != null)
                {
                    btnNew.Dispose();
                }
                if (panel1 != null)
                {
                    panel1.Dispose();
                }
                if (tpageUser != null)
                {
                    tpageUser.Dispose();
                }
                if (tvAllFormulas != null)
                {
                    tvAllFormulas.Dispose();
                }
                if (tvSystemFormulas != null)
                {
                    tvSystemFormulas.Dispose();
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

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSetting = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpageSystem = new System.Windows.Forms.TabPage();
            this.tvSystemFormulas = new System.Windows.Forms.TreeView();
            this.tpageAll = new System.Windows.Forms.TabPage();
            this.tvAllFormulas = new System.Windows.Forms.TreeView();
            this.tpageUser = new System.Windows.Forms.TabPage();
            this.tvUserFormulas = new System.Windows.Forms.TreeView();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1.SuspendLayout();
            this.tpageSystem.SuspendLayout();
            this.tpageAll.SuspendLayout();
            this.tpageUser.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(286, 42);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 29);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(189, 42);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(87, 29);
            this.btnSetting.TabIndex = 6;
            this.btnSetting.Text = "配置";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(94, 42);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(87, 29);
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "导入";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(0, 42);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(87, 29);
            this.btnExport.TabIndex = 4;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(94, 0);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(87, 29);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "修改";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpageSystem);
            this.tabControl1.Controls.Add(this.tpageAll);
            this.tabControl1.Controls.Add(this.tpageUser);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(373, 533);
            this.tabControl1.TabIndex = 4;
            // 
            // tpageSystem
            // 
            this.tpageSystem.Controls.Add(this.tvSystemFormulas);
            this.tpageSystem.Location = new System.Drawing.Point(4, 24);
            this.tpageSystem.Name = "tpageSystem";
            this.tpageSystem.Size = new System.Drawing.Size(365, 505);
            this.tpageSystem.TabIndex = 1;
            this.tpageSystem.Text = "系统公式";
            this.tpageSystem.UseVisualStyleBackColor = true;
            // 
            // tvSystemFormulas
            // 
            this.tvSystemFormulas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvSystemFormulas.Location = new System.Drawing.Point(0, 0);
            this.tvSystemFormulas.Name = "tvSystemFormulas";
            this.tvSystemFormulas.Size = new System.Drawing.Size(365, 505);
            this.tvSystemFormulas.TabIndex = 0;
            this.tvSystemFormulas.DoubleClick += new System.EventHandler(this.tvSystemFormulas_DoubleClick);
            // 
            // tpageAll
            // 
            this.tpageAll.Controls.Add(this.tvAllFormulas);
            this.tpageAll.Location = new System.Drawing.Point(4, 22);
            this.tpageAll.Name = "tpageAll";
            this.tpageAll.Size = new System.Drawing.Size(365, 507);
            this.tpageAll.TabIndex = 0;
            this.tpageAll.Text = "全部公式";
            this.tpageAll.UseVisualStyleBackColor = true;
            // 
            // tvAllFormulas
            // 
            this.tvAllFormulas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvAllFormulas.Location = new System.Drawing.Point(0, 0);
            this.tvAllFormulas.Name = "tvAllFormulas";
            this.tvAllFormulas.Size = new System.Drawing.Size(365, 507);
            this.tvAllFormulas.TabIndex = 0;
            this.tvAllFormulas.DoubleClick += new System.EventHandler(this.tvAllFormulas_DoubleClick);
            // 
            // tpageUser
            // 
            this.tpageUser.Controls.Add(this.tvUserFormulas);
            this.tpageUser.Location = new System.Drawing.Point(4, 22);
            this.tpageUser.Name = "tpageUser";
            this.tpageUser.Size = new System.Drawing.Size(365, 507);
            this.tpageUser.TabIndex = 2;
            this.tpageUser.Text = "用户公式";
            this.tpageUser.UseVisualStyleBackColor = true;
            // 
            // tvUserFormulas
            // 
            this.tvUserFormulas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvUserFormulas.Location = new System.Drawing.Point(0, 0);
            this.tvUserFormulas.Name = "tvUserFormulas";
            this.tvUserFormulas.Size = new System.Drawing.Size(365, 507);
            this.tvUserFormulas.TabIndex = 0;
            this.tvUserFormulas.DoubleClick += new System.EventHandler(this.tvUserFormulas_DoubleClick);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(286, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 29);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(189, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(87, 29);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(0, 0);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(87, 29);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "新建";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnSetting);
            this.panel1.Controls.Add(this.btnImport);
            this.panel1.Controls.Add(this.btnExport);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Controls.Add(this.btnNew);
            this.panel1.Location = new System.Drawing.Point(8, 545);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(373, 76);
            this.panel1.TabIndex = 5;
            // 
            // FrmFormulaList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 629);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFormulaList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "公式列表";
            this.tabControl1.ResumeLayout(false);
            this.tpageSystem.ResumeLayout(false);
            this.tpageAll.ResumeLayout(false);
            this.tpageUser.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpageAll;
        private System.Windows.Forms.TabPage tpageSystem;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabPage tpageUser;
        private System.Windows.Forms.TreeView tvAllFormulas;
        private System.Windows.Forms.TreeView tvSystemFormulas;
        private System.Windows.Forms.TreeView tvUserFormulas;
    }
}
