using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using EmGraph.Inside;

namespace EmGraph.EMChart
{
    /// <summary>
    /// 一图一表：上面是图（三条序列，X取 DAT_DATE、Y取 DEC_ZUIXIN），下面是数据表格。
    /// </summary>
    public class GridChart : UserControl
    {
        public GridChart()
        {
            ChartContrl = new EMChart { Dock = DockStyle.Fill, IsShowToolbar = false, IsShowLegend = true, IsEnableZoom = false };
            ChartContrl.SeriesInfos = new List<SeriesInfo> { NewSeries(), NewSeries(), NewSeries() };
            GridControl = new DataGridView
            {
                Dock = DockStyle.Bottom, Height = 80, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                BackgroundColor = Color.White, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            GridControl.CellFormatting += CellFormatting;
            Controls.Add(ChartContrl);
            Controls.Add(GridControl);
        }

        public EMChart ChartContrl { get; private set; }

        public DataGridView GridControl { get; private set; }

        /// <summary>本格表格数据的类别名（调用方按它把行分到各格）</summary>
        public string Filter { get; set; }

        public SeriesInfo Series1
        {
            get { return ChartContrl.SeriesInfos[0]; }
        }

        public SeriesInfo Series2
        {
            get { return ChartContrl.SeriesInfos[1]; }
        }

        public SeriesInfo Series3
        {
            get { return ChartContrl.SeriesInfos[2]; }
        }

        public ChartLabel ChartTitle
        {
            get { return ChartContrl.ChartTitle; }
        }

        /// <summary>显示时画出已绑定的数据表</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ChartContrl.DataTable != null)
            {
                ChartContrl.DrawChart();
            }
        }

        /// <summary>表格显示 data 的 columns 列（空时全部列），占高度的 ratio；data 为空时不显示表格。</summary>
        internal void ShowGrid(DataTable data, List<Column> columns, float ratio)
        {
            GridControl.Visible = data != null;
            if (data == null)
            {
                return;
            }
            GridControl.Height = Math.Max(40, (int)(Height * ratio));
            GridControl.AutoGenerateColumns = columns == null;
            GridControl.Columns.Clear();
            if (columns != null)
            {
                foreach (Column c in columns)
                {
                    var col = new DataGridViewTextBoxColumn { DataPropertyName = c.Name, HeaderText = c.Caption, Tag = c };
                    col.DefaultCellStyle.Alignment = c.CellAlign == AlignH.CENTER ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
                    GridControl.Columns.Add(col);
                }
            }
            GridControl.DataSource = data;
        }

        /// <summary>按列的 CellType 读单元格（日期或数值），再用 CellFormat 显示。</summary>
        private void CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var c = GridControl.Columns[e.ColumnIndex].Tag as Column;
            if (c == null || c.CellType == 0 || string.IsNullOrEmpty(c.CellFormat) || e.Value == null || e.Value is DBNull)
            {
                return;
            }
            string text = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
            DateTime date = e.Value is DateTime ? (DateTime)e.Value : DateTime.MinValue;
            double number;
            if (c.CellType == DataType.TypeDate && (e.Value is DateTime || DateTime.TryParse(text, out date)))
            {
                e.Value = date.ToString(c.CellFormat);
                e.FormattingApplied = true;
            }
            else if (c.CellType == DataType.TypeDouble && double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
            {
                e.Value = number.ToString(c.CellFormat);
                e.FormattingApplied = true;
            }
        }

        private static SeriesInfo NewSeries()
        {
            return new SeriesInfo { XAxisFiledName = "DAT_DATE", YAxisFiledName = "DEC_ZUIXIN" };
        }
    }
}
