/*
 * Shows a bond trade list in a banded grid, with a bond-code box and two popup filters above it.
 * When the grid loads, ucGridTableView1_Load builds the grid and calls GetData. GetData sends an
 * asynchronous report query whose result comes back through BindData, which marshals it to
 * UpdateData on the UI thread. UpdateData reads a trailer row off the last table, binds the rest,
 * keeps the focused row, and then rebuilds the popups and reapplies the filters. The bond-code
 * box, the security assistant callback and the manual import dialog all end in FilterData, and
 * closing either popup reruns FilterDataBySelectData.
 */
namespace RenmeDor
{
    using DevExpress.Data;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.Base;
    using CyriTo;
    using TorroVan.BlockDetails;
    using LanraVel;
    using PriroVel;
    using PriroVel.Data;
    using ZenraBex;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class JinRiChengJiao : ThreadQueryClass, ISecurityCallBack
    {
        private IContainer components;
        private ButtonEdit buttonBondCode;
        /// <summary>
        /// Grid layout passed to CreateGridControl; the {0} placeholder is replaced with today's
        /// date ("yyyy-MM-dd") in ucGridTableView1_Load before the grid is created, and the field
        /// keeps the formatted result.
        /// </summary>
        private string header = "^Column0|成交时间,Column1|债券代码,Column2|债券名称,@@{0}^Column3|剩余年限,Column4|票面/参考利率(%),Column5|债券类型,Column6|息票类别,Column7|成交净价,Column8|成交全价,Column9|收益率(%),Column10|成交量(手),Column11|成交金额(百万),Column12|成交面额(万元),Column13|修正久期,Column14|凸性,empty";
        /// <summary>
        /// Handed unchanged to the grid view as NeedSetHAlignmentString in ucGridTableView1_Load.
        /// </summary>
        private string halignmentString = "票面/参考利率(%)剩余年限\t\r\nColumn5|,Column6|,Column7|成交净价,Column8|成交全价,Column9|收益率(%),Column10|成交量(手),Column11|成交金额(百万),Column12|成交面额(万元),\r\nColumn13|修正久期,Column14|凸性,empty";
        private PanelControl panelControl1;
        private PopupControl pcXiPiaoLeiBie;
        private LabelControl labelControl6;
        private LabelControl labelControl2;
        private PopupControl pcZhaiQuanLeiXing;
        private LabelControl labelControl1;
        private UCGridTableView ucGridTableView1;
        /// <summary>
        /// Raised by UpdateData after each non-empty result, with index 0 and the whole DataSet as
        /// received.
        /// </summary>
        public RefreshDataSourceDelegate RefreshDataSource;

        public JinRiChengJiao()
        {
            this.InitializeComponent();
            // Sets the base class query time type; the base class decides how it is used.
            base.TimeTypeQuery = TimeType.GuDingShouYI;
            this.Dock = DockStyle.Fill;
        }

        private void BindData(DataSet dataSet)
        {
            // The request callback may arrive off the UI thread; Control.Invoke runs UpdateData on
            // the control's thread and blocks the caller until it returns.
            base.Invoke(new UpdateDataSetSource(this.UpdateData), new object[] { dataSet });
        }

        /// <summary>
        /// This overload derives options from the data itself; unlike TransXipaio it has no label
        /// for Exercise, so that kind keeps its raw text here.
        /// </summary>
        private void BindPopups(DataTable dtSource)
        {
            // Builds the coupon popup from the distinct Column6 values; the loop starts at 1, so
            // row 0 keeps its text and only the four listed kinds get a label.
            DataTable popupData = DataHelper.GetPopupData(dtSource, "Column6");
            if ((popupData != null) && (popupData.Rows.Count > 1))
            {
                for (int i = 1; i < popupData.Rows.Count; i++)
                {
                    CouponKind kind = (CouponKind)Enum.Parse(typeof(CouponKind), popupData.Rows[i]["ID"].ToString());
                    switch (kind)
                    {
                        case CouponKind.Fixed:
                            popupData.Rows[i]["EMCODE"] = "固息债";
                            break;

                        case CouponKind.Float:
                            popupData.Rows[i]["EMCODE"] = "浮息债";
                            break;

                        case CouponKind.FixedExercise:
                            popupData.Rows[i]["EMCODE"] = "固息含权债";
                            break;

                        case CouponKind.FloatExercise:
                            popupData.Rows[i]["EMCODE"] = "浮息含权债";
                            break;
                    }
                }
            }
            this.pcXiPiaoLeiBie.SetData(popupData);
            DataTable dt = DataHelper.GetPopupData(dtSource, "Column5");
            this.pcZhaiQuanLeiXing.SetData(dt);
        }

        /// <summary>
        /// Parses the trailer text as "bondTypeCodes;couponKinds", each a comma list, e.g.
        /// "1,3;Fixed,Float" gives type rows for codes 1 and 3 and coupon rows Fixed and Float.
        /// With fewer than two parts both popups keep their previous data.
        /// </summary>
        private void BindPopups(string info)
        {
            DataTable dt;
            int i;
            DataRow row;
            DataTable table2;
            string[] textArray = info.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (textArray.Length >= 2)
            {
                dt = DataHelper.GetPopupData(null, null);
                string[] textArray2 = textArray[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (i = 0; i < textArray2.Length; i++)
                {
                    row = dt.NewRow();
                    row["PID"] = "全部";
                    string a = string.Empty;
                    int result = 0;
                    // A code that fails to parse stays 0 and is kept only if BondTypeDict has a
                    // non-empty name for that key; unknown codes add no row.
                    int.TryParse(textArray2[i], out result);
                    if (DataConst.BondTypeDict.TryGetValue(result, out a) && !string.IsNullOrEmpty(a))
                    {
                        row["ID"] = textArray2[i];
                        row["EMCODE"] = a;
                        dt.Rows.Add(row);
                    }
                }
                this.pcZhaiQuanLeiXing.SetData(dt, true);
                table2 = DataHelper.GetPopupData(null, null);
                string[] textArray3 = textArray[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (i = 0; i < textArray3.Length; i++)
                {
                    row = table2.NewRow();
                    row["PID"] = "全部";
                    row["ID"] = textArray3[i];
                    // ID and label start out the same; TransXipaio then replaces the label for
                    // known coupon kinds.
                    row["EMCODE"] = textArray3[i];
                    table2.Rows.Add(row);
                }
                this.TransXipaio(ref table2);
                this.pcXiPiaoLeiBie.SetData(table2, true);
            }
        }

        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            // Each edit opens the security assistant for bonds; a chosen security comes back
            // through SecurityCallBack.
            SecuAsstAPI.Show(this.buttonBondCode, this.buttonBondCode.Parent, this, SecuAsstBlockType.Bond);
            if (string.IsNullOrEmpty(this.buttonBondCode.Text))
            {
                // Clearing the box removes the bond-code filter; non-empty text filters only once
                // a security is picked.
                this.FilterData(string.Empty);
            }
            // Leaves the caret at the end of the text with nothing selected.
            this.buttonBondCode.SelectionLength = 0;
            this.buttonBondCode.SelectionStart = this.buttonBondCode.Text.Length;
        }

        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                IApp service = ServiceHelper.GetService<IApp>();
                // Forwards keys to the assistant; any exception is logged and swallowed so typing
                // is never interrupted.
                SecuAsstAPI.KeyDownEvent(this.buttonBondCode, e);
            }
            catch (Exception exception)
            {
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + exception.Message + @"
" + exception.StackTrace, LogScope.Normal);
            }
        }

        private void buttonBondCode_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ImportByManual manual = new ImportByManual();
            // Opens the manual import dialog limited to the custom bond category; only the first
            // selected row's SECURITYCODE is used.
            manual.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.BND_CUSTOM;
            manual.ShowInTaskbar = false;
            manual.StartPosition = FormStartPosition.CenterScreen;
            if ((manual.ShowDialog() == DialogResult.OK) && (manual.OImportByManualControl.CurrentSectorView != null))
            {
                DataTable table = manual.OImportByManualControl.CurrentSectorView.ToTable();
                if ((table != null) && (table.Rows.Count > 0))
                {
                    string text = table.Rows[0]["SECURITYCODE"].ToString();
                    string text2 = table.Rows[0]["SECURITYSHORTNAME"].ToString();
                    // The handler is detached while Text is set so the assignment does not reopen
                    // the assistant, then reattached; filtering is done directly afterwards.
                    this.buttonBondCode.EditValueChanged -= new EventHandler(this.buttonBondCode_EditValueChanged);
                    this.buttonBondCode.Text = text;
                    this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
                    this.FilterData(this.buttonBondCode.Text);
                }
            }
            // ShowDialog forms are not disposed on close, so the dialog is disposed here whatever
            // the result.
            manual.Dispose();
        }

        /// <summary>
        /// Filters the grid to one bond code in Column1, kept as a custom filter on the first
        /// column. Quotes are doubled, so "A'B" becomes "[Column1] in ('A''B')"; empty or null
        /// clears the filter.
        /// </summary>
        private void FilterData(string emCode)
        {
            if (string.IsNullOrEmpty(emCode))
            {
                this.ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column1] in ('" + emCode.Replace("'", "''") + "')");
            }
        }

        /// <summary>
        /// Applies both popup selections as column filters; "全部" clears a column's filter.
        /// ValueString is placed inside the parentheses unchanged, so it must already be a valid
        /// value list for the filter expression. The column-count check guards the name lookups
        /// before the grid has its full layout.
        /// </summary>
        private void FilterDataBySelectData()
        {
            if (this.ucGridTableView1.GridGetColumns().Count >= 6)
            {
                if (this.pcXiPiaoLeiBie.ValueString == "全部")
                {
                    this.ucGridTableView1.GridGetColumns()["Column6"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
                }
                else
                {
                    this.ucGridTableView1.GridGetColumns()["Column6"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column6] in (" + this.pcXiPiaoLeiBie.ValueString + ")");
                }
                if (this.pcZhaiQuanLeiXing.ValueString == "全部")
                {
                    this.ucGridTableView1.GridGetColumns()["Column5"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
                }
                else
                {
                    this.ucGridTableView1.GridGetColumns()["Column5"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column5] in (" + this.pcZhaiQuanLeiXing.ValueString + ")");
                }
            }
        }

        /// <summary>
        /// Requests three reports in one '#'-separated query; UpdateData shows only the last table
        /// of the returned DataSet.
        /// </summary>
        public void GetData()
        {
            string upQueryString = "rpt name=ShFixBid#rpt name=ShFixMarket#rpt name=ShFixDeal";
            Requestor.AsyncBindDataSource<DataSet>(upQueryString, new Action<DataSet>(this.BindData), "Bond", null, null, null);
        }

        /// <summary>
        /// Volume-like columns use int.MaxValue as a "no value" marker; other columns use float or
        /// double MaxValue. Those markers show "--", every other number except the bond code shows
        /// four decimals.
        /// </summary>
        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Volume columns are matched by the "(手)" in their caption and only get the
            // int.MaxValue check, so their other values keep the grid's own text.
            if (e.Column.Caption.Contains("(手)") || (e.Column.Caption == "成交笔数"))
            {
                if (e.CellValue.ToString() == int.MaxValue.ToString())
                {
                    e.DisplayText = "--";
                }
            }
            else
            {
                double result = 0.0;
                // Formatting runs before the marker checks, so a MaxValue cell first gets N4 text
                // and is then overwritten with "--". Matching uses ToString on both sides, so the
                // cell must format like the MaxValue constant in the current culture.
                if (e.Column.Caption != "债券代码" && double.TryParse(e.CellValue.ToString(), out result))
                {
                    e.DisplayText = result.ToString("N4");
                }
                if (e.CellValue.ToString() == float.MaxValue.ToString())
                {
                    e.DisplayText = "--";
                }
                if (e.CellValue.ToString() == double.MaxValue.ToString())
                {
                    e.DisplayText = "--";
                }
            }
        }

        /// <summary>
        /// Hides every column whose caption is listed in
        /// FixedIncomePlatformNeeds.FilterColumnCaptions; does nothing unless the view is a
        /// BandedGridView with columns.
        /// </summary>
        private void HiddenColumns()
        {
            BandedGridView gridView = this.ucGridTableView1.GridView as BandedGridView;
            if ((gridView != null) && (gridView.Columns.Count != 0))
            {
                for (int i = 0; i < gridView.Columns.Count; i++)
                {
                    if (FixedIncomePlatformNeeds.FilterColumnCaptions.Contains(gridView.Columns[i].Caption))
                    {
                        gridView.Columns[i].Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Designer layout: a top panel with the code box and two popups that start at "全部", and
        /// the grid filling the rest. The grid's GridControl and GridView stay null until
        /// ucGridTableView1_Load creates them, which is why UpdateData and RefreshDataSourceForGrid
        /// check GridControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new PanelControl();
            this.buttonBondCode = new ButtonEdit();
            this.pcXiPiaoLeiBie = new PopupControl();
            this.labelControl6 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.pcZhaiQuanLeiXing = new PopupControl();
            this.labelControl1 = new LabelControl();
            this.ucGridTableView1 = new UCGridTableView();
            this.panelControl1.BeginInit();
            this.panelControl1.SuspendLayout();
            this.buttonBondCode.Properties.BeginInit();
            base.SuspendLayout();
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.pcXiPiaoLeiBie);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.pcZhaiQuanLeiXing);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(0x47c, 0x1f);
            this.panelControl1.TabIndex = 1;
            this.buttonBondCode.Location = new Point(0x40, 5);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.buttonBondCode.Properties.ButtonClick += new ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Size = new Size(100, 0x15);
            this.buttonBondCode.TabIndex = 0x11;
            this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new KeyEventHandler(this.buttonBondCode_KeyDown);
            this.pcXiPiaoLeiBie.DefaultText = null;
            this.pcXiPiaoLeiBie.Location = new Point(420, 5);
            this.pcXiPiaoLeiBie.Name = "pcXiPiaoLeiBie";
            this.pcXiPiaoLeiBie.Size = new Size(120, 0x15);
            this.pcXiPiaoLeiBie.TabIndex = 15;
            this.pcXiPiaoLeiBie.ValueString = "全部";
            this.labelControl6.Location = new Point(6, 8);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new Size(0x30, 14);
            this.labelControl6.TabIndex = 14;
            this.labelControl6.Text = "债券代码";
            this.labelControl2.Location = new Point(0x16a, 8);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(0x30, 14);
            this.labelControl2.TabIndex = 13;
            this.labelControl2.Text = "息票类别";
            this.pcZhaiQuanLeiXing.DefaultText = null;
            this.pcZhaiQuanLeiXing.Location = new Point(0xe8, 5);
            this.pcZhaiQuanLeiXing.Name = "pcZhaiQuanLeiXing";
            this.pcZhaiQuanLeiXing.Size = new Size(120, 0x15);
            this.pcZhaiQuanLeiXing.TabIndex = 11;
            this.pcZhaiQuanLeiXing.ValueString = "全部";
            this.labelControl1.Location = new Point(0xae, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(0x30, 14);
            this.labelControl1.TabIndex = 10;
            this.labelControl1.Text = "债券类型";
            this.ucGridTableView1.Dock = DockStyle.Fill;
            this.ucGridTableView1.GridControl = null;
            this.ucGridTableView1.GridView = null;
            this.ucGridTableView1.Location = new Point(0, 0x1f);
            this.ucGridTableView1.Name = "ucGridTableView1";
            this.ucGridTableView1.Size = new Size(0x47c, 0x242);
            this.ucGridTableView1.TabIndex = 2;
            this.ucGridTableView1.Load += new EventHandler(this.ucGridTableView1_Load);
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.ucGridTableView1);
            base.Controls.Add(this.panelControl1);
            base.Name = "JinRiChengJiao";
            base.Size = new Size(0x47c, 0x261);
            this.Load += new EventHandler(this.JinRiChengJiao_Load);
            this.panelControl1.EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.buttonBondCode.Properties.EndInit();
            base.ResumeLayout(false);
        }

        private void JinRiChengJiao_Load(object sender, EventArgs e)
        {
            // Background colour of the top filter panel, set at load time.
            this.panelControl1.Appearance.BackColor = Color.FromArgb(0xeb, 0xec, 0xef);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Clears the base class work flag before the child controls are disposed.
                base.isThreadContinueWork = false;
                if (this.panelControl1 != null)
                {
                    this.panelControl1.Dispose();
                }
                if (this.buttonBondCode != null)
                {
                    this.buttonBondCode.Dispose();
                }
                if (this.pcXiPiaoLeiBie != null)
                {
                    this.pcXiPiaoLeiBie.Dispose();
                }
                if (this.labelControl6 != null)
                {
                    this.labelControl6.Dispose();
                }
                if (this.labelControl2 != null)
                {
                    this.labelControl2.Dispose();
                }
                if (this.pcZhaiQuanLeiXing != null)
                {
                    this.pcZhaiQuanLeiXing.Dispose();
                }
                if (this.labelControl1 != null)
                {
                    this.labelControl1.Dispose();
                }
                if (this.ucGridTableView1 != null)
                {
                    this.ucGridTableView1.Dispose();
                }
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                // Any exception during disposal, including from base.Dispose, is logged and not
                // rethrown.
                LogWriter.Write("债券", "初始化错误：" + exception.Message + @"
" + exception.StackTrace, LogScope.Normal);
            }
        }

        public override void QueryData()
        {
            // Runs GetData on the control's thread through Invoke.
            base.Invoke(new ThreadQueryClass.QueryDataDelegate(this.GetData));
        }

        /// <summary>
        /// Public variant of UpdateData for a single table: it does the same trailer handling and
        /// focus restore, but has no same-table check, does not reapply the bond-code filter and
        /// does not raise RefreshDataSource. The trailer row is removed from the caller's table.
        /// </summary>
        public void RefreshDataSourceForGrid(DataTable dtSource)
        {
            if (((dtSource != null) && (dtSource.Rows.Count != 0)) && (this.ucGridTableView1.GridControl != null))
            {
                if ((dtSource.Rows.Count > 0) && (dtSource.Columns.Count > 0))
                {
                    // The last row is a trailer rather than a trade: column 0 becomes the first
                    // band caption and column 1 is the popup info parsed by BindPopups.
                    string text = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
                    BandedGridView gridView = this.ucGridTableView1.GridView as BandedGridView;
                    if ((gridView != null) && (gridView.Bands.Count > 0))
                    {
                        gridView.Bands[0].Caption = text;
                    }
                    string info = dtSource.Rows[dtSource.Rows.Count - 1][1].ToString();
                    dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
                    string columnKeyName = "Column0";
                    // The focused trade's Column0 text is saved before rebinding, and the first
                    // row in the new data with the same text is focused again; if none matches,
                    // the grid keeps the focus it has after rebinding.
                    DataRow row = this.ucGridTableView1.GridView.GetDataRow(this.ucGridTableView1.GridView.FocusedRowHandle);
                    if (row != null)
                    {
                        string text4 = row[columnKeyName].ToString();
                        this.ucGridTableView1.GridControl.DataSource = dtSource;
                        this.ucGridTableView1.GridControl.RefreshDataSource();
                        for (int i = 0; i < this.ucGridTableView1.GridView.RowCount; i++)
                        {
                            DataRow row2 = this.ucGridTableView1.GridView.GetDataRow(i);
                            if (row2[columnKeyName].ToString() == text4)
                            {
                                this.ucGridTableView1.GridView.FocusedRowHandle = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.ucGridTableView1.GridControl.DataSource = dtSource;
                        this.ucGridTableView1.GridControl.RefreshDataSource();
                    }
                    this.BindPopups(info);
                    this.FilterDataBySelectData();
                }
            }
        }

        public void SecurityCallBack(Security security)
        {
            this.buttonBondCode.EditValueChanged -= new EventHandler(this.buttonBondCode_EditValueChanged);
            // The assistant's chosen security fills the box with the same detach and reattach as
            // the import dialog, then filters on it.
            this.buttonBondCode.Text = security.EmCode;
            this.buttonBondCode.EditValueChanged += new EventHandler(this.buttonBondCode_EditValueChanged);
            this.FilterData(this.buttonBondCode.Text);
        }

        /// <summary>
        /// Replaces raw coupon-kind IDs with display labels, including Exercise, from row 1 onward.
        /// An ID that is not a known kind is left as it is.
        /// </summary>
        private void TransXipaio(ref DataTable dt)
        {
            if ((dt != null) && (dt.Rows.Count > 1))
            {
                for (int i = 1; i < dt.Rows.Count; i++)
                {
                    CouponKind kind = (CouponKind)Enum.Parse(typeof(CouponKind), dt.Rows[i]["ID"].ToString());
                    switch (kind)
                    {
                        case CouponKind.Fixed:
                            dt.Rows[i]["EMCODE"] = "固息债";
                            break;

                        case CouponKind.Float:
                            dt.Rows[i]["EMCODE"] = "浮息债";
                            break;

                        case CouponKind.FixedExercise:
                            dt.Rows[i]["EMCODE"] = "固息含权债";
                            break;

                        case CouponKind.FloatExercise:
                            dt.Rows[i]["EMCODE"] = "浮息含权债";
                            break;

                        case CouponKind.Exercise:
                            dt.Rows[i]["EMCODE"] = "含期权债";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Binds the last table of a query result. The trailer row is read and removed, the table
        /// is bound unless it is already the data source, the focused trade is kept, and then the
        /// popups, popup filters and bond-code filter are applied again in that order.
        /// </summary>
        private void UpdateData(DataSet dataSet)
        {
            if (((dataSet != null) && (dataSet.Tables.Count != 0)) && (this.ucGridTableView1.GridControl != null))
            {
                // Only the last table is shown; earlier tables reach listeners only through
                // RefreshDataSource.
                DataTable table = dataSet.Tables[dataSet.Tables.Count - 1];
                if ((table.Rows.Count > 0) && (table.Columns.Count > 0))
                {
                    // Trailer column 0 becomes the first band caption.
                    string text = table.Rows[table.Rows.Count - 1][0].ToString();
                    BandedGridView gridView = this.ucGridTableView1.GridView as BandedGridView;
                    if ((gridView != null) && (gridView.Bands.Count > 0))
                    {
                        gridView.Bands[0].Caption = text;
                    }
                    // Trailer column 1 holds the "types;coupons" text for BindPopups.
                    string info = table.Rows[table.Rows.Count - 1][1].ToString();
                    // Removing the trailer before binding keeps it out of the grid.
                    table.Rows.RemoveAt(table.Rows.Count - 1);
                    DataTable gridControl = this.ucGridTableView1.GridControl.DataSource as DataTable;
                    // Only the table already bound skips the refresh, as in JinRiBaoJia; a table
                    // with the same row and column counts but new values is bound.
                    if ((gridControl != null) && object.ReferenceEquals(gridControl, table))
                    {
                        return;
                    }
                    string columnKeyName = "Column0";
                    // Focus is restored by Column0 text; when several rows share it, the first
                    // match in view order wins.
                    DataRow row = this.ucGridTableView1.GridView.GetDataRow(this.ucGridTableView1.GridView.FocusedRowHandle);
                    if (row != null)
                    {
                        string FilterValue = row[columnKeyName].ToString();
                        this.ucGridTableView1.GridControl.DataSource = table;
                        this.ucGridTableView1.GridControl.RefreshDataSource();
                        for (int i = 0; i < this.ucGridTableView1.GridView.RowCount; i++)
                        {
                            DataRow row2 = this.ucGridTableView1.GridView.GetDataRow(i);
                            if (row2[columnKeyName].ToString() == FilterValue)
                            {
                                this.ucGridTableView1.GridView.FocusedRowHandle = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.ucGridTableView1.GridControl.DataSource = table;
                        this.ucGridTableView1.GridControl.RefreshDataSource();
                    }
                    this.BindPopups(info);
                    this.FilterDataBySelectData();
                    // Reapplies the bond-code filter from whatever is in the box, so a refresh
                    // keeps the current code selection.
                    this.FilterData(this.buttonBondCode.Text);
                }
                // Raised for any DataSet that has a table, even when its last table is empty, but
                // not when the early return above skips an already-bound table.
                if (this.RefreshDataSource != null)
                {
                    this.RefreshDataSource(0, dataSet);
                }
            }
        }

        private void ucGridTableView1_Load(object sender, EventArgs e)
        {
            // Closing either popup reapplies both popup filters.
            this.pcXiPiaoLeiBie.PopupClosed += new PopupControl.PopupCloseddelegate(this.FilterDataBySelectData);
            this.pcZhaiQuanLeiXing.PopupClosed += new PopupControl.PopupCloseddelegate(this.FilterDataBySelectData);
            this.ucGridTableView1.GridAllowSort = true;
            this.ucGridTableView1.GridShowIndicator = true;
            this.ucGridTableView1.GridColumnWidth = 120;
            this.ucGridTableView1.GridColumnAutoWidth = false;
            this.ucGridTableView1.NeedSetHAlignmentString = this.halignmentString;
            string text = DateTime.Now.ToString("yyyy-MM-dd");
            this.header = string.Format(this.header, text);
            // The grid must exist before the lines below use GridView, and before GetData, since
            // UpdateData does nothing while GridControl is null.
            this.ucGridTableView1.CreateGridControl(GridShowStyle.BandGridView, this.header, null);
            this.ucGridTableView1.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
            // Newest trades first, assuming Column0's values sort in time order.
            this.ucGridTableView1.GridView.SortInfo.Add(this.ucGridTableView1.GridView.Columns["Column0"], ColumnSortOrder.Descending);
            this.ucGridTableView1.GridView.BorderStyle = BorderStyles.NoBorder;
            this.HiddenColumns();
            this.GetData();
            // Registers this view as the current query on ImmediatelyServer.
            ImmediatelyServer.CurrentQuery = this;
        }

        /// <summary>
        /// Signature of RefreshDataSource; UpdateData always passes 0 as the index.
        /// </summary>
        public delegate void RefreshDataSourceDelegate(int index, DataSet ds);
    }
}
