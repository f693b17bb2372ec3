/*
 * Builds two in-memory DataTables describing indicator trees: one for real-time quote fields and
 * one for historical fields, each a flat list of nodes linked by parent ID. Both methods are
 * static, take no input and create a fresh table on every call. Both tables share the five string
 * columns ID, CODE, TITLE, ISLEVEL2 and PARENTID. A single root row has PARENTID -1, every other
 * row names an earlier row as its parent, and each row's ID equals its position in the table.
 */
using System.Data;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// 行情指标树的数据
    /// </summary>
    public class ExcelIndexTreeData
    {
        /// <summary>
        /// 获取实时行情指标树数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetRealtimeStockIndex()
        {
            // A new table is built on every call, so a caller can change the result without
            // affecting what later calls return.
            DataTable datatable = new DataTable("RealTimeIndex");
            // Columns.Add with only a name creates string columns. The order of these five calls
            // fixes ordinals 0 to 4, which the rows below write through row[0] to row[4];
            // reordering them would shift every value into a different column.
            datatable.Columns.Add("ID");
            // CODE holds an English identifier such as PreClose, or the empty string, as on the
            // root here and on most history rows.
            datatable.Columns.Add("CODE");
            datatable.Columns.Add("TITLE");
            // ISLEVEL2 holds the text "0" or "1". In this table "1" appears only on the depth 6 to
            // 10 entries of the four order-book groups.
            datatable.Columns.Add("ISLEVEL2");
            // PARENTID stores the parent's ID as text, so a tree builder must compare strings or
            // parse both sides the same way.
            datatable.Columns.Add("PARENTID");

            // NewRow only gives a row the table's schema. The row becomes part of the table when
            // Rows.Add is called, which is why every block ends with that call before row is
            // reassigned.
            DataRow row = datatable.NewRow();
            row[0] = "0";
            // The root carries only a title; its CODE is the empty string.
            row[1] = "";
            row[2] = "实时行情指标";
            row[3] = "0";
            // No row has ID -1, so this row has no parent inside the table.
            row[4] = "-1";
            datatable.Rows.Add(row);

            // IDs 1 to 10 are single-field leaves hanging directly from the root, each with its
            // own CODE.
            row = datatable.NewRow();
            row[0] = "1";
            row[1] = "PreClose";
            row[2] = "前收盘价";
            row[3] = "0";
            // PARENTID "0" ties each of these leaves to the root row.
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "2";
            row[1] = "Open";
            row[2] = "开盘价";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "3";
            row[1] = "High";
            row[2] = "最高价";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "4";
            row[1] = "Low";
            row[2] = "最低价";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "5";
            row[1] = "Now";
            row[2] = "最新价";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "6";
            // Both tables give this node the title 均价, but the CODE differs: AveragePrice here,
            // Average in the history tree.
            row[1] = "AveragePrice";
            row[2] = "均价";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "7";
            row[1] = "Difference";
            row[2] = "涨跌";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "8";
            row[1] = "DifferRange";
            row[2] = "涨跌幅";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "9";
            row[1] = "Amount";
            row[2] = "成交额";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "10";
            row[1] = "Volume";
            row[2] = "成交量";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            // ID 11 is a field in its own right, with CODE BuyPrice, and also the parent of the
            // ten depth entries BuyPrice1 to BuyPrice10 (IDs 12 to 21).
            row[0] = "11";
            row[1] = "BuyPrice";
            row[2] = "买入价";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "12";
            row[1] = "BuyPrice1";
            row[2] = "买一价";
            row[3] = "0";
            // PARENTID 11 hangs this row and the next nine under the BuyPrice node rather than
            // under the root.
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "13";
            row[1] = "BuyPrice2";
            row[2] = "买二价";
            row[3] = "0";
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "14";
            row[1] = "BuyPrice3";
            row[2] = "买三价";
            row[3] = "0";
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "15";
            row[1] = "BuyPrice4";
            row[2] = "买四价";
            row[3] = "0";
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "16";
            row[1] = "BuyPrice5";
            row[2] = "买五价";
            row[3] = "0";
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "17";
            row[1] = "BuyPrice6";
            row[2] = "买六价";
            // From depth 6 on, ISLEVEL2 switches to "1", while depths 1 to 5 stay "0"; the same
            // split recurs in the volume and sell groups.
            row[3] = "1";
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "18";
            row[1] = "BuyPrice7";
            row[2] = "买七价";
            row[3] = "1";
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "19";
            row[1] = "BuyPrice8";
            row[2] = "买八价";
            row[3] = "1";
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "20";
            row[1] = "BuyPrice9";
            row[2] = "买九价";
            row[3] = "1";
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "21";
            row[1] = "BuyPrice10";
            row[2] = "买十价";
            row[3] = "1";
            row[4] = "11";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            // BuyVolume (ID 22) repeats the BuyPrice layout: a root child with its own CODE,
            // followed by BuyVolume1 to BuyVolume10 at IDs 23 to 32.
            row[0] = "22";
            row[1] = "BuyVolume";
            row[2] = "买入量";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "23";
            row[1] = "BuyVolume1";
            row[2] = "买一量";
            row[3] = "0";
            // The depth volume rows point to 22, the BuyVolume node, not to the BuyPrice node 11.
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "24";
            row[1] = "BuyVolume2";
            row[2] = "买二量";
            row[3] = "0";
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "25";
            row[1] = "BuyVolume3";
            row[2] = "买三量";
            row[3] = "0";
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "26";
            row[1] = "BuyVolume4";
            row[2] = "买四量";
            row[3] = "0";
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "27";
            row[1] = "BuyVolume5";
            row[2] = "买五量";
            row[3] = "0";
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "28";
            row[1] = "BuyVolume6";
            row[2] = "买六量";
            row[3] = "1";
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "29";
            row[1] = "BuyVolume7";
            row[2] = "买七量";
            row[3] = "1";
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "30";
            row[1] = "BuyVolume8";
            row[2] = "买八量";
            row[3] = "1";
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "31";
            row[1] = "BuyVolume9";
            row[2] = "买九量";
            row[3] = "1";
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "32";
            row[1] = "BuyVolume10";
            row[2] = "买十量";
            row[3] = "1";
            row[4] = "22";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            // SellPrice (ID 33) opens the third group; its ten depth rows take IDs 34 to 43 and
            // PARENTID 33.
            row[0] = "33";
            row[1] = "SellPrice";
            row[2] = "卖出价";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "34";
            row[1] = "SellPrice1";
            row[2] = "卖一价";
            row[3] = "0";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "35";
            row[1] = "SellPrice2";
            row[2] = "卖二价";
            row[3] = "0";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "36";
            row[1] = "SellPrice3";
            row[2] = "卖三价";
            row[3] = "0";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "37";
            row[1] = "SellPrice4";
            row[2] = "卖四价";
            row[3] = "0";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "38";
            row[1] = "SellPrice5";
            row[2] = "卖五价";
            row[3] = "0";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "39";
            row[1] = "SellPrice6";
            row[2] = "卖六价";
            row[3] = "1";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "40";
            row[1] = "SellPrice7";
            row[2] = "卖七价";
            row[3] = "1";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "41";
            row[1] = "SellPrice8";
            row[2] = "卖八价";
            row[3] = "1";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "42";
            row[1] = "SellPrice9";
            row[2] = "卖九价";
            row[3] = "1";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "43";
            row[1] = "SellPrice10";
            row[2] = "卖十价";
            row[3] = "1";
            row[4] = "33";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            // SellVolume (ID 44) opens the last group, whose depth rows take IDs 45 to 54.
            row[0] = "44";
            row[1] = "SellVolume";
            row[2] = "卖出量";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);

            row = datatable.NewRow();
            row[0] = "45";
            row[1] = "SellVolume1";
            row[2] = "卖一量";
            row[3] = "0";
            // PARENTID 44 ties the sell-volume depth rows to the SellVolume node.
            row[4] = "44";
            datatable.Rows.Add(row);

            row = datatable.NewRow();
            row[0] = "46";
            row[1] = "SellVolume2";
            row[2] = "卖二量";
            row[3] = "0";
            row[4] = "44";
            datatable.Rows.Add(row);

            row = datatable.NewRow();
            row[0] = "47";
            row[1] = "SellVolume3";
            row[2] = "卖三量";
            row[3] = "0";
            row[4] = "44";

            // This adds the SellVolume3 row filled above the blank line, so ID 47 is still added
            // before row is replaced.
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "48";
            row[1] = "SellVolume4";
            row[2] = "卖四量";
            row[3] = "0";
            row[4] = "44";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "49";
            row[1] = "SellVolume5";
            row[2] = "卖五量";
            row[3] = "0";
            row[4] = "44";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "50";
            row[1] = "SellVolume6";
            row[2] = "卖六量";
            row[3] = "1";
            row[4] = "44";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "51";
            row[1] = "SellVolume7";
            row[2] = "卖七量";
            row[3] = "1";
            row[4] = "44";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "52";
            row[1] = "SellVolume8";
            row[2] = "卖八量";
            row[3] = "1";
            row[4] = "44";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "53";
            row[1] = "SellVolume9";
            row[2] = "卖九量";
            row[3] = "1";
            row[4] = "44";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "54";
            row[1] = "SellVolume10";
            row[2] = "卖十量";
            row[3] = "1";
            row[4] = "44";
            datatable.Rows.Add(row);
            // The finished table holds 55 rows with IDs 0 to 54 in order: the root, 14 root
            // children, and four groups of ten depth rows.
            return datatable;
        }
       
        /// <summary>
        /// 获取历史行情指标树数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetHistoryStockIndex()
        {
            // The columns match the real-time table, but IDs are numbered on their own, so the
            // same CODE can carry different IDs in the two tables; Open, for example, is 2 there
            // and 7 here.
            DataTable datatable = new DataTable("HistoryStockIndex");
            datatable.Columns.Add("ID");
            datatable.Columns.Add("CODE");
            datatable.Columns.Add("TITLE");
            datatable.Columns.Add("ISLEVEL2");
            datatable.Columns.Add("PARENTID");

            // This is the root of the history tree, with PARENTID -1 as in the real-time table.
            DataRow row = datatable.NewRow();
            row[0] = "0";
            row[1] = "";
            row[2] = "历史行情指标";
            row[3] = "0";
            row[4] = "-1";
            datatable.Rows.Add(row);

            // IDs 1 to 3 are grouping nodes under the root with an empty CODE; their titles label
            // general, bond and fund indicators.
            row = datatable.NewRow();
            row[0] = "1";
            row[1] = "";
            row[2] = "通用指标";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "2";
            row[1] = "";
            row[2] = "债券专用指标";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "3";
            row[1] = "";
            row[2] = "基金专用指标";
            row[3] = "0";
            row[4] = "0";
            datatable.Rows.Add(row);

            //添加通用指标树数据
            row = datatable.NewRow();
            // General indicators, IDs 4 to 14, hang under node 1 and each carries a CODE. Close
            // and Turnover appear here but not in the real-time table, while the bid and ask depth
            // fields appear only there.
            row[0] = "4";
            row[1] = "PreClose";
            row[2] = "前收盘价";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "5";
            row[1] = "Close";
            row[2] = "收盘价";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);

            // The general rows are not in the real-time order (Close comes second and Volume
            // third), so IDs cannot be mapped between the two tables by position.
            row = datatable.NewRow();
            row[0] = "6";
            row[1] = "Volume";
            row[2] = "成交量";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "7";
            row[1] = "Open";
            row[2] = "开盘价";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "8";
            row[1] = "Average";
            row[2] = "均价";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "9";
            row[1] = "Amount";
            row[2] = "成交额";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "10";
            row[1] = "High";
            row[2] = "最高价";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "11";
            row[1] = "Difference";
            row[2] = "涨跌";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "12";
            row[1] = "Turnover";
            row[2] = "换手率";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "13";
            row[1] = "Low";
            row[2] = "最低价";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "14";
            row[1] = "DifferRange";
            row[2] = "涨跌幅";
            row[3] = "0";
            row[4] = "1";
            datatable.Rows.Add(row);

            //添加债券专有类指标（5）
            row = datatable.NewRow();
            // Bond indicators, IDs 15 to 19 under node 2, have titles but an empty CODE.
            row[0] = "15";
            row[1] = "";
            row[2] = "到期收益率";
            row[3] = "0";
            row[4] = "2";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "16";
            row[1] = "";
            row[2] = "剩余期限";
            row[3] = "0";
            row[4] = "2";
            datatable.Rows.Add(row);

            row = datatable.NewRow();
            row[0] = "17";
            row[1] = "";
            row[2] = "麦氏久期";
            row[3] = "0";
            row[4] = "2";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "18";
            row[1] = "";
            row[2] = "修正久期";
            // In this table ISLEVEL2 is "1" only on IDs 18 and 19; every other history row has
            // "0".
            row[3] = "1";
            row[4] = "2";
            datatable.Rows.Add(row);

            row = datatable.NewRow();
            row[0] = "19";
            row[1] = "";
            row[2] = "凸性";
            row[3] = "1";
            row[4] = "2";
            datatable.Rows.Add(row);
            //添加基金专有类指标（3）
            row = datatable.NewRow();
            // Fund indicators, IDs 20 to 22, hang under node 3 with an empty CODE.
            row[0] = "20";
            row[1] = "";
            row[2] = "单位净值";
            row[3] = "0";
            row[4] = "3";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "21";
            row[1] = "";
            row[2] = "复权单位净值";
            row[3] = "0";
            row[4] = "3";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "22";
            row[1] = "";
            row[2] = "累计单位净值";
            row[3] = "0";
            row[4] = "3";
            datatable.Rows.Add(row);
            //添加股指期货专有类指标（2）
            row = datatable.NewRow();
            // IDs 23 and 24 also take PARENTID 3, so a tree built from this table shows them next
            // to fund rows 20 to 22; their CODE is empty too.
            row[0] = "23";
            row[1] = "";
            row[2] = "贴水";
            row[3] = "0";
            row[4] = "3";
            datatable.Rows.Add(row);
            row = datatable.NewRow();
            row[0] = "24";
            row[1] = "";
            row[2] = "贴水率";
            row[3] = "0";
            row[4] = "3";
            datatable.Rows.Add(row);
            // The history table holds 25 rows with IDs 0 to 24 in order, and only rows 4 to 14
            // have a non-empty CODE.
            return datatable;
        }
    }
}
