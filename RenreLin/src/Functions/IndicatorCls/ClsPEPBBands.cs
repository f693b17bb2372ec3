/*
 * Builds valuation band (PE or PB channel) data for securities. GetValue(string) reads its
 * settings from Array_IndicatorParameter, writes one query line per security, sends the script
 * through AppGlobal.App.DataQuery.QueryIndicate and returns every table it gets back in a
 * Hashtable keyed by table name. CalculateStockPEPBBands builds bands from a source table in a
 * fixed order. DitinctDataTable drops repeated dates and sets the lowest multiple, highest
 * multiple and step, GetFirstPS finds the start row, and InitArrayBS fills the multiples. Each
 * result row then holds a per-share value, a date, a close price and that value times each
 * multiple, after a header row of multiples and before a final predicted-year row.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using GalraNix.Globals;
using GalraNix.Helper;
using System.Data.Common;

namespace RenreLin.Functions.IndicatorCls
{
    public class ClsPEPBBands : CalculatorIndicatorParent, ICalculator
    {
        /// <summary>
        /// Helper for string-to-number and string-to-date conversion and for the range and division
        /// steps used below; each calculator object gets its own instance.
        /// </summary>
        CommonCalculation calculation = new CommonCalculation("ClsPEPBBands");//计算类
          public ClsPEPBBands()
        {

        }
          public ClsPEPBBands(string IndicatorExpress)
              : base(IndicatorExpress)
              { }

        /// <summary>
        /// 获取证券的估值通道数据
        /// </summary>
        /// <param name="SecuCode">证券代码</param>
        /// <param name="pepbbands">实例化范通道分析对象</param>
        /// <returns></returns>
        public DataTable GetValue(string SecuCode, ClsPEPBBands pepbbands, DataTable dtSourceData)
        {
            return new DataTable();
        }

        #region ICalculator 成员
        /// <summary>
        /// 
        /// 指标表达式
        /// 1  股票代码列表
        /// 2  当前指标类型  基本面指标|BandsAnalysis 估值通道
        /// 3  参数列表   
        /// example
        ///$-fun
        ///$功能_名称=PB估值通道
        ///$功能_SecuCode
        ///生物股份,sh600371,sz002097
        ///$功能_指标集
        ///$功能_名称=基本面指标
        ///$功能_代码=BasicIndicators
        ///$功能_SecuCode
        ///sh600371,600099,sz002097
        ///功能_参数集
        ///IndicatorType=基本面指标_8000135,IsSelfAdapt=False,MinMultiple=0.8,MulInterval=0.8,BandsNum=5,StartDate=2005-06-14,EndDate=2011-02-12,IsBackTest=false,StopLossLine=0.5,StopProfitLine=0.1,Benchmark=300108E
        ///功能_数据输出
        /// 
        /// 
        /// </summary>
        public override object GetValue(String IndicatorExpress)
        {
            #region 估值通道 
            // Holds one entry per table returned by the query, keyed by DataTable.TableName;
            // Hashtable.Add throws if two returned tables share a name.
            Hashtable pebandshs = new Hashtable();
            // Positions 1 to 12 of Array_IndicatorParameter must all be present: item 1 is a
            // '|'-separated code list and item 12 a 'code:value|code:value' list read by
            // CreateHashTable.
            string[] SecuCodeList = Array_IndicatorParameter[1].Split('|');//证券代码列表
            string IndicatorType = Array_IndicatorParameter[2];//当前指标类型
            bool IsSlefAdapt = Convert.ToBoolean(Array_IndicatorParameter[3]);//是否自适应
            double MinMultiple = calculation.ConvertStrToDouble(Array_IndicatorParameter[4]);//最低倍数
            double MultiInterval = calculation.ConvertStrToDouble(Array_IndicatorParameter[5]);//倍数间隔
            int BandsNum = calculation.ConvertStrToInt(Array_IndicatorParameter[6]);//通道条数
            string Type = Array_IndicatorParameter[7]; //预测方式
            DateTime StartDate = calculation.ConvertStrToDateTime(Array_IndicatorParameter[8]);//开始时间
            DateTime EndDate = calculation.ConvertStrToDateTime(Array_IndicatorParameter[9]);//结束时间
            double PSValue = calculation.ConvertStrToDouble(Array_IndicatorParameter[10]);//参照值
            double PriceValue = calculation.ConvertStrToDouble(Array_IndicatorParameter[11]);//经典通道的实际价格
            Hashtable hsSecuInputPS = CreateHashTable(Array_IndicatorParameter[12]); //自定义的单股票参照值(输入参照值)
            string strSecuCode = string.Empty;
            // strSecuCode receives one fixed code and a comma per listed security; the joined
            // security list that the method returns is not kept, and the Substring below drops the
            // trailing comma.
            AppendListToString(SecuCodeList, ref strSecuCode);//拼接指定格式
            StringBuilder strConditionStr = new StringBuilder();
            strConditionStr.Append("$-fun" + Environment.NewLine);
            strConditionStr.Append(string.Format("$name={0}{1}", strSecuCode.Substring(0, strSecuCode.Length - 1), Environment.NewLine));
            strConditionStr.Append(string.Format("$secucode={0}", Environment.NewLine));
            foreach (string item in SecuCodeList)
            {
                // Each security gets its own line, and both {11} and {9} take the code, so the
                // code serves as the SecuCode and as the TableName. CustData is that code's entry
                // from hsSecuInputPS and is printed empty when the code has none, because the
                // Hashtable indexer yields null. The boolean goes out as 1 or 0 and the dates as
                // yyyy-MM-dd.
                strConditionStr.Append(string.Format("$SecuCode={11},IndicarorType={0},IsSlefAdapt={1},MinMultible={2},MultiInterval={3},BandsNum={4},StartDate={5},EndDate={6},Type={7},CustData={8},TableName={9}{10}",
               IndicatorType, IsSlefAdapt ? 1 : 0, MinMultiple, MultiInterval, BandsNum, StartDate.ToString("yyyy-MM-dd"), EndDate.ToString("yyyy-MM-dd"), Type, hsSecuInputPS[item], item, Environment.NewLine, item));
            }
            DataSet dsQueryResult = AppGlobal.App.DataQuery.QueryIndicate(strConditionStr.ToString()) as DataSet;//查询

            // With no tables the user sees a message box and the method still returns the empty
            // Hashtable.
            if (dsQueryResult.Tables.Count > 0)
            {
                foreach (DataTable dt in dsQueryResult.Tables)
                {
                    pebandshs.Add(dt.TableName, dt);
                }
            }
            else
            {
                MessageBox.Show("未查询到数据");
            }
            return pebandshs;
            #endregion
        }

        /// <summary>
        /// 多个证券代码拼接成字符串
        /// </summary>
        /// <param name="list">代码列表</param>
        /// <param name="indCode">当前指标的信息</param>
        /// <returns></returns>
        private string AppendListToString(string[] list, ref string indCode)
        {
            // Returns the items joined with commas, e.g. {"a","b"} gives "a,b", and appends one
            // fixed code plus a comma per item to indCode, so indCode always ends with a comma.
            StringBuilder sb = new StringBuilder();
            foreach (string item in list)
            {
                sb.Append(item + ",");
                indCode += "100000000006711,";
            }
            return sb.ToString().Substring(0, sb.Length - 1);
        }       

        /// <summary>
        /// 创建键值对类型的Hashtable类型参数
        /// </summary>
        /// <param name="InputPS">输入参照值参数</param>
        /// <returns>返回一个Hashtable类型参数</returns>
        private Hashtable CreateHashTable(string InputPS)
        {
            // For example "sh600371:1.2||sz002097:0.8" gives two string entries. Empty segments
            // are skipped, a repeated code keeps its first value, and a segment without ':' throws
            // IndexOutOfRangeException at sss[1].
            Hashtable ht = new Hashtable();
            string[] ss = InputPS.Split('|');
            string[] sss;
            foreach (string item in ss)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    sss = item.Split(':');
                    if (!ht.ContainsKey(sss[0]))
                    {
                        ht.Add(sss[0], sss[1]);
                    }
                }
            }
            return ht;
        }
     
        /// <summary>
        /// 计算范通道结果
        /// </summary>
        /// <param name="SecuCode"></param>
        /// <param name="PeOrPB"></param>
        /// <param name="IsZDTZ"></param>
        /// <param name="MinYingShouLv"></param>
        /// <param name="YingShouLvJiange"></param>
        /// <param name="BondLinesCount"></param>
        /// <param name="PreDictType"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="ImageHeight"></param>
        /// <param name="ImageWidth"></param>
        /// <param name="PSValue"></param>
        /// <param name="PriceValue"></param>
        /// <param name="dtSource"></param>
        /// <returns></returns>
        private DataTable CalculateStockPEPBBands(string SecuCode, string PeOrPB, bool IsZDTZ, double ZXBS, double BSJG, int BondLinesCount, string YCFS, DateTime StartDate, DateTime EndDate, double ImageHeight, double ImageWidth, Hashtable hsSecuInputPS, DataTable dtSource)
        {
            // The steps depend on this order: DitinctDataTable sets ZDBS and may overwrite ZXBS
            // and BSJG, GetFirstPS sets StartIndex, InitArrayBS needs the final multiples, and the
            // header row is built from ArrayBS before any data rows.
            DataTable dtResult = new DataTable();//结果集

            double ZDBS = 0;
            // Any PeOrPB other than the em_Type.PEBands name selects the book-value column BPS_A.
            string columnName = PeOrPB == em_Type.PEBands.ToString() ? "EPSTTM" : "BPS_A";//选择计算方式,计算PE或PB
            double[] ArrayBS = new double[BondLinesCount];//定义存储BondLines的信息的数组
            DataTable dtDistinct = DitinctDataTable(dtSource, StartDate, EndDate, columnName, YCFS, SecuCode, IsZDTZ, BondLinesCount, hsSecuInputPS, ref ZDBS, ref ZXBS, ref BSJG);//24条记录
            int StartIndex = 0;
            double FirstPSvalue = GetFirstPS(dtDistinct, StartDate, columnName, ref StartIndex);
            // Counts rows from the start row to the end; the last of them is the predicted-year
            // row added by DitinctDataTable. E.g. 24 rows with StartIndex 4 give 20, so the loop
            // writes 19 rows and InstanceLastRow the 20th.
            int lastLineCount = dtDistinct.Rows.Count - StartIndex;
            InitArrayBS(ref ZXBS, ref ZDBS, ref BSJG, ref ArrayBS);
            dtResult = CreateResultTableDataColumn(ZXBS, ZDBS, BSJG, BondLinesCount, ArrayBS);//创建包含列名的一个DataRow行                        
            double FirsatDataTableValue;
            for (int i = 0; i < lastLineCount - 1; i++)//暂时去掉最后一条记录,it so special  ,magic for'} 
            {
                // The row read is StartIndex, and StartIndex moves forward each pass, so the rows
                // run from the start row to the one before the predicted-year row.
                DataRow dr = dtDistinct.Rows[StartIndex];
                DataRow row = dtResult.NewRow();
                if (i == 0)
                {
                    // The first data row uses the value from GetFirstPS, which can come from an
                    // earlier row when the start row's own value is zero.
                    FirsatDataTableValue = FirstPSvalue;
                }
                else
                {
                    FirsatDataTableValue = calculation.ConvertStrToDouble(dr[columnName].ToString());
                }

                // A zero per-share value leaves the value cell and every band cell empty, while
                // the date and close are still filled.
                if (FirsatDataTableValue != 0)
                {
                    row[0] = Math.Round(FirsatDataTableValue, 4);
                    for (int j = 0, Length = ArrayBS.Length; j < Length; j++)
                    {
                        // Band j is multiple times per-share value, shifted past the three leading
                        // columns; e.g. multiple 12 and EPS 0.5 give 6.
                        row[j + 3] = Math.Round(ArrayBS[j] * FirsatDataTableValue, 4);
                    }
                }
                row[1] = calculation.ConvertStrToDateTime(dr["TDAY"].ToString()).ToString("yyyy-MM-dd");
                row[2] = calculation.ConvertStrToDouble(dr["SPJ"].ToString());
                StartIndex++;
                dtResult.Rows.Add(row.ItemArray);
            }
            // The final row's per-share value comes from the chosen reference mode through
            // GetEndDatePSByYCFS, not from columnName.
            double PSValue = calculation.ConvertStrToDouble(GetEndDatePSByYCFS(dtDistinct.Rows[dtDistinct.Rows.Count - 1],YCFS, SecuCode, hsSecuInputPS));
            InstanceLastRow(SecuCode, dtDistinct.Rows[dtDistinct.Rows.Count - 1], lastLineCount - 1, ArrayBS, PSValue, EndDate.Year, dtResult);
            ChangeFirstRow(BondLinesCount, dtResult);
            return dtResult;
        }
        /// <summary>
        /// 根据条件查询出相应的DataTable
        /// </summary>
        /// <param name="dtSource"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="columnName"></param>
        /// <param name="YCFS"></param>
        /// <param name="SecuCode"></param>
        /// <param name="IsZDTZ"></param>
        /// <param name="BondLinesCount"></param>
        /// <param name="hsSecuInputPS"></param>
        /// <returns></returns>
        private DataTable DitinctDataTable(DataTable dtSource, DateTime StartDate, DateTime EndDate, string columnName, string YCFS, string SecuCode, bool IsZDTZ, int BondLinesCount, Hashtable hsSecuInputPS, ref double ZDBS, ref double ZXBS, ref double BSJG)
        {
            // Clone copies only the columns, so dtDistinct starts empty. The bounds start at
            // -9999990 and 10000000 before each value is passed with them to
            // calculation.NumberSort.
            DataTable dtDistinct = dtSource.Clone();
            double MinPS = -999999 * 10;
            double MaxPS = 10000000;

            double MinSPJ = -999999 * 10;
            double MaxSPJ = 10000000;
            DateTime lastDate = DateTime.MinValue.AddDays(1);
            // The source is taken to be sorted by TDAY, so its last row has the latest date.
            // drsMax holds every row with that date, which can be several rows differing in
            // PREDICTYEAR.
            DateTime PSDate = calculation.ConvertStrToDateTime(dtSource.Rows[dtSource.Rows.Count - 1]["TDAY"].ToString());//获取结尾最大日期
            DataRow[] drsMax = dtSource.Select("TDAY = '" + PSDate + "'");
            // Length assumes the latest-date rows are the last drsMax.Length rows, so this pass
            // covers only the earlier history.
            for (int i = 0, Length = dtSource.Rows.Count - drsMax.Length; i < Length; i++)
            {
                DataRow dr = dtSource.Rows[i];
                DateTime d1 = calculation.ConvertStrToDateTime(dr["TDAY"].ToString());
                // Only the first row of each run of equal consecutive dates is kept; a date that
                // returns after a different date is kept again.
                if (DateTime.Compare(d1, lastDate) != 0)//是否存在=0
                {
                    // In adaptive mode only rows on or after StartDate feed the close and
                    // per-share ranges; earlier rows are still copied.
                    if (IsZDTZ == true && DateTime.Compare(d1, StartDate) >= 0)
                    {
                        calculation.NumberSort(ref MinSPJ, ref MaxSPJ, calculation.ConvertStrToDouble(dr["SPJ"].ToString()));
                        calculation.NumberSort(ref MinPS, ref MaxPS, calculation.ConvertStrToDouble(dr[columnName].ToString()));
                    }
                    lastDate = d1;
                    dtDistinct.Rows.Add(dr.ItemArray);
                }
            }

            #region 获取最大时的BS串
            for (int i = 0, Length = drsMax.Length; i < Length; i++)
            {
                DataRow dr = drsMax[i];
                // Exactly one latest-date row is appended: the first whose PREDICTYEAR equals
                // EndDate's year or, if none matches, a row built from the last one.
                if (calculation.ConvertStrToInt(dr["PREDICTYEAR"].ToString()) == EndDate.Year)
                {
                    dtDistinct.Rows.Add(dr.ItemArray);
                    break;
                }
                else
                {
                    if (i == Length - 1)
                    {
                        var BSStr = dr.ItemArray;
                        var EPSObj = new Object[BSStr.Length];

                        // Only positions 2, 3 and 4 are copied, so every other field of the
                        // appended row stays null.
                        for (int s = 0; s < EPSObj.Length; s++)//获取交易日
                        {
                            if (s == 2 || s == 3 || s == 4)
                            {
                                EPSObj[s] = BSStr[s];
                            }
                        }
                        dtDistinct.Rows.Add(EPSObj);
                    }
                }
            }
            #endregion
            if (IsZDTZ == true)
            {
                // The appended row's reference value and close also enter the ranges, so the
                // predicted year shapes the adaptive bounds.
                DataRow dr = dtDistinct.Rows[dtDistinct.Rows.Count - 1];
                double PSValue = calculation.ConvertStrToDouble(GetEndDatePSByYCFS(dr, YCFS, SecuCode, hsSecuInputPS));
                double SPJ = calculation.ConvertStrToDouble(dr["SPJ"].ToString());
                calculation.NumberSort(ref MinSPJ, ref MaxSPJ, SPJ);
                calculation.NumberSort(ref MinPS, ref MaxPS, PSValue);
            }
            if (IsZDTZ == true)
            {
                // The top multiple comes from MinSPJ and MaxPS, the bottom one from MaxSPJ and
                // MinPS, both through DivisonDouble. The step splits the gap evenly, e.g. 24 and 8
                // over 5 lines gives (24 - 8) / 4 = 4.
                ZDBS = calculation.DivisonDouble(MinSPJ, MaxPS);
                ZXBS = calculation.DivisonDouble(MaxSPJ, MinPS);
                BSJG = (ZDBS - ZXBS) / (BondLinesCount - 1);
            }
            else
            {
                // In fixed mode the top multiple is MinMultiple + (count - 1) × interval, for
                // example 8 + 4 × 4 = 24.
                ZDBS = ZXBS + BSJG * (BondLinesCount - 1);
            }
            return dtDistinct;
        }
        /// <summary>
        /// 获取参照值的函数
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="ycfs"></param>
        /// <param name="SecuCode"></param>
        /// <param name="hsSecuInputPS"></param>
        /// <returns></returns>
        private string GetEndDatePSByYCFS(DataRow dr, string ycfs, string SecuCode, Hashtable hsSecuInputPS)
        {
            // The mode string is compared with em_PS_YCFS names. The two custom modes read
            // hsSecuInputPS by SecuCode and throw NullReferenceException when that code has no
            // entry, and a mode that matches none returns an empty string.
            if (ycfs == em_PS_YCFS.EPS一致性预期.ToString())
            {
                return dr["AVG_EPS"].ToString();
            }
            else if (ycfs == em_PS_YCFS.EPS历史值.ToString())
            {
                return dr["EPSTTM"].ToString();
            }
            else if (ycfs == em_PS_YCFS.EPS自定义值.ToString())
            {
                return hsSecuInputPS[SecuCode].ToString();
            }
            else if (ycfs == em_PS_YCFS.BPS综合值.ToString())
            {
                return dr["AVG_BPS"].ToString();
            }
            else if (ycfs == em_PS_YCFS.BPS历史值.ToString())
            {
                return dr["BPS_A"].ToString();
            }
            else if (ycfs == em_PS_YCFS.BPS自定义值.ToString())
            {
                return hsSecuInputPS[SecuCode].ToString();
            }
            return "";
        }
       /// <summary>
        /// 获取起始日期的那个值
       /// </summary>
       /// <param name="_dtDistinct"></param>
       /// <param name="_startDate"></param>
       /// <param name="columnName"></param>
       /// <param name="StartIndex"></param>
       /// <returns></returns>
        private double GetFirstPS(DataTable _dtDistinct, DateTime _startDate, string columnName, ref int StartIndex)
        {
            // Scans from the top to the first row dated on or after _startDate, which becomes
            // StartIndex. It returns the first nonzero columnName value met up to and including
            // that row, e.g. values 0, 0.3, 0.4 with the start at the third row give 0.3. If no
            // row reaches the start date, StartIndex keeps its incoming value.
            double PSValue = 0;
            for (int i = 0, Length = _dtDistinct.Rows.Count; i < Length; i++)
            {
                DataRow dr = _dtDistinct.Rows[i];
                DateTime drDate1 = calculation.ConvertStrToDateTime(dr["TDAY"].ToString());
                if (PSValue == 0)
                {
                    PSValue = calculation.ConvertStrToDouble(dr[columnName].ToString());
                }
                if ((drDate1 < _startDate))
                {
                    continue;
                }
                else
                {
                    StartIndex = i;
                    break;
                }
            }
            return PSValue;
        }

        /// <summary>
        /// 初始化存储BondLines中的BS信息的数组
        /// </summary>
        /// <param name="ZXBS"></param>
        /// <param name="ZDBS"></param>
        /// <param name="BSJG"></param>
        /// <param name="ArrayBS"></param>
        private void InitArrayBS(ref double ZXBS, ref double ZDBS, ref double BSJG, ref double[] ArrayBS)
        {
            // Both ends are set directly and the middle is filled by stepping up from the bottom,
            // each value rounded to 4 places. E.g. ZXBS 8, ZDBS 24, BSJG 4 and five slots give 8,
            // 12, 16, 20, 24; with one slot ZDBS overwrites ZXBS.
            ArrayBS[0] = Math.Round(ZXBS, 4);
            ArrayBS[ArrayBS.Length - 1] = Math.Round(ZDBS, 4);
            for (int i = 1; i < ArrayBS.Length - 1; i++)
            {
                ArrayBS[i] = Math.Round(ArrayBS[i - 1] + BSJG, 4);
            }
        }
        /// <summary>
        /// 创建结果集的一个row对象
        /// </summary>
        /// <returns></returns>
        private DataTable CreateResultTableDataColumn(double ZXBS, double ZDBS, double BSJG, int BondLinesCount, double[] Array_BS)
        {
            // The columns are created without a type, so they hold strings. Row 0 is a header with
            // labels and the multiples, which ChangeFirstRow later turns into text such as "8x".
            DataTable tblReturn = new DataTable();
            tblReturn.Columns.Add(new DataColumn("PS"));
            tblReturn.Columns.Add(new DataColumn("TradingDay"));
            tblReturn.Columns.Add(new DataColumn("ClosePrice"));
            for (int i = 0; i < BondLinesCount; i++)
            {
                tblReturn.Columns.Add(new DataColumn("BS" + i));
            }
            DataRow firstrow = tblReturn.NewRow();
            firstrow[0] = "EPS/BPS";
            firstrow[1] = "交易日";
            firstrow[2] = "收盘价";
            for (int ii = 0; ii < Array_BS.Length; ii++)
            {
                firstrow[ii + 3] = Array_BS[ii];
            }
            // Adding ItemArray stores a copy of the values; firstrow itself is never attached to
            // the table.
            tblReturn.Rows.Add(firstrow.ItemArray);
            return tblReturn;
        }
        /// <summary>
        /// 添加最后一行数据(HACK)
        /// </summary>
        /// <param name="dr"></param>
        private void InstanceLastRow(string SecuCode, DataRow dr, int lastLineCount, double[] Array_BS, double PSValue, int Year, DataTable dtResult)
        {
            // Fills the predicted-year row like a loop row, but the per-share value comes from the
            // caller and TDAY is read with DateTime.Parse, which throws when the text is not a
            // parseable date.
            DataRow row = dtResult.NewRow();
            if (PSValue != 0)
            {
                row[0] = Math.Round(PSValue, 4);
                for (int j = 0, Length = Array_BS.Length; j < Length; j++)
                {
                    row[j + 3] = Math.Round(Array_BS[j] * PSValue, 4);
                }
            }
            row[1] = DateTime.Parse(dr["TDAY"].ToString()).ToString("yyyy-MM-dd");
            row[2] = calculation.ConvertStrToDouble(dr["SPJ"].ToString());
            dtResult.Rows.Add(row.ItemArray);
        }

        /// <summary>
        /// 修改第一行表头的数值为倍数格式
        /// </summary>
        /// <param name="BondLinesCount"></param>
        /// <param name="dtResult"></param>
        private void ChangeFirstRow(int BondLinesCount, DataTable dtResult)
        {
            double k = 0;
            for (int i = 0; i < BondLinesCount; i++)
            {
                // Only header cells holding a nonzero number get the suffix, e.g. 12.5 becomes
                // "12.5x"; a cell that fails to parse leaves k at 0 and stays unchanged.
                double.TryParse(dtResult.Rows[0][i + 3].ToString(), out k);
                if (k != 0)
                {
                    dtResult.Rows[0][i + 3] = Math.Round(k, 4, MidpointRounding.ToEven) + "x";
                }
            }
        }

        #endregion
    }
}
