using System.Data;
using System.IO;

namespace PelveNor.Utils
{
    /// <summary>
    /// DataTable 与 XML 文本(含架构)互转，用于模板中保存证券列表
    /// </summary>
    public class DataTableSerializer
    {
        /// <summary>
        /// DataTable -> XML 文本
        /// </summary>
        public static string GetXmlFormatDataTable(DataTable table)
        {
            using (StringWriter writer = new StringWriter())
            {
                table.WriteXml(writer, XmlWriteMode.WriteSchema);
                return writer.ToString();
            }
        }

        /// <summary>
        /// XML 文本 -> DataTable
        /// </summary>
        public static DataTable GetDataTableFormatXml(string xml)
        {
            DataTable table = new DataTable();
            using (StringReader reader = new StringReader(xml))
            {
                table.ReadXml(reader);
            }
            return table;
        }
    }
}
