/*
 * Exports a report grid to an Excel file. It builds an HTML table holding the column captions as a
 * header, and a DataView holding one row per exportable security code. ExportDataToExcel drives
 * the work: it checks the grid and code list, builds the header from the grid's top-level columns,
 * then builds the data rows from AllColumns, and passes both to the client export service. Each
 * stage is logged with its elapsed time. Any failure in the stages is written to the log rather
 * than rethrown, so the caller never sees an exception from the export.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Service;
using DraviNix;
using DalsaVexDataCore;

namespace SolveZa.ReportForm
{
    class ReportGridDataExporter
    {
        private DataCenterCore _Dc;
        private ReportGrid _Grid;
        /// <summary>
        /// Codes in the order their rows should appear; a code yields a row only when the
        /// field-data check in BuildDataView_New accepts it.
        /// </summary>
        private List<int> _Codes;

        public ReportGridDataExporter(ReportGrid grid, List<int> codes)
        {
            _Dc = DataCenterCore.CreateInstance();
            _Grid = grid;
            _Codes = codes;
        }

        /// <summary>
        /// Builds the caption header as a small HTML table, covering only columns whose ExportFlag
        /// is set. With columns A (no sub-columns) and B (sub-columns B1, B2), the output is two
        /// rows: an empty cell plus B spanning 2 cells, then A, B1, B2.
        /// </summary>
        private string BuildTableHeader()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<table>");
            // Grouped columns need a second header row, so each exported top-level column must
            // contribute as many cells to both rows to keep them aligned.
            if (_Grid.ContainsSubColumn)
            {
                sb.Append("<tr>");
                for (int col = 0; col < _Grid.Columns.Count; col++)
                {
                    if (_Grid.Columns[col].ExportFlag == false)
                    {
                        continue;
                    }

                    if (_Grid.Columns[col].ContainSubColumns)
                    {
                        // The group caption spans exactly as many cells as the sub-captions
                        // written below it in the second row.
                        sb.AppendFormat("<td colspan='{0}'>{1}</td>", _Grid.Columns[col].SubColumns.Count, _Grid.Columns[col].Caption);
                    }
                    else
                    {
                        // A plain column gets a blank cell here, and its caption goes in the
                        // second row beneath it.
                        sb.AppendFormat("<td colspan='1'></td>");
                    }
                }
                sb.Append("</tr><tr>");
                for (int col = 0; col < _Grid.Columns.Count; col++)
                {
                    if (_Grid.Columns[col].ExportFlag == false)
                    {
                        continue;
                    }

                    if (_Grid.Columns[col].ContainSubColumns)
                    {
                        for (int j = 0; j < _Grid.Columns[col].SubColumns.Count; j++)
                        {
                            sb.AppendFormat("<td>{0}</td>", _Grid.Columns[col].SubColumns[j].Caption);
                        }
                    }
                    else
                    {
                        sb.AppendFormat("<td>{0}</td>", _Grid.Columns[col].Caption);
                    }
                }
                sb.Append("</tr>");
            }
            else
            {
                sb.Append("<tr>");
                for (int col = 0; col < _Grid.Columns.Count; col++)
                {
                    if (_Grid.Columns[col].ExportFlag == false)
                    {
                        continue;
                    }
                    sb.AppendFormat("<td>{0}</td>", _Grid.Columns[col].Caption);
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");

            return sb.ToString();
        }

        private DataView BuildDataView(string tableName)
        {
            DataTable dt = new DataTable();

            for (int col = 0; col < _Grid.AllColumns.Count; col++)
            {
                if (_Grid.AllColumns[col].ExportFlag == false)
                    continue;
                Type t = _Grid.AllColumns[col].ExportType;
                dt.Columns.Add(new DataColumn(_Grid.AllColumns[col].Name, t));
            }

            Dictionary<int, Dictionary<FieldIndex, object>> data = new Dictionary<int, Dictionary<FieldIndex, object>>();
            if (_Grid == null || data == null || data.Count == 0)
            {
                MessageBox.Show("无法获取数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            int index = 1;
            foreach (int code in _Codes)
            {
                if (data.ContainsKey(code))
                {
                    DataRow dr = dt.NewRow();
                    for (int col = 0; col < _Grid.AllColumns.Count; col++)
                    {
                        GridColumn currentColumn = _Grid.AllColumns[col];
                        if (currentColumn.ExportFlag == false)
                            continue;

                        if ((int)currentColumn.BindIndex == 9000)
                        {
                            dr[currentColumn.Name] = index.ToString();
                            continue;
                        }
                        if ((int)currentColumn.BindIndex == 1200)
                        {
                            string name = data[code].ContainsKey(currentColumn.BindIndex) ? data[code][currentColumn.BindIndex].ToString() : "";
                            dr[currentColumn.Name] = name;
                            continue;
                        }

                        if (data[code].ContainsKey(currentColumn.BindIndex))
                        {
                            dr[currentColumn.Name] = ReportGridDrawTools.ExportFormat(code, data[code][currentColumn.BindIndex], currentColumn);
                        }
                        else
                        {
                            dr[currentColumn.Name] = ReportGridDrawTools.ExportFormat(code, null, currentColumn);
                        }

                    }
                    index++;
                    dt.Rows.Add(dr);
                }
            }
            dt.TableName = tableName;
            return new DataView(dt);
        }

        /// <summary>
        /// Builds the export table from every exportable column in AllColumns, including
        /// sub-columns. Each column is named by its Name and typed by its ExportType, so names must
        /// be unique or DataColumnCollection.Add throws. Rows are added in _Codes order.
        /// </summary>
        private DataView BuildDataView_New(string tableName)
        {
            DataTable dt = new DataTable();

            for (int col = 0; col < _Grid.AllColumns.Count; col++)
            {
                if (_Grid.AllColumns[col].ExportFlag == false)
                    continue;
                Type t = _Grid.AllColumns[col].ExportType;
                dt.Columns.Add(new DataColumn(_Grid.AllColumns[col].Name, t));
            }

            int index = 1;
            foreach (int code in _Codes)
            {
                // Codes that fail this check are skipped entirely and do not consume a sequence
                // number.
                if (DllImportHelper.FiledDataContainCode(code))
                {
                    DataRow dr = dt.NewRow();
                    for (int col = 0; col < _Grid.AllColumns.Count; col++)
                    {
                        GridColumn currentColumn = _Grid.AllColumns[col];
                        if (currentColumn.ExportFlag == false)
                            continue;

                        // This column takes the row's 1-based position among the rows actually
                        // exported. For codes [5, 7, 9] where 7 is skipped, the numbers are 1 and
                        // 2.
                        if ((int)currentColumn.BindIndex == 9000)
                        {
                            dr[currentColumn.Name] = index.ToString();
                            continue;
                        }

                        try
                        {
                            object value;
                            Type type;
                            // The value is looked up by the column's Format. When the lookup
                            // fails, the cell keeps the DataRow default (DBNull).
                            if (ReadFieldInfo.TryGetFieldExportValue(code, currentColumn.Format, out value, out type))
                            {
                                dr[currentColumn.Name] = value;
                            }
                        }
                        catch (Exception ex)
                        {
                            LorreNor.LogUtilities.LogMessage(string.Format("ExportDataToExcel()，构建DataView出错：{0}。", ex.ToString()));
                        }
                    }
                    // The counter advances only after a row is actually built, which keeps the
                    // numbering contiguous.
                    index++;
                    dt.Rows.Add(dr);
                }
            }
            dt.TableName = tableName;
            return new DataView(dt);
        }

        /// <summary>
        /// Public entry point. It builds the header and the data view, then hands both to the
        /// export service, with reportName serving as both the table name and the file name stem.
        /// </summary>
        public void ExportDataToExcel(string reportName)
        {
            // With no grid, no columns or no code list there is nothing to export, so the user is
            // told and nothing is logged or built.
            if (_Grid == null || _Grid.ColumnCount == 0 || _Codes == null)
            {
                MessageBox.Show("无法获取数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Random rnd = new Random();
            // A random tag from 0 to 999 is written into every log line of this call, so lines
            // from concurrent or repeated exports can be grouped.
            int flag = rnd.Next(1000);

            try
            {
                LogUtilities.LogMessage(string.Format("ExportDataToExcel()，Flag: {0}，开始构建DataTable。", flag));

                DateTime tt = DateTime.Now;
                string header = BuildTableHeader();
                DataView dataView = BuildDataView_New(reportName);

                LogUtilities.LogMessage(string.Format("ExportDataToExcel()，Flag: {0}，DataTable构建完成，耗时：{1}毫秒，调用导出接口，板块名称：{2}。", flag, (DateTime.Now - tt).TotalMilliseconds, reportName));

                tt = DateTime.Now;
                // The file name is reportName with ".xls" appended, and the HTML header travels
                // alongside the view.
                ClientCallBack.GetInstance().ExportService.ExportDataViewToExcel(dataView, header, reportName + ".xls");

                LogUtilities.LogMessage(string.Format("ExportDataToExcel()，Flag: {0}，Excel导出接口调用完成，耗时：{1}毫秒。", flag, (DateTime.Now - tt).TotalMilliseconds));
            }
            catch (Exception ex)
            {
                // Errors from building or exporting end here and are logged with the same tag; the
                // user receives no message.
                LogUtilities.LogMessage(string.Format("ExportDataToExcel()，Flag: {0}，导出报错：{1}。", flag, ex.ToString()));
            }
        }
    }
}
