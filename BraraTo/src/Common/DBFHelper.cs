using System;
using System.Data;
using System.IO;
using System.Text;

namespace BraraTo.Common
{
    /// <summary>
    /// 把表写成dBase III(DBF)文件：各列为字符型字段，字段长度取列中最长值(不超过CSVHelper.MaxLength)，
    /// 字段名取列名(GB2312下最多10个字节)。
    /// </summary>
    public class DBFHelper
    {
        private const int FieldNameLength = 11;

        private static Encoding GetEncoding()
        {
            try
            {
                return Encoding.GetEncoding(936);
            }
            catch (Exception)
            {
                return Encoding.Default;
            }
        }

        public static bool WriteDBF(DataTable dt, string filePathAndName)
        {
            Encoding encoding = GetEncoding();
            int columnCount = dt.Columns.Count;
            byte[] widths = new byte[columnCount];
            for (int c = 0; c < columnCount; c++)
            {
                int width = 1;
                foreach (DataRow dr in dt.Rows)
                    width = Math.Max(width, encoding.GetByteCount(Convert.ToString(dr[c])));
                widths[c] = (byte)Math.Min(width, CSVHelper.MaxLength);
            }
            int recordLength = 1;
            foreach (byte w in widths)
                recordLength += w;
            short headerLength = (short)(32 + 32 * columnCount + 1);

            if (File.Exists(filePathAndName))
                File.Delete(filePathAndName);
            using (BinaryWriter bw = new BinaryWriter(new FileStream(filePathAndName, FileMode.Create, FileAccess.Write)))
            {
                DateTime now = DateTime.Now;
                bw.Write(CSVHelper.FileVersion);
                bw.Write((byte)(now.Year - 1900));
                bw.Write((byte)now.Month);
                bw.Write((byte)now.Day);
                bw.Write(dt.Rows.Count);
                bw.Write(headerLength);
                bw.Write((short)recordLength);
                bw.Write(new byte[20]);
                for (int c = 0; c < columnCount; c++)
                {
                    byte[] name = new byte[FieldNameLength];
                    byte[] source = encoding.GetBytes(dt.Columns[c].ColumnName);
                    int length = 0;
                    // 截到10个字节以内，不截断双字节字符
                    for (int i = 0; i < dt.Columns[c].ColumnName.Length; i++)
                    {
                        int next = encoding.GetByteCount(dt.Columns[c].ColumnName.Substring(0, i + 1));
                        if (next > FieldNameLength - 1) break;
                        length = next;
                    }
                    Array.Copy(source, name, length);
                    bw.Write(name);
                    bw.Write((byte)'C');
                    bw.Write(0);
                    bw.Write(widths[c]);
                    bw.Write((byte)0);
                    bw.Write(new byte[14]);
                }
                bw.Write(CSVHelper.FileHeaderEndChar);
                foreach (DataRow dr in dt.Rows)
                {
                    bw.Write(CSVHelper.FileRowSplitOrEmptyContentChar);
                    for (int c = 0; c < columnCount; c++)
                    {
                        byte[] cell = new byte[widths[c]];
                        for (int i = 0; i < cell.Length; i++)
                            cell[i] = CSVHelper.FileRowSplitOrEmptyContentChar;
                        byte[] value = encoding.GetBytes(Convert.ToString(dr[c]));
                        Array.Copy(value, cell, Math.Min(value.Length, cell.Length));
                        bw.Write(cell);
                    }
                }
                bw.Write((byte)0x1A);
            }
            return true;
        }
    }
}
