using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EmGraph.EMChart;

namespace EmGraph.Component
{
    /// <summary>
    /// 图表导出：图片文件、Excel 可打开的数据文件（CSV）、剪贴板。
    /// </summary>
    public class ChartExport
    {
        /// <summary>选择文件后把图表存为图片</summary>
        public void ExportToImage(EMChart.EMChart chart)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "PNG图片|*.png|JPEG图片|*.jpg|BMP图片|*.bmp|GIF图片|*.gif";
                dialog.FileName = DefaultName(chart);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ExportToImage(chart, dialog.FileName);
                }
            }
        }

        /// <summary>把图表存为图片，格式按扩展名（png/jpg/jpeg/bmp/gif，其他按 png）。</summary>
        public void ExportToImage(EMChart.EMChart chart, string fileName)
        {
            ImageFormat format;
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg":
                case ".jpeg":
                    format = ImageFormat.Jpeg;
                    break;
                case ".bmp":
                    format = ImageFormat.Bmp;
                    break;
                case ".gif":
                    format = ImageFormat.Gif;
                    break;
                default:
                    format = ImageFormat.Png;
                    break;
            }
            using (Image image = chart.GetImage)
            {
                image.Save(fileName, format);
            }
        }

        /// <summary>选择文件后把图表数据（X列与各可见序列）写成 Excel 可打开的 CSV</summary>
        public void ExportToExcel(EMChart.EMChart chart)
        {
            if (chart.DataTable == null || chart.SeriesInfos == null)
            {
                return;
            }
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "CSV文件(Excel)|*.csv";
                dialog.FileName = DefaultName(chart);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SeriesInfo[] series = chart.SeriesInfos.Where(s => s.Visible).ToArray();
                    string x = series.Select(s => s.XAxisFiledName).FirstOrDefault(f => !string.IsNullOrEmpty(f)) ?? chart.XAxisFiledName;
                    var text = new StringBuilder();
                    text.AppendLine(string.Join(",", new[] { Csv(chart.XAxisColumnName ?? x) }.Concat(series.Select(s => Csv(s.Caption)))));
                    foreach (DataRow row in chart.DataTable.Rows)
                    {
                        object[] cells = new[] { x }.Concat(series.Select(s => s.YAxisFiledName))
                            .Select(f => f != null && chart.DataTable.Columns.Contains(f) ? row[f] : null).ToArray();
                        text.AppendLine(string.Join(",", cells.Select(c => Csv(Convert.ToString(c)))));
                    }
                    File.WriteAllText(dialog.FileName, text.ToString(), new UTF8Encoding(true));
                }
            }
        }

        public void ExportToClipBoard(EMChart.EMChart chart)
        {
            using (Image image = chart.GetImage)
            {
                Clipboard.SetImage(image);
            }
        }

        private static string DefaultName(EMChart.EMChart chart)
        {
            return chart.IsUseExportFileName && !string.IsNullOrEmpty(chart.ExportFileName) ? chart.ExportFileName : "图表";
        }

        private static string Csv(string s)
        {
            s = s ?? "";
            return s.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
        }
    }
}
