using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using PriroVel;
using ZenraBex;
using DevExpress.Utils.Menu;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace RenmeDor
{
    public partial class QuotedPricesOfBonds : ControlBase, ISecurityCallBack
    {
        #region 键盘精灵

        /// <summary>
        /// 键盘精灵选中债券：在主表中定位并勾选该债券，列表中没有时给出提示
        /// </summary>
        public void SecurityCallBack(Security security)
        {
            if (security == null)
            {
                return;
            }
            this.buttonBondCode.EditValueChanged -= buttonBondCode_EditValueChanged;
            this.buttonBondCode.Text = security.EmCode;
            this.buttonBondCode.EditValueChanged += buttonBondCode_EditValueChanged;
            for (int i = 0; i < this.ucGridTableView1.GridView.RowCount; i++)
            {
                DataRow row = this.ucGridTableView1.GridView.GetDataRow(i);
                if (row != null && string.Equals(row[emCodeFieldName].ToString(), security.EmCode, StringComparison.OrdinalIgnoreCase))
                {
                    this.lblShowNoCode.Visible = false;
                    _isNeedChangeWhenOnFocus = true;
                    if (this.ucGridTableView1.GridView.FocusedRowHandle == i)
                    {
                        GridView_FocusedRowChanged(this.ucGridTableView1.GridView, new FocusedRowChangedEventArgs(i, i));
                    }
                    else
                    {
                        this.ucGridTableView1.SetFocusedRow(i);
                    }
                    return;
                }
            }
            this.lblShowNoCode.Visible = true;
        }

        private void buttonBondCode_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            SecuAsstAPI.Show(this.buttonBondCode, this, this, PriroVel.Data.SecuAsstBlockType.Bond);
        }

        /// <summary>
        /// 输入代码/简称时打开键盘精灵
        /// </summary>
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {
            SecuAsstAPI.Show(this.buttonBondCode, this, this, PriroVel.Data.SecuAsstBlockType.Bond);
        }

        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            SecuAsstAPI.KeyDownEvent(this.buttonBondCode, e);
        }

        #endregion

        #region 报价点

        /// <summary>
        /// 把主表中一只债券的平均报价和最新成交加入报价点表（买入、卖出报价由明细数据填入）
        /// </summary>
        private void AddBaoJiaDataFromMain(DataRow row)
        {
            if (row == null || _allBaoJiaoInfoTable == null || !_allBaoJiaoInfoTable.Columns.Contains(emCodeFieldName))
            {
                return;
            }
            string code = row[emCodeFieldName].ToString();
            DataRow baoJia = _allBaoJiaoInfoTable.Rows.Find(code);
            if (baoJia == null)
            {
                baoJia = _allBaoJiaoInfoTable.NewRow();
                baoJia["emCode"] = code;
                _allBaoJiaoInfoTable.Rows.Add(baoJia);
            }
            baoJia["name"] = row[NAME_CURVE_NODE_NAME];
            baoJia["remainYears"] = ToSingle(row["remainYears"]);
            baoJia["pingjunmairu"] = ToSingle(row["buyYtm"]);
            baoJia["pingjumaichu"] = ToSingle(row["sellYtm"]);
            baoJia["chengjiaojia"] = ToSingle(row["Ytm"]);
            this.chartStructure.Invalidate();
        }

        /// <summary>
        /// 取消勾选的债券不再画报价点
        /// </summary>
        private void RemoveBaoJia(string emCode)
        {
            DataRow baoJia = _allBaoJiaoInfoTable.Rows.Find(emCode);
            if (baoJia != null)
            {
                _allBaoJiaoInfoTable.Rows.Remove(baoJia);
            }
            this.chartStructure.Invalidate();
        }

        private static object ToSingle(object value)
        {
            float result;
            // 无报价时服务器给最大值
            if (value == null || value == DBNull.Value || !float.TryParse(value.ToString(), out result) || float.IsInfinity(result) || result >= float.MaxValue)
            {
                return DBNull.Value;
            }
            return result;
        }

        /// <summary>
        /// 在曲线图上画出勾选债券的报价点：买入▲、卖出▼、平均买入｜、平均卖出○、成交价■，焦点方向放大
        /// </summary>
        private void DrawBaoJia(Graphics g)
        {
            XYDiagram xyDiagram = chartStructure.Diagram as XYDiagram;
            if (xyDiagram == null || _allBaoJiaoInfoTable == null || m_TermStructureDataSource == null)
            {
                return;
            }
            for (int i = 0; i < _allBaoJiaoInfoTable.Rows.Count; i++)
            {
                DataRow row = _allBaoJiaoInfoTable.Rows[i];
                float nianXian;
                if (!float.TryParse(row["remainYears"].ToString(), out nianXian) || nianXian < _startNian || nianXian > _endNian)
                {
                    continue;
                }
                int magnify = row["magnifyIndex"] == DBNull.Value ? 0 : Convert.ToInt32(row["magnifyIndex"]);
                Point p;
                if (ckMaiRuBaoJia.Checked && TryPoint(xyDiagram, nianXian, row["mairu"], out p))
                {
                    int s = magnify == 1 ? 2 : 1;
                    g.FillPolygon(Brushes.Red, new Point[] { new Point(p.X, p.Y - 5 * s), new Point(p.X - 5 * s, p.Y + 4 * s), new Point(p.X + 5 * s, p.Y + 4 * s) });
                }
                if (ckMaiChuBaoJia.Checked && TryPoint(xyDiagram, nianXian, row["maichu"], out p))
                {
                    int s = magnify == 2 ? 2 : 1;
                    g.FillPolygon(Brushes.Green, new Point[] { new Point(p.X, p.Y + 5 * s), new Point(p.X - 5 * s, p.Y - 4 * s), new Point(p.X + 5 * s, p.Y - 4 * s) });
                }
                if (ckPingJunMaiRu.Checked && TryPoint(xyDiagram, nianXian, row["pingjunmairu"], out p))
                {
                    g.FillRectangle(Brushes.OrangeRed, p.X - 1, p.Y - 6, 2, 12);
                }
                if (ckPingJunMaiChu.Checked && TryPoint(xyDiagram, nianXian, row["pingjumaichu"], out p))
                {
                    using (Pen pen = new Pen(Color.SeaGreen, 2f))
                    {
                        g.DrawEllipse(pen, p.X - 4, p.Y - 4, 9, 9);
                    }
                }
                if (ckChengJiaoJia.Checked && TryPoint(xyDiagram, nianXian, row["chengjiaojia"], out p))
                {
                    g.FillRectangle(Brushes.Blue, p.X - 4, p.Y - 4, 9, 9);
                }
            }
        }

        /// <summary>
        /// 收益率转成图上的像素点；空值和最大值（无报价）不画
        /// </summary>
        private bool TryPoint(XYDiagram xyDiagram, float nianXian, object value, out Point point)
        {
            point = Point.Empty;
            float result;
            if (value == null || value == DBNull.Value || value.ToString() == _flaotMaxStr || !float.TryParse(value.ToString(), out result) || float.IsInfinity(result) || result >= float.MaxValue)
            {
                return false;
            }
            ControlCoordinates coord = xyDiagram.DiagramToPoint(nianXian, result);
            point = coord.Point;
            return true;
        }

        #endregion

        #region 曲线

        /// <summary>
        /// 请求参考曲线数据；cmd为空时取曲线树中的银行间固定利率国债收益率曲线（没有时取第一条曲线）
        /// </summary>
        private void QueryCurveData(string cmd)
        {
            try
            {
                if (string.IsNullOrEmpty(cmd))
                {
                    string filePath = base.App.AppDir + "\\data\\mdata\\BondData\\CurvesTreeList.dat";
                    if (!System.IO.File.Exists(filePath))
                    {
                        return;
                    }
                    DataTable tree = ZenraBex.Utils.ReadCurveTree(filePath);
                    if (tree == null || tree.Rows.Count < 2)
                    {
                        return;
                    }
                    tree.Rows.RemoveAt(0);
                    DataRow curve = null;
                    foreach (DataRow dr in tree.Rows)
                    {
                        if (string.IsNullOrEmpty(dr[NAME_CURVE_NODE_Code].ToString()))
                        {
                            continue;
                        }
                        if (curve == null || dr[NAME_CURVE_NODE_NAME].ToString() == "银行间固定利率国债收益率曲线")
                        {
                            curve = dr;
                        }
                    }
                    if (curve == null)
                    {
                        return;
                    }
                    // 根节点：沿PId向上找到父节点为空的节点
                    DataRow root = curve;
                    for (int depth = 0; depth < tree.Rows.Count; depth++)
                    {
                        DataRow[] parent = tree.Select(NAME_CURVE_NODE_ID + "='" + root[NAME_CURVE_NODE_PID].ToString().Replace("'", "''") + "'");
                        if (parent.Length == 0)
                        {
                            break;
                        }
                        root = parent[0];
                    }
                    _selectTitle = curve[NAME_CURVE_NODE_NAME].ToString();
                    _curveType = curve[NAME_CURVE_NODE_TYPE].ToString();
                    _curvesCode = curve[NAME_CURVE_NODE_Code].ToString();
                    _rootCode = root[NAME_CURVE_NODE_ID].ToString();
                    btnCurve.Text = string.IsNullOrEmpty(_curveType) ? _selectTitle : string.Format("{0}({1})", _selectTitle, _curveType);
                    cmd = "rpt name=CurveData" + " date=" + _curveDateTime.ToString("yyyyMMdd") + " code=" + _curvesCode + " rootCode=" + _rootCode;
                    cmd += "#rpt name=CurveBasic code=" + _curvesCode;
                    _cmdCurve = cmd;
                }
                Requestor.AsyncBindDataSource<DataSet>(cmd, BindCurvesDataToChartAndGird, "Bond");
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("债券报价深度分析", "提取曲线数据出错：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 取曲线的关键期限（CurveBasic第一列），统一成两位小数，如"0.50,1.00"；没有时曲线上每个期限都是关键期限
        /// </summary>
        private void SetKeyYearValue(DataSet dsSource)
        {
            string keyYears = string.Empty;
            if (dsSource.Tables.Count > 1 && dsSource.Tables[1].Rows.Count > 0)
            {
                keyYears = dsSource.Tables[1].Rows[0][0].ToString();
            }
            List<string> values = new List<string>();
            if (string.IsNullOrEmpty(keyYears))
            {
                foreach (DataRow dr in dsSource.Tables[0].Rows)
                {
                    values.Add(dr["Column1"].ToString());
                }
            }
            else
            {
                values.AddRange(keyYears.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            }
            List<string> formatted = new List<string>();
            foreach (string item in values)
            {
                double year;
                if (double.TryParse(item, out year) && !formatted.Contains(year.ToString("f2")))
                {
                    formatted.Add(year.ToString("f2"));
                }
            }
            _keyYearValues = string.Join(",", formatted.ToArray());
        }

        /// <summary>
        /// 曲线数据表：期限、利率，表头显示曲线名称
        /// </summary>
        private void BindCurvesDataToGrid(DataTable dtSource)
        {
            DataTable grid = new DataTable();
            grid.Columns.Add("Column1", typeof(double));
            grid.Columns.Add("Column2", typeof(double));
            foreach (DataRow dr in dtSource.Rows)
            {
                grid.Rows.Add(dr["Column1"], dr["Column2"]);
            }
            BandedGridView view = ucGridTableView4_Curve.GridView as BandedGridView;
            if (view != null && view.Bands.Count > 0)
            {
                view.Bands[view.Bands.Count - 1].Caption = btnCurve.Text;
            }
            ucGridTableView4_Curve.GridRefreshDataSource(grid);
            ckShowGuanJian_CheckedChanged(null, null);
        }

        /// <summary>
        /// 按剩余年限范围画参考曲线（勾选价格范围时加上下浮动两条线），报价点在CustomPaint中画
        /// </summary>
        private void SetDataForChart()
        {
            try
            {
                chartStructure.Series.Clear();
                XYDiagram xyDiagram = chartStructure.Diagram as XYDiagram;
                if (m_TermStructureDataSource == null || m_TermStructureDataSource.Rows.Count == 0)
                {
                    chartStructure.Invalidate();
                    return;
                }
                DealDataForChart();
                if (!_isScrolling)
                {
                    float.TryParse(spStartNianXian.Value.ToString(), out _startNian);
                    float.TryParse(spEndNianXian.Value.ToString(), out _endNian);
                }

                DataTable shown = m_TermStructureDataSource.Clone();
                foreach (DataRow dr in m_TermStructureDataSource.Rows)
                {
                    float year;
                    if (float.TryParse(dr["Column1"].ToString(), out year) && year >= _startNian && year <= _endNian)
                    {
                        shown.ImportRow(dr);
                    }
                }
                bool band = ckJiaGeFanWei.Checked && spJiaGeJuLi.Value != 0 && shown.Columns.Contains("Column3");
                chartStructure.Series.Add(NewLine(btnCurve.Text, shown, "Column2", Color.FromArgb(254, 174, 126), DashStyle.Solid));
                if (band)
                {
                    chartStructure.Series.Add(NewLine("+" + spJiaGeJuLi.Value + "BP", shown, "Column3", Color.Gray, DashStyle.Dash));
                    chartStructure.Series.Add(NewLine("-" + spJiaGeJuLi.Value + "BP", shown, "Column4", Color.Gray, DashStyle.Dash));
                }
                xyDiagram = chartStructure.Diagram as XYDiagram;
                if (xyDiagram != null)
                {
                    xyDiagram.AxisX.Range.SetMinMaxValues(_startNian, _endNian);
                    // 纵轴包含曲线和勾选债券的报价点
                    double min = double.MaxValue, max = double.MinValue;
                    foreach (DataRow dr in shown.Rows)
                    {
                        foreach (string column in band ? new string[] { "Column2", "Column3", "Column4" } : new string[] { "Column2" })
                        {
                            Widen(dr[column], ref min, ref max);
                        }
                    }
                    foreach (DataRow dr in _allBaoJiaoInfoTable.Rows)
                    {
                        float year;
                        if (float.TryParse(dr["remainYears"].ToString(), out year) && year >= _startNian && year <= _endNian)
                        {
                            foreach (string column in new string[] { "mairu", "maichu", "pingjunmairu", "pingjumaichu", "chengjiaojia" })
                            {
                                Widen(dr[column], ref min, ref max);
                            }
                        }
                    }
                    if (min <= max)
                    {
                        double pad = Math.Max(0.05, (max - min) * 0.05);
                        xyDiagram.AxisY.Range.SetMinMaxValues(min - pad, max + pad);
                    }
                    List<string> labels = new List<string>();
                    foreach (string item in _keyYearValues.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        float year;
                        if (float.TryParse(item, out year) && year >= _startNian && year <= _endNian)
                        {
                            labels.Add(item);
                        }
                    }
                    SetAxisXLabels(xyDiagram, labels.ToArray(), false);
                }
                chartStructure.Invalidate();
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("债券报价深度分析", "绘制曲线出错：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        private void Widen(object value, ref double min, ref double max)
        {
            double result;
            if (value == null || value == DBNull.Value || value.ToString() == _flaotMaxStr || !double.TryParse(value.ToString(), out result))
            {
                return;
            }
            min = Math.Min(min, result);
            max = Math.Max(max, result);
        }

        private static Series NewLine(string name, DataTable source, string valueColumn, Color color, DashStyle dash)
        {
            Series series = new Series(name);
            series.ArgumentScaleType = ScaleType.Numerical;
            series.ArgumentDataMember = "Column1";
            series.ValueDataMembersSerializable = valueColumn;
            LineSeriesView view = new LineSeriesView();
            view.Color = color;
            view.LineStyle.DashStyle = dash;
            view.LineMarkerOptions.Visible = false;
            series.View = view;
            series.Label.Visible = false;
            series.DataSource = source;
            return series;
        }

        #endregion

        #region 表格

        /// <summary>
        /// 数值四位小数，无值（最大值）显示"--"，无成交日期（2079年）显示"--"；非会员的中债估值列显示小锁
        /// </summary>
        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.CellValue == null || e.Column.FieldName == selectColumnFieldName)
            {
                return;
            }
            string text = e.CellValue.ToString();
            DateTime date;
            if (e.CellValue is DateTime || e.Column.FieldName == "Date")
            {
                if (DateTime.TryParse(text, out date))
                {
                    e.DisplayText = date.Year == 2079 ? "--" : date.ToString("yyyy-MM-dd");
                }
            }
            else if (text == _flaotMaxStr || text == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            else if (!(e.CellValue is string))
            {
                double value;
                if (double.TryParse(text, out value))
                {
                    e.DisplayText = value.ToString("f4");
                }
            }
            if (e.Column.Caption.Contains("中债") && !Authentication.IsDebtMember)
            {
                Image img = Properties.Resources.lockImage;
                int x = e.Bounds.X + e.Bounds.Width / 2 - img.Size.Width / 2;
                int y = e.Bounds.Y + (e.Bounds.Height - img.Size.Height) / 2;
                e.DisplayText = string.Empty;
                e.Appearance.FillRectangle(e.Cache, e.Bounds);
                e.Graphics.DrawImage(img, x, y, 16, 16);
                e.Handled = true;
            }
        }

        private void ucGridTableView1_GridPopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            if (e.Menu != null && e.Menu.Items.Count < 1)
            {
                e.Menu.Items.Add(new DXMenuItem("清空选择", ucGridTableView1_ClearAll));
            }
        }

        /// <summary>
        /// 取消所有勾选，清空报价点和明细
        /// </summary>
        private void ucGridTableView1_ClearAll(object sender, EventArgs e)
        {
            DataTable source = this.ucGridTableView1.GridControl.DataSource as DataTable;
            if (source != null && source.Columns.Contains(selectColumnFieldName))
            {
                foreach (DataRow dr in source.Rows)
                {
                    dr[selectColumnFieldName] = false;
                }
            }
            _selectedCodes.Clear();
            _allBaoJiaoInfoTable.Rows.Clear();
            BondSelectionChanged();
        }

        #endregion
    }
}
