/*
 * Builds two fixed, in-memory indicator trees for the Office data layer as System.Data tables, one
 * for real-time quote fields and one for historical fields. Both methods create a fresh
 * five-column table (ID, CODE, TITLE, ISLEVEL2, PARENTID), fill it row by row from literals, and
 * return it; nothing is cached or shared between calls. The tree shape lives only in the data:
 * each row names its parent through PARENTID, and the single root uses "-1". Rows are added in
 * ascending ID order, and every parent row comes before its children, so a one-pass reader has
 * always seen a parent before reaching its child.
 */
using System.Data;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// Holds no fields or instance state; both members are static factories, so callers get an
    /// independent table on every call and may change it freely.
    /// </summary>
    public class ExcelIndexTreeData
    {
        /// <summary>
        /// Returns a 55-row table with IDs "0" to "54". The root holds ten direct leaves (PreClose
        /// through Volume) and four group nodes (BuyPrice, BuyVolume, SellPrice, SellVolume). Each
        /// group node has ten children, one per depth level from 1 to 10.
        /// </summary>
        public static DataTable GetRealtimeStockIndex()
        {
            // The table name differs from the history table's, but the column set and column order
            // are identical, so one consumer can read either table.
            DataTable dataTable = new DataTable("RealTimeIndex");
            // Columns.Add with only a name creates string columns, so IDs, flags and parent links
            // are all text ("0", "1", "-1") and must be parsed before numeric use. The rows below
            // are filled by position, so index 0 is ID and index 4 is PARENTID only as long as
            // this add order stays the same.
            dataTable.Columns.Add("ID");
            dataTable.Columns.Add("CODE");
            dataTable.Columns.Add("TITLE");
            dataTable.Columns.Add("ISLEVEL2");
            dataTable.Columns.Add("PARENTID");

            // NewRow only creates a detached row with this schema; the row joins the table at
            // Rows.Add. Reassigning dataRow afterwards is harmless because each NewRow call
            // returns a new row object.
            DataRow dataRow = dataTable.NewRow();
            dataRow[0] = "0";
            dataRow[1] = "";
            dataRow[2] = "实时行情指标";            
            dataRow[3] = "0";
            // A PARENTID of "-1" matches no ID in the table, which is how this row is marked as
            // the single top node.
            dataRow[4] = "-1";
            dataTable.Rows.Add(dataRow);

            // IDs 1 to 10 hang directly under the root (PARENTID "0") and are all flagged "0" in
            // ISLEVEL2.
            dataRow = dataTable.NewRow();
            dataRow[0] = "1";
            dataRow[1] = "PreClose";
            dataRow[2] = "前收盘价";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "2";
            dataRow[1] = "Open";
            dataRow[2] = "开盘价";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "3";
            dataRow[1] = "High";
            dataRow[2] = "最高价";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "4";
            dataRow[1] = "Low";
            dataRow[2] = "最低价";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "5";
            dataRow[1] = "Now";
            dataRow[2] = "最新价";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "6";
            dataRow[1] = "AveragePrice";
            dataRow[2] = "均价";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "7";
            dataRow[1] = "Difference";
            dataRow[2] = "涨跌";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "8";
            dataRow[1] = "DifferRange";
            dataRow[2] = "涨跌幅";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "9";
            dataRow[1] = "Amount";
            dataRow[2] = "成交额";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "10";
            dataRow[1] = "Volume";
            dataRow[2] = "成交量";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);
            #region 买入
            // This group node has a non-empty CODE and sits under the root, unlike the root
            // itself, which has an empty CODE.
            dataRow = dataTable.NewRow();
            dataRow[0] = "11";
            dataRow[1] = "BuyPrice";
            dataRow[2] = "买入价";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            // For BuyPriceN the ID is 11 + N; for example, BuyPrice3 gets ID 14. Every level
            // points back to ID 11 as its parent.
            dataRow = dataTable.NewRow();
            dataRow[0] = "12";
            dataRow[1] = "BuyPrice1";
            dataRow[2] = "买一价";
            dataRow[3] = "0";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "13";
            dataRow[1] = "BuyPrice2";
            dataRow[2] = "买二价";
            dataRow[3] = "0";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "14";
            dataRow[1] = "BuyPrice3";
            dataRow[2] = "买三价";
            dataRow[3] = "0";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "15";
            dataRow[1] = "BuyPrice4";
            dataRow[2] = "买四价";
            dataRow[3] = "0";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "16";
            dataRow[1] = "BuyPrice5";
            dataRow[2] = "买五价";
            dataRow[3] = "0";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            // ISLEVEL2 switches to "1" from level 6 onward. Levels 1 to 5 stay "0", and the same
            // split repeats in all four groups.
            dataRow = dataTable.NewRow();
            dataRow[0] = "17";
            dataRow[1] = "BuyPrice6";
            dataRow[2] = "买六价";
            dataRow[3] = "1";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "18";
            dataRow[1] = "BuyPrice7";
            dataRow[2] = "买七价";
            dataRow[3] = "1";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "19";
            dataRow[1] = "BuyPrice8";
            dataRow[2] = "买八价";
            dataRow[3] = "1";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "20";
            dataRow[1] = "BuyPrice9";
            dataRow[2] = "买九价";
            dataRow[3] = "1";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "21";
            dataRow[1] = "BuyPrice10";
            dataRow[2] = "买十价";
            dataRow[3] = "1";
            dataRow[4] = "11";
            dataTable.Rows.Add(dataRow);

            // BuyVolume is the second group node. BuyVolumeN gets ID 22 + N, so BuyVolume10 ends
            // at 32.
            dataRow = dataTable.NewRow();
            dataRow[0] = "22";
            dataRow[1] = "BuyVolume";
            dataRow[2] = "买入量";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "23";
            dataRow[1] = "BuyVolume1";
            dataRow[2] = "买一量";
            dataRow[3] = "0";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "24";
            dataRow[1] = "BuyVolume2";
            dataRow[2] = "买二量";
            dataRow[3] = "0";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "25";
            dataRow[1] = "BuyVolume3";
            dataRow[2] = "买三量";
            dataRow[3] = "0";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "26";
            dataRow[1] = "BuyVolume4";
            dataRow[2] = "买四量";
            dataRow[3] = "0";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "27";
            dataRow[1] = "BuyVolume5";
            dataRow[2] = "买五量";
            dataRow[3] = "0";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);

            // The first flagged volume level (ID 28) follows the same level-6 cutoff as the price
            // levels.
            dataRow = dataTable.NewRow();
            dataRow[0] = "28";
            dataRow[1] = "BuyVolume6";
            dataRow[2] = "买六量";
            dataRow[3] = "1";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "29";
            dataRow[1] = "BuyVolume7";
            dataRow[2] = "买七量";
            dataRow[3] = "1";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "30";
            dataRow[1] = "BuyVolume8";
            dataRow[2] = "买八量";
            dataRow[3] = "1";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "31";
            dataRow[1] = "BuyVolume9";
            dataRow[2] = "买九量";
            dataRow[3] = "1";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "32";
            dataRow[1] = "BuyVolume10";
            dataRow[2] = "买十量";
            dataRow[3] = "1";
            dataRow[4] = "22";
            dataTable.Rows.Add(dataRow);
            #endregion
            #region 卖出
             // SellPrice opens the sell groups at ID 33. SellPriceN gets ID 33 + N, so SellPrice10
             // is 43.
             dataRow = dataTable.NewRow();
            dataRow[0] = "33";
            dataRow[1] = "SellPrice";
            dataRow[2] = "卖出价";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "34";
            dataRow[1] = "SellPrice1";
            dataRow[2] = "卖一价";
            dataRow[3] = "0";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "35";
            dataRow[1] = "SellPrice2";
            dataRow[2] = "卖二价";
            dataRow[3] = "0";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "36";
            dataRow[1] = "SellPrice3";
            dataRow[2] = "卖三价";
            dataRow[3] = "0";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "37";
            dataRow[1] = "SellPrice4";
            dataRow[2] = "卖四价";
            dataRow[3] = "0";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "38";
            dataRow[1] = "SellPrice5";
            dataRow[2] = "卖五价";
            dataRow[3] = "0";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "39";
            dataRow[1] = "SellPrice6";
            dataRow[2] = "卖六价";
            // Levels 6 to 10 of SellPrice (IDs 39 to 43) carry the "1" flag, matching the buy
            // side.
            dataRow[3] = "1";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "40";
            dataRow[1] = "SellPrice7";
            dataRow[2] = "卖七价";
            dataRow[3] = "1";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "41";
            dataRow[1] = "SellPrice8";
            dataRow[2] = "卖八价";
            dataRow[3] = "1";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "42";
            dataRow[1] = "SellPrice9";
            dataRow[2] = "卖九价";
            dataRow[3] = "1";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "43";
            dataRow[1] = "SellPrice10";
            dataRow[2] = "卖十价";
            dataRow[3] = "1";
            dataRow[4] = "33";
            dataTable.Rows.Add(dataRow);

            // SellVolume is the last group node. SellVolumeN gets ID 44 + N, and the table ends at
            // ID 54.
            dataRow = dataTable.NewRow();
            dataRow[0] = "44";
            dataRow[1] = "SellVolume";
            dataRow[2] = "卖出量";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "45";
            dataRow[1] = "SellVolume1";
            dataRow[2] = "卖一量";
            dataRow[3] = "0";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "46";
            dataRow[1] = "SellVolume2";
            dataRow[2] = "卖二量";
            dataRow[3] = "0";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "47";
            dataRow[1] = "SellVolume3";
            dataRow[2] = "卖三量";
            dataRow[3] = "0";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "48";
            dataRow[1] = "SellVolume4";
            dataRow[2] = "卖四量";
            dataRow[3] = "0";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "49";
            dataRow[1] = "SellVolume5";
            dataRow[2] = "卖五量";
            dataRow[3] = "0";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);

            // IDs 50 to 54 are the last flagged rows. Across this table, 20 rows carry "1" in
            // ISLEVEL2, five per group.
            dataRow = dataTable.NewRow();
            dataRow[0] = "50";
            dataRow[1] = "SellVolume6";
            dataRow[2] = "卖六量";
            dataRow[3] = "1";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "51";
            dataRow[1] = "SellVolume7";
            dataRow[2] = "卖七量";
            dataRow[3] = "1";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "52";
            dataRow[1] = "SellVolume8";
            dataRow[2] = "卖八量";
            dataRow[3] = "1";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "53";
            dataRow[1] = "SellVolume9";
            dataRow[2] = "卖九量";
            dataRow[3] = "1";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "54";
            dataRow[1] = "SellVolume10";
            dataRow[2] = "卖十量";
            dataRow[3] = "1";
            dataRow[4] = "44";
            dataTable.Rows.Add(dataRow);
            #endregion
            // AcceptChanges is never called, so every row is still in the Added row state. No
            // primary key or relation is defined, so the uniqueness of IDs and the validity of
            // PARENTID links depend only on the literals above.
            return dataTable;
        }

        /// <summary>
        /// Returns a 25-row, three-level table with IDs "0" to "24": a root, three group nodes
        /// under it (IDs 1 to 3), and leaves under each group.
        /// </summary>
        public static DataTable GetHistoryStockIndex()
        {
            // The schema matches the real-time table column for column, so code that walks one
            // tree by PARENTID can walk this one too.
            DataTable dataTable = new DataTable("HistoryStockIndex");
            dataTable.Columns.Add("ID");
            dataTable.Columns.Add("CODE");
            dataTable.Columns.Add("TITLE");
            dataTable.Columns.Add("ISLEVEL2");
            dataTable.Columns.Add("PARENTID");

            // This root, like the real-time root, has an empty CODE and PARENTID "-1".
            DataRow dataRow = dataTable.NewRow();
            dataRow[0] = "0";
            dataRow[1] = "";
            dataRow[2] = "历史行情指标";
            dataRow[3] = "0";
            dataRow[4] = "-1";
            dataTable.Rows.Add(dataRow);

            // IDs 1, 2 and 3 are group nodes directly under the root, each with an empty CODE.
            dataRow = dataTable.NewRow();
            dataRow[0] = "1";
            dataRow[1] = "";
            dataRow[2] = "通用指标";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "2";
            dataRow[1] = "";
            dataRow[2] = "债券专用指标";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "3";
            dataRow[1] = "";
            dataRow[2] = "基金专用指标";
            dataRow[3] = "0";
            dataRow[4] = "0";
            dataTable.Rows.Add(dataRow);

            // IDs differ between the two tables for the same CODE. PreClose is ID 1 in the
            // real-time table but ID 4 here, so an ID is meaningful only together with the table
            // it came from.
            dataRow = dataTable.NewRow();
            dataRow[0] = "4";
            dataRow[1] = "PreClose";
            dataRow[2] = "前收盘价";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            // IDs 4 to 14 all sit under group 1. Close and Turnover appear only in this table, and
            // the average price uses CODE "Average" here but "AveragePrice" in the real-time
            // table.
            dataRow = dataTable.NewRow();
            dataRow[0] = "5";
            dataRow[1] = "Close";
            dataRow[2] = "收盘价";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "6";
            dataRow[1] = "Volume";
            dataRow[2] = "成交量";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "7";
            dataRow[1] = "Open";
            dataRow[2] = "开盘价";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "8";
            dataRow[1] = "Average";
            dataRow[2] = "均价";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "9";
            dataRow[1] = "Amount";
            dataRow[2] = "成交额";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "10";
            dataRow[1] = "High";
            dataRow[2] = "最高价";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "11";
            dataRow[1] = "Difference";
            dataRow[2] = "涨跌";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "12";
            dataRow[1] = "Turnover";
            dataRow[2] = "换手率";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "13";
            dataRow[1] = "Low";
            dataRow[2] = "最低价";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "14";
            dataRow[1] = "DifferRange";
            dataRow[2] = "涨跌幅";
            dataRow[3] = "0";
            dataRow[4] = "1";
            dataTable.Rows.Add(dataRow);

            // IDs 15 to 19 belong to group 2. They have empty CODE values even though no row names
            // them as a parent, so an empty CODE alone does not tell a group node from a leaf;
            // only PARENTID references do.
            dataRow = dataTable.NewRow();
            dataRow[0] = "15";
            dataRow[1] = "";
            dataRow[2] = "到期收益率";
            dataRow[3] = "0";
            dataRow[4] = "2";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "16";
            dataRow[1] = "";
            dataRow[2] = "剩余期限";
            dataRow[3] = "0";
            dataRow[4] = "2";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "17";
            dataRow[1] = "";
            dataRow[2] = "麦氏久期";
            dataRow[3] = "0";
            dataRow[4] = "2";
            dataTable.Rows.Add(dataRow);

            // In this table, only IDs 18 and 19 carry "1" in ISLEVEL2.
            dataRow = dataTable.NewRow();
            dataRow[0] = "18";
            dataRow[1] = "";
            dataRow[2] = "修正久期";
            dataRow[3] = "1";
            dataRow[4] = "2";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "19";
            dataRow[1] = "";
            dataRow[2] = "凸性";
            dataRow[3] = "1";
            dataRow[4] = "2";
            dataTable.Rows.Add(dataRow);

            // IDs 20 to 24 belong to group 3. All have empty CODE values and carry "0" in
            // ISLEVEL2.
            dataRow = dataTable.NewRow();
            dataRow[0] = "20";
            dataRow[1] = "";
            dataRow[2] = "单位净值";
            dataRow[3] = "0";
            dataRow[4] = "3";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "21";
            dataRow[1] = "";
            dataRow[2] = "复权单位净值";
            dataRow[3] = "0";
            dataRow[4] = "3";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "22";
            dataRow[1] = "";
            dataRow[2] = "累计单位净值";
            dataRow[3] = "0";
            dataRow[4] = "3";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "23";
            dataRow[1] = "";
            dataRow[2] = "贴水";
            dataRow[3] = "0";
            dataRow[4] = "3";
            dataTable.Rows.Add(dataRow);

            dataRow = dataTable.NewRow();
            dataRow[0] = "24";
            dataRow[1] = "";
            dataRow[2] = "贴水率";
            dataRow[3] = "0";
            dataRow[4] = "3";
            dataTable.Rows.Add(dataRow);
            // As with the real-time table, rows stay in the Added state, and the caller owns the
            // returned table.
            return dataTable;
        }

    }
}
