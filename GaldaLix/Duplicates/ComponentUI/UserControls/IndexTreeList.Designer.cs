namespace GaldaLix.ComponentUI.UserControls
{
    partial class IndexTreeList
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.TLIndexes = new WellaNia.XtraTreeList.EMTreeList();
            this.tLNodeName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLNodeCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLNodeType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLPNode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLFieldName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLDataSource = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tLID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.TLIndexes)).BeginInit();
            this.SuspendLayout();
            // 
            // TLIndexes
            // 
            this.TLIndexes.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tLNodeName,
            this.tLNodeCode,
            this.tLNodeType,
            this.tLPNode,
            this.tLFieldName,
            this.tLDataSource,
            this.tLID});
            this.TLIndexes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TLIndexes.EMName = null;
            this.TLIndexes.KeyFieldName = "NodeCode";
            this.TLIndexes.Location = new System.Drawing.Point(0, 0);
            this.TLIndexes.Name = "TLIndexes";
            this.TLIndexes.OptionsBehavior.AllowIndeterminateCheckState = true;
            this.TLIndexes.OptionsBehavior.Editable = false;
            this.TLIndexes.OptionsMenu.EnableColumnMenu = false;
            this.TLIndexes.OptionsMenu.EnableFooterMenu = false;
            this.TLIndexes.OptionsView.ShowCheckBoxes = true;
            this.TLIndexes.OptionsView.ShowColumns = false;
            this.TLIndexes.OptionsView.ShowHorzLines = false;
            this.TLIndexes.OptionsView.ShowIndicator = false;
            this.TLIndexes.OptionsView.ShowVertLines = false;
            this.TLIndexes.ParentFieldName = "PCode";
            this.TLIndexes.PreviewFieldName = "NodeName";
            this.TLIndexes.RootValue = "101003";
            this.TLIndexes.Size = new System.Drawing.Size(260, 416);
            this.TLIndexes.TabIndex = 0;
            this.TLIndexes.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.TLIndexes.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.TLIndexes_BeforeCheckNode);
            this.TLIndexes.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.TLIndexes_AfterCheckNode);
            // 
            // tLNodeName
            // 
            this.tLNodeName.Caption = "NodeName";
            this.tLNodeName.FieldName = "NodeName";
            this.tLNodeName.MinWidth = 32;
            this.tLNodeName.Name = "tLNodeName";
            this.tLNodeName.Visible = true;
            this.tLNodeName.VisibleIndex = 0;
            this.tLNodeName.Width = 91;
            // 
            // tLNodeCode
            // 
            this.tLNodeCode.Caption = "NodeCode";
            this.tLNodeCode.FieldName = "NodeCode";
            this.tLNodeCode.Name = "tLNodeCode";
            // 
            // tLNodeType
            // 
            this.tLNodeType.Caption = "NodeType";
            this.tLNodeType.FieldName = "NodeType";
            this.tLNodeType.Name = "tLNodeType";
            // 
            // tLPNode
            // 
            this.tLPNode.Caption = "PNode";
            this.tLPNode.FieldName = "PNode";
            this.tLPNode.Name = "tLPNode";
            // 
            // tLFieldName
            // 
            this.tLFieldName.Caption = "FieldName";
            this.tLFieldName.FieldName = "FieldName";
            this.tLFieldName.Name = "tLFieldName";
            // 
            // tLDataSource
            // 
            this.tLDataSource.Caption = "DataSource";
            this.tLDataSource.FieldName = "DataSource";
            this.tLDataSource.Name = "tLDataSource";
            // 
            // tLID
            // 
            this.tLID.Caption = "ID";
            this.tLID.FieldName = "ID";
            this.tLID.Name = "tLID";
            // 
            // IndexTreeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TLIndexes);
            this.Name = "IndexTreeList";
            this.Size = new System.Drawing.Size(260, 416);
            ((System.ComponentModel.ISupportInitialize)(this.TLIndexes)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private WellaNia.XtraTreeList.EMTreeList TLIndexes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tLNodeName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tLNodeCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tLNodeType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tLPNode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tLFieldName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tLDataSource;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tLID;

    }
}
