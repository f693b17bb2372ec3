/*
 * Builds a read-only DevExpress grid with one fixed-width column per market detail field, fills it
 * from a background query and custom-paints its cells. BindValueToGrid records the indicator name
 * and header hint, then starts GetMarketDetailViewData asynchronously. Its callback,
 * ActionAfterGetValueData, drops empty results and passes the first table to BindDataToGrid, which
 * marshals the rebinding onto the UI thread. While the grid draws, the row indicator gets 1-based
 * numbers and CustomDrawCell replaces blanks with "--" and colours later columns through
 * GetStringColor. GetGridHeadText exports the column captions as an HTML table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using PriviVio.Model;
using PriviVio.BLL;
using EmSocketClient;


namespace PriviVio.BaseControls
{
    /// <summary>
    /// Shows the market detail rows for one indicator. Data is fetched on a background thread and
    /// then bound on the UI thread.
    /// </summary>
    public class DetailGrid : UserControl
    {
        /// <summary>
        /// Shared between the request and the callback: set by BindValueToGrid and read later by
        /// BindDataToGrid as the table name, so the name used is whichever request ran most
        /// recently, not the one that started this fetch.
        /// </summary>
        private string indexName;
        private System.ComponentModel.IContainer components = null;
        private TabHead tabHead1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

        public DetailGrid()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because InitControl adds its columns to gridView1,
            // which is created there.
            InitControl();
            // The cell handler is attached here, while the row-indicator handler is attached
            // inside InitializeComponent; both must be in place before the first paint.
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(gridView1_CustomDrawCell);
        }

        public DataView DataSourceView
        {
            get
            {
                // The as-cast yields null whenever the view's source is not a DataView, for
                // example before any data has been bound.
                return this.gridView1.DataSource as DataView;
            }
        }

        private void InitControl()
        {
            // Columns 2, 3, 4 and 6 get a two-decimal numeric format (1.5 shows as "1.50"). Column
            // 5 is centred instead.
            List<int> RightAlignColumns = new List<int>(new int[] { 2, 3, 4, 6 });
            // Index i is used in both constant arrays, so MarketDetailGridFiledsNames must be at
            // least as long as MarketDetailGridFileds or this loop throws.
            for (int i = 0; i < Constant.MarketDetailGridFileds.Length;i++ )
            {
                DevExpress.XtraGrid.Columns.GridColumn column = new DevExpress.XtraGrid.Columns.GridColumn();
                column.Caption = Constant.MarketDetailGridFiledsNames[i];
                column.FieldName = Constant.MarketDetailGridFileds[i];
                column.OptionsColumn.AllowEdit = false;
                column.OptionsColumn.AllowFocus = false;
                // Sorting and filtering are switched off per column as well as on the view, so
                // rows keep the order of the bound table.
                column.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                column.OptionsColumn.FixedWidth = true;
                column.OptionsFilter.AllowAutoFilter = false;
                column.OptionsFilter.AllowFilter = false;
                column.Visible = true;
                // VisibleIndex follows the loop index, so columns appear in array order, the same
                // order GetGridHeadText reads them back.
                column.VisibleIndex = i;
                // The last column is 250 wide and all the others are 160.
                if (i == Constant.MarketDetailGridFileds.Length - 1)
                {
                    column.Width = 250;
                }

                else
                {
                    column.Width = 160;
                }
                column.AppearanceHeader.Options.UseTextOptions = true;
                column.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                if (RightAlignColumns.Contains(i))
                {

                    column.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                    column.DisplayFormat.FormatString = "F2";
                }
                else if (i == 5)
                {
                    column.AppearanceCell.Options.UseTextOptions = true;
                    column.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                }
                this.gridView1.Columns.Add(column);
            }
            
        }

        /// <summary>
        /// Callback from the background fetch. It returns without touching the grid when the result
        /// is null or has no table or no rows, so the previous data stays on screen.
        /// </summary>
        private void ActionAfterGetValueData(LanraVel.ResultData data)
        {

            if (data == null)
            {
                return;
            }
            if (data.Data == null)
            {
                return;
            }

            if (data.Data.Tables.Count == 0)
            {

                return;
            }
            if (data.Data.Tables[0] == null)
            {
                return;
            }
            if (data.Data.Tables[0].Rows.Count == 0)
            {
                return;
            }
            try
            {
                // Only the first table of the result is used; any further tables are ignored.
                this.BindDataToGrid(data.Data.Tables[0]);
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
            }

        }

        public void BindDataToGrid(DataTable dataTable)
        {
            // The table takes the indicator name with full-width colons already removed.
            dataTable.TableName = this.indexName;
            // A grid closed before its data came never gets a handle: stop waiting then (BeginInvoke throws, the caller logs it).
            while (!this.IsHandleCreated && !this.IsDisposed) ;
            // The callback arrives off the UI thread, so the binding is marshalled through
            // BeginInvoke.
            this.BeginInvoke(new MethodInvoker(() =>
            {

                try
                {
                    // EndDataUpdate runs in finally so the view is re-enabled even if binding
                    // throws.
                    this.gridView1.BeginDataUpdate();
                    // DataSource is cleared before the new table is assigned, so an empty table
                    // leaves the grid blank instead of showing the previous rows. Only direct
                    // callers can reach that case, because ActionAfterGetValueData never passes an
                    // empty table.
                    this.gridControl1.DataSource = null;
                    if (dataTable != null && dataTable.Rows.Count != 0)
                    {
                        this.gridControl1.DataSource = dataTable;
                    }

                }
                finally
                {
                    this.gridView1.EndDataUpdate();

                }
                return;
            }));

        }

        /// <summary>
        /// Records the indicator name and updates the header hint. It then starts the fetch through
        /// an asynchronous delegate and returns at once.
        /// </summary>
        internal void BindValueToGrid(List<FilterMode> marketDetailFilters,
                                     object Name )
        {
            // A null Name throws here, before any fetch is started.
            this.indexName= Name.ToString();
            // Only indexName loses the full-width colon, so a name such as "GDP：" becomes "GDP",
            // while the hint on the next line keeps the raw Name.
            this.indexName = this.indexName.Replace("：", string.Empty);
            tabHead1.ExpainContent = "点击指标所在行可切换查看详细数据" + "——" + Name;
            Model.IDelegate.BindValueMarketGrid del =
              new PriviVio.Model.IDelegate.BindValueMarketGrid(DAL.MongoAdapter.GetMarketDetailViewData);
            // The last two arguments are the delegate's own AsyncCallback and state, both null.
            // Results reach this control only through the QueryHandle passed to
            // GetMarketDetailViewData as an ordinary argument. Overlapping requests each queue
            // their own binding, so the grid ends up with whichever result arrives last.
            del.BeginInvoke(
                marketDetailFilters,
                new EmSocketClient.DelegateMgr.QueryHandle(ActionAfterGetValueData),
                null,
                null
                );
        }

        private void gridView1_CustomDrawRowIndicator(object sender, DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs e)
        {
            //新增编号
            e.Info.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                // Row numbers are 1-based: handle 0 shows "1". Negative handles are not numbered.
                e.Info.DisplayText = (e.RowHandle + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (e.Info.IsTopMost)
            {
                e.Info.DisplayText = "序号";
            }
        }

        private void gridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Every column after the first shows "--" for a null or empty value.
            if (e.Column.AbsoluteIndex>0)
            {
                if (e.CellValue == null)
                {
                    e.DisplayText = "--";
                    // A null value returns here, so a null cell in column 4 or later keeps default
                    // drawing in the default colour. An empty string does not return, falls
                    // through to the colour step, and "--" maps to black.
                    return;
                }
                if (string.IsNullOrEmpty(e.CellValue.ToString()))
                {
                    e.DisplayText = "--";
                }
            }

             // Columns from index 4 onward are drawn by hand in a colour chosen from their text.
             // Handled stops the default drawing.
             if (e.Column.AbsoluteIndex > 3)
             {
 
                 // If the cell info is not a GridCellInfo, the handler returns without setting
                 // Handled, and default drawing takes over.
                 DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo finalCell = e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo;
                 if (finalCell == null)
                     return;

                 Brush brush = new System.Drawing.SolidBrush(this.GetStringColor(e.DisplayText));
                 // The text is drawn with the cell's own appearance, so column 5 keeps its centred
                 // alignment and only the colour differs from default drawing.
                 e.Appearance.DrawString(e.Cache, e.DisplayText, finalCell.Bounds, brush);
                 e.Handled = true; 

                 
             }
        }

        /// <summary>
        /// Rules are checked in order. "--" is black, text containing 高于 is red, 低于 is green and 等于
        /// is black. Any other text containing "-" is green, a number below 0.001 is black, and
        /// anything else is red. Text that does not parse is logged and drawn black. Examples:
        /// "-1.20" is green, "0.0005" is black, "2.10" is red.
        /// </summary>
        private Color GetStringColor(string text)
        { 
            // A null text throws at the first Contains call, lands in the catch, and is drawn
            // black.
            try
            {
                if (text == "--")
                {
                    return Color.Black;
                }

                if (text.Contains("高于"))
                {
                    return Color.Red;
                }
                else
                if (text.Contains("低于"))
                {
                    return Color.Green;
                }
                else
                if (text.Contains("等于"))
                {
                    return Color.Black;
                }
                else
                if (text.Contains("-"))
                {
                    // This test runs before parsing, so "1E-05" comes out green even though its
                    // value is positive.
                    return Color.Green;
                }
                // Parsing uses the current culture, so decimal and group separators follow the
                // machine settings. For example, "0" and "0.0009" are black, while "0.001" is red.
                if (double.Parse(text) < 0.001)
                {
                    return Color.Black;
                }
                return Color.Red;
                
         
            }
            catch (Exception ex)
            {
                Logger.Write(ex);
                return Color.Black;
            }
           
        }

        /// <summary>
        /// Builds a one-row HTML table of the column captions in column order.
        /// </summary>
        internal string GetGridHeadText()
        {
            StringBuilder sbHead = new StringBuilder();
            sbHead.Append("<tr>");
            // The Columns collection keeps the order in which InitControl added the columns, so
            // the cells follow the field array order.
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in this.gridView1.Columns)
            {
                sbHead.Append(string.Format("<td>{0}</td>", col.Caption));
            }
            sbHead.Append("</tr>");
            return string.Format("<table>{0}</table>", sbHead);
        }

        /// <summary>
        /// Unlike the form's Dispose, base.Dispose sits outside the try here, so it still runs when
        /// disposing a child throws. The children are released even when disposing is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (tabHead1 != null)
                {
                    tabHead1.Dispose();
                }
                if (this.gridView1 != null)
                {

                    this.gridView1.Dispose();
                }
                if (this.gridControl1 != null)
                {
                    this.gridControl1.Dispose();
                }

            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("宏观预测：DetailGrid.Design.cs Dispose--", ex.Message + Environment.NewLine + ex.StackTrace,
                   LanraVel.LogScope.System);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tabHead1 is added to Controls after the grid, so it is docked first and takes the top
        /// 20-pixel strip, leaving the remaining area to the grid's Fill.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabHead1 = new TabHead();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabHead1
            // 
            this.tabHead1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabHead1.ExpainContent = null;
            this.tabHead1.Location = new System.Drawing.Point(0, 0);
            this.tabHead1.Name = "tabHead1";
            this.tabHead1.Size = new System.Drawing.Size(412, 20);
            this.tabHead1.TabContent = "详细数据";
            this.tabHead1.TabIndex = 0;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 20);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(412, 216);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.gridView1.Appearance.FocusedCell.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.gridView1.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.gridView1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridView1.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.gridView1.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.gridView1.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gridView1.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridView1.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.gridView1.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridView1.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.gridView1.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.White;
            this.gridView1.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridView1.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridView1.Appearance.HorzLine.Options.UseTextOptions = true;
            this.gridView1.Appearance.HorzLine.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(107)))), ((int)(((byte)(39)))));
            this.gridView1.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.gridView1.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridView1.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridView1.Appearance.VertLine.Options.UseTextOptions = true;
            this.gridView1.Appearance.VertLine.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = true;
            this.gridView1.IndicatorWidth = 45;
            this.gridView1.CustomDrawRowIndicator += new DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventHandler(this.gridView1_CustomDrawRowIndicator);
            // 
            // DetailGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.tabHead1);
            this.Name = "DetailGrid";
            this.Size = new System.Drawing.Size(412, 236);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
        
    }
}
