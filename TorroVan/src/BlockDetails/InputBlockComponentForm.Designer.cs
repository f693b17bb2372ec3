using WellaNia.XtraEditors;
using WellaNia.XtraGrid;

namespace TorroVan.BlockDetails
{
    partial class InputBlockComponentForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInputedTip = new System.Windows.Forms.Label();
            this.gcSecurityInfo = new WellaNia.XtraGrid.EMGridControl();
            this.gvSecurityInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.SECURITYCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SECURITYSHORTNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CATEGORYCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnFileInput = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnCopyInput = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnClearAll = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnDeleteSelect = new WellaNia.XtraEditors.EMSimpleButton();
            this.lblSource = new System.Windows.Forms.Label();
            this.txtInputSource = new System.Windows.Forms.TextBox();
            this.btnConfirm = new WellaNia.XtraEditors.EMSimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.gcSecurityInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSecurityInfo)).BeginInit();
            this.SuspendLayout();
            this.lblInputedTip.AutoSize = true;
            this.lblInputedTip.Font = new System.Drawing.Font("宋体", 9F);
            this.lblInputedTip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.lblInputedTip.Location = new System.Drawing.Point(13, 19);
            this.lblInputedTip.Name = "lblInputedTip";
            this.lblInputedTip.Size = new System.Drawing.Size(101, 12);
            this.lblInputedTip.TabIndex = 1;
            this.lblInputedTip.Text = "已经导入成分列表";

            this.gcSecurityInfo.EMName = null;
            this.gcSecurityInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.gcSecurityInfo.Location = new System.Drawing.Point(13, 38);
            this.gcSecurityInfo.MainView = this.gvSecurityInfo;
            this.gcSecurityInfo.Margin = new System.Windows.Forms.Padding(0);
            this.gcSecurityInfo.Name = "gcSecurityInfo";
            this.gcSecurityInfo.Size = new System.Drawing.Size(250, 344);
            this.gcSecurityInfo.TabIndex = 1;
            this.gcSecurityInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSecurityInfo});

            this.gvSecurityInfo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.SECURITYCODE,
            this.SECURITYSHORTNAME,
            this.CATEGORYCODE});
            this.gvSecurityInfo.GridControl = this.gcSecurityInfo;
            this.gvSecurityInfo.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.gvSecurityInfo.IndicatorWidth = 40;
            this.gvSecurityInfo.Name = "gvSecurityInfo";
            this.gvSecurityInfo.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvSecurityInfo.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gvSecurityInfo.OptionsBehavior.Editable = false;
            this.gvSecurityInfo.OptionsBehavior.ReadOnly = true;
            this.gvSecurityInfo.OptionsCustomization.AllowColumnResizing = false;
            this.gvSecurityInfo.OptionsMenu.EnableColumnMenu = false;
            this.gvSecurityInfo.OptionsMenu.EnableFooterMenu = false;
            this.gvSecurityInfo.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvSecurityInfo.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gvSecurityInfo.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gvSecurityInfo.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gvSecurityInfo.OptionsSelection.MultiSelect = true;
            this.gvSecurityInfo.OptionsView.ColumnAutoWidth = false;
            this.gvSecurityInfo.OptionsView.ShowGroupPanel = false;
            this.gvSecurityInfo.OptionsView.ShowHorzLines = false;
            this.gvSecurityInfo.OptionsView.ShowVertLines = false;
            this.gvSecurityInfo.RowHeight = 27;
            this.SECURITYCODE.Caption = "证券代码";
            this.SECURITYCODE.FieldName = "SECURITYCODE";
            this.SECURITYCODE.Name = "SECURITYCODE";
            this.SECURITYCODE.OptionsColumn.AllowEdit = false;
            this.SECURITYCODE.OptionsColumn.AllowFocus = false;
            this.SECURITYCODE.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.SECURITYCODE.OptionsColumn.AllowMove = false;
            this.SECURITYCODE.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.SECURITYCODE.OptionsColumn.ReadOnly = true;
            this.SECURITYCODE.OptionsFilter.AllowAutoFilter = false;
            this.SECURITYCODE.OptionsFilter.AllowFilter = false;
            this.SECURITYCODE.Visible = true;
            this.SECURITYCODE.VisibleIndex = 0;
            this.SECURITYCODE.Width = 80;
            this.SECURITYSHORTNAME.Caption = "证券简称";
            this.SECURITYSHORTNAME.FieldName = "SECURITYSHORTNAME";
            this.SECURITYSHORTNAME.Name = "SECURITYSHORTNAME";
            this.SECURITYSHORTNAME.OptionsColumn.AllowEdit = false;
            this.SECURITYSHORTNAME.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.SECURITYSHORTNAME.OptionsColumn.AllowMove = false;
            this.SECURITYSHORTNAME.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.SECURITYSHORTNAME.OptionsColumn.ReadOnly = true;
            this.SECURITYSHORTNAME.OptionsFilter.AllowAutoFilter = false;
            this.SECURITYSHORTNAME.OptionsFilter.AllowFilter = false;
            this.SECURITYSHORTNAME.Visible = true;
            this.SECURITYSHORTNAME.VisibleIndex = 1;
            this.SECURITYSHORTNAME.Width = 124;
            this.CATEGORYCODE.Caption = "证券类型";
            this.CATEGORYCODE.FieldName = "CATEGORYCODE";
            this.CATEGORYCODE.Name = "CATEGORYCODE";
            this.CATEGORYCODE.OptionsColumn.AllowEdit = false;
            this.CATEGORYCODE.OptionsColumn.AllowFocus = false;
            this.CATEGORYCODE.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.CATEGORYCODE.OptionsColumn.AllowMove = false;
            this.CATEGORYCODE.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.CATEGORYCODE.OptionsColumn.ReadOnly = true;
            this.CATEGORYCODE.OptionsFilter.AllowAutoFilter = false;
            this.CATEGORYCODE.OptionsFilter.AllowFilter = false;
            this.CATEGORYCODE.Width = 100;
            this.btnFileInput.EMName = null;
            this.btnFileInput.Location = new System.Drawing.Point(281, 67);
            this.btnFileInput.Name = "btnFileInput";
            this.btnFileInput.Size = new System.Drawing.Size(75, 23);
            this.btnFileInput.TabIndex = 3;
            this.btnFileInput.Text = "从文件导入";
            this.btnCopyInput.EMName = null;
            this.btnCopyInput.Location = new System.Drawing.Point(281, 38);
            this.btnCopyInput.Name = "btnCopyInput";
            this.btnCopyInput.Size = new System.Drawing.Size(75, 23);
            this.btnCopyInput.TabIndex = 2;
            this.btnCopyInput.Text = "剪贴板导入";
            this.btnClearAll.EMName = null;
            this.btnClearAll.Location = new System.Drawing.Point(281, 328);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(75, 23);
            this.btnClearAll.TabIndex = 5;
            this.btnClearAll.Text = "全部清空";
            this.btnDeleteSelect.EMName = null;
            this.btnDeleteSelect.Location = new System.Drawing.Point(281, 299);
            this.btnDeleteSelect.Name = "btnDeleteSelect";
            this.btnDeleteSelect.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteSelect.TabIndex = 4;
            this.btnDeleteSelect.Text = "删除选定";
            this.lblSource.AutoSize = true;
            this.lblSource.Font = new System.Drawing.Font("宋体", 9F);
            this.lblSource.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(25)))));
            this.lblSource.Location = new System.Drawing.Point(373, 19);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(77, 12);
            this.lblSource.TabIndex = 6;
            this.lblSource.Text = "导入来源内容";
            this.txtInputSource.Location = new System.Drawing.Point(375, 38);
            this.txtInputSource.Multiline = true;
            this.txtInputSource.Name = "txtInputSource";
            this.txtInputSource.ReadOnly = true;
            this.txtInputSource.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtInputSource.Size = new System.Drawing.Size(197, 342);
            this.txtInputSource.TabIndex = 7;
            this.btnConfirm.Location = new System.Drawing.Point(281, 357);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(75, 23);
            this.btnConfirm.TabIndex = 1;
            this.btnConfirm.Text = "关闭";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);

            this.ClientSize = new System.Drawing.Size(584, 396);
            this.Controls.Add(this.txtInputSource);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.btnDeleteSelect);
            this.Controls.Add(this.btnFileInput);
            this.Controls.Add(this.btnCopyInput);
            this.Controls.Add(this.gcSecurityInfo);
            this.Controls.Add(this.lblInputedTip);
            this.Controls.Add(this.btnConfirm);

            this.Name = "InputBlockComponentForm";
            this.ShowInTaskbar = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Text = "导入板块成分 -> [";

            ((System.ComponentModel.ISupportInitialize)(this.gcSecurityInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvSecurityInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();


        }

        #endregion

        private System.Windows.Forms.Label lblInputedTip;
        private EMGridControl gcSecurityInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSecurityInfo;
        private DevExpress.XtraGrid.Columns.GridColumn SECURITYCODE;
        private DevExpress.XtraGrid.Columns.GridColumn SECURITYSHORTNAME;
        private DevExpress.XtraGrid.Columns.GridColumn CATEGORYCODE;
        private EMSimpleButton btnFileInput;
        private EMSimpleButton btnCopyInput;
        private EMSimpleButton btnClearAll;
        private EMSimpleButton btnDeleteSelect;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.TextBox txtInputSource;
        private EMSimpleButton btnConfirm;
    }
}
