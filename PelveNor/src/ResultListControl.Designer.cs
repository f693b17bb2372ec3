using DevExpress.XtraGrid.Columns;
namespace PelveNor
{
    partial class ResultListControl
    {
        /// <summary>
        ///     清理所有正在使用的资源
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
        #region 组件设计

        private void InitializeComponent()
        {
            this.treeListResult = new DevExpress.XtraTreeList.TreeList();
            ((System.ComponentModel.ISupportInitialize)(this.treeListResult)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListResult
            // 
            this.treeListResult.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.treeListResult.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.treeListResult.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.treeListResult.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeListResult.Appearance.FocusedCell.Options.UseForeColor = true;
            this.treeListResult.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.treeListResult.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.treeListResult.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.treeListResult.Appearance.FocusedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            this.treeListResult.Appearance.FocusedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            this.treeListResult.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeListResult.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeListResult.Appearance.SelectedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
            this.treeListResult.Appearance.SelectedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
            this.treeListResult.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeListResult.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeListResult.Appearance.HideSelectionRow.BackColor = CyriTo.EMColor.TableHideSelectionRowBackColor;
            this.treeListResult.Appearance.HideSelectionRow.ForeColor = CyriTo.EMColor.TableHideSelectionRowForeColor;
            this.treeListResult.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeListResult.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.treeListResult.OptionsView.EnableAppearanceOddRow = true;
            this.treeListResult.OptionsView.EnableAppearanceEvenRow = true;

            this.treeListResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListResult.Location = new System.Drawing.Point(0, 0);
            this.treeListResult.Name = "treeListResult";
            this.treeListResult.OptionsBehavior.AutoPopulateColumns = false;
            this.treeListResult.OptionsBehavior.AutoSelectAllInEditor = false;
            this.treeListResult.OptionsBehavior.Editable = false;
            this.treeListResult.OptionsMenu.EnableColumnMenu = false;
            this.treeListResult.OptionsMenu.EnableFooterMenu = false;
            this.treeListResult.OptionsPrint.AutoWidth = false;
            this.treeListResult.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListResult.OptionsSelection.MultiSelect = true;
            this.treeListResult.OptionsView.AutoWidth = false;
            this.treeListResult.OptionsView.ShowIndentAsRowStyle = true;
            this.treeListResult.OptionsView.ShowIndicator = false;
            this.treeListResult.Size = new System.Drawing.Size(511, 410);
            this.treeListResult.TabIndex = 0;
            this.treeListResult.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeListResult_MouseDown);
            this.treeListResult.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeListResult_MouseDoubleClick);
            this.treeListResult.SelectionChanged += new System.EventHandler(this.treeListResult_SelectionChanged);
            this.treeListResult.LeftCoordChanged += new System.EventHandler(this.treeListResult_LeftCoordChanged);
            // 
            // ResultListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeListResult);
            this.Name = "ResultListControl";
            this.Size = new System.Drawing.Size(511, 410);
            this.Load += new System.EventHandler(this.ResultListControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeListResult)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        public DevExpress.XtraTreeList.TreeList treeListResult;
    }
}
