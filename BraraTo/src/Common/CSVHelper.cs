/*
 * Exports a DataTable to a comma-separated file and then either launches the written file or shows
 * a success message. WriteCSV replaces any existing file and writes one line per data row, with no
 * header line of column names, passing every cell through ConvertToSaveCell for quoting.
 * OpenCSVFile is independent of the write and logs its own failures instead of passing them to the
 * caller.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using LanraVel;
namespace BraraTo.Common
{
    public class CSVHelper
    {
        //最大长度
        public const byte MaxLength = 50;
        ///行分解符或空内容
        public const byte FileRowSplitOrEmptyContentChar = (byte)' ';
        ///文件版本号
        public const byte FileVersion = 3;
        ///文件头结束符
        public const byte FileHeaderEndChar = 13;
        /// <summary>
        /// 将DataTable生成csv文档
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filePathAndName"></param>
        /// <returns></returns>

        public static bool WriteCSV(DataTable dt, string filePathAndName)
        {
            // The file is deleted before writing, so if writing then fails, the previous export is
            // already gone.
            if (File.Exists(filePathAndName))
            {
                File.Delete(filePathAndName);
            }
            // Nothing sets this to false, so a normal return is always true and errors reach the
            // caller as exceptions.
            bool blResult = true;
            
            try
            {
                using (StreamWriter sw = new StreamWriter(filePathAndName, false, Encoding.Default))
                {
                    //分离的单元格都添加""符号，防止数据错乱
                    StringBuilder Rowstb = new StringBuilder();
                    foreach (DataRow dr in dt.Rows)
                    {
                        // A fresh builder for each row, so cells never carry over between lines.
                        Rowstb = new StringBuilder();
                        foreach (DataColumn dc in dr.Table.Columns)
                        {
                            // The builder is empty only before the first column, because even an
                            // empty cell is written as two quote marks; so every cell after the
                            // first gets a leading comma, e.g. a and b give "a","b".
                            if (Rowstb.ToString().Length == 0)
                            {
                                Rowstb.Append(ConvertToSaveCell(dr[dc].ToString()));
                            }
                            else
                            {
                                Rowstb.Append("," + ConvertToSaveCell(dr[dc].ToString()));
                            }
                        }
                        // Each row ends with the writer's newline.
                        sw.WriteLine(Rowstb.ToString());
                    }
                    sw.Flush();
                    sw.Close();
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
            return blResult;
        }
        /// <summary>
        /// 对文件中的一单元格添加""符号。用于写入
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private static string ConvertToSaveCell(string cell)
        {
            // Embedded quotes are doubled before wrapping, e.g. He said "hi" becomes "He said
            // ""hi""", so commas, quotes and line breaks stay inside one cell.
            cell = cell.Replace("\"", "\"\"");
            return "\"" + cell + "\"";
        }
        /// <summary>
        /// 选择是否打开文件
        /// </summary>
        /// <param name="bOpenFile"></param>
        /// <param name="OpenFilePath"></param>
        public static void OpenCSVFile(bool bOpenFile, string OpenFilePath)
        {
            try
            {
                if (bOpenFile)
                {
                    Process myP = new Process();
                    myP.StartInfo.FileName = "excel.exe";
                    myP.StartInfo.FileName = OpenFilePath;
                    myP.Start();
                }
                else
                    MessageBox.Show("数据导出成功");
            }
            catch (Exception ex)
            {
                // The message and the stack trace go in as two separate error entries under the
                // same category.
                LogWriter.Write("行情序列", ex.Message,LogScope.Error);
                LogWriter.Write("行情序列", ex.StackTrace,LogScope.Error);
            }
        }
    }
}
