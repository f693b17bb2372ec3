/*
 * Builds band-line indicator requests for one or more securities, and also holds private routines
 * that derive price bands from a price table. GetValue reads the split parameter array and turns
 * it into a "$-fun" command with one "$SecuCode=" line per security. It sends the command to the
 * global DataQuery and returns a Hashtable that maps each returned table name to its DataTable.
 * The private chain starts at CalculateStockPEPBBands and runs through DitinctDataTable,
 * GetFirstPS, InitArrayBS, CreateResultTableDataColumn, InstanceLastRow and ChangeFirstRow. It
 * yields a header row of multiples, one row per trading day with PS, date, close and PS times each
 * multiple, and a final row built on the forecast PS.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Data;

namespace RenreLin.Functions.IndicatorCls
{
    /// <summary>
    /// PE PB轨道线
    /// 用法:A001=PEPBBANDS(CODES,TYPE,IND,ZDTZ,MINMUT,TIMINT,BAND,YCFS,PS,BPS,SDATE,EDATE)
    /// 参数:
    /// TYPE，"产确定指标的分类，分类可以是：A-股；B-债；C-基(LOF、QDII为主)；D-金；E-期；F-期；G-权"
    /// ZDTZ-BOOL型,是否使用倍数,TRUE表示自动确定倍数,FALSE表示下面人工确定倍数;
    /// YCFS-预测方式,INT类型,1表示EPS一致预期,2表示EPS历史值,3表示EPS自定义值;
    /// MINMUT-最小倍数，若ZDTZ为TRUE，MINMUT最小倍数为确定倍数类型的起始值，若ZDTZ为FALSE，MINMUT最小倍数值为轨道线的最大值;
    /// TIMINT-最大倍数下限，软件根据MINMUT和BAND自动确定TIMINT，若ZDTZ为FALSE且设置，则最大倍数为用户确定值;
    /// BAND：轨道线条数。
    /// PS-若YCFS=3,EPS取自定义值PEPS,若YCFS=4，PS取自定义值PBPS,此时PEPS,PBPS有效,否则PEPS,PBPS无效,省去
    /// 各参数取值如下：
    ///     CODES - 证券代码数组，例：'299999.SZ','299901.SZ'
    ///     TYPE - 指标类型 【A-股票，B-债券，C-基金(LOF、QDII 为主)， 
    ///            D-黄金，E-港股、J-美股期权，F-沪深期权，G-权证】，
    ///     IND - 指标代码【100000000006708-指定PE,100000000006709-指定PB】
    ///     ZDTZ - 是否自动调整
    ///     MINMUT - 最小倍数
    ///     TIMINT - 倍数区间
    ///     YCFS - 预测方式【1-EPS一致预期,2-EPS历史值,3-EPS自定义值,4-NAV一致预期,5-NAV历史值,6-NAV自定义值】
    ///     PS - 自定义值 - EPS(PE自定义值最小倍数)或者 NAV(PB自定义值最小倍数)
    ///     GZX -轨道线条数:indicate_bandsnum
    ///     SDATE - 起始日期 格式如：2013-01-01
    ///     EDATE - 终止日期 格式如：2013-01-01
    /// </summary>
    public class ClsPEPBBands : CalculatorIndicatorParent, ICalculator
    {
        /// <summary>
        /// Shared helper; every conversion, division and NumberSort call in the parsing and
        /// calculation steps below goes through it.
        /// </summary>
        GalraNix.Helper.CommonCalculation calculation = new GalraNix.Helper.CommonCalculation("ClsPEPBBands");
        public ClsPEPBBands()
            : base()
        {
        }

        public ClsPEPBBands(string IndicatorExpress)
            : base(IndicatorExpress)
        {

        }
        public DataTable GetValue(string SecuCode, ClsPEPBBands pepbbands, DataTable dtSourceData)
        {
            DataTable dtResult = new DataTable();
            return dtResult;
        }

        /// <summary>
        /// Reads its inputs from Array_IndicatorParameter positions 1 to 12, not from the
        /// IndicatorExpress argument. When the query returns no tables, a message box is shown and
        /// the empty Hashtable is still returned, so callers must handle an empty result.
        /// </summary>
        public override object GetValue(string IndicatorExpress)
        {
            Hashtable resultHT = new Hashtable();
            #region 解析参数表达式
            // Codes arrive separated by '|'. Split always yields at least one element, which
            // AppendListToString and the Substring that builds $name depend on.
            string[] Array_Secucodes = Array_IndicatorParameter[1].Split('|');//证券代码
            string indicarorType = Array_IndicatorParameter[2];
            bool IsSelfAdapt = Convert.ToBoolean(Array_IndicatorParameter[3]);//是否自动调节
            double minMultible = calculation.ConvertStrToDouble(Array_IndicatorParameter[4]);//最小倍数
            double multiInterval = calculation.ConvertStrToDouble(Array_IndicatorParameter[5]);//倍数区间
            int bandsNum = calculation.ConvertStrToInt(Array_IndicatorParameter[6]);
            string type = Array_IndicatorParameter[7];//取值方式
            DateTime startDate = calculation.ConvertStrToDateTime(Array_IndicatorParameter[8]);//起始日
            DateTime endDate = calculation.ConvertStrToDateTime(Array_IndicatorParameter[9]); //终止日
            double imageHeight = calculation.ConvertStrToDouble(Array_IndicatorParameter[10]); //高度
            double imageWidth = calculation.ConvertStrToDouble(Array_IndicatorParameter[11]);//宽度
            // Custom values arrive as "code:value" pairs joined by '|', e.g. "A:1.25|B:0.8".
            Hashtable hsSecuInputPS = CreateHashTable(Array_IndicatorParameter[12]);//自定义值
            #endregion

            string strTemp = string.Empty;
            // strTemp receives the fixed indicator code 100000000006711 once per security, each
            // copy followed by a comma.
            string indcodes = AppendListToString(Array_Secucodes, ref strTemp);
            StringBuilder sb = new StringBuilder();
            sb.Append("$-fun" + Environment.NewLine);
            // The trailing comma is trimmed, so two securities give
            // "$name=100000000006711,100000000006711".
            sb.Append(string.Format("$name={0}{1}", strTemp.Substring(0, strTemp.Length - 1), Environment.NewLine));
            sb.Append(string.Format("$secucode={0}", Environment.NewLine));
            foreach (string code in Array_Secucodes)
            {
                // Arguments 11 and 9 are both the security code, so each request line names the
                // security and also the table its data comes back in. The flag is sent as 1 or 0
                // and the dates as yyyy-MM-dd. A code with no custom value formats CustData as
                // empty text, because Hashtable returns null for a missing key.
                sb.Append(string.Format("$SecuCode={11},IndicarorType={0},IsSlefAdapt={1},MinMultible={2},MultiInterval={3},BandsNum={4},StartDate={5},EndDate={6},Type={7},CustData={8},TableName={9}{10}",
                    indicarorType, IsSelfAdapt ? 1 : 0, minMultible, multiInterval, bandsNum, startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd"), type, hsSecuInputPS[code], code, Environment.NewLine,code));
            }
            DataSet ds = GalraNix.Globals.AppGlobal.App.DataQuery.QueryIndicate(sb.ToString()) as DataSet;

            if (ds.Tables.Count > 0)
            {
                foreach (DataTable dt in ds.Tables)
                {
                    // Keys are the returned table names, which the request set to the security
                    // codes; Hashtable.Add throws on a repeated key.
                    resultHT.Add(dt.TableName, dt);
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("未查询到数据");
            }
            return resultHT;
        }

        /// <summary>
        /// Joins the list with commas and appends one copy of the fixed indicator code to indCode
        /// per element. The list must not be empty: with no elements Substring gets length -1 and
        /// throws.
        /// </summary>
        private string AppendListToString(string[] list,ref string indCode)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string s in list)
            {
                sb.Append(s + ",");
                indCode += "100000000006711,";
            }
            return sb.ToString().Substring(0, sb.Length - 1);   
        }

        /// <summary>
        /// Builds a map from security code to value text. Empty segments are skipped, the first
        /// value seen for a code wins, and a segment without ':' throws when tempStr[1] is read.
        /// Example: "A:1.5||B:2|A:3" gives A → "1.5" and B → "2".
        /// </summary>
        private Hashtable CreateHashTable(string InputPS)
        {
            Hashtable hsSecuInputPS = new Hashtable();
            string[] Array_SecuCodeInputPS = InputPS.Split('|');
            string[] tempStr;
            foreach (string s in Array_SecuCodeInputPS)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    tempStr = s.Split(':');
                    if (!hsSecuInputPS.ContainsKey(tempStr[0]))
                        hsSecuInputPS.Add(tempStr[0], tempStr[1]);
                }
            }
            return hsSecuInputPS;
        }
        /// <summary>
        /// dtSource是根据起始日期和终止日期查询的结果
        /// </summary>
        /// <param name="SecuCode"></param>
        /// <param name="PEOrPB"></param>
        /// <param name="YCFS"></param>
        /// <param name="dtSource"></param>
        /// <returns></returns>
        private DataTable CalculateStockPEPBBands(string SecuCode, string PeOrPB, bool IsZDTZ, double ZXBS, double BSJG, int BondLinesCount,
            string YCFS, DateTime StartDate, DateTime EndDate, double ImageHeight, double ImageWidth, Hashtable hsSecuInputPS, DataTable dtSource)
        {
            DataTable dtResult = new DataTable();
            double ZDBS = 0.0;
            // The PE band type reads the trailing EPS column EPSTTM; every other value of PeOrPB
            // reads BPS_A.
            string columnName = PeOrPB == ((em_Type)(em_Type.PEBands)).ToString() ? "EPSTTM" : "BPS_A";
            double[] Array_BS = new double[BondLinesCount];
            // Besides filtering rows, this call sets ZDBS and, in automatic mode, replaces the
            // ZXBS and BSJG passed in.
            DataTable dtDistinct = DitinctDataTable(dtSource, StartDate, EndDate, columnName, YCFS, SecuCode, IsZDTZ, BondLinesCount, hsSecuInputPS, ref ZDBS, ref ZXBS, ref BSJG);
            int StartIndex = 0;
            // StartIndex becomes the first row dated on or after StartDate, and FirstPS the first
            // non-zero PS at or before that row.
            double FirstPS = GetFirstPS(dtDistinct, StartDate, columnName, ref StartIndex);
            // Counts the rows from StartIndex to the end. The loop stops one short so that the
            // last row, the end-date forecast row, is written separately by InstanceLastRow.
            // Example: 10 rows with StartIndex 3 give 7, the loop writes rows 3 to 8, and row 9
            // becomes the final row.
            int Last_1_Index = dtDistinct.Rows.Count - StartIndex;
            InitArrayBS(ref ZXBS, ref ZDBS, ref BSJG, ref Array_BS);
            dtResult = CreateResultTableDataColumn(ZXBS, ZDBS, BSJG, BondLinesCount, Array_BS);
            double PSValue;
            for (int i = 0; i < Last_1_Index - 1; i++)
            {
                DataRow dr = dtDistinct.Rows[StartIndex];
                DataRow drResult = dtResult.NewRow();
                // The first output row uses FirstPS, so the bands start even if the start-date row
                // carries a zero PS.
                if (i == 0)
                    PSValue = FirstPS;
                else
                    PSValue = calculation.ConvertStrToDouble(dr[columnName].ToString());

                // A zero PS leaves the PS and band cells empty, while the date and close are still
                // filled in.
                if (PSValue != 0)
                {
                    drResult[0] = Math.Round(PSValue, 4);//PE/PB，去年EPS或者NAV
                    for (int j = 0, len = Array_BS.Length; j < len; j++)
                    {
                        // Columns 0 to 2 hold PS, date and close, so band j goes to column j + 3;
                        // e.g. multiple 15 with PS 0.8 gives 12.
                        drResult[j + 3] = Math.Round(Array_BS[j] * PSValue, 4);//从第四位开始为相应倍数*PE或者PB值
                    }
                }
                drResult[1] = calculation.ConvertStrToDateTime(dr["TDAY"].ToString()).ToString("yyyy-MM-dd");//时间
                drResult[2] = calculation.ConvertStrToDouble(dr["SPJ"].ToString());//收盘价

                StartIndex = StartIndex + 1;

                dtResult.Rows.Add(drResult.ItemArray);
            }
            // The final row's PS follows the forecast method YCFS rather than the column read in
            // the loop.
            double PSValueEnd = calculation.ConvertStrToDouble(GetEndDatePSByYCFS(dtDistinct.Rows[dtDistinct.Rows.Count - 1], YCFS, SecuCode, hsSecuInputPS));//最好是Decimal
            InstanceLastRow(SecuCode, dtDistinct.Rows[dtDistinct.Rows.Count - 1], Last_1_Index - 1, Array_BS, PSValueEnd, EndDate.Year, dtResult);
            // Runs last and turns the header multiples into text with an "x" suffix.
            ChangeFirstRow(BondLinesCount, dtResult);

            return dtResult;
        }
        /// <summary>
        /// Copies dtSource in order into a table with the same schema, dropping any row whose date
        /// equals the previously kept row's date. The trailing rows that share the last row's
        /// trading day are treated as forecast candidates, and one of them is kept. The method also
        /// passes close prices and PS values to NumberSort with the running bounds. It then derives
        /// the top multiple ZDBS, and in automatic mode also the bottom multiple ZXBS and the step
        /// BSJG.
        /// </summary>
        private DataTable DitinctDataTable(DataTable dtSource, DateTime StartDate,DateTime EndDate, string columnName, string YCFS, string SecuCode, bool IsZDTZ, int BondLinesCount, Hashtable hsSecuInputPS, ref double ZDBS, ref double ZXBS, ref double BSJG)
        {
            DataTable dtResult = dtSource.Clone();
            // 不要用 Int32.MinValue或者Int32.MaxValue，因为后来Math.Round 会报出数值超出范围的异常
            double MinSPJ = -9.999999e+006; double MaxSPJ = 10000000; double MinPS = -9.999999e+006; double MaxPS = 10000000;
            DateTime date;
            DateTime dt2 = DateTime.MinValue;
            // MinDate holds the previously kept date and starts one day after DateTime.MinValue as
            // a sentinel.
            DateTime MinDate = dt2.AddDays(1);
            DateTime dt = calculation.ConvertStrToDateTime(dtSource.Rows[dtSource.Rows.Count - 1]["TDAY"].ToString());
            // All rows sharing the last row's trading day are forecast candidates. The loop below
            // assumes they sit at the end of dtSource, since it leaves out exactly that many rows
            // from the bottom.
            DataRow[] EndDatePreDictYearData = dtSource.Select("TDAY = '" + dt + "'");
            for (int i = 0, len = dtSource.Rows.Count - EndDatePreDictYearData.Length; i < len; i++)
            {
                DataRow row = dtSource.Rows[i];
                date = calculation.ConvertStrToDateTime(row["TDAY"].ToString());
                if (DateTime.Compare(date, MinDate) == 0)
                    continue;
                // Only rows on or after StartDate feed the bounds, and only in automatic mode.
                // Earlier rows are still copied so that GetFirstPS can fall back on them.
                if (IsZDTZ&&date>=StartDate)
                {
                    calculation.NumberSort(ref MinSPJ, ref MaxSPJ, calculation.ConvertStrToDouble(row["SPJ"].ToString()));
                    calculation.NumberSort(ref MinPS, ref MaxPS, calculation.ConvertStrToDouble(row[columnName].ToString()));
                }
                MinDate = date;
                dtResult.Rows.Add(row.ItemArray);
            }
            for (int i = 0, len = EndDatePreDictYearData.Length; i < len; i++)
            {
                DataRow row = EndDatePreDictYearData[i];
                // The candidate for EndDate's year is kept and the search stops.
                if (calculation.ConvertStrToInt(row["PREDICTYEAR"].ToString()) == EndDate.Year)
                {
                    dtResult.Rows.Add(row.ItemArray);
                    break;
                }
                else if (i == (len - 1))
                {
                    // If no candidate matches EndDate's year, the last candidate is copied with
                    // positions 2, 3 and 4 left null, so exactly one forecast row is appended.
                    object[] array = row.ItemArray;
                    object[] objs = new object[array.Length];
                    for (int j = 0; j < objs.Length; j++)
                    {
                        if ((j != 2) && (j != 3) && (j != 4))
                            objs[j] = array[j];
                    }
                    dtResult.Rows.Add(objs);
                }
            }
            if (IsZDTZ)
            {
                // This is the forecast row appended above; in automatic mode its forecast PS and
                // close also feed the bounds.
                DataRow dr = dtResult.Rows[dtResult.Rows.Count - 1];
                double predictYearPS = calculation.ConvertStrToDouble(GetEndDatePSByYCFS(dr, YCFS, SecuCode, hsSecuInputPS));
                double preDictSPJ = calculation.ConvertStrToDouble(dr["SPJ"].ToString());
                calculation.NumberSort(ref MinSPJ, ref MaxSPJ, preDictSPJ);
                calculation.NumberSort(ref MinPS, ref MaxPS, predictYearPS);
            }
            if (IsZDTZ)
            {
                // The multiples come from DivisonDouble applied to opposite ends of the price and
                // PS bounds, and BSJG spreads them evenly over BondLinesCount lines.
                ZDBS = calculation.DivisonDouble(MinSPJ, MaxPS);
                ZXBS = calculation.DivisonDouble(MaxSPJ, MinPS);
                BSJG = (ZDBS - ZXBS) / (BondLinesCount - 1);
            }
            else
            {
                // In manual mode ZXBS and BSJG are given and only the top multiple is derived:
                // ZXBS 10, BSJG 5 and 5 lines give ZDBS 30.
                ZDBS = ZXBS + BSJG * (BondLinesCount - 1);
            }
            return dtResult;
        }
        /// <summary>
        /// Picks the end-date PS text by comparing ycfs with em_PS_YCFS member names, so ycfs must
        /// carry the name, not the number. The consensus and historical choices read AVG_EPS,
        /// EPSTTM, AVG_BPS or BPS_A from the row. The two custom choices read the security's entry
        /// in hsSecuInputPS and throw if it has none. Any other value gives an empty string.
        /// </summary>
        private string GetEndDatePSByYCFS(DataRow dr, string ycfs, string SecuCode, Hashtable hsSecuInputPS)
        {
            if (ycfs == ((em_PS_YCFS)(em_PS_YCFS.EPS一致性预期)).ToString())
                return dr["AVG_EPS"].ToString();
            else if (ycfs == ((em_PS_YCFS)(em_PS_YCFS.EPS历史值)).ToString())
                return dr["EPSTTM"].ToString();
            else if (ycfs == ((em_PS_YCFS)(em_PS_YCFS.EPS自定义值)).ToString())
                return hsSecuInputPS[SecuCode].ToString();
            else if (ycfs == ((em_PS_YCFS)(em_PS_YCFS.BPS综合值)).ToString())
                return dr["AVG_BPS"].ToString();
            else if (ycfs == ((em_PS_YCFS)(em_PS_YCFS.BPS历史值)).ToString())
                return dr["BPS_A"].ToString();
            else if (ycfs == ((em_PS_YCFS)(em_PS_YCFS.BPS自定义值)).ToString())
                return hsSecuInputPS[SecuCode].ToString();
            else
                return "";

        }
        /// <summary>
        /// EPS or BPS，当SdP小于确定的起始时间时，采用历史最近时间的PS值
        /// </summary>
        /// <returns></returns>
        private double GetFirstPS(DataTable _dtDistinct, DateTime _startDate,string columnName ,ref int StartIndex)
        {
            // Scans from the top, keeping the first non-zero PS it meets, and stops at the first
            // row dated on or after _startDate, storing that row's index. If no row reaches that
            // date, StartIndex keeps the caller's value. Example: PS 0, 0.8 and 0.9 with only the
            // third row in range give 0.8 and StartIndex 2.
            DataRow dr;
            DateTime date;
            double val = 0.0;
            for (int i = 0, len = _dtDistinct.Rows.Count; i < len; i++)
            {
                dr = _dtDistinct.Rows[i];
                date = calculation.ConvertStrToDateTime(dr["TDAY"].ToString());
                if (val == 0.0)
                    val = calculation.ConvertStrToDouble(dr[columnName].ToString());
                if (date < _startDate)
                {
                    continue;
                }
                else
                {
                    StartIndex = i;
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Sets the ends to ZXBS and ZDBS and fills the middle by adding BSJG to the rounded
        /// previous value. ZXBS 10, ZDBS 30, BSJG 5 and five lines give 10, 15, 20, 25, 30. With
        /// one line, the single slot ends up holding ZDBS.
        /// </summary>
        private void InitArrayBS(ref double ZXBS, ref double ZDBS, ref double BSJG, ref double[] ArrayBS)
        {
            ArrayBS[0] = Math.Round(ZXBS, 4);
            ArrayBS[ArrayBS.Length - 1] = Math.Round(ZDBS, 4);
            for (int i = 1; i < ArrayBS.Length - 1; i++)
            {
                ArrayBS[i] = Math.Round(ArrayBS[i - 1] + BSJG, 4);
            }
        }
        /// <summary>
        /// 仅仅创建表头结构
        /// 如果一开始就建立所有列的数据列，在当前DataTable所有数据都是TYPE.STRING的情况下，没有问题
        /// 但是当类型为TYPE.DOUBLE时，如果没有数据，则建立的DataTable为空价，影响整个程序的加载与运行
        /// </summary>
        /// <param name="ZXBS"></param>
        /// <param name="ZDBS"></param>
        /// <param name="BSJG"></param>
        /// <param name="BondLinesCount"></param>
        /// <param name="Array_BS"></param>
        /// <returns></returns>
        private DataTable CreateResultTableDataColumn(double ZXBS, double ZDBS, double BSJG, int BondLinesCount, double[] Array_BS)
        {
            // The columns get no type and so default to string, which means every number placed in
            // them is kept as text. Row 0 holds the labels and the multiples that later rows are
            // scaled by.
            DataTable dtResult = new DataTable();

            dtResult.Columns.Add(new DataColumn("PS"));
            dtResult.Columns.Add(new DataColumn("TradingDay"));
            dtResult.Columns.Add(new DataColumn("ClosePrice"));
            for (int i = 0; i < BondLinesCount; i++)
            {
                dtResult.Columns.Add(new DataColumn("BS" + i));
            }
            DataRow resultRow = dtResult.NewRow();
            resultRow[0] = "EPS/BPS";
            resultRow[1] = "交易日";
            resultRow[2] = "收盘价";
            for (int i = 0; i < Array_BS.Length; i++)
            {
                resultRow[i + 3] = Array_BS[i];
            }
            dtResult.Rows.Add(resultRow.ItemArray);
            return dtResult;
        }

        /// <summary>
        /// Writes the final row the same way as the main loop, but parses TDAY with DateTime.Parse,
        /// which throws on text it cannot parse.
        /// </summary>
        private void InstanceLastRow(string SecuCode, DataRow dr, int lastLineCount, double[] Array_BS, double PSValue, int Year, DataTable dtResult)
        {
            DataRow drResult = dtResult.NewRow();
            if (PSValue != 0)
            {
                drResult[0] = Math.Round(PSValue, 4);//EPS或BPS值
                for (int i = 0, len = Array_BS.Length; i < len; i++)
                {
                    drResult[i + 3] = Math.Round(Array_BS[i] * PSValue, 4);//从第四位开始为相应倍数*PE值
                }
            }
            drResult[1] = DateTime.Parse(dr["TDAY"].ToString()).ToString("yyyy-MM-dd");//时间
            drResult[2] = calculation.ConvertStrToDouble(dr["SPJ"].ToString());//收盘价
            dtResult.Rows.Add(drResult.ItemArray);
        }

        /// <summary>
        /// Rewrites each non-zero header multiple as text, rounded to four places with banker's
        /// rounding and followed by "x"; e.g. 12.5 becomes "12.5x". Zero or unparseable cells stay
        /// as they are.
        /// </summary>
        private void ChangeFirstRow(int BondLinesCount, DataTable dtResult)
        {
            double PS = 0.0;
            for (int i = 0; i < BondLinesCount; i++)
            {
                double.TryParse(dtResult.Rows[0][i + 3].ToString(), out PS);
                if (PS != 0)
                    dtResult.Rows[0][i + 3] = Math.Round(PS, 4, MidpointRounding.ToEven) + "x";
            }
        }
    }
}
