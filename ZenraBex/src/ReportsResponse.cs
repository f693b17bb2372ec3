/*
 * Response whose body packs several reports, each decoded by ReportResponse and exposed as one
 * DataTable per report. DeSerialize reads the header, checks and decompresses the body into
 * responseBytes, and calls ParseReportFromStream. That method splits the body into length-prefixed
 * reports stored in reportList. GetDataSet turns the list into a DataSet, parsing first if the
 * list is still null. Failures in DeSerialize, and in each report within GetDataSet, are logged
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace ZenraBex
{
    public class ReportsResponse : DefaultResponse
    {
        /// <summary>
        /// Parsed reports. The list stays null until ParseReportFromStream runs, which appends to
        /// it.
        /// </summary>
        public IList<ReportResponse> reportList = null;
        public ReportsResponse() { }

        public override void DeSerialize(byte[] data)
        {
            using (MemoryStream rStream = new MemoryStream(data))
            using (BinaryReader reader = new BinaryReader(rStream))
            {
                try
                {
                    // Unlike the base class, the header is read into a new DataHeader through
                    // ReadFromResponseStream.
                    this.dataHeader = new DataHeader();
                    dataHeader.ReadFromResponseStream(reader);
                    // Only the Reports format reads a body, and any other format leaves
                    // responseBytes and reportList unchanged.
                    if (dataHeader.format == DataFormat.Reports)
                    {
                        if (dataHeader.size < 0 || dataHeader.size > rStream.Length - rStream.Position)
                        {
                            throw new InvalidDataException("响应体长度无效");
                        }
                        this.responseBytes = reader.ReadBytes(dataHeader.size);
                        if (dataHeader.compressType != CompressType.None)
                        {
                            responseBytes = CompressionHelper.DeCompress(dataHeader.compressType, responseBytes);
                        }
                        ParseReportFromStream();
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged under "Bond" and kept in messge but not rethrown, so
                    // callers must check messge.
                    messge = ex.Message;
                    Logger.Write(ex, "Bond");
                }
            }
        }

        #region 将流解析为报表对象列表
        public void ParseReportFromStream()
        {
            using (MemoryStream rStream = new MemoryStream(responseBytes))
            using (BinaryReader reader = new BinaryReader(rStream))
            {
                // The body holds an Int32 count, then for each report an Int32 length followed by
                // that many bytes.
                int count = reader.ReadInt32();
                // Each report needs at least its 4-byte length prefix, so with 20 bytes after the
                // count, any count above 5 is impossible and is rejected.
                if (count < 0 || count > (rStream.Length - rStream.Position) / sizeof(int))
                {
                    throw new InvalidDataException("报表数量无效");
                }
                // The list is created even when the count is zero.
                if (reportList == null)
                {
                    reportList = new List<ReportResponse>();
                }
                ReportResponse rp;
                byte[] rpBytes = null;
                for (int i = 0; i < count; i++)
                {
                    rp = new ReportResponse();
                    int rpLength = reader.ReadInt32();
                    // A length past the remaining bytes is rejected before ReadBytes, which would
                    // otherwise return fewer bytes than asked.
                    if (rpLength < 0 || rpLength > rStream.Length - rStream.Position)
                    {
                        throw new InvalidDataException("报表长度无效");
                    }
                    rpBytes = reader.ReadBytes(rpLength);
                    rp.DeSerialize(rpBytes);
                    reportList.Add(rp);
                }
            }
        }
        #endregion

        #region 获取dt视图
        public DataSet GetDataSet(Dictionary<int, string> fullStringDict, Dictionary<int, string> columnsDict, string format)
        {
            // responseBytes must already be set for this lazy parse.
            if (reportList == null)
                ParseReportFromStream();

            DataSet ds = new DataSet();
            DataTable dt = null;
            bool isFullColDict = (fullStringDict != null);
            bool isColDict = (columnsDict != null);
            string fullStr = null;
            string columns = null;
            for (int i = 0; i < reportList.Count; i++)
            {
                try
                {
                    dt = null;
                    // Reports without recordBytes get an empty table. TryGetValue sets fullStr and
                    // columns to null when index i is missing, so no value carries over from an
                    // earlier report.
                    if (reportList[i].recordBytes != null)
                    {
                        //获取列
                        if (isFullColDict)
                            fullStringDict.TryGetValue(i, out fullStr);//产生的字符串
                        //自定义列
                        if (isColDict)
                            columnsDict.TryGetValue(i, out columns);
                        //获取DataTable
                        dt = reportList[i].GetDataTable(columns, fullStr,  format);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Write(ex, "Bond");
                }
                // An empty table stands in for any failed or empty report, so table i in the
                // DataSet always matches report i.
                if (dt == null)
                    dt = new DataTable();
                ds.Tables.Add(dt);
            }
            return ds;
        }
        #endregion

    }
}
