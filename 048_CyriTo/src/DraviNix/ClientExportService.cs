using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using CyriTo;


namespace DraviNix
{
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

        /// <summary>视图写成Excel：header为表头html(可空)，其后是视图的列名和各行</summary>
        public void ExportDataViewToExcel(DataView view, string header, string fileName)
        {
            StringBuilder html = new StringBuilder();
            html.Append(header ?? string.Empty);
            html.Append("<table border=\"1\"><tr>");
            foreach (DataColumn column in view.Table.Columns)
            {
                html.Append("<th>").Append(HttpUtility.HtmlEncode(column.Caption)).Append("</th>");
            }
            html.Append("</tr>");
            foreach (DataRowView row in view)
            {
                html.Append("<tr>");
                for (int c = 0; c < view.Table.Columns.Count; c++)
                {
                    html.Append("<td>").Append(HttpUtility.HtmlEncode(Convert.ToString(row[c]))).Append("</td>");
                }
                html.Append("</tr>");
            }
            html.Append("</table>");
            ExportHtmlTableToExcel(fileName, html.ToString());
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
