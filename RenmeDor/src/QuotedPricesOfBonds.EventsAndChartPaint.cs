/*
 * Reacts to the bond quote control's editors, buttons, grids and chart. It switches visible grid
 * columns, reloads or refilters data, and pauses the background query thread unless the chosen
 * date is today. It exports the filtered main grid to Excel and paints a crosshair, axis readouts
 * and key-year dots over the chart. It also shows tooltips for quotes near the cursor, picks and
 * queries curves, and copies cells on Ctrl+C. The mouse position lives in the fields x and y:
 * MouseMove stores it, AnalysisHint hit-tests against it, and the Invalidate that follows raises
 * CustomPaint, which calls InitCross to refresh the CHART_*_PIXEL plot bounds before testing the
 * crosshair against them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors;
using LanraVel;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraCharts;
using CyriTo;
using PriroVel;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using System.Drawing.Imaging;
using ZenraBex;
using System.Windows.Forms;

namespace RenmeDor
{
    public partial class QuotedPricesOfBonds : ControlBase, ISecurityCallBack
    {
        /// <summary>
        /// Index 0 hides the yield set (buyYtm and the rest) and other indices hide the price set;
        /// bondTypeCode and couponKind are hidden in both cases, and every other column is made
        /// visible.
        /// </summary>
        private void cmbJiaGeLeiXing_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> cols = new List<string>();
            if (cmbJiaGeLeiXing.SelectedIndex == 0)
            {
                cols.AddRange(new string[] { "bondTypeCode", "couponKind", "buyYtm", "buyYtmSpread", "sellYtm", "sellYtmSpread", "deltaYtm", "cnbYtm" });
            }
            else
            {
                cols.AddRange(new string[] { "bondTypeCode", "couponKind", "buyPrice", "buyPriceSpread", "sellPrice", "sellPriceSpread", "deltaPrice", "cnbPrice" });
            }

            // Every column is set on each call, so a column hidden by some other code shows again
            // unless it is in cols.
            for (int i = 0; i < ucGridTableView1.GridView.Columns.Count; i++)
            {
                if (cols.Contains(ucGridTableView1.GridView.Columns[i].FieldName))
                {
                    ucGridTableView1.GridView.Columns[i].Visible = false;
                }
                else
                {
                    ucGridTableView1.GridView.Columns[i].Visible = true;
                }
            }
        }

        /// <summary>
        /// Unlike the two handlers below, this one calls FilterDataForSelectData instead of
        /// GetData.
        /// </summary>
        private void cmbXiPiaoLeiXing_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterDataForSelectData();
        }

        private void cmbJunJiaJiSuanFangShi_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetData();
        }

        /// <summary>
        /// Only index 0 shows lblTiShi; every index reloads through GetData.
        /// </summary>
        private void cmbLiChaJiSuanJiZhun_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbLiChaJiSuanJiZhun.SelectedIndex == 0)
            {
                lblTiShi.Visible = true;
            }
            else
            {
                lblTiShi.Visible = false;
            }
            GetData();
        }

        /// <summary>
        /// Only the calendar date is compared, ignoring time: a dateEdit1 value of today resumes
        /// threadQueryClass, and any other day, such as yesterday, suspends it.
        /// </summary>
        private void QuotedPricesOfBonds_LoadIn(object sender, EventArgs e)
        {
            DateTime dt = dateEdit1.DateTime;
            if (dt.Year == DateTime.Now.Year && dt.Month == DateTime.Now.Month && dt.Day == DateTime.Now.Day)
            {
                threadQueryClass.ResumeThread();
            }
            else
            {
                threadQueryClass.SuspendThread();
            }
        }

        private void QuotedPricesOfBonds_LoadOut(object sender, EventArgs e)
        {
            if (threadQueryClass != null)
            {
                threadQueryClass.SuspendThread();
            }
        }

        /// <summary>
        /// Selection, detail rows and chart are reset before GetData, so AnalysisHint and painting
        /// do not use quotes from the previous query.
        /// </summary>
        private void btn_GetData_Click(object sender, EventArgs e)
        {
            _selectedCodes.Clear();
            _allBaoJiaoInfoTable.Rows.Clear();
            chartStructure.Invalidate();
            GetData();
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            // The cast assumes the main view is banded; GetTableHtml builds the sheet header from
            // its bands, and the column reorder below follows the same bands.
            BandedGridView view = (BandedGridView)ucGridTableView1.GridControl.MainView;
            string title = GetTableHtml(view);

            string FileName = "深度分析.xls";
            FileName = CommonHelper.ReName(FileName);

            // Copy is used so removing columns and rows does not touch the table bound to the
            // grid.
            DataTable readyExport = ((DataTable)ucGridTableView1.GridControl.DataSource).Copy();
            readyExport.Columns.Remove(selectColumnFieldName);
            readyExport.Columns.Remove("bondTypeCode");
            readyExport.Columns.Remove("couponKind");
            //数据列按表头(各分组下的列)的顺序排，与GetTableHtml写的列标题对齐
            int ordinal = 0;
            // Banded columns take ordinals 0, 1, 2… in band order, so any column not under a band
            // ends up after them.
            foreach (GridBand band in view.Bands)
                foreach (BandedGridColumn col in band.Columns)
                    if (readyExport.Columns.Contains(col.FieldName)) readyExport.Columns[col.FieldName].SetOrdinal(ordinal++);
            // Keeps only rows whose emCode appears among the view's rows, so grid filtering
            // carries into the export; the inner loop scans the view once per table row.
            for (int i = 0; i < readyExport.Rows.Count; i++)
            {
                string emCode = readyExport.Rows[i][emCodeFieldName].ToString();

                bool isRemove = true;
                for (int j = 0; j < ucGridTableView1.GridView.RowCount; j++)
                {
                    if (ucGridTableView1.GridView.GetDataRow(j)[emCodeFieldName].ToString() == emCode)
                    {
                        isRemove = false;
                        break;
                    }
                }
                if (isRemove)
                {
                    readyExport.Rows.RemoveAt(i);
                    // Stepping i back keeps the index on the row that moved into the removed slot.
                    i--;
                }
            }

            // Clone copies the schema without rows, which lets every column be retyped to string
            // so "--" and formatted numbers can be stored.
            DataTable exportTable = readyExport.Clone();
            for (int c = 0; c < exportTable.Columns.Count; c++)
            {
                exportTable.Columns[c].DataType = Type.GetType("System.String");
            }

            for (int r = 0; r < readyExport.Rows.Count; r++)
            {
                DataRow dr = exportTable.NewRow();
                // The first two columns are copied as they are; the last column is handled as a
                // date and the columns between as numbers.
                dr[0] = readyExport.Rows[r][0];
                dr[1] = readyExport.Rows[r][1];

                //债券期限的特殊处理
                DateTime dt = DateTime.MinValue;
                // A parseable date in year 2079 exports as "--" and any other date as yyyy-MM-dd;
                // text that fails to parse leaves the cell empty.
                if (DateTime.TryParse(readyExport.Rows[r][readyExport.Columns.Count-1].ToString(), out dt))
                {
                    if (dt.Year == 2079)
                    {
                        dr[readyExport.Columns.Count - 1] = "--";
                    }
                    else
                    {
                        dr[readyExport.Columns.Count - 1] = dt.ToString("yyyy-MM-dd");
                    }
                }

                // Columns 2 to Count-2: the _flaotMaxStr text becomes "--", parseable numbers get
                // four decimals (for example "3.1" becomes "3.1000"), and anything else stays
                // empty.
                for (int c = 2; c < readyExport.Columns.Count-1; c++)
                {
                    string tileValue = readyExport.Rows[r][c].ToString();
                    float float_v = 0f;
                    if (tileValue == _flaotMaxStr)
                    {
                        dr[c] = "--";
                    }
                    else if (float.TryParse(tileValue, out float_v))
                    {
                        dr[c] = float_v.ToString("f4");
                    }
                }

                exportTable.Rows.Add(dr);
            }

            // The export service receives the default view of the string table, the banded header
            // text and the renamed file name.
            exportTable.TableName = FileName;
            
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportDataViewToExcel(exportTable.DefaultView, title, FileName);
        }

        #region 逻辑处理
        private void popupContainerEdit1_Properties_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region 友谊图

        private void ckJiaGeFanWei_CheckedChanged(object sender, EventArgs e)
        {
            SetDataForChart();
        }

        /// <summary>
        /// The four quote toggles only repaint, while ckJiaGeFanWei and ckChengJiaoJia rebuild the
        /// chart through SetDataForChart; AnalysisHint reads all of their Checked states on each
        /// mouse move.
        /// </summary>
        private void ckMaiRuBaoJia_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxChanged();
        }

        private void ckMaiChuBaoJia_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxChanged();
        }

        private void ckPingJunMaiRu_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxChanged();
        }

        private void ckPingJunMaiChu_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxChanged();
        }

        private void ckChengJiaoJia_CheckedChanged(object sender, EventArgs e)
        {
            SetDataForChart();
        }
        private void CheckBoxChanged()
        {
            chartStructure.Invalidate();
        }

        private void spJiaGeJuLi_EditValueChanged(object sender, EventArgs e)
        {
            SetDataForChart();
        }

        private void spEndNianXian_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
        }

        /// <summary>
        /// An invalid end value is not reverted: the warning shows, and the chart is just not
        /// rebuilt until the value passes both checks.
        /// </summary>
        private void spEndNianXian_EditValueChanged(object sender, EventArgs e)
        {
            if (spEndNianXian.Value > spEndNianXian.Properties.MaxValue)
            {
                app.ShowMessageBox("警告", "结束年限大于最大值", MessageBoxButtonType.OK, MessageBoxFormType.Warning);       
                return;
            }
            //剩余年限不能小于等于开始年限
            if (spEndNianXian.Value<=spStartNianXian.Value)
            {
                app.ShowMessageBox("警告", "结束年限小于等于开始年限", MessageBoxButtonType.OK, MessageBoxFormType.Warning);       
                return;
            }
            SetDataForChart();
        }

        /// <summary>
        /// Equal start and end values are rejected too; an exception in the comparison also returns
        /// without rebuilding.
        /// </summary>
        private void spStartNianXian_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (spStartNianXian.Value >= spEndNianXian.Value)
                {
                    app.ShowMessageBox("警告", "开始年限大于或结束年限", MessageBoxButtonType.OK, MessageBoxFormType.Warning);       
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }
            SetDataForChart();
        }

        private void spStartNianXian_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
        }

        /// <summary>
        /// _keyYearValues is used as a comma list, so "1,3,5" gives the filter [Column1] in
        /// (1,3,5); unchecking removes the filter.
        /// </summary>
        private void ckShowGuanJian_CheckedChanged(object sender, EventArgs e)
        {
            if (ckShowGuanJian.Checked)
            {
                ucGridTableView4_Curve.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column1] in (" + _keyYearValues + ")");
            }
            else
            {
                ucGridTableView4_Curve.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
        }

        /// <summary>
        /// The lock covers only issuing the request; BindDetailData_MinXi runs later, after the
        /// lock is released.
        /// </summary>
        private void BondSelectionChanged()
        {
            lock (_selectedCodes)
            {
                // With no bonds selected, the detail grid, detail table, name label and direction
                // grid are cleared and the chart is rebuilt.
                if (_selectedCodes.Count == 0)
                {
                    ucGridTableView3_MingXi.GridRefreshDataSource(null);
                    _allBaoJiaoInfoTable.Clear();
                    lblJianCheng.Text = string.Empty;
                    ucGridTableView2_FangXiang.GridRefreshDataSource(null);
                    SetDataForChart();
                }
                else
                {
                    string emCodes = string.Empty;
                    foreach (string key in _selectedCodes.Keys)
                    {
                        emCodes += key + ",";
                    }

                    // Keys A and B give "A,B" once the trailing comma is trimmed.
                    emCodes = emCodes.TrimEnd(new char[] { ',' });

                    string cmd = string.Format("rpt name=DeepAnalysisDetail emCode={0} date={1}", emCodes, dateEdit1.DateTime.ToString("yyyyMMdd"));
                    // The selected codes and the chosen date (yyyyMMdd) go out in one async
                    // request, whose table is handed to BindDetailData_MinXi.
                    Requestor.AsyncBindDataSource(cmd, new Action<DataTable>(BindDetailData_MinXi), "Bond");
                }
            }
        }

        /// <summary>
        /// Every cell is shown with four decimals; text that does not parse shows 0.0000 because
        /// result stays 0.
        /// </summary>
        private void GridView4_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            float result = 0;
            float.TryParse(e.CellValue.ToString(), out result);
            e.DisplayText = result.ToString("n4");

            if (e.Column.Caption.Contains("利率"))
            {
                if (_selectTitle == "银行间固定利率国债收益率曲线")
                { return; }

                DataRow dr = ucGridTableView4_Curve.GridView.GetDataRow(e.RowHandle);
                // For users who are not IsDebtMember, a rate cell whose year (column 1) formatted
                // to two decimals is not found in _keyYearValues shows "--": year 2.5 gives
                // "2.50", which is absent from "1.00,3.00". The test is a substring search on the
                // whole list.
                if (dr == null || string.IsNullOrEmpty(_keyYearValues)) { return; }
                var value = dr[1].ToString();
                double yearValue = 0;
                if (!Authentication.IsDebtMember && double.TryParse(value, out yearValue) 
                    && !_keyYearValues.Contains(yearValue.ToString("f2")))
                {
                    e.DisplayText = "--";
                }
            }
        }

        /// <summary>
        /// The dialog opens with the last curve date and node, and whatever it holds on closing is
        /// kept, even if no node was chosen.
        /// </summary>
        private void btnCurve_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            SelectCurve queryFrm = new SelectCurve();
            queryFrm.ShowInTaskbar = false;
            queryFrm.CurveDateTime = _curveDateTime;
            queryFrm.CurrentNode = _currentNode;
            if (_currentNode != null)
            {
                queryFrm.CurrentNodeCode = _currentNode.GetValue(NAME_CURVE_NODE_Code).ToString();
            }
            queryFrm.ShowDialog();

            _curveDateTime = queryFrm.CurveDateTime;
            _currentNode = queryFrm.CurrentNode;
            queryFrm.Dispose();
            // With no node chosen the handler stops here and no curve query is sent.
            if (queryFrm.CurrentNode == null) { return; }

            _selectTitle = queryFrm.CurrentNode.GetValue(NAME_CURVE_NODE_NAME).ToString();
            _curveType = queryFrm.CurrentNode.GetValue(NAME_CURVE_NODE_TYPE).ToString();
            _curvesCode = queryFrm.CurrentNode.GetValue(NAME_CURVE_NODE_Code).ToString();
            _rootCode = queryFrm.CurrentNode.RootNode.GetValue(NAME_CURVE_NODE_ID).ToString();
            if (string.IsNullOrEmpty(_curveType))
            {
                btnCurve.Text = _selectTitle;
            }
            else
            {
                // The button reads "title(type)" when the node has a curve type and just the title
                // when it does not.
                btnCurve.Text = string.Format("{0}({1})", _selectTitle, _curveType);
            }

            string cmd = string.Empty;
            // Two requests are joined with "#": curve data for the date, code and root code, then
            // the curve's basic info; _cmdCurve keeps the command text.
            cmd += "rpt name=CurveData" + " date=" + _curveDateTime.ToString("yyyyMMdd") + " code=" + _curvesCode+" rootCode="+_rootCode;
            cmd += "#rpt name=CurveBasic code=" + _curvesCode;
            _cmdCurve = cmd;
            QueryCurveData(cmd);
        }

        /// <summary>
        /// Null arguments are passed on because btnCurve_ButtonClick does not read sender or e.
        /// </summary>
        private void btnCurve_Click(object sender, EventArgs e)
        {
            btnCurve_ButtonClick(null, null);
        }
        #region 绘图方法
        /// <summary>
        /// Converts the axis range ends to control pixels: right from the X maximum, top from the Y
        /// maximum, and bottom from the Y minimum. The left edge is fixed at 51. Any exception
        /// leaves the bounds assigned so far and the older values for the rest.
        /// </summary>
        private void InitCross()
        {
            XYDiagram xyDiagram = chartStructure.Diagram as XYDiagram;
            if (xyDiagram == null)
            {
                return;
            }

            try
            {
                CHART_RIGHT_PIXEL = xyDiagram.DiagramToPoint((double)xyDiagram.AxisX.Range.MaxValue, 0).Point.X;
                CHART_TOP_PIXEL = xyDiagram.DiagramToPoint(0, (double)xyDiagram.AxisY.Range.MaxValue).Point.Y;
                CHART_BOTTOM_PIXEL = xyDiagram.DiagramToPoint(0, (double)xyDiagram.AxisY.Range.MinValue).Point.Y;

                CHART_LEFT_PIXEL = 51;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// InitCross runs on every paint so the bounds follow zoom and scroll. Points are always
        /// drawn, but the crosshair only appears when the cursor lies inside the bounds, where top
        /// is a smaller pixel Y than bottom. An x of 0 counts as no position.
        /// </summary>
        private void chartStructure_CustomPaint(object sender, CustomPaintEventArgs e)
        {
            InitCross();
            DrawPoint(e.Graphics);

            //绘制十字光标
            if (x < CHART_LEFT_PIXEL || x > CHART_RIGHT_PIXEL
                || y < CHART_TOP_PIXEL || y > CHART_BOTTOM_PIXEL
                || x == 0)
            {
                return;
            }

            // Clipping is reset so the axis readouts can be drawn outside the plot area.
            e.Graphics.ResetClip();

            //得到当前的XYDiagram 实例
            ChartControl control = sender as ChartControl;
            XYDiagram xyDiagram = control.Diagram as XYDiagram;
            if (xyDiagram == null)
            {
                return;
            }
            // The dashed lines span the whole plot, crossing at the cursor.
            Pen p = new Pen(Color.Gray, 0.5f);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            e.Graphics.DrawLine(p, new Point(CHART_LEFT_PIXEL, y), new Point(CHART_RIGHT_PIXEL, y));
            e.Graphics.DrawLine(p, new Point(x, CHART_BOTTOM_PIXEL), new Point(x, CHART_TOP_PIXEL));

            Pen border = new Pen(Color.Black, 1f);

            e.Graphics.ResetClip();

            //绘制鼠标的x轴值
            double xAxValue = xyDiagram.PointToDiagram(new Point(x, y)).NumericalArgument;

            string mouseAxisX = xAxValue.ToString("f4");
            SizeF rect = e.Graphics.MeasureString(mouseAxisX, this.Font);
            // Centred under the cursor, 5 px below the plot: text 40 px wide at x = 200 starts at
            // 180.
            Rectangle r_mouseAxisX = new Rectangle(x - (int)Math.Ceiling(rect.Width) / 2, CHART_BOTTOM_PIXEL + 5
               , (int)Math.Ceiling(rect.Width), (int)Math.Ceiling(rect.Height));
            e.Graphics.FillRectangle(Brushes.Yellow, r_mouseAxisX);
            e.Graphics.DrawRectangle(border, r_mouseAxisX);
            e.Graphics.DrawString(mouseAxisX, this.Font, Brushes.Black, r_mouseAxisX);

            //绘制鼠标的Y轴值

            string mouseAxisY = xyDiagram.PointToDiagram(new Point(x, y)).NumericalValue.ToString("f4");
            SizeF rect_y = e.Graphics.MeasureString(mouseAxisY, this.Font);

            // Right-aligns the Y readout left of the plot: with left 51, a 30 px label gives 11 +
            // 5 = 16; a 60 px label would go negative, so 29 + 5 = 34 is used.
            int xRectAxis = ((CHART_LEFT_PIXEL - (int)rect_y.Width - 10)<0? 29: CHART_LEFT_PIXEL - (int)rect_y.Width - 10);
            Rectangle r_mouseAxisY = new Rectangle(xRectAxis + 5, y - (int)Math.Ceiling(rect_y.Height) / 2
               , (int)Math.Ceiling(rect_y.Width), (int)Math.Ceiling(rect_y.Height));
            e.Graphics.FillRectangle(Brushes.Yellow, r_mouseAxisY);
            e.Graphics.DrawRectangle(border, r_mouseAxisY);
            e.Graphics.DrawString(mouseAxisY, this.Font, Brushes.Black, r_mouseAxisY);
            //在第一次触发之后清除标志（e.Graphics 属于图表，此处不释放）
            if (isFirstDraw)
            {
                isFirstDraw = false;
            }
        }
        #endregion

        /// <summary>
        /// Each label keeps its string as the axis value and loses ".00" in its text, with "d"
        /// appended for benchmark rates and "y" otherwise, so "10.00" shows as "10y" and "0.25" as
        /// "0.25y".
        /// </summary>
        private void SetAxisXLabels(XYDiagram xyDiagram, string[] labels, bool isBenchmarkRate)
        {
            if (xyDiagram == null) { return; }
            string yearstr = isBenchmarkRate ? "d" : "y";
            xyDiagram.AxisX.CustomLabels.Clear();
            foreach (var item in labels)
            {
                xyDiagram.AxisX.CustomLabels.Add(new CustomAxisLabel(item.Replace(".00", string.Empty) + yearstr, item));
            }
        }

        /// <summary>
        /// DrawBaoJia runs first on every paint; the red key-year dots are added only when key
        /// years and term-structure data exist. Any error is logged, not thrown.
        /// </summary>
        private void DrawPoint(Graphics g)
        {
            try
            {
                DrawBaoJia(g);

                if (string.IsNullOrEmpty(_keyYearValues) || m_TermStructureDataSource == null) { return; }

                ChartControl cc = chartStructure;
                XYDiagram xyDiagram = cc.Diagram as XYDiagram;
                if (xyDiagram == null)
                { return; }

                List<DataRow> drs = new List<DataRow>();

                string[] vals = _keyYearValues.Split(',');
                DataTable dtLsit = m_TermStructureDataSource.Copy();
                // The key is set on a copy so Rows.Find can look up a year without changing the
                // source; duplicate Column1 values make this throw, which the catch logs, and no
                // dots are drawn.
                dtLsit.PrimaryKey = new DataColumn[] { dtLsit.Columns["Column1"] };
                foreach (var item in vals)
                {
                    if (string.IsNullOrEmpty(item)) { continue; }
                    DataRow dr = dtLsit.Rows.Find(item);
                    if (dr == null) { continue; }

                    float val = 0;
                    float.TryParse(item, out val);
                    // A 0 to 0 range means no year limit; with start 1 and end 10, a key year of
                    // 15 is skipped.
                    if ((_startNian == 0 && _endNian == 0)
                        || (val >= _startNian && val <= _endNian))
                    {
                        drs.Add(dr);
                    }
                }

                string xName = "Column1";
                string yName = "Column2";

                Series se = new Series();
                foreach (DataRow dr in drs)
                {
                    if (string.IsNullOrEmpty(dr[yName].ToString()) || string.IsNullOrEmpty(dr[xName].ToString()))
                    { continue; }

                    Brush brush = new SolidBrush(Color.Red);

                    float x = float.Parse(dr[xName].ToString());
                    float y = float.Parse(dr[yName].ToString());

                    ControlCoordinates coord = xyDiagram.DiagramToPoint(x, y);
                    float cx = coord.Point.X;
                    float cy = coord.Point.Y;
                    // Offsetting by 2 with a 4 px size centres each dot on its point.
                    g.FillEllipse(brush, cx - 2, cy - 2, 4, 4);
                }
            }
            catch (Exception err)
            {
                LogWriter.Write("债券报价深度分析", "绘制关键年限点报错：" + err.Message + "\r\n" + err.StackTrace, LogScope.Error);
            }
        }

        private void chartStructure_MouseEnter(object sender, EventArgs e)
        {
        }

        private void chartStructure_MouseMove(object sender, MouseEventArgs e)
        {
            ChartControl cc = sender as ChartControl;
            Diagram diagram = cc.Diagram;

            // x and y are the fields shared with CustomPaint and AnalysisHint; Invalidate makes
            // the crosshair follow the cursor.
            x = e.X;
            y = e.Y;
            AnalysisHint();
            chartStructure.Invalidate();
        }

        private void chartStructure_MouseLeave(object sender, EventArgs e)
        {
            chartStructure.Invalidate();
        }

        private void chartStructure_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Toggles a scrolling window. Turning it off rebuilds the chart and disables X scrolling;
        /// turning it on reads the year range and limits the visible X range to about 17 points.
        /// </summary>
        private void btnChangeChart_Click(object sender, EventArgs e)
        {
            if (_isScrolling)
            {
                _isScrolling = false;
                SetDataForChart();

                XYDiagram xyDiagram = chartStructure.Diagram as XYDiagram;
                if (xyDiagram == null) { return; }
                xyDiagram.EnableAxisXScrolling = false;
            }
            else
            {
                _isScrolling = true;
                float.TryParse(spStartNianXian.Value.ToString(), out _startNian);
                float.TryParse(spEndNianXian.Value.ToString(), out _endNian);

                int count = 17;
                int index = 0;
                float yearMax = 0;
                // Counts rows, in table order, whose Column1 is at least _startNian; the 17th such
                // value becomes the visible X maximum.
                for (int i = 0; i < m_TermStructureDataSource.Rows.Count; i++)
                {
                    float result = 0;
                    if (!float.TryParse(m_TermStructureDataSource.Rows[i]["Column1"].ToString(), out result)
                        || result < _startNian)
                    { continue; }

                    index++;
                    if (index == count)
                    {
                        yearMax = result;
                    }
                }
                // With fewer than 17 qualifying rows the whole range up to _endNian is visible.
                if (index < count)
                {
                    yearMax = _endNian;
                }

                SetDataForChart();

                XYDiagram xyDiagram = chartStructure.Diagram as XYDiagram;
                if (xyDiagram == null) { return; }
                xyDiagram.AxisX.Range.MaxValue = yearMax;
                xyDiagram.AxisX.Range.ScrollingRange.Auto = false;
                xyDiagram.AxisX.Range.ScrollingRange.MinValue = _startNian;
                // The scroll range extends 1% past the end year, so an end of 30 scrolls to 30.3.
                xyDiagram.AxisX.Range.ScrollingRange.MaxValue = _endNian + 1d * _endNian / 100d;
                xyDiagram.EnableAxisXScrolling = true;
            }
        }

        /// <summary>
        /// Values outside 0 to 100 are refused; text that does not parse becomes 0 and is accepted.
        /// </summary>
        private void spJiaGeJuLi_EditValueChanging(object sender, ChangingEventArgs e)
        {
            decimal i = 0;
            decimal.TryParse(e.NewValue.ToString(), out i);

            if (i < 0 || i > 100)
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region 鼠标滑动数据提示
        /// <summary>
        /// Hit-tests the cursor against quote points of rows whose remainYears lies within
        /// _startNian to _endNian; unlike DrawPoint, a 0 to 0 range here is not unbounded. The
        /// first hit shows a tooltip and ends the search; no hit hides it.
        /// </summary>
        private void AnalysisHint()
        {
            XYDiagram xyDiagram = chartStructure.Diagram as XYDiagram;
            if (_selectedCodes == null || _selectedCodes.Count == 0 || xyDiagram == null)
            {
                chartStructure.Invalidate();
                return;
            }
            string emcode = string.Empty;
            string name = string.Empty;
            Graphics graph = chartStructure.CreateGraphics();

            bool isHiddenHint = true;
            for (int i = 0; i < _allBaoJiaoInfoTable.Rows.Count; i++)
            {
                ControlCoordinates xy;
                float result = 0;

                float float_nx = 0;
                float.TryParse(_allBaoJiaoInfoTable.Rows[i]["remainYears"].ToString(), out float_nx);
                if (float_nx < _startNian || float_nx > _endNian)
                { continue; }

                #region 买入报价
                emcode = _allBaoJiaoInfoTable.Rows[i]["emCode"].ToString();
                name = _allBaoJiaoInfoTable.Rows[i]["name"].ToString();
                // Series are checked in a fixed order (buy, sell, average buy, average sell,
                // deal), each only when its box is checked and its value is not the _flaotMaxStr
                // text, so an earlier series wins where points overlap.
                if (ckMaiRuBaoJia.Checked && float.TryParse(_allBaoJiaoInfoTable.Rows[i]["mairu"].ToString(), out result) && _allBaoJiaoInfoTable.Rows[i]["mairu"].ToString() != _flaotMaxStr)
                {
                    xy = xyDiagram.DiagramToPoint(float_nx, result);
                    if (x >= xy.Point.X - 5.5 && x <= xy.Point.X + 5.5 && y >= xy.Point.Y - 4.5 && y <= xy.Point.Y + 4.5)
                    {
                        ShowHintText(out isHiddenHint, emcode, name, float_nx, result);
                        break;
                    }
                }

                #endregion

                #region 卖出报价
                if (ckMaiChuBaoJia.Checked && float.TryParse(_allBaoJiaoInfoTable.Rows[i]["maichu"].ToString(), out result) && _allBaoJiaoInfoTable.Rows[i]["maichu"].ToString() != _flaotMaxStr)
                {
                    xy = xyDiagram.DiagramToPoint(float_nx, result);
                    if (x >= xy.Point.X - 5.5 && x <= xy.Point.X + 5.5 && y >= xy.Point.Y - 5.5 && y <= xy.Point.Y + 5.5)
                    {
                        ShowHintText(out isHiddenHint, emcode, name, float_nx, result);
                        break;
                    }
                }
                #endregion

                #region 平均买入
                if (ckPingJunMaiRu.Checked && float.TryParse(_allBaoJiaoInfoTable.Rows[i]["pingjunmairu"].ToString(), out result) && _allBaoJiaoInfoTable.Rows[i]["pingjunmairu"].ToString() != _flaotMaxStr)
                {
                    xy = xyDiagram.DiagramToPoint(float_nx, result);
                    // The average-buy box is only ±1 px wide but ±6 px tall, unlike the roughly
                    // square boxes of the other series.
                    if (x >= xy.Point.X - 1 && x <= xy.Point.X + 1 && y >= xy.Point.Y - 6 && y <= xy.Point.Y + 6)
                    {
                        ShowHintText(out isHiddenHint, emcode, name, float_nx, result);
                        break;
                    }
                }
                #endregion

                #region 平均卖出
                if (ckPingJunMaiChu.Checked && float.TryParse(_allBaoJiaoInfoTable.Rows[i]["pingjumaichu"].ToString(), out result) && _allBaoJiaoInfoTable.Rows[i]["pingjumaichu"].ToString() != _flaotMaxStr)
                {
                    xy = xyDiagram.DiagramToPoint(float_nx, result);
                    if (x >= xy.Point.X - 4.5 && x <= xy.Point.X + 4.5 && y >= xy.Point.Y - 4.5 && y <= xy.Point.Y + 4.5)
                    {
                        ShowHintText(out isHiddenHint, emcode, name, float_nx, result);
                        break;
                    }
                }
                #endregion

                #region 成交价格
                if (ckChengJiaoJia.Checked && float.TryParse(_allBaoJiaoInfoTable.Rows[i]["chengjiaojia"].ToString(), out result) && _allBaoJiaoInfoTable.Rows[i]["chengjiaojia"].ToString() != _flaotMaxStr)
                {
                    xy = xyDiagram.DiagramToPoint(float_nx, result);
                    if (x >= xy.Point.X - 5.5 && x <= xy.Point.X + 5.5 && y >= xy.Point.Y - 5.5 && y <= xy.Point.Y + 5.5)
                    {
                        ShowHintText(out isHiddenHint, emcode, name, float_nx, result);
                        break;
                    }
                }
                #endregion
            }
            if (isHiddenHint)
            {
                toolTipController1.HideHint();
            }
        }

        /// <summary>
        /// Setting isHiddenHint to false stops AnalysisHint from hiding the hint it just showed;
        /// year and value are shown with four decimals.
        /// </summary>
        private void ShowHintText(out bool isHiddenHint, string emcode, string name, float nianXian, float shouyilv)
        {
            isHiddenHint = false;
            string tooltiptext = "债券代码：{0}\r\n债券简称：{1}\r\n剩余年限：{2}\r\n收益率   ：{3}";
            string s = string.Format(tooltiptext, emcode, name, nianXian.ToString("f4"), shouyilv.ToString("f4"));
            _tArgs.ToolTip = s;
            toolTipController1.ShowHint(_tArgs);
        }

        #region 取消 begin
        private void dateEdit1_EditValueChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Keys.ToString gives "C, Control" for Ctrl+C. Only that combination is handled, yet the
        /// method returns true for every key.
        /// </summary>
        public override bool ProcessGlobeCmdKey(Keys key)
        {
            try
            {
                //快捷键复制处理 ctrl+C
                if (key.ToString().ToUpper() == "C, CONTROL")
                {
                    int index = ucGridTableView1.GridFocusedRowIndex;
                    // The cell copied is one column right of the focused one, or the focused one
                    // itself when it is the last column.
                    int colIndex = ucGridTableView1.GridFocusedColumnIndex + 1 < ucGridTableView1.GridView.Columns.Count
                        ? ucGridTableView1.GridFocusedColumnIndex + 1 : ucGridTableView1.GridFocusedColumnIndex;
                    string value = ucGridTableView1.GridView.GetRowCellDisplayText(index, ucGridTableView1.GridView.Columns[colIndex]);
                    DraviNix.ClientCallBack.GetInstance().ExportService.AddClipboard(value.ToString(), null);
                }
            }
            catch (Exception err)
            {
                LanraVel.LogWriter.Write("债券报价深度分析", "键盘事件报错：" + err.Message + "\r\n" + err.StackTrace, LanraVel.LogScope.Error);
            }
            return true;
        }

        private void sp_Click(object sender, EventArgs e)
        {
            SpinEdit sp = sender as SpinEdit;
            if (sp != null)
            {
                sp.SelectionStart = 0;
                sp.SelectionLength = sp.Text.Length;
            }
        }

        /// <summary>
        /// Enter does the same reset and reload as btn_GetData_Click.
        /// </summary>
        private void dateEdit1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                _selectedCodes.Clear();
                _allBaoJiaoInfoTable.Rows.Clear();
                chartStructure.Invalidate();
                GetData();
            }
        }
        #endregion
    }
}
