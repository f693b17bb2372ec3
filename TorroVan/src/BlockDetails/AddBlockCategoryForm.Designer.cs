using System;
using LanraVel;

namespace TorroVan.BlockDetails
{
    partial class AddBlockCategoryForm
    {
        private System.ComponentModel.IContainer components = null;
        private WellaNia.XtraEditors.EMLabelControl emLabelControl1;
        private WellaNia.XtraEditors.EMTextEdit emTextEdit1;
        private WellaNia.XtraEditors.EMLabelControl emLabelControl2;
        private WellaNia.XtraEditors.EMSimpleButton emSimpleButton2;
        private WellaNia.XtraEditors.EMSimpleButton emSimpleButton1;
        private WellaNia.XtraBars.EMPanelControl emPanelControl1;
        private WellaNia.XtraBars.EMPopupControlContainer emPopupControlContainer1;
        private WellaNia.XtraEditors.EMDropDownButton emDropDownButton;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private TorroVan.BlockTreeList.BlockTreeList blockTreeList1;
        private WellaNia.XtraEditors.EMSimpleButton btnCancel;
        private WellaNia.XtraEditors.EMSimpleButton btnOK;
        private WellaNia.XtraEditors.EMDropDownButton emDropDownButton1;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (emLabelControl1 != null)
                {
                    emLabelControl1.Dispose();
                    emLabelControl1 = null;
                }
                if (emTextEdit1 != null)
                {
                    emTextEdit1.Dispose();
                    emTextEdit1 = null;
                }
                if (emLabelControl2 != null)
                {
                    emLabelControl2.Dispose();
                    emLabelControl2 = null;
                }
                if (emSimpleButton2 != null)
                {
                    emSimpleButton2.Dispose();
                    emSimpleButton2 = null;
                }
                if (emSimpleButton1 != null)
                {
                    emSimpleButton1.Dispose();
                    emSimpleButton1 = null;
                }
                if (emPanelControl1 != null)
                {
                    emPanelControl1.Dispose();
                    emPanelControl1 = null;
                }
                if (emPopupControlContainer1 != null)
                {
                    emPopupControlContainer1.Dispose();
                    emPopupControlContainer1 = null;
                }
                if (emDropDownButton != null)
                {
                    emDropDownButton.Dispose();
                    emDropDownButton = null;
                }
                if (barManager1 != null)
                {
                    barManager1.Dispose();
                    barManager1 = null;
                }
                if (barDockControlTop != null)
                {
                    barDockControlTop.Dispose();
                    barDockControlTop = null;
                }
                if (barDockControlBottom != null)
                {
                    barDockControlBottom.Dispose();
                    barDockControlBottom = null;
                }
                if (barDockControlLeft != null)
                {
                    barDockControlLeft.Dispose();
                    barDockControlLeft = null;
                }
                if (barDockControlRight != null)
                {
                    barDockControlRight.Dispose();
                    barDockControlRight = null;
                }
                if (blockTreeList1 != null)
                {
                    blockTreeList1.Dispose();
                    blockTreeList1 = null;
                }
                if (btnCancel != null)
                {
                    btnCancel.Dispose();
                    btnCancel = null;
                }
                if (btnOK != null)
                {
                    btnOK.Dispose();
                    btnOK = null;
                }
                if (emDropDownButton1 != null)
                {
                    emDropDownButton1.Dispose();
                    emDropDownButton1 = null;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("板块管理", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddBlockCategoryForm));
            this.emLabelControl1 = new WellaNia.XtraEditors.EMLabelControl();
            this.emTextEdit1 = new WellaNia.XtraEditors.EMTextEdit();
            this.emLabelControl2 = new WellaNia.XtraEditors.EMLabelControl();
            this.emPanelControl1 = new WellaNia.XtraBars.EMPanelControl();
            this.emSimpleButton1 = new WellaNia.XtraEditors.EMSimpleButton();
            this.emSimpleButton2 = new WellaNia.XtraEditors.EMSimpleButton();
            this.emPopupControlContainer1 = new WellaNia.XtraBars.EMPopupControlContainer(this.components);
            this.blockTreeList1 = new TorroVan.BlockTreeList.BlockTreeList();
            this.emDropDownButton = new WellaNia.XtraEditors.EMDropDownButton();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnOK = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnCancel = new WellaNia.XtraEditors.EMSimpleButton();
            this.emDropDownButton1 = new WellaNia.XtraEditors.EMDropDownButton();
            ((System.ComponentModel.ISupportInitialize)(this.emTextEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).BeginInit();
            this.emPanelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emPopupControlContainer1)).BeginInit();
            this.emPopupControlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // emLabelControl1
            // 
            this.emLabelControl1.EMName = null;
            this.emLabelControl1.Location = new System.Drawing.Point(56, 32);
            this.emLabelControl1.Name = "emLabelControl1";
            this.emLabelControl1.Size = new System.Drawing.Size(60, 14);
            this.emLabelControl1.TabIndex = 0;
            this.emLabelControl1.Text = "分类名称：";
            // 
            // emTextEdit1
            // 
            this.emTextEdit1.EMName = null;
            this.emTextEdit1.Location = new System.Drawing.Point(125, 29);
            this.emTextEdit1.Name = "emTextEdit1";
            this.emTextEdit1.Size = new System.Drawing.Size(223, 21);
            this.emTextEdit1.TabIndex = 1;
            // 
            // emLabelControl2
            // 
            this.emLabelControl2.EMName = null;
            this.emLabelControl2.Location = new System.Drawing.Point(32, 102);
            this.emLabelControl2.Name = "emLabelControl2";
            this.emLabelControl2.Size = new System.Drawing.Size(84, 14);
            this.emLabelControl2.TabIndex = 2;
            this.emLabelControl2.Text = "所属板块分类：";
            // 
            // emPanelControl1
            // 
            this.emPanelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPanelControl1.Controls.Add(this.emSimpleButton1);
            this.emPanelControl1.Controls.Add(this.emSimpleButton2);
            this.emPanelControl1.EMName = null;
            this.emPanelControl1.Location = new System.Drawing.Point(3, 120);
            this.emPanelControl1.Name = "emPanelControl1";
            this.emPanelControl1.Size = new System.Drawing.Size(217, 38);
            this.emPanelControl1.TabIndex = 3;
            // 
            // emSimpleButton1
            // 
            this.emSimpleButton1.EMName = null;
            this.emSimpleButton1.Location = new System.Drawing.Point(42, 7);
            this.emSimpleButton1.Name = "emSimpleButton1";
            this.emSimpleButton1.Size = new System.Drawing.Size(75, 23);
            this.emSimpleButton1.TabIndex = 1;
            this.emSimpleButton1.Text = "选定";
            this.emSimpleButton1.Click += new System.EventHandler(this.EmSimpleButton1Click);
            // 
            // emSimpleButton2
            // 
            this.emSimpleButton2.EMName = null;
            this.emSimpleButton2.Location = new System.Drawing.Point(129, 8);
            this.emSimpleButton2.Name = "emSimpleButton2";
            this.emSimpleButton2.Size = new System.Drawing.Size(75, 23);
            this.emSimpleButton2.TabIndex = 2;
            this.emSimpleButton2.Text = "取消";
            this.emSimpleButton2.Click += new System.EventHandler(this.EmSimpleButton2Click);
            // 
            // emPopupControlContainer1
            // 
            this.emPopupControlContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.emPopupControlContainer1.Controls.Add(this.blockTreeList1);
            this.emPopupControlContainer1.Controls.Add(this.emPanelControl1);
            this.emPopupControlContainer1.EMName = null;
            this.emPopupControlContainer1.Location = new System.Drawing.Point(12, 172);
            this.emPopupControlContainer1.Name = "emPopupControlContainer1";
            this.emPopupControlContainer1.Size = new System.Drawing.Size(223, 163);
            this.emPopupControlContainer1.TabIndex = 4;
            this.emPopupControlContainer1.Visible = false;
            this.emPopupControlContainer1.Popup += new System.EventHandler(this.EmPopupControlContainer1Popup);
            // 
            // blockTreeList1
            // 
            this.blockTreeList1.AnalysisUrlParameters = null;
            this.blockTreeList1.EmColumnCaption = null;
            this.blockTreeList1.EmDataMember = null;
            this.blockTreeList1.EmDataSource = null;
            this.blockTreeList1.EmFilterDataSource = null;
            this.blockTreeList1.EmFilterFormNoticeText = null;
            this.blockTreeList1.EmIsShowCheckedBox = false;
            this.blockTreeList1.EmIsShowFilterBar = false;
            this.blockTreeList1.EmKeyFieldCategory = null;
            this.blockTreeList1.EmKeyFieldName = null;
            this.blockTreeList1.EmParentFieldName = null;
            this.blockTreeList1.Location = new System.Drawing.Point(3, 3);
            this.blockTreeList1.Name = "blockTreeList1";
            this.blockTreeList1.Size = new System.Drawing.Size(217, 118);
            this.blockTreeList1.TabIndex = 4;
            // 
            // emDropDownButton
            // 
            this.emDropDownButton.DropDownControl = this.emPopupControlContainer1;
            this.emDropDownButton.EMName = null;
            this.emDropDownButton.Location = new System.Drawing.Point(122, 93);
            this.emDropDownButton.MenuManager = this.barManager1;
            this.emDropDownButton.Name = "emDropDownButton";
            this.emDropDownButton.Size = new System.Drawing.Size(223, 23);
            this.emDropDownButton.TabIndex = 5;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(375, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 185);
            this.barDockControlBottom.Size = new System.Drawing.Size(375, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 185);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(375, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 185);
            // 
            // btnOK
            // 
            this.btnOK.EMName = null;
            this.btnOK.Location = new System.Drawing.Point(122, 143);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.EMName = null;
            this.btnCancel.Location = new System.Drawing.Point(263, 143);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // emDropDownButton1
            // 
            this.emDropDownButton1.DropDownControl = this.emPopupControlContainer1;
            this.emDropDownButton1.EMName = null;
            this.emDropDownButton1.Location = new System.Drawing.Point(122, 93);
            this.emDropDownButton1.MenuManager = this.barManager1;
            this.emDropDownButton1.Name = "emDropDownButton1";
            this.emDropDownButton1.Size = new System.Drawing.Size(223, 23);
            this.emDropDownButton1.TabIndex = 5;
            // 
            // AddBlockCategoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(375, 185);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.emDropDownButton);
            this.Controls.Add(this.emPopupControlContainer1);
            this.Controls.Add(this.emLabelControl2);
            this.Controls.Add(this.emTextEdit1);
            this.Controls.Add(this.emLabelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddBlockCategoryForm";
            this.Text = "增加板块分类";
            this.Load += new System.EventHandler(this.AddBlockCategoryLoad);
            ((System.ComponentModel.ISupportInitialize)(this.emTextEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emPanelControl1)).EndInit();
            this.emPanelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emPopupControlContainer1)).EndInit();
            this.emPopupControlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
