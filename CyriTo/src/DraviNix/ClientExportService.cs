using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;


namespace DraviNix
{
    /// <summary>导出的表头内容类型</summary>
    public enum enumExcelValueType
    {
        HTML,
        Text,
    }

    /// <summary>数据来源</summary>
    public enum ExportSourceType
    {
        DataTable,
        Excel,
    }

    /// <summary>导出用的列名</summary>
    public static class columnName
    {
        /// <summary>证券代码列</summary>
        public const string CODE = "SECURITYCODE";
    }

    /// <summary>要导出的表和它在表单中的起始位置(列,行)</summary>
    public class DataTableData
    {
        public DataTableData(DataTable table, Point location)
            : this(table, location, ExportSourceType.DataTable)
        {
        }

        public DataTableData(DataTable table, Point location, ExportSourceType sourceType)
        {
            Table = table;
            Location = location;
            SourceType = sourceType;
        }

        public DataTable Table { get; private set; }
        public Point Location { get; private set; }
        public ExportSourceType SourceType { get; private set; }
    }

    /// <summary>要导出的图片、序号和位置</summary>
    public class ImageData
    {
        public ImageData(Image image, int index, Point location)
        {
            Image = image;
            Index = index;
            Location = location;
        }

        public Image Image { get; private set; }
        public int Index { get; private set; }
        public Point Location { get; private set; }
    }

    /// <summary>
    /// 导出服务：表格写成Excel能打开的html表(.xls)，网页内容写成Word/文本，复制到剪贴板
    /// </summary>
    public class ClientExportService
    {
        /// <summary>另存为对话框(Excel文件)</summary>
        public SaveFileDialog ShowDialog(string fileName)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = fileName;
            dialog.Filter = "Excel文件(*.xls)|*.xls|Excel 2007文件(*.xlsx)|*.xlsx|所有文件(*.*)|*.*";
            dialog.RestoreDirectory = true;
            return dialog;
        }

        /// <summary>本机Excel版本：1 只有2003及以前(存.xls)，2 有2007及以后(存.xlsx)，0 没装Excel</summary>
        public int ExistsRegedit()
        {
            try
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Excel.Application\\CurVer"))
                {
                    if (key == null)
                    {
                        return 0;
                    }
                    string version = Convert.ToString(key.GetValue(string.Empty));
                    int number;
                    int.TryParse(version.Substring(version.LastIndexOf('.') + 1), out number);
                    return number >= 12 ? 2 : 1;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>文本放到剪贴板(html为null时只放文本)</summary>
        public void AddClipboard(string text, string html)
        {
            DataObject data = new DataObject();
            data.SetData(DataFormats.UnicodeText, text ?? string.Empty);
            if (html != null)
            {
                data.SetData(DataFormats.Html, html);
            }
            Clipboard.SetDataObject(data, true);
        }

        /// <summary>视图转二维数组：首行为标题，其后每行一条记录(列按视图的列)</summary>
        public object[,] ConvertDataViewToArray(DataView view, string[] titles)
        {
            int columns = view.Table.Columns.Count;
            object[,] values = new object[view.Count + 1, columns];
            for (int c = 0; c < columns; c++)
            {
                values[0, c] = titles != null && c < titles.Length ? titles[c] : view.Table.Columns[c].ColumnName;
            }
            for (int r = 0; r < view.Count; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    object value = view[r][c];
                    values[r + 1, c] = value == DBNull.Value ? null : value;
                }
            }
            return values;
        }

        public void ExportDataTableToExcel(DataTable table, string fileName)
        {
            ExportDataViewToExcel(table.DefaultView, string.Empty, fileName);
        }

        /// <summary>数据表和其下的统计表写成Excel；codeColumn列按文本写(保留代码前面的0)</summary>
        public void ExportDataTableToExcel(DataTable table, DataTable countTable, string fileName, string codeColumn)
        {
            StringBuilder html = new StringBuilder();
            AppendTable(html, table.DefaultView, true, codeColumn);
            if (countTable != null)
            {
                AppendTable(html, countTable.DefaultView, false, codeColumn);
            }
            ExportHtmlTableToExcel(fileName, html.ToString());
        }

        /// <summary>表(从Location所示行列起)和表头html写成Excel(image不用)</summary>
        public void ExportDataTableToExcel(DataTableData tableData, string header, string image, string fileName, bool showColumnName)
        {
            ExportDataTableToExcel(tableData, header, (ImageData)null, fileName, showColumnName);
        }

        /// <summary>表(从Location所示行列起)、表头html和一张图片写成Excel</summary>
        public void ExportDataTableToExcel(DataTableData tableData, string header, ImageData image, string fileName, bool showColumnName)
        {
            StringBuilder html = new StringBuilder();
            html.Append(header ?? string.Empty);
            AppendTable(html, tableData, showColumnName);
            WriteExcel(fileName, html.ToString(), image == null ? null : new List<ImageData> { image });
        }

        /// <summary>多个表和图片写成一个Excel</summary>
        public void ExportDataTableToExcel(List<DataTableData> tables, List<ImageData> images, string fileName)
        {
            StringBuilder html = new StringBuilder();
            if (tables != null)
            {
                foreach (DataTableData table in tables)
                {
                    AppendTable(html, table, true);
                }
            }
            WriteExcel(fileName, html.ToString(), images);
        }

        /// <summary>视图写成Excel：header为表头html(含列标题)，其后是视图的各行；header为空时先写视图的列名</summary>
        public void ExportDataViewToExcel(DataView view, string header, string fileName)
        {
            StringBuilder html = new StringBuilder();
            html.Append(header ?? string.Empty);
            AppendTable(html, view, string.IsNullOrEmpty(header), null);
            ExportHtmlTableToExcel(fileName, html.ToString());
        }

        /// <summary>视图写成Excel：header已含headerRows行列标题，视图只写数据行</summary>
        public void ExportDataViewToExcel(DataView view, string header, int headerRows, string fileName)
        {
            StringBuilder html = new StringBuilder();
            html.Append(header ?? string.Empty);
            AppendTable(html, view, headerRows <= 0, null);
            ExportHtmlTableToExcel(fileName, html.ToString());
        }

        /// <summary>表格视图(可见列、当前筛选排序下的各行的显示文字)写成Excel</summary>
        public void ExportGridViewToExcel(GridView view, string fileName)
        {
            ExportGridViewToExcel(view, string.Empty, 0, fileName);
        }

        /// <summary>header为表头html；headerRows&gt;0时header已含列标题，不再写列名</summary>
        public void ExportGridViewToExcel(GridView view, string header, int headerRows, string fileName)
        {
            StringBuilder html = new StringBuilder();
            html.Append(header ?? string.Empty);
            html.Append("<table border=\"1\">");
            if (headerRows <= 0)
            {
                html.Append("<tr>");
                foreach (GridColumn column in view.VisibleColumns)
                {
                    html.Append("<th>").Append(HttpUtility.HtmlEncode(column.Caption)).Append("</th>");
                }
                html.Append("</tr>");
            }
            for (int row = 0; row < view.RowCount; row++)
            {
                html.Append("<tr>");
                foreach (GridColumn column in view.VisibleColumns)
                {
                    html.Append(TextCell(view.GetRowCellDisplayText(row, column)));
                }
                html.Append("</tr>");
            }
            html.Append("</table>");
            ExportHtmlTableToExcel(fileName, html.ToString());
        }

        /// <summary>header为含列标题的html(HTML，为空时写列名)或纯文本标题</summary>
        public void ExportGridViewToExcel(GridView view, string header, enumExcelValueType headerType, string fileName)
        {
            string html = headerType == enumExcelValueType.HTML ? header : "<p>" + HttpUtility.HtmlEncode(header) + "</p>";
            ExportGridViewToExcel(view, html, headerType == enumExcelValueType.HTML && !string.IsNullOrEmpty(header) ? 1 : 0, fileName);
        }

        /// <summary>fixCount为冻结列数(html表格无冻结，按普通列写)</summary>
        public void ExportGridViewToExcel(GridView view, string fileName, int type, int fixCount)
        {
            ExportGridViewToExcel(view, string.Empty, 0, fileName);
        }

        public void ExportGridViewToExcel(GridView view, string header, int headerRows, string fileName, int type, int fixCount)
        {
            ExportGridViewToExcel(view, header, headerRows, fileName);
        }

        /// <summary>导出Excel公式：表头后一格写formula(如 =EM_EDB())，由Excel插件取数</summary>
        public void ExportAsExcelFuc(string fileName, string header, string formula)
        {
            ExportHtmlTableToExcel(fileName, (header ?? string.Empty) + "<table><tr><td>" + HttpUtility.HtmlEncode(formula) + "</td></tr></table>");
        }

        /// <summary>表写成dBase III(.dbf)：字段为字符型，宽度取最长值(最多254)</summary>
        public void ExportDataTableToDBF(DataTable table, string fileName)
        {
            Encoding encoding = Encoding.GetEncoding("GB2312");
            int columns = table.Columns.Count;
            int[] widths = new int[columns];
            for (int c = 0; c < columns; c++)
            {
                int width = 1;
                foreach (DataRow row in table.Rows)
                {
                    width = Math.Max(width, encoding.GetByteCount(Convert.ToString(row[c])));
                }
                widths[c] = Math.Min(width, 254);
            }
            int recordLength = 1;
            foreach (int width in widths)
            {
                recordLength += width;
            }
            using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
            {
                DateTime now = DateTime.Now;
                writer.Write((byte)0x03);
                writer.Write((byte)(now.Year - 1900));
                writer.Write((byte)now.Month);
                writer.Write((byte)now.Day);
                writer.Write(table.Rows.Count);
                writer.Write((short)(32 + 32 * columns + 1));
                writer.Write((short)recordLength);
                writer.Write(new byte[20]);
                for (int c = 0; c < columns; c++)
                {
                    byte[] name = new byte[11];
                    byte[] source = Encoding.ASCII.GetBytes("F" + (c + 1));
                    Array.Copy(source, name, Math.Min(source.Length, 10));
                    writer.Write(name);
                    writer.Write((byte)'C');
                    writer.Write(new byte[4]);
                    writer.Write((byte)widths[c]);
                    writer.Write((byte)0);
                    writer.Write(new byte[14]);
                }
                writer.Write((byte)0x0D);
                foreach (DataRow row in table.Rows)
                {
                    writer.Write((byte)' ');
                    for (int c = 0; c < columns; c++)
                    {
                        byte[] field = new byte[widths[c]];
                        for (int i = 0; i < field.Length; i++)
                        {
                            field[i] = (byte)' ';
                        }
                        byte[] value = encoding.GetBytes(Convert.ToString(row[c]));
                        Array.Copy(value, field, Math.Min(value.Length, field.Length));
                        writer.Write(field);
                    }
                }
                writer.Write((byte)0x1A);
            }
        }

        private static string TextCell(string text)
        {
            return "<td style=\"mso-number-format:'\\@'\">" + HttpUtility.HtmlEncode(text) + "</td>";
        }

        private static void AppendTable(StringBuilder html, DataView view, bool showColumnName, string codeColumn)
        {
            html.Append("<table border=\"1\">");
            if (showColumnName)
            {
                html.Append("<tr>");
                foreach (DataColumn column in view.Table.Columns)
                {
                    html.Append("<th>").Append(HttpUtility.HtmlEncode(column.Caption)).Append("</th>");
                }
                html.Append("</tr>");
            }
            foreach (DataRowView row in view)
            {
                html.Append("<tr>");
                for (int c = 0; c < view.Table.Columns.Count; c++)
                {
                    string text = Convert.ToString(row[c]);
                    html.Append(view.Table.Columns[c].ColumnName == codeColumn ? TextCell(text) : "<td>" + HttpUtility.HtmlEncode(text) + "</td>");
                }
                html.Append("</tr>");
            }
            html.Append("</table>");
        }

        /// <summary>表放在Location(列,行)处：前面补空行空列</summary>
        private static void AppendTable(StringBuilder html, DataTableData tableData, bool showColumnName)
        {
            for (int r = 0; r < tableData.Location.Y; r++)
            {
                html.Append("<br/>");
            }
            StringBuilder table = new StringBuilder();
            AppendTable(table, tableData.Table.DefaultView, showColumnName, null);
            string pad = string.Empty;
            for (int c = 0; c < tableData.Location.X; c++)
            {
                pad += "<td></td>";
            }
            html.Append(table.ToString().Replace("<tr>", "<tr>" + pad));
        }

        /// <summary>写Excel；图片存为 文件名_files\imageN.png，在表后引用</summary>
        private void WriteExcel(string fileName, string html, List<ImageData> images)
        {
            StringBuilder body = new StringBuilder(html);
            if (images != null && images.Count > 0)
            {
                string dirName = Path.GetFileNameWithoutExtension(fileName) + "_files";
                string dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), dirName);
                Directory.CreateDirectory(dir);
                foreach (ImageData image in images)
                {
                    string name = "image" + image.Index + ".png";
                    image.Image.Save(Path.Combine(dir, name), ImageFormat.Png);
                    body.Append("<img src=\"").Append(dirName).Append('/').Append(name).Append("\"/>");
                }
            }
            ExportHtmlTableToExcel(fileName, body.ToString());
        }

        /// <summary>html表格写成Excel文件</summary>
        public void ExportHtmlTableToExcel(string fileName, string html)
        {
            WriteHtml(fileName, "<html xmlns:x=\"urn:schemas-microsoft-com:office:excel\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body>" + html + "</body></html>");
        }

        /// <summary>html内容写成Word文件</summary>
        public void ExportHtmlToWord(string fileName, string html)
        {
            WriteHtml(fileName, "<html xmlns:w=\"urn:schemas-microsoft-com:office:word\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head><body>" + html + "</body></html>");
        }

        /// <summary>html内容去掉标签写成文本文件</summary>
        public void ExportHtmlToTxt(string fileName, string html)
        {
            string text = Regex.Replace(html ?? string.Empty, "<br\\s*/?>|</p>|</tr>|</div>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "</td>|</th>", "\t", RegexOptions.IgnoreCase);
            text = HttpUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
            File.WriteAllText(fileName, text, Encoding.UTF8);
        }

        private static void WriteHtml(string fileName, string html)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Directory.CreateDirectory(dir);
            File.WriteAllText(fileName, html, Encoding.UTF8);
            AppBaseLog.WriteAppBaseLog("导出文件:" + fileName);
        }
    }
}
