/*
 * Converts between dBASE-style .dbf files and DataTables. ReadDBF opens the file through
 * ReadHeaderAndFieldDesc, which marshals the fixed header and the field descriptors from raw bytes
 * into the packed structs. It then uses one record to pick column types (CreateDataColumns) and
 * decodes each record into a row. WriteDBF builds the whole file in a MemoryStream, declaring
 * every field as character type, then hands the bytes to a private writer that retries.
 * DataTableToDBFRealDataType writes a similar layout straight to a file but maps column types to
 * N, L, F or C codes.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;

namespace ZalroVo.Utility
{
    public class DBFHelper
    {
        /// <summary>
        /// 定义最大字段长度，可自行修改
        /// </summary>
        public static byte MaxLength = 20;

        /// <summary>
        /// Header Version
        /// </summary>
        public static byte FileVersion = 0x03;

        /// <summary>
        /// dbf文件头定义
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        // C style structure
        private struct DBFHeader
        {
            /// <summary>
            /// With Pack = 1 the fields follow each other without padding and add up to 32 bytes,
            /// the size of the file's fixed header; their declared order is the byte order on disk.
            /// </summary>
            public byte version;            //标志字符
            public byte updateYear;         //年
            public byte updateMonth;        //月
            public byte updateDay;          //日
            public Int32 numRecords;        //记录数目
            public Int16 headerLen;         //头长度
            public Int16 recordLen;         //记录长度   
            public Int16 reserved1;         //保留,16 bits (used during update) 
            public byte incompleteTrans;    //未知，1 byte 
            public byte encryptionFlag;     //加密, 1 byte 
            public Int32 reserved2;         //多用户, 4 bytes 
            public Int64 reserved3;         //多用户, 8 bytes 
            public byte MDX;                //是否有MDX 
            public byte language;           //语言  
            public Int16 reserved4;         // unused 
        }

        /// <summary>
        /// 字段描述
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        // C style structure
        private struct FieldDescriptor
        {
            /// <summary>
            /// Marshals as a fixed 11-byte ANSI string including its terminating null, so at most
            /// 10 characters are kept; with the one-byte char of default ANSI marshaling the whole
            /// descriptor comes to 32 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 11)]
            public String fieldName;        //字段名称
            public char fieldType;          //字段类型 
            public Int32 address;           //地址 
            public byte fieldLen;           //字段长度 
            public byte count;              //小数位数 
            public Int16 reserved1;         //以下的数据极少用到           
            public byte workArea;
            public Int16 reserved2;
            public byte flag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
            public byte[] reserved3;
            public byte indexFlag;
        }

        // Size of Header 
        public static int HeaderSize = Marshal.SizeOf(typeof(DBFHeader));

        // Size of Field Descriptor 
        public static int FieldDescSize = Marshal.SizeOf(typeof(FieldDescriptor));

        // Field Split usually space 
        public const byte FileRowSplitOrEmptyContentChar = 0x20;

        // End of Header Char is 0x0D(13) 
        public const byte FileHeaderEndChar = 0x0D;

        // End of file char is 0x1A(26)
        public const byte FileEndChar = 0x1A;
        
        /// <summary>
        /// 读取dbf文件信息
        /// </summary>
        /// <param name="dbfFile"></param>
        public static DataTable ReadDBF(string dbfFile)
        {
            // A missing file gives an empty table with no columns rather than an exception.
            DataTable dt = new DataTable();

            if (!System.IO.File.Exists(dbfFile))
            {
                return dt;
            }
            
            BinaryReader br = null;
            BinaryReader recReader = null;

            try
            {
                DBFHeader header;
                ArrayList fields;
                byte[] buffer;
                
                // The returned header supplies headerLen, recordLen and numRecords, which drive
                // every later seek and read.
                br = ReadHeaderAndFieldDesc(dbfFile, ref br, out buffer, out header, out fields);

                // 跳过Header End字节,定位到第一个记录处 
                br.BaseStream.Seek(header.headerLen + 1, SeekOrigin.Begin);

                // When headerLen counts the 0x0D byte, as GenerateHeaderData writes it, reading
                // from headerLen + 1 yields the first record without its flag byte, so field
                // offsets match the descriptors. These bytes only choose column types. With no
                // records this read returns few or no bytes, and every 'N' column becomes int.
                buffer = br.ReadBytes(header.recordLen);
                recReader = new BinaryReader(new MemoryStream(buffer));

                // 创建表结构
                CreateDataColumns(dt, recReader, fields);

                // 定位到第一个记录处 
                br.BaseStream.Seek(header.headerLen, SeekOrigin.Begin);

                // Exactly numRecords blocks of recordLen bytes are read from headerLen onward;
                // records flagged '*' are still read, keeping the position aligned, but produce no
                // row.
                for (int r = 0; r <= header.numRecords - 1; r++)
                {
                    buffer = br.ReadBytes(header.recordLen);
                    recReader = new BinaryReader(new MemoryStream(buffer));

                    //first byte of record should be space 0x20(or ' '), record marked deleted otherwise 
                    if (recReader.ReadChar() != '*')
                    {
                        //行
                        DataRow dr = dt.NewRow();

                        string tempCell = "";
                        string dayString = "";
                        string monthString = "";
                        
                        foreach (FieldDescriptor field in fields)
                        {
                            switch (field.fieldType)
                            {
                                case 'N':
                                    // Example: "   -12.50" trims to "-12.50", and the sign is
                                    // dropped only for the IsNumber check. The untrimmed text
                                    // contains '.', so decimal.Parse yields -12.50. Text such as
                                    // "abc", or all spaces, stores 0.
                                    tempCell = System.Text.Encoding.Default.GetString(recReader.ReadBytes(field.fieldLen));

                                    string numText = tempCell.Trim();
                                    if (numText.StartsWith("-"))
                                    {
                                        numText = numText.Substring(1);
                                    }
                                    if (IsNumber(numText) && numText.Length > 0)
                                    {
                                        if (tempCell.IndexOf(".") > (-1))
                                        {
                                            dr[field.fieldName] = decimal.Parse(tempCell);
                                        }
                                        else
                                        {
                                            dr[field.fieldName] = int.Parse(tempCell);
                                        }
                                    }
                                    else
                                    {
                                        dr[field.fieldName] = 0;
                                    }

                                    break;

                                case 'C':
                                    byte[] stringBytes = recReader.ReadBytes(field.fieldLen);

                                    // The text keeps its padding: a 10-byte field holding "abc" is
                                    // stored as "abc" followed by seven spaces.
                                    dr[field.fieldName] = Encoding.Default.GetString(stringBytes);

                                    break;

                                case 'D':
                                    // Exactly eight bytes are read, whatever fieldLen says. For
                                    // "19991231", dayString is "1999", monthString "12" and year
                                    // "31", passed to DateTime as year, month and day: 31 Dec
                                    // 1999.
                                    dayString = Encoding.Default.GetString(recReader.ReadBytes(4));
                                    monthString = Encoding.Default.GetString(recReader.ReadBytes(2));
                                    string year = Encoding.Default.GetString(recReader.ReadBytes(2));

                                    // Stays DBNull when a part is not numeric, when dayString is
                                    // not above 1900, or when DateTime rejects the values, because
                                    // the catch ignores that exception.
                                    dr[field.fieldName] = DBNull.Value;
                                    try
                                    {
                                        if (IsNumber(dayString) && IsNumber(monthString) && IsNumber(year) && int.Parse(dayString) > 1900)
                                        {
                                            dr[field.fieldName] = new DateTime(int.Parse(dayString), int.Parse(monthString), int.Parse(year));
                                        }
                                    }
                                    catch { }

                                    break;

                                case 'L':
                                    // 'Y', 'y', 'T' and 't' map to true. Every other byte maps to
                                    // false.
                                    char logicalChar = (char)recReader.ReadByte();
                                    if (logicalChar == 'Y' || logicalChar == 'y' || logicalChar == 'T' || logicalChar == 't')
                                    {
                                        dr[field.fieldName] = true;
                                    }
                                    else
                                    {
                                        dr[field.fieldName] = false;
                                    }

                                    break;

                                case 'F':
                                    //F和N的区别在于，N经常用来记录整数，而F可以记录浮点数
                                    tempCell = Encoding.Default.GetString(recReader.ReadBytes(field.fieldLen));

                                    // Unlike the 'N' case, a leading minus sign fails IsNumber
                                    // here, and non-numeric or blank text leaves the cell DBNull.
                                    // Parsing is culture-invariant, so '.' is the decimal
                                    // separator.
                                    if (IsNumber(tempCell) && tempCell.Trim().Length > 0)
                                    {
                                        dr[field.fieldName] = double.Parse(tempCell, CultureInfo.InvariantCulture);
                                    }

                                    break;

                                // 'E' and 'M' fields keep their stored text (for 'M' the memo
                                // block number), so the fields after them are read from the right
                                // offset.
                                case 'E':
                                case 'M':
                                    dr[field.fieldName] = System.Text.Encoding.Default.GetString(recReader.ReadBytes(field.fieldLen)).Trim();
                                    break;
                            }
                        }

                        recReader.Close();

                        //增加到表中
                        dt.Rows.Add(dr);
                    }
                }

            }
            catch
            {
                throw;
            }
            finally
            {
                if (br != null)
                {
                    br.Close();
                }
            }

            return dt;
        }

        /// <summary>
        /// 创建DataTable的表结构
        /// </summary>
        /// <param name="dt"></param>
        private static void CreateDataColumns(DataTable dt, BinaryReader recReader, ArrayList fields)
        {
            string tempCell;

            DataColumn newColum = null;

            foreach (FieldDescriptor field in fields)
            {
                // Each field's bytes are consumed even for types that ignore them, so every field
                // is read at its own offset. Only 'N' uses the text: "   12.50" gives decimal, "
                // 3" gives int.
                tempCell = System.Text.Encoding.Default.GetString(recReader.ReadBytes(field.fieldLen));

                switch (field.fieldType)
                {
                    case 'N':
                        if (tempCell.IndexOf(".") > (-1))
                        {
                            newColum = new DataColumn(field.fieldName, typeof(decimal));
                        }
                        else
                        {
                            newColum = new DataColumn(field.fieldName, typeof(int));
                        }

                        break;
                    case 'C':
                        newColum = new DataColumn(field.fieldName, typeof(string));
                        break;
                    case 'D':
                        newColum = new DataColumn(field.fieldName, typeof(DateTime));
                        break;
                    case 'L':
                        newColum = new DataColumn(field.fieldName, typeof(bool));
                        break;
                    case 'F':
                        //F和N的区别在于，N经常用来记录整数，而F可以记录浮点数
                        newColum = new DataColumn(field.fieldName, typeof(double));
                        break;
                    case 'E':
                        newColum = new DataColumn(field.fieldName, typeof(string));
                        break;
                    case 'M':
                        newColum = new DataColumn(field.fieldName, typeof(string));
                        break;
                }

                // An unknown type reuses the previous column object, or null for the
                // first field, and adding either throws.
                dt.Columns.Add(newColum);
            }
        }

        /// <summary>
        /// 读取文件头信息
        /// </summary>
        private static BinaryReader ReadHeaderAndFieldDesc(string dbfFile, ref BinaryReader br, out byte[] buffer, out DBFHeader header, out ArrayList fields)
        {
            // dbf文件输入流
            br = new BinaryReader(File.OpenRead(dbfFile));

            // 读取 Header 
            buffer = br.ReadBytes(HeaderSize);

            // Pinning keeps the buffer's address fixed while PtrToStructure copies the bytes into
            // the struct; the handle is freed right after.
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            header = (DBFHeader)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(DBFHeader));
            handle.Free();

            // 读取 Field Descriptor Array 
            fields = new ArrayList();

            // 判断终止符
            while (FileHeaderEndChar != br.PeekChar())
            {
                // Each pass reads one descriptor. The loop ends when the next byte, peeked without
                // consuming it, is the 0x0D terminator, so the field count comes from the file
                // rather than from headerLen.
                buffer = br.ReadBytes(FieldDescSize);

                handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                fields.Add((FieldDescriptor)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(FieldDescriptor)));
                handle.Free();
            }

            return br;
        } 

        /// <summary>
        /// 判断是否都是数字
        /// </summary>
        public static bool IsNumber(string numberString)
        {
            // Accepts digits, '.' and spaces in any arrangement, so "1.2.3" and " 4 5" pass, and
            // an empty string returns true. A minus sign fails. Callers check the length and do
            // the real parsing.
            char[] chars = numberString.ToCharArray();

            foreach (char chvar in chars)
            {
                if (chvar < '0' || chvar > '9')
                {
                    if (chvar != '.' && chvar != ' ')
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #region 写入DBF


        /// <summary>
        ///  写入行头
        /// </summary>
        /// <param name="address"></param>
        /// <param name="fieldLen"></param>
        /// <param name="fieldName"></param>
        /// <param name="fieldType"></param>
        /// <param name="fieldSize"></param>
        /// <param name="myBinWtr"></param>
        public static void recordHead(Int32 address, byte fieldLen, string fieldName, char fieldType, int fieldSize, ref BinaryWriter myBinWtr)
        {
            // Only address, fieldLen, fieldName and fieldType are set; the decimal count and the
            // other numeric fields keep zero.
            FieldDescriptor fieldDescriptor = new FieldDescriptor();

            fieldDescriptor.address = address;
            fieldDescriptor.fieldLen = fieldLen;
            fieldDescriptor.fieldName = fieldName;
            fieldDescriptor.fieldType = fieldType;

            byte[] buffer = new byte[fieldSize];

            // The struct is marshaled into unmanaged memory of fieldSize bytes and copied out byte
            // by byte, giving its on-disk layout. Callers pass FieldDescSize so the sizes match.
            IntPtr ptr = Marshal.AllocHGlobal(fieldSize);
            Marshal.StructureToPtr(fieldDescriptor, ptr, true);

            for (int i = 0; i < fieldSize; i++)
            {
                buffer[i] = Marshal.ReadByte(ptr, i);
            }

            myBinWtr.Write(buffer);
        }

        public static bool WriteDBF(DataTable dt, string filePathAndName)
        {
            // The date and time strings are used only when bAddTimeRow is true, so this overload,
            // which passes false, never writes them.
            return WriteDBF(dt, filePathAndName, false, DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("hh:mm"));
        }

        /// <summary>
        /// 输出DataTable到dbf
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="filePathAndName"></param>
        public static bool WriteDBF(DataTable dt, string filePathAndName, bool bAddTimeRow, string date, string time)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter binaryWriter = new BinaryWriter(ms);

            bool bRt = true;

            try
            {
                // Only the last two digits of the year are stored, parsed from the "yy" format
                // into a byte.
                byte year = byte.Parse(DateTime.Now.ToString("yy"));
                byte month = (byte)DateTime.Now.Month;
                byte day = (byte)DateTime.Now.Day;

                Int32 recordLen = 0;
                string realDataFileName = filePathAndName;

                //计算每行每列的长度，用于后期写入文件时整理长度；另外计算一行的总长度（所有列的长度之和）；
                //把每列的长度记录到一个字节数组中，以便后面用
                byte[] columnLength = new byte[dt.Columns.Count];
                // Fills columnLength with each column's byte width and returns their sum. The
                // descriptors and every written cell use these same widths, so they must agree.
                recordLen = GetSumColumnLength(dt, columnLength);

                //recordLen值代表一行的总长度（即一行的各个字段长度之和），+1是因为删除标志所占用的一个长度（用一个空格来表示正常行，用*号表示删除的行）
                recordLen++;    

                // 初始化Header
                DBFHeader header = GenerateHeaderData(dt, bAddTimeRow, year, month, day, recordLen);

                //这里先写头和字段区域
                WriteHeaderToStream(ref binaryWriter, header);
                // Every column is declared as type 'C' here, whatever its DataType, and each cell
                // is later written as its ToString text.
                WriteFieldDescriptorToStream(dt, ref binaryWriter, columnLength);

                // 0x0D ends the descriptor array; this byte is the +1 counted in headerLen.
                binaryWriter.Write(FileHeaderEndChar);

                if (bAddTimeRow)
                {
                    //首行设置时间
                    WriteDateTimeRow(dt, date, time, ref binaryWriter, columnLength);
                }

                DataRow row = null;
                string cellContent="";

                //循环行
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    //开始循环写入内容
                    row = dt.Rows[j];
                    // The space flag marks the record as not deleted, matching the '*' check in
                    // ReadDBF.
                    binaryWriter.Write(FileRowSplitOrEmptyContentChar);

                    //循环列
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // DBNull cells become all spaces.
                        if (row.IsNull(i))
                        {
                            cellContent = string.Empty;
                        }
                        else
                        {
                            cellContent = row[i].ToString();
                        }
                        WriteCellContentToStream(cellContent, columnLength[i], ref binaryWriter);
                    }
                }

                //写入DBF文件的结尾符（十六进制0x1A）
                binaryWriter.Write(FileEndChar);

                // Nothing reaches the disk until the whole image is built, so a failure before
                // this point leaves any existing file untouched.
                WriteDBF(ms, realDataFileName);
            }
            catch
            {
                // Any error is swallowed and reported only as false, including the private writer
                // giving up after five failed attempts.
                bRt = false;
            }
            finally
            {
                binaryWriter.Close();
                ms.Close();
            }

            return bRt;
        }

        /// <summary>
        /// 把memory stream中的内容，组织到一个dbf文件中去
        /// </summary>
        /// <param name="ms"></param>
        /// <param name="targetFileName"></param>
        private static void WriteDBF(MemoryStream ms, string targetFileName)
        {
            int i = 0;
            // Makes up to five attempts. An IOException on attempts one to four waits a second and
            // retries, the fifth is rethrown, and success leaves through the break. Other
            // exception types are not caught here.
            for (i = 0; i < 5; i++)
            {
                try
                {
                    // FileMode.Create replaces any existing file, and FileShare.ReadWrite lets
                    // other handles read and write it while it is open.
                    using (System.IO.FileStream targetFileStream = new System.IO.FileStream(targetFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite))
                    {
                        targetFileStream.Write(ms.ToArray(), 0, (int)ms.Length);

                    }
                }
                catch (IOException ioe) {
                    string msg = ioe.Message;
                    if (i >= 4)
                    {
                        throw;
                    }
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// 获取当前时间行，并写入到流中
        /// </summary>
        private static void WriteDateTimeRow(DataTable dt,string date,string time,ref BinaryWriter myBinWtr, byte[] columnLength)
        {
            // Written as an extra first record, which GenerateHeaderData counts in numRecords.
            myBinWtr.Write(FileRowSplitOrEmptyContentChar);

            string value = string.Empty;

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Column 0 gets the date and column 1 the time, each cut or padded to its width;
                // with a single column the time is never written, and further columns stay blank.
                if (i == 0)
                {
                    value = date;
                }
                else if (i == 1)
                {
                    value = time;
                }
                else
                {
                    value = string.Empty;
                }

                WriteCellContentToStream(value, columnLength[i], ref myBinWtr);
            }
        }

        /// <summary>
        /// 把固定的列内容写入到流中（如果不够则添加空格字符）
        /// </summary>
        /// <param name="cellContent"></param>
        /// <param name="columnMaxLength"></param>
        /// <param name="myBinWtr"></param>
        private static void WriteCellContentToStream(string cellContent,int columnMaxLength, ref BinaryWriter myBinWtr)
        {
            // Widths count bytes of the Encoding.Default form. With width 4, "abcdef" becomes
            // "abcd" and "ab" becomes "ab" plus two spaces; a character taking several bytes can
            // be split at the cut.
            byte[] value = Encoding.Default.GetBytes(cellContent);

            byte[] theValue = new byte[columnMaxLength];

            for (int i = 0; i < theValue.Length; i++)
            {
                if (i < value.Length)
                {
                    theValue[i] = value[i];
                }
                else
                {
                    theValue[i] = FileRowSplitOrEmptyContentChar;
                }
            }

            myBinWtr.Write(theValue);
        }


        /// <summary>
        /// 把列的头部描述信息，写入到流中
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="myBinWtr"></param>
        /// <param name="columnLength"></param>
        private static void WriteFieldDescriptorToStream(DataTable dt, ref BinaryWriter myBinWtr, byte[] columnLength)
        {
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // The descriptor address is the column width plus one, and the column Caption, not
                // ColumnName, becomes the field name, cut to at most 10 characters by the
                // marshaling.
                recordHead(columnLength[i] + 1, columnLength[i], dt.Columns[i].Caption, 'C', FieldDescSize, ref myBinWtr);
            }
        }

        /// <summary>
        /// 把头信息写入到流中
        /// 写入DBF头
        /// </summary>
        /// <param name="myBinWtr"></param>
        private static void WriteHeaderToStream(ref BinaryWriter myBinWtr, DBFHeader header)
        {
            // Write Header

            IntPtr ptr = Marshal.AllocHGlobal(HeaderSize);
            
            // Marshaling into unmanaged memory and copying out byte by byte makes the written
            // bytes follow the packed struct layout.
            Marshal.StructureToPtr(header, ptr, true);

            byte[] buffer = new byte[HeaderSize];

            for (int i = 0; i < HeaderSize; i++)
            {
                buffer[i] = Marshal.ReadByte(ptr, i);
            }

            myBinWtr.Write(buffer);

        }

        private static DBFHeader GenerateHeaderData(DataTable dt, bool bAddTimeRow, byte year, byte month, byte day, int recordLen)
        {
            DBFHeader header = new DBFHeader();

            // Should be constant for a version 
            header.version = FileVersion;
            header.updateYear = year;
            header.updateMonth = month;
            header.updateDay = day;

            if (bAddTimeRow)
            {
                // The extra record is the date/time row written by WriteDateTimeRow.
                header.numRecords = dt.Rows.Count + 1;//加上日期时间行
            }
            else
            {
                header.numRecords = dt.Rows.Count;
            }

            header.recordLen = (Int16)recordLen;    //一行的总长度（含头尾等，一行中所有内部东西的总长度）;
            // Counts the header, one descriptor per column and the 0x0D terminator. Two columns
            // give 32 + 2 × 32 + 1 = 97, which is where ReadDBF starts reading records. Both
            // lengths are cast to Int16.
            header.headerLen = (Int16)(HeaderSize + (FieldDescSize * dt.Columns.Count) + 1);
            
            return header;
        }

        /// <summary>
        /// 获取行的总长度值;把每列的长度记录到一个字节数组中，以便后面用
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columnLength"></param>
        /// <returns></returns>
        private static int GetSumColumnLength(DataTable dt, byte[] columnLength)
        {
            byte maxLength = MaxLength;
            DataColumn tempDataColumn = null;
            int totalLength = 0;

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                tempDataColumn = dt.Columns[i];
                maxLength = MaxLength;

                // Only string columns with a positive MaxLength use it, and the byte cast keeps
                // the low 8 bits, so 300 becomes 44. Every other column, including strings without
                // a limit, gets MaxLength. Example: a string column limited to 10 and an int
                // column give widths 10 and 20, a sum of 30, and a recordLen of 31 after the flag
                // byte.
                if (typeof(string) == tempDataColumn.DataType)
                {
                    if (tempDataColumn.MaxLength > 0)
                    {
                        maxLength = (byte)tempDataColumn.MaxLength;
                    }
                }

                columnLength[i] = maxLength;
                totalLength = totalLength + maxLength;
            }

            return totalLength;
        }

        #endregion

        public static void DataTableToDBFRealDataType(DataTable dt, string filePathAndName)
        {
            string tempOpenDate;
            byte year;
            byte month;
            byte day;

            Int32 recordLen = 0;
            byte[] maxLength = new byte[dt.Columns.Count];
            // Widths here: strings use their MaxLength, or 20 when it is -1; bool uses 1; every
            // other type uses 20. The static MaxLength field is not consulted.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (dt.Columns[i].DataType == typeof(string))
                {
                    if (dt.Columns[i].MaxLength == -1)
                        maxLength[i] = 20;
                    else
                        maxLength[i] = (byte)dt.Columns[i].MaxLength;
                }
                else if (dt.Columns[i].DataType == typeof(bool))
                    maxLength[i] = 1;
                else
                    maxLength[i] = 20;
                recordLen = recordLen + maxLength[i];
            }
            recordLen++;

            tempOpenDate = DateTime.Now.ToString("yy");
            year = byte.Parse(tempOpenDate);
            month = (byte)DateTime.Now.Month;
            day = (byte)DateTime.Now.Day;

            DBFHeader header = new DBFHeader();

            // Should be constant for a version 
            header.version = 0x03;
            header.updateYear = year;
            header.updateMonth = month;
            header.updateDay = day;
            header.numRecords = dt.Rows.Count;
            header.recordLen = (Int16)recordLen;
            // Uses 32 literally for the header and for each descriptor, the sizes HeaderSize and
            // FieldDescSize come to with the packed layout.
            header.headerLen = (Int16)(32 + (32 * dt.Columns.Count) + 1);

            // Write Header 
            int x = Marshal.SizeOf(header);
            IntPtr ptr = Marshal.AllocHGlobal(x);
            int y = Marshal.SizeOf(typeof(DBFHeader));
            IntPtr ptr2 = Marshal.AllocHGlobal(y);
            // The header bytes are produced as in WriteHeaderToStream, by marshaling into
            // unmanaged memory and copying out byte by byte.
            Marshal.StructureToPtr(header, ptr2, true);

            byte[] buffer = new byte[y];
            for (int i = 0; i < y; i++)
            {
                buffer[i] = Marshal.ReadByte(ptr2, i);
            }

            string targetFileName = filePathAndName;

            // Writes straight to the target file with FileMode.Create, without the in-memory image
            // or the retries that WriteDBF uses.
            FileStream writeStream = new FileStream(targetFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            BinaryWriter myBinWtr = new BinaryWriter(writeStream);

            myBinWtr.Write(buffer);

            // Write Field Descriptor Array 
            int fieldSize = Marshal.SizeOf(typeof(FieldDescriptor));
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Type codes: string and DateTime map to 'C', int and decimal to 'N', bool to 'L'
                // and double to 'F'; any other type also stays 'C'.
                char tempChar = 'C';
                if (dt.Columns[i].DataType == typeof(string))
                {
                    tempChar = 'C';
                }
                else if (dt.Columns[i].DataType == typeof(decimal) || dt.Columns[i].DataType == typeof(int))
                {
                    tempChar = 'N';
                }
                else if (dt.Columns[i].DataType == typeof(DateTime))
                {
                    tempChar = 'C';
                }
                else if (dt.Columns[i].DataType == typeof(bool))
                {
                    tempChar = 'L';
                }
                else if (dt.Columns[i].DataType == typeof(double))
                {
                    tempChar = 'F';
                }
                recordHead(maxLength[i] + 1, maxLength[i], dt.Columns[i].Caption, tempChar, fieldSize, ref myBinWtr);
            }

            // Write Header End 
            byte endOfHeader = 0x0D;
            myBinWtr.Write(endOfHeader);

            DataRow row = null;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                row = dt.Rows[i];
                object[] dd = row.ItemArray;
                endOfHeader = 0x20;
                // Each record starts with the space flag, as in WriteDBF.
                myBinWtr.Write(endOfHeader);
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // Cells are their ToString text, cut or space-padded to the width. A bool's
                    // "True" or "False" is cut to 'T' or 'F', which ReadDBF maps to true and
                    // false, and DBNull gives all spaces.
                    byte[] values = Encoding.Default.GetBytes(row[j].ToString());
                    byte[] result = new byte[maxLength[j]];
                    for (int z = 0; z < result.Length; z++)
                    {
                        if (z < values.Length)
                        {
                            result[z] = values[z];
                        }
                        else
                        {
                            result[z] = 0x20;
                        }
                    }
                    myBinWtr.Write(result);
                }
            }

            // Write End of file marker
            endOfHeader = 0x1A;
            myBinWtr.Write(endOfHeader);
            myBinWtr.Close();
            writeStream.Close();
        }
    }
}
