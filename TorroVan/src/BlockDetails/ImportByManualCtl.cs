using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using LanraVel;
using PriroVel;
using PriroVel.Data;
using TorroVan.Comm;
using WellaNia.XtraEditors;
using WellaNia.XtraGrid;

namespace TorroVan.BlockDetails
{
    /// <summary>
    /// 选择一只股票：键盘精灵输入代码/简称，或在板块树中选板块、在成分中双击(或确定)；
    /// 选中后StockId/StockName/StockType/StockPublishCode有值，所在窗口以OK关闭(StockSelectForm)。
    /// </summary>
    public class ImportByManualCtl : UserControl, ISecurityCallBack
    {
        private IContainer components = null;
        private EMLabelControl lblCode;
        private TextBox txtCode;
        private BlockTreeList.BlockTreeList blockTreeList;
        private EMGridControl gcElements;
        private GridView gvElements;
        private GridColumn colCode;
        private GridColumn colName;
        private EMSimpleButton btnOK;
        private EMSimpleButton btnCancel;

        private string _stockType = "";
        private string _stockId = "";
        private string _stockName = "";
        private string _stockPublishCode = "";

        public ImportByManualCtl()
        {
            InitializeComponent();
        }

        #region 属性

        /// <summary>成分列表是否可多选</summary>
        [Description("是否能够多选")]
        public bool IsMultiSelect
        {
            get { return gvElements.OptionsSelection.MultiSelect; }
            set { gvElements.OptionsSelection.MultiSelect = value; }
        }

        /// <summary>选中证券的类型代码</summary>
        public string StockType
        {
            get { return _stockType; }
        }

        /// <summary>选中证券的代码</summary>
        public string StockId
        {
            get { return _stockId; }
        }

        /// <summary>选中证券的名称</summary>
        public string StockName
        {
            get { return _stockName; }
        }

        /// <summary>选中证券的内码</summary>
        public string StockPublishCode
        {
            get { return _stockPublishCode; }
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode || ServiceHelper.GetService<IBlockService>() == null)
            {
                return;
            }
            blockTreeList.OnGetBlockElements += new Event.TreeListCustomEvent.GetBlockElementsHandle(blockTreeList_OnGetBlockElements);
            blockTreeList.BindSysTreeList(BlockTreeListCategory.STOCK);
        }

        private void treeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                blockTreeList.TreeListItemSelected(blockTreeList.treeList, e.Node);
            }
        }

        private void blockTreeList_OnGetBlockElements(string blockCode, object data)
        {
            gcElements.BeginUpdate();
            gcElements.DataSource = data as DataTable;
            gcElements.EndUpdate();
        }

        #region 选择

        /// <summary>键盘精灵选中的证券(内码取自其UserDefine)</summary>
        public void SecurityCallBack(Security security)
        {
            Pick(security.EmCode, security.Chinese, security.StrTypeCode, security.UserDefine);
        }

        /// <summary>选中成分列表的当前行；没有选中行时提示</summary>
        public void PickFocusedElement()
        {
            DataRow row = gvElements.GetDataRow(gvElements.FocusedRowHandle);
            if (row == null)
            {
                IApp app = ServiceHelper.GetService<IApp>();
                string text = "请先在成分列表中选择一只证券。";
                if (app != null)
                {
                    app.ShowMessageBox("提示", text, MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                }
                else
                {
                    EMMessageBoxForm.Show(this.FindForm(), "提示", text, MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                }
                return;
            }
            Pick(Convert.ToString(row["SECURITYCODE"]), Convert.ToString(row["SECURITYSHORTNAME"]), Convert.ToString(row["CATEGORYCODE"]), Convert.ToString(row["PUBLISHCODE"]));
        }

        private void Pick(string id, string name, string type, string publishCode)
        {
            _stockId = id ?? "";
            _stockName = name ?? "";
            _stockType = type ?? "";
            _stockPublishCode = publishCode ?? "";
            Form form = this.FindForm();
            if (form != null)
            {
                form.DialogResult = DialogResult.OK;
                form.Close();
            }
        }

        private void txtCode_TextChanged(object sender, EventArgs e)
        {
            SecuAsstAPI.Show(txtCode, txtCode.Parent, this, SecuAsstBlockType.Stock);
        }

        private void txtCode_KeyDown(object sender, KeyEventArgs e)
        {
            SecuAsstAPI.KeyDownEvent(txtCode, e);
        }

        private void gcElements_DoubleClick(object sender, EventArgs e)
        {
            PickFocusedElement();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            PickFocusedElement();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Form form = this.FindForm();
            if (form != null)
            {
                form.DialogResult = DialogResult.Cancel;
                form.Close();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.lblCode = new WellaNia.XtraEditors.EMLabelControl();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.blockTreeList = new TorroVan.BlockTreeList.BlockTreeList();
            this.gcElements = new WellaNia.XtraGrid.EMGridControl();
            this.gvElements = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnOK = new WellaNia.XtraEditors.EMSimpleButton();
            this.btnCancel = new WellaNia.XtraEditors.EMSimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gcElements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvElements)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCode
            // 
            this.lblCode.EMName = null;
            this.lblCode.Location = new System.Drawing.Point(8, 12);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(72, 14);
            this.lblCode.Text = "代码/简称：";
            // 
            // txtCode
            // 
            this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCode.Location = new System.Drawing.Point(84, 8);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(180, 21);
            this.txtCode.TabIndex = 0;
            this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
            this.txtCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCode_KeyDown);
            // 
            // blockTreeList
            // 
            this.blockTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.blockTreeList.EmOnlyShowSysBlock = false;
            this.blockTreeList.EmShowUserBlockRoot = true;
            this.blockTreeList.Location = new System.Drawing.Point(8, 36);
            this.blockTreeList.Name = "blockTreeList";
            this.blockTreeList.Size = new System.Drawing.Size(200, 284);
            this.blockTreeList.TabIndex = 1;
            this.blockTreeList.treeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList_FocusedNodeChanged);
            // 
            // gcElements
            // 
            this.gcElements.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gcElements.EMName = null;
            this.gcElements.Location = new System.Drawing.Point(216, 36);
            this.gcElements.MainView = this.gvElements;
            this.gcElements.Name = "gcElements";
            this.gcElements.Size = new System.Drawing.Size(276, 284);
            this.gcElements.TabIndex = 2;
            this.gcElements.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvElements});
            this.gcElements.DoubleClick += new System.EventHandler(this.gcElements_DoubleClick);
            // 
            // gvElements
            // 
            this.gvElements.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCode,
            this.colName});
            this.gvElements.GridControl = this.gcElements;
            this.gvElements.Name = "gvElements";
            this.gvElements.OptionsBehavior.Editable = false;
            this.gvElements.OptionsBehavior.ReadOnly = true;
            this.gvElements.OptionsView.ShowGroupPanel = false;
            // 
            // colCode
            // 
            this.colCode.Caption = "证券代码";
            this.colCode.FieldName = "SECURITYCODE";
            this.colCode.Name = "colCode";
            this.colCode.Visible = true;
            this.colCode.VisibleIndex = 0;
            this.colCode.Width = 100;
            // 
            // colName
            // 
            this.colName.Caption = "证券简称";
            this.colName.FieldName = "SECURITYSHORTNAME";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 140;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.EMName = null;
            this.btnOK.Location = new System.Drawing.Point(336, 328);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 24);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.EMName = null;
            this.btnCancel.Location = new System.Drawing.Point(417, 328);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ImportByManualCtl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.blockTreeList);
            this.Controls.Add(this.gcElements);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "ImportByManualCtl";
            this.Size = new System.Drawing.Size(500, 360);
            ((System.ComponentModel.ISupportInitialize)(this.gcElements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvElements)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
