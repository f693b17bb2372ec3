/*
 * Exposes financial worksheet functions to Excel: each public method takes loosely typed Excel
 * arguments, converts them to .NET values and runs a named calculation through
 * RenreLin.Matlab.MatlabDepot.Factory. Arguments can be boxed doubles, strings, Excel Range
 * objects, or an omitted-argument marker whose runtime type name is ExcelMissing. Shared private
 * converters turn these into double arrays, matrices, DateTime values and nullable scalars. Each
 * method then calls Factory.Create(name).Run(object[]), reads one entry of the returned Hashtable
 * by key (often picked by a numeric result selector) and returns it as decimal, double, array or
 * matrix. The class holds no fields, so calls share no state. Two COM registration hooks add and
 * remove the registry keys that let Excel load the class.
 */
using System;
using System.Text;
using System.Data;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using Microsoft.Office.Interop.Excel;


namespace IxtaLio
{
    /// <summary>
    ///Matlab函数（帮助<<MATLAB help>>）
    /// </summary>
    public class JalraDex
    {
        #region
        /// <summary>
        /// The fields are declared in the order the kernel32 GlobalMemoryStatus call writes them. A
        /// C# struct uses sequential layout by default, so reordering, adding or retyping a field
        /// would shift every later value. Each field is a 32-bit unsigned integer, so none can
        /// report more than 4,294,967,295. The struct is passed by ref, so the native call fills
        /// the caller's own variable.
        /// </summary>
        public struct MEMORY_INFO
        {
            public uint dwLength;          //当前结构体大小
            public uint dwMemoryLoad;      //当前内存使用率
            public uint dwTotalPhys;       //总计物理内存大小
            public uint dwAvailPhys;       //可用物理内存大小
            public uint dwTotalPageFile;   //总计交换文件大小
            public uint dwAvailPageFile;   //可用交换文件大小
            public uint dwTotalVirtual;    //总计虚拟内存大小
            public uint dwAvailVirtual;    //可用虚拟内存大小
        }
        //定义API函数。  
        [DllImport("kernel32")]
        public static extern void GlobalMemoryStatus(ref MEMORY_INFO memoryInfo);
        #endregion

        #region 测试点
        /// <summary>
        /// Returns the same 3x1 column of the texts "1", "0" and "2" whatever argument is passed;
        /// the argument is never read.
        /// </summary>
        public static object TestTwoDimension(object p)
        {
            object[,] o;
            // The variable is typed object[,] but holds a string[,], which array covariance
            // allows. Storing anything other than a string or null into it would throw
            // ArrayTypeMismatchException at run time.
            o = new string[3, 1];
            o[0, 0] = "1";
            o[1, 0] = "0";
            o[2, 0] = "2";
            return o;
        }
        /// <summary>
        /// Builds a rows x columns array in which each cell holds its own zero-based coordinates as
        /// text. MakeArray(2, 2) gives "(0,0)", "(0,1)" in the first row and "(1,0)", "(1,1)" in
        /// the second. A size of zero gives an empty array, and a negative size makes the
        /// allocation throw OverflowException.
        /// </summary>
        public static object MakeArray(int rows, int columns)
        {
            object[,] o;

            // As in TestTwoDimension, this is a string[,] reached through an object[,] reference,
            // so only strings may be stored into it.
            o = new string[rows, columns];
            // Rows form the outer loop and columns the inner one, so p is always the first index
            // and q the second, matching the "(row,column)" text written into each cell.
            for (int p = 0; p < rows; p++)
            {

                for (int q = 0; q < columns; q++)
                {
                    o[p, q] = string.Format("({0},{1})", p, q);
                }
            }
            return o;
        }
        #endregion

        #region 数据转换
        /// <summary>
        /// 将二维数字串转换为一个数组[1x1],[Mx1],[1xN],[MxN]
        /// </summary>
        /// <param name="TwoDimensions"></param>
        /// <returns></returns>
        private static double[] TwoDimensionsToOneToDouble(object TwoDimensions)
        {
            //指标计算
            if (TwoDimensions.GetType().Name.Equals("Double"))
            {
                // A single number arrives as a boxed Double rather than a Range, so it becomes a
                // one-element array. Callers also rely on this branch when they pass a local
                // double or a double? that has a value, since both box to Double; ylddisc, for
                // example, turns a par value of 100 into {100}.
                return new double[] { ConvertToDouble(TwoDimensions) };
            }
            // The as-cast yields null for any argument that is neither a Double nor a Range, such
            // as a string; the foreach below then throws NullReferenceException, so such input
            // fails instead of producing an empty array.
            Microsoft.Office.Interop.Excel.Range o = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            List<double> l = new List<double>();
            // Enumerating a Range visits each of its cells as a one-cell Range. A 2x3 block
            // therefore flattens into a six-element list, and the block's shape is lost: a row and
            // a column holding the same numbers give the same array.
            foreach (Microsoft.Office.Interop.Excel.Range r in o)
            {
                // Each cell's Value2 is turned into text and parsed by ConvertToDouble's string
                // branch, so text that is not a number, such as "n/a", becomes 0. An empty cell
                // has a null Value2, and calling ToString on it throws NullReferenceException.
                l.Add(ConvertToDouble(r.Value2.ToString()));
            }
            return l.ToArray();
        }

        private static string TwoDimensionsDoubleToOneToString(object TwoDimensions)
        {
            //指标计算
            if (TwoDimensions.GetType().Name.Equals("Double"))
            {
                // A single number is formatted with Convert.ToString under the current culture, so
                // 1.5 comes back as "1,5" where the comma is the decimal separator.
                return Convert.ToString(TwoDimensions);
            }
            // Non-Double input is expected to be an Excel Range; any other type leaves o null and
            // the loop below throws.
            Microsoft.Office.Interop.Excel.Range o = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            string s = string.Empty;
            foreach (Microsoft.Office.Interop.Excel.Range r in o)
            {
                // string.Concat writes a null object as nothing, so an empty cell still adds its
                // separator: cells 1, empty, 3 build "1||3|". Numbers are written in
                // current-culture form.
                s = string.Concat(s, (object)r.Value2, "|");
            }
            // Trim strips pipes only at the two ends. "1||3|" becomes "1||3", but leading or
            // trailing empty cells vanish with their separators: cells 1, 2, empty, empty build
            // "1|2|||", which trims to "1|2", so the cell count cannot be recovered from the
            // result.
            return s.Trim(new char[] { '|' });
        }

        private static DateTime[] TwoDimensionsToOneToDateTime(object TwoDimensions)
        {
            if (TwoDimensions.GetType().Name.Equals("String"))
            {
                // A string is parsed with Convert.ToDateTime under the current culture, so the
                // same day-and-month text can name different days under different regional
                // settings, and text that is not a date throws FormatException. Callers such as
                // ylddisc pass DateTime.ToString() output, which is written and read in the same
                // culture and so parses back to the same value to the second.
                return new DateTime[] { Convert.ToDateTime(TwoDimensions) };
            }
            else if (TwoDimensions.GetType().Name.Equals("Double"))
            {
                // A number is taken as an OLE Automation date, the form in which Excel stores
                // dates. The whole part counts days and the fraction is the time of day, so adding
                // 0.5 to a date adds twelve hours.
                return new DateTime[] { DateTime.FromOADate(ConvertToDouble(TwoDimensions)) };
            }
            //指标计算
            Microsoft.Office.Interop.Excel.Range o = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            // Only cells holding a string or a double add an entry. Empty cells and cells of other
            // types, such as booleans, are passed over, so the array can be shorter than the range
            // and positions can shift.
            List<DateTime> l = new List<DateTime>();
            string s = string.Empty;
            foreach (Microsoft.Office.Interop.Excel.Range r in o)
            {
                // The branch is chosen by the runtime type name of the cell value, because Value2
                // returns dates as plain doubles and typed text as strings. An empty cell is skipped.
                s = r.Value2 == null ? string.Empty : r.Value2.GetType().Name;
                if (s.Equals("String"))
                {
                    // Text cells go through the same culture-dependent parse as a lone string and
                    // throw FormatException when the text is not a date.
                    l.Add(Convert.ToDateTime(r.Value2));
                }
                else if (s.Equals("Double"))
                {
                    // Numeric cells are passed through ConvertToDouble, which formats the double
                    // and parses it back before FromOADate reads it as days.
                    l.Add(DateTime.FromOADate(ConvertToDouble(r.Value2)));
                }
            }
            return l.ToArray();
        }

        private static string TwoDimensionsDatetimeToOneToString(object TwoDimensions)
        {
            if (TwoDimensions.GetType().Name.Equals("String"))
            {
                DateTime dt = Convert.ToDateTime(TwoDimensions);
                // The custom format "MM/dd/yyyy" gives two-digit month and day followed by a
                // four-digit year. The "/" in it is replaced by the current culture's date
                // separator, so the output can contain dots or dashes instead of slashes.
                return dt.ToString("MM/dd/yyyy");
            }
            else if (TwoDimensions.GetType().Name.Equals("Double"))
            {
                // A numeric argument is read as an OLE Automation date exactly as in
                // TwoDimensionsToOneToDateTime, then formatted the same way as the string case.
                DateTime dt = DateTime.FromOADate(ConvertToDouble(TwoDimensions));
                return dt.ToString("MM/dd/yyyy");
            }
            Microsoft.Office.Interop.Excel.Range o = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            string str = string.Empty;
            string s = string.Empty;
            foreach (Microsoft.Office.Interop.Excel.Range r in o)
            {
                // GetType is called directly on the cell value, so every cell must be non-empty; a
                // null Value2 throws NullReferenceException. Cells of other types, such as
                // booleans, add nothing to the output.
                s = r.Value2.GetType().Name;
                if (s.Equals("String"))
                {
                    // Every formatted date is followed by "|", and only the outer pipes are
                    // trimmed at the end, so three date cells give "a|b|c".
                    str += Convert.ToDateTime(r.Value2).ToString("MM/dd/yyyy") + "|";
                }
                else if (s.Equals("Double"))
                {
                    str += DateTime.FromOADate(ConvertToDouble(r.Value2)).ToString("MM/dd/yyyy") + "|";
                }
            }
            // Trim removes only leading and trailing pipes. With all cells skipped the result is
            // the empty string.
            return str.Trim(new char[] { '|' });
        }

        private static string ToTwoDimensionsDoubleToString(object TwoDimensions)
        {
            // Gives the same output as TwoDimensionsDoubleToOneToString for the same input: a
            // Double becomes its culture-formatted text and a Range becomes its cell values joined
            // by "|", with outer pipes trimmed.
            if (TwoDimensions.GetType().Name.Equals("Double"))
            {
                return Convert.ToString(TwoDimensions);
            }
            Microsoft.Office.Interop.Excel.Range o = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            string s = string.Empty;
            foreach (Microsoft.Office.Interop.Excel.Range r in o)
            {
                // An empty cell contributes nothing but its separator, so interior gaps show up as
                // "||" and trailing gaps are lost after the trim.
                s = string.Concat(s, (object)r.Value2, "|");
            }
            return s.Trim(new char[] { '|' });
        }

        /// <summary>
        /// Copies a double matrix cell by cell into an object matrix of the same shape, boxing each
        /// value. For a 2x3 input, o is 2x3 and o[i, j] holds sorce[i, j]. A null input throws at
        /// the first GetLength call, which is what happens in holdings2weights if the engine's
        /// Weights entry is not a double[,].
        /// </summary>
        private static object[,] ToTwoObjectDouble(double[,] sorce)
        {
            object[,] o;
            // GetLength(0) is the row count and GetLength(1) the column count, so the copy keeps
            // the matrix orientation unchanged.
            o = new object[sorce.GetLength(0), sorce.GetLength(1)];
            for (int i = 0; i < sorce.GetLength(0); i++)
            {
                for (int j = 0; j < sorce.GetLength(1); j++)
                {
                    o[i, j] = sorce[i, j];
                }
            }
            return o;
        }

        /// <summary>
        /// 将二维转换为数组
        /// </summary>
        /// <param name="TwoDimensions"></param>
        /// <returns></returns>
        private static double[,] ToTwoDimensionsDouble(object TwoDimensions)
        {
            if (TwoDimensions.GetType().Name.Equals("Double"))
            {
                // A single number becomes a 1x1 matrix, so a scalar covariance or return series is
                // still passed as a two-dimensional array.
                return new double[1, 1] { { ConvertToDouble(TwoDimensions) } };
            }
            Microsoft.Office.Interop.Excel.Range o = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            // For a multi-cell range, Range.Value returns an object[,] whose indexes start at 1.
            // For a single-cell range it returns the cell's value itself, so this cast throws
            // InvalidCastException on a one-cell Range.
            object[,] oV = (object[,])o.Value;
            // With 1-based arrays, the upper bound of each dimension equals its length: a 3x2
            // range gives rowsCount 3 and colsCount 2.
            long rowsCount = oV.GetUpperBound(0);
            long colsCount = oV.GetUpperBound(1);
            // The result is 0-based with the same shape, which is why both indexes are shifted by
            // one when reading oV: returnValue[0, 0] comes from oV[1, 1], and returnValue[2, 1]
            // from oV[3, 2].
            double[,] returnValue = new double[rowsCount, colsCount];
            for (long rowsIndex = 0; rowsIndex < rowsCount; rowsIndex++)
            {
                for (long colsIndex = 0; colsIndex < colsCount; colsIndex++)
                {
                    // Each cell is formatted and parsed back through ConvertToDouble. Text that is
                    // not a number becomes 0, while an empty cell is null in oV, so calling
                    // ToString on it throws NullReferenceException.
                    returnValue[rowsIndex, colsIndex] = ConvertToDouble(oV[rowsIndex + 1, colsIndex + 1].ToString());
                }
            }
            return returnValue;
        }

        #endregion

        #region
        private static object ConvertToObjectArray(System.Data.DataTable dt)
        {
            // A null table and a table with no rows both give null rather than an empty array, so
            // a caller must check for null. A table with rows but no columns gives an N x 0 array.
            if (dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // One array row per DataRow and one column per DataColumn, each in the table's own
            // order.
            object[,] o = new object[dt.Rows.Count, dt.Columns.Count];
            // foreach gives no index, so r and c count positions by hand. c is reset at the start
            // of every row, and r advances after each row.
            int r = 0, c;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                c = 0;
                foreach (System.Data.DataColumn dc in dt.Columns)
                {
                    // Values are copied as stored, so a database null arrives as DBNull.Value, not
                    // as null, and no conversion is done.
                    o[r, c] = dr[dc];
                    c++;
                }
                r++;
            }
            return o;
        }

        private static double ConvertToDouble(object value)
        {
            // Dispatch is by runtime type name rather than by type. A null value makes GetType
            // throw NullReferenceException before any branch is tried.
            string type = value.GetType().Name;
            // The result starts at 0, and TryParse also writes 0 when it fails, so any unparsable
            // input returns 0. So does any type not matched below, such as Decimal, Boolean or
            // DateTime.
            double returnValue = 0;
            if (type.Equals("String"))
            {
                // Strings parse under the current culture, which also accepts group separators:
                // "1,5" reads as 1.5 where the comma is the decimal separator and as 15 where it
                // groups thousands.
                double.TryParse(value.ToString(), out returnValue);
            }
            // The if/else-if chain starts here, so a String fails both this test and the ComObject
            // test and keeps the value parsed above. Names containing "Int" match Int16, Int32 and
            // Int64 as well as their unsigned forms. These values, like doubles, are formatted as
            // text and parsed back.
            if (type.Equals("Double") || type.Contains("Int"))
            {
                double.TryParse(value.ToString(), out returnValue);
            }
            else if (type.Contains("ComObject"))
            {
                // A COM object's runtime type name contains "ComObject", so an Excel Range passed
                // straight through is read via its Value2. A COM object that is not a Range makes
                // the cast throw InvalidCastException. A multi-cell range's Value2 is an array
                // whose text does not parse, so it gives 0, and an empty cell's null Value2 throws
                // at ToString.
                double.TryParse((((Microsoft.Office.Interop.Excel.Range)value).Value2).ToString(), out returnValue);
            }
            return returnValue;
        }

        #endregion

        #region 功能函数，EMService与DataWheel指标用
        /// <summary>
        /// <<Present Value of Uneven Amounts>> 时序现金流量的现值pv = pvvar(cash_flow, rate, date_factor)
        /// </summary>
        /// <param name="!">输入～" + ";时序现金流量的现值"</param>
        /// <returns>返回～</returns>
        public object pvvar(object cash_flow, object rate, object date_factor)
        {
            // The methods in this region follow one path: convert each Excel argument, get a
            // calculation object by name from Factory.Create, call Run with the converted values
            // in a fixed order inside an object[], then read one entry of the returned Hashtable
            // by key. The catch uses a bare throw, which rethrows the same exception with its
            // original stack trace, so conversion and engine errors reach the caller unchanged.
            try
            {
                //cash_flow
                double[] v_cash_flow = TwoDimensionsToOneToDouble(cash_flow);
                //rate
                double v_rate = ConvertToDouble(rate);
                //date_factor
                DateTime[] v_date_factor = null;
                // An optional argument counts as omitted when its runtime type name is
                // ExcelMissing. date_factor then stays null, and that null fills its slot in the
                // argument array.
                if (!date_factor.GetType().Name.Equals("ExcelMissing"))
                {
                    // Dates may be a string, an OLE Automation date number, or a Range of either,
                    // giving one DateTime per usable cell.
                    v_date_factor = TwoDimensionsToOneToDateTime(date_factor);
                }

                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("PVVAR").Run(new object[] { v_cash_flow, v_rate, v_date_factor });

                //返回值
                return Convert.ToDecimal(hash["PV"]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Cash Flow Duration>>计算现金流的Duration= cfdur(cashflow, yield, result)
        /// </summary>
        /// <param name="!">输入～" + ";计算现金流的Duration"</param>
        /// <returns>返回～</returns>
        public static object cfdur(object cashflow, object yield, object result)
        {
            try
            {
                // An omitted selector is replaced by 0 before Convert.ToInt16 runs, so leaving it
                // out picks the "D" entry.
                if (result.GetType().Name.Equals("ExcelMissing"))
                {
                    result = 0;
                }

                string v_result = "D";
                // Convert.ToInt16 rounds a double to the nearest integer, sending halves to the
                // even neighbour. So 1 and 1.4 pick "MD", while 0, 0.5, 1.5, 2 or any other value
                // keep "D".
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "MD";
                }
                //cash_flow
                double[] v_cash_flow = TwoDimensionsToOneToDouble(cashflow);
                //rate
                double v_rate = ConvertToDouble(yield);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("CFDUR").Run(new object[] { v_cash_flow, v_rate });

                //返回值
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Cash Flow Convexity>>计算现金流的Convexity=CFCONV(CASH_FLOW,YIELD)
        /// </summary>
        /// <param name="!">输入～" + ";计算现金流的Convexity"</param>
        /// <returns>返回～</returns>
        public static object cfconv(object cashflow, object yield)
        {
            try
            {
                // The key is fixed, so cfconv always returns the "CX" entry. If that entry is
                // absent, the Hashtable yields null and Convert.ToDecimal(null) returns 0 instead
                // of throwing.
                string v_result = "CX";

                //cash_flow
                double[] v_cash_flow = TwoDimensionsToOneToDouble(cashflow);
                //rate
                double v_rate = ConvertToDouble(yield);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("CFCONV").Run(new object[] { v_cash_flow, v_rate });

                //返回值
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Nominal Rate vs Periodic Rate>>名义利率计算NOMRR= nomrr(epr,periods)
        /// </summary>
        /// <param name="epr">有效利率</param>
        /// <param name="periods">复利初级</param>
        public static object nomrr(object epr, object periods)
        {
            try
            {
                // Only the "APR" entry is read; other entries the engine returns are ignored.
                string v_result = "APR";

                // Both inputs are scalars. A single-cell Range is read through ConvertToDouble's
                // COM branch, while a multi-cell range gives 0.
                double v_epr = ConvertToDouble(epr);
                double v_periods = ConvertToDouble(periods);

                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("NOMRR").Run(new object[] { v_epr, v_periods });

                //返回值
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Interest Rate with Taxes>>依据税率计算收益RT = taxedrr(r,tax)
        /// </summary>
        /// <param name="vreturn">收益率</param>
        /// <param name="tax">税费</param>
        public static object taxedrr(object vreturn, object tax)
        {
            try
            {
                // Only the "R" entry is returned. Convert.ToDecimal keeps at most 15 significant
                // digits of a double and throws OverflowException for NaN, infinity or a magnitude
                // beyond decimal's range.
                string v_result = "R";

                // The engine receives the return first and the tax second, each as one double.
                double v_Return = ConvertToDouble(vreturn);
                double v_tax = ConvertToDouble(tax);

                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("TAXEDRR").Run(new object[] { v_Return, v_tax });

                //返回值
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Nominal Rate vs Periodic Rate>>有效利率计算R = effrr(apr,periods)
        /// </summary>
        /// <param name="apr">有效利率</param>
        /// <param name="periods">复利初级</param>
        public static object effrr(object apr, object periods)
        {
            try
            {
                // This reads the same key "R" that taxedrr uses, but from the EFFRR calculation.
                // apr and periods are passed in that order as plain doubles.
                string v_result = "R";

                double v_apr = ConvertToDouble(apr);
                double v_periods = ConvertToDouble(periods);

                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("EFFRR").Run(new object[] { v_apr, v_periods });

                //返回值
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<VARIANCE TO CORRELATIONS>>计算相关性ExpSigma (or ExpCorrC) = cov2corr(expCovariance)
        /// </summary>
        /// <param name="expCovariance">样本协方差矩阵</param>
        /// <param name="result">0-标准差，1-相关系数</param>
        public static object cov2corr(object expCovariance, object result)
        {
            try
            {
                //协方差矩阵
                double[,] v_expCovariance = ToTwoDimensionsDouble(expCovariance);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("COV2CORR").Run(new object[] { v_expCovariance });
                // A selector of 0, or null, which Convert.ToInt16 turns into 0, returns "ExpSigma"
                // as double[]; any other value returns "ExpCorrC" as double[,]. If the entry is
                // missing or of a different type, the as-cast yields null, which goes back to the
                // caller. The calculation runs before the selector is read, so both entries are
                // produced either way.
                if (Convert.ToInt16(result) == 0)
                {
                    return hash["ExpSigma"] as double[];
                }
                else
                {
                    return hash["ExpCorrC"] as double[, ];
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Portfolio Value at Risk>>投资组合聚合风险VaR = portvrisk(expected_return,portfolio_risk,riskThreshold,portfolio_value)
        /// </summary>
        /// <param name="expected_return">预期收益</param>
        /// <param name="portfolio_risk">投资组合风险</param>
        /// <param name="riskThreshold">风险阀值</param>
        /// <param name="portfolio_value">投资组合价值</param>
        public static object portvrisk(object expected_return, object portfolio_risk, object riskThreshold, object portfolio_value)
        {
            try
            {
                // This is the prefix of the numbered keys read in the loop below.
                string v_result = "ValueAtRisk";
                //预期收益
                double[] v_expected_return = TwoDimensionsToOneToDouble(expected_return);
                //投资组合风险
                double[] v_portfolio_risk = TwoDimensionsToOneToDouble(portfolio_risk);
                double[] v_riskThreshold = null;
                // riskThreshold and portfolio_value are optional. Each one omitted stays null in
                // its slot, and each one given is flattened to a double array like the first two
                // inputs.
                if (!riskThreshold.GetType().Name.Equals("ExcelMissing"))
                {
                    v_riskThreshold = TwoDimensionsToOneToDouble(riskThreshold);
                }
                //投资组合价值
                double[] v_portfolio_value = null;
                if (!portfolio_value.GetType().Name.Equals("ExcelMissing"))
                {
                    v_portfolio_value = TwoDimensionsToOneToDouble(portfolio_value);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("PORTVRISK").Run(new object[] { v_expected_return, v_portfolio_risk, v_riskThreshold, v_portfolio_value });

                List<double> lV = new List<double>();
                for (int i = 0; i < hash.Count; i++)
                {
                    lV.Add(Convert.ToDouble(hash[v_result + (i + 1)]));
                }
                // The values come back as a one-dimensional double array, in key-number order,
                // rather than as a single decimal.
                return lV.ToArray();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        ///<<k-Factor Linear Model with Covariances>>多因素模型 [alpha, beta1, beta2] = CL(vreturn,benchmark,result,[risk_free])
        /// </summary>
        /// <param name="vreturn"></param>
        /// <param name="benchmark"></param>
        /// <param name="result"></param>
        /// <param name="risk_free"></param>
        public static object regCL(object vreturn, object benchmark, object result, object risk_free)
        {
            try
            {
                // α is the default key; a selector of 1 picks β1 and 2 picks β2. An omitted
                // selector or any other value, such as 3, keeps α. Hashtable string keys compare
                // by exact characters, so the Greek letters and digits must match the stored keys
                // exactly.
                string v_result = "α";
                // An omitted selector becomes 0 before it is converted, so leaving it out returns
                // the α entry.
                if (result.GetType().Name.Equals("ExcelMissing"))
                {
                    result = 0;
                }
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "β1";
                }
                else if (Convert.ToInt16(result) == 2)
                {
                    v_result = "β2";
                }


                // Both series are flattened to one-dimensional arrays, whatever the shape of the
                // ranges they come from.
                double[] v_Return = TwoDimensionsToOneToDouble(vreturn);
                double[] v_benchmark = TwoDimensionsToOneToDouble(benchmark);
                double[] v_risk_free = null;
                // risk_free is optional and stays null when omitted, otherwise it is flattened to
                // an array.
                if (!risk_free.GetType().Name.Equals("ExcelMissing"))
                {
                    v_risk_free = TwoDimensionsToOneToDouble(risk_free);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("CL").Run(new object[] { v_benchmark, v_Return, v_risk_free });
                // The arguments go to the engine benchmark first, then the return series, then
                // risk-free. The chosen entry is returned as a decimal, and an absent key gives 0.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// <<regression-based Alpha>> Alpha= portalpha(asset,benchmark,choice,result,riskFree) 
        /// </summary>
        /// <param name="asset">资产收益率</param>
        /// <param name="benchmark">基准收益率</param>
        /// <param name="choice">Measure Alpha计算方式</param>
        /// <param name="result">0-Impled Alpha 1-Residual Alpha</param>
        /// <param name="riskFree">无风险利率</param>
        /// <returns></returns>
        public static object portalpha(object asset, object benchmark, object choice, object result, object riskFree)
        {
            try
            {
                string v_result = "Alpha";
                // A selector of 1 picks "RAReturn"; anything else, including 0 or null, picks
                // "Alpha". Unlike regCL, there is no ExcelMissing check on result here.
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "RAReturn";
                }
                string[] v_choice;
                // choice maps 0 to "xs", 1 to "capm" and every other value, such as 2 or -1, to
                // "mm". Fractions are rounded first, so 0.4 counts as 0. The chosen text is
                // wrapped in a one-element string array.
                if (Convert.ToInt16(choice) == 0)
                {
                    v_choice = new string[] { "xs" };
                }
                else if (Convert.ToInt16(choice) == 1)
                {
                    v_choice = new string[] { "capm" };
                }
                else
                {
                    v_choice = new string[] { "mm" };
                }

                double[] v_asset = TwoDimensionsToOneToDouble(asset);
                double[] v_benchmark = TwoDimensionsToOneToDouble(benchmark);
                // riskFree is required here and is flattened like the two return series.
                double[] v_riskFree = TwoDimensionsToOneToDouble(riskFree);
                Hashtable hash;
                // A single risk-free value is passed as a plain double and several as the whole
                // array, so a one-cell range and a typed number reach the engine in the same form.
                if (v_riskFree.Length == 1)
                {
                    hash = RenreLin.Matlab.MatlabDepot.Factory.Create("PORTALPHA").Run(new object[] { v_asset, v_benchmark, v_riskFree[0], v_choice });
                }
                else
                {
                    hash = RenreLin.Matlab.MatlabDepot.Factory.Create("PORTALPHA").Run(new object[] { v_asset, v_benchmark, v_riskFree, v_choice });
                }
                // Element 0 of the chosen double[] entry is returned. A missing entry, or one of
                // another type, makes the as-cast null, so indexing throws NullReferenceException;
                // an empty array throws IndexOutOfRangeException.
                return (hash[v_result] as double[])[0];
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Portfolio Statistics>> PortRisk (or PortReturn) = portstats(expected_return,expected_covariance_matrix,result,weights)
        /// </summary>
        /// <param name="expected_return">预期收益</param>
        /// <param name="expected_covariance_matrix">预期协方差矩阵</param>
        /// <param name="result">0-PortRisk 1-PortReturn</param>
        /// <param name="weights">权重</param>
        public static object portstats(object expected_return, object expected_covariance_matrix, object result, object weights)
        {
            //指标计算

            try
            {
                // The default key is "PortRisk"; a selector of 1 switches to "PortReturn" and
                // every other value keeps the default.
                string v_result = "PortRisk";
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "PortReturn";
                }
                //预期收益
                double[] v_expected_return = TwoDimensionsToOneToDouble(expected_return);
                //预期协方差
                double[,] v_expected_covariance_matrix = ToTwoDimensionsDouble(expected_covariance_matrix);
                //权重
                double[] v_weights = null;
                // Weights are optional; when omitted, null fills their slot in the argument array.
                if (!weights.GetType().Name.Equals("ExcelMissing"))
                {
                    v_weights = TwoDimensionsToOneToDouble(weights);
                }

                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("PORTSTATS").Run(new object[] { v_expected_return, v_expected_covariance_matrix, v_weights });

                // The expected returns are passed as a vector and the covariance as a full matrix,
                // from ToTwoDimensionsDouble, and one scalar entry comes back as a decimal.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// 投资组合持股百分比：<<Convert Holdings to Portfolio Weights>>.[Weights]=holdings2weights(holdings,prices,budget)
        /// </summary>
        /// <param name="holdings">持股数量</param>
        /// <param name="prices">价格</param>
        /// <param name="budget">总投资金额</param>
        /// <returns>Weights</returns>
        public static object holdings2weights(object holdings, object prices, object budget)
        {
            try
            {
                string v_result = "Weights";

                //持股数量
                double[] v_holdings = TwoDimensionsToOneToDouble(holdings);
                //价格
                double[] v_prices = TwoDimensionsToOneToDouble(prices);
                //总投资金额
                double? v_budget;
                // A given budget is read as a single double.
                if (!budget.GetType().Name.Equals("ExcelMissing"))
                {
                    v_budget = ConvertToDouble(budget);
                }
                else
                {
                    // An omitted budget becomes 1 rather than null, so the engine always receives
                    // a number in that slot.
                    v_budget = 1;
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("HOLDINGS2WEIGHTS").Run(new object[] { v_holdings, v_prices, v_budget });
                // The Weights entry is read as double[,] and copied into an object[,] of the same
                // shape by ToTwoObjectDouble.
                return ToTwoObjectDouble(hash[v_result] as double[, ]);
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        /// <summary>
        /// <<Information Ratio>>信息比率 Information Ratio = inforatio(asset,benchmark)
        /// </summary>
        /// <param name="asset">资产收益</param>
        /// <param name="benchmark">基准收益</param>
        public static object inforatio(object asset, object benchmark)
        {
            try
            {
                // The key is the single word "InformationRatio", and the result is converted to a
                // decimal.
                string v_result = "InformationRatio";

                //asset
                double[] v_asset = TwoDimensionsToOneToDouble(asset);
                //benchmark
                double[] v_benchmark = TwoDimensionsToOneToDouble(benchmark);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("INFORATIO").Run(new object[] { v_asset, v_benchmark });

                // asset and benchmark are each flattened to a vector and passed in that order.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Treynor Ratio>>特雷纳比率：Treynor Ratio = treynor(return,benchmark,[risk_free])
        /// </summary>
        /// <param name="vreturn">投资收益</param>
        /// <param name="benchmark">基准收益</param>
        /// <param name="risk_free">无风险利率</param>
        public static object Treynor(object vreturn, object benchmark, object risk_free)
        {
            try
            {
                // The key contains a space, and a Hashtable lookup finds only a key with exactly
                // the same characters, space included.
                string v_result = "Treynor Ratio";
                //Return
                double[] v_Return = TwoDimensionsToOneToDouble(vreturn);
                //benchmark
                double[] v_benchmark = TwoDimensionsToOneToDouble(benchmark);
                //risk_free
                double[] v_risk_free = null;
                // An omitted risk_free stays null; a given one is flattened to an array.
                if (!risk_free.GetType().Name.Equals("ExcelMissing"))
                {
                    v_risk_free = TwoDimensionsToOneToDouble(risk_free);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("TREYNOR").Run(new object[] { v_benchmark, v_Return, v_risk_free });
                // As in regCL, the engine gets the benchmark before the return series, then the
                // risk-free array or null.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Exponentially Weighted Covariances>>指数权重统计方法 ECov（or ERet） = ewstats(return_series,result,[decayfactor])
        /// </summary>
        /// <param name="return_series">收益序列</param>
        /// <param name="result">0-收益 1-协方差矩阵</param>
        /// <param name="decayfactor">衰变因子</param>
        public static object ewstats(object return_series, object result, object decayfactor)
        {
            try
            {
                //收益序列
                double[,] v_return_series = ToTwoDimensionsDouble(return_series);
                //DecayFactor
                double? v_decayfactor = null;
                // An omitted decay factor stays null. A given one is a single double, so only one
                // value or one cell is read.
                if (!decayfactor.GetType().Name.Equals("ExcelMissing"))
                {
                    v_decayfactor = ConvertToDouble(decayfactor);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("EWSTATS").Run(new object[] { v_return_series, v_decayfactor });
                // A selector of 0 returns "ERet"; anything else returns "ECov". Either value goes
                // back as stored, with no cast, so its .NET type is whatever the calculation put
                // in the table.
                if (Convert.ToInt16(result) == 0)
                {
                    return hash["ERet"];
                }
                return hash["ECov"];
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        ///将权重转换为个股金额：<<Convert Weights to Holdings>>HOLDINGS = weights2holdings(value,weights,prices)
        /// </summary>
        /// <param name="value">总投组合总量</param>
        /// <param name="weights">权重</param>
        /// <param name="prices">价格</param>
        public static object weights2holdings(object value, object weights, object prices)
        {
            //指标计算

            try
            {
                // The "Holdings" entry is returned as stored, without conversion, so a matrix or
                // vector from the engine goes back unchanged.
                string v_result = "Holdings";
                //value
                double[] v_value = TwoDimensionsToOneToDouble(value);
                //weights
                double[] v_weights = TwoDimensionsToOneToDouble(weights);
                //prices
                double[] v_prices = TwoDimensionsToOneToDouble(prices);

                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("WEIGHTSHOLDINGS").Run(new object[] { v_value, v_weights, v_prices });

                // The calculation is requested under the name "WEIGHTSHOLDINGS". If the key is
                // absent, null is returned.
                return hash[v_result];
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Hendriksson and Treynor-Mazuy Market Timing Tests>>M^2 指标 regimteTest = HM(return,benchmark,result,[risk_free])
        /// </summary>
        /// <param name="vreturn">投资收益</param>
        /// <param name="benchmark">基准收益</param>
        /// <param name="result">返回结果</param>
        /// <param name="risk_free">无风险利率</param>
        public static object regHM(object vreturn, object benchmark, object result, object risk_free)
        {
            try
            {
                // The result keys follow regCL: 0 or an omitted selector gives α, 1 gives β1, 2
                // gives β2, and any other value also gives α.
                string v_result = "α";
                if (result.GetType().Name.Equals("ExcelMissing"))
                {
                    result = 0;
                }
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "β1";
                }
                else if (Convert.ToInt16(result) == 2)
                {
                    v_result = "β2";
                }
                //Return
                double[] v_Return = TwoDimensionsToOneToDouble(vreturn);
                //benchmark
                double[] v_benchmark = TwoDimensionsToOneToDouble(benchmark);
                //risk_free
                double[] v_risk_free;
                // This if/else has the same effect as regCL's single if: null when omitted,
                // otherwise a flattened array.
                if (risk_free.GetType().Name.Equals("ExcelMissing"))
                {
                    v_risk_free = null;
                }
                else
                {
                    v_risk_free = TwoDimensionsToOneToDouble(risk_free);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("HM").Run(new object[] { v_benchmark, v_Return, v_risk_free });
                // The engine gets benchmark, return series, then risk-free, matching regCL, and
                // the selected coefficient comes back as a decimal.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Market Timing>>Treynor and Mazuy TM = regTM(return,benchmark,[risk_free])
        /// </summary>
        /// <param name="vreturn">投资收益</param>
        /// <param name="benchmark">基准收益</param>
        /// <param name="result">返回结果</param>
        /// <param name="risk_free">无风险利率</param>
        public static object regTM(object vreturn, object benchmark, object result, object risk_free)
        {
            try
            {
                // The selection is the same as regHM and regCL, but the table comes from the "TM"
                // calculation, so the keys refer to its outputs.
                string v_result = "α";
                if (result.GetType().Name.Equals("ExcelMissing"))
                {
                    result = 0;
                }
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "β1";
                }
                else if (Convert.ToInt16(result) == 2)
                {
                    v_result = "β2";
                }
                //Return
                double[] v_Return = TwoDimensionsToOneToDouble(vreturn);
                //benchmark
                double[] v_benchmark = TwoDimensionsToOneToDouble(benchmark);
                //risk_free
                double[] v_risk_free;
                // An omitted risk_free is passed as null in the third slot.
                if (risk_free.GetType().Name.Equals("ExcelMissing"))
                {
                    v_risk_free = null;
                }
                else
                {
                    v_risk_free = TwoDimensionsToOneToDouble(risk_free);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("TM").Run(new object[] { v_benchmark, v_Return, v_risk_free });
                // An absent key yields null, which Convert.ToDecimal returns as 0 rather than an
                // error.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Tracking Error>>跟踪误差TE = te(asset,benchmark)
        /// </summary>
        /// <param name="asset">资产收益</param>
        /// <param name="benchmark">基准收益</param>
        public static object te(object asset, object benchmark)
        {
            try
            {
                // The "TE" entry is the only value read from the table.
                string v_result = "TE";
                //asset
                double[] v_asset = TwoDimensionsToOneToDouble(asset);
                //benchmark
                double[] v_benchmark = TwoDimensionsToOneToDouble(benchmark);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("TE").Run(new object[] { v_asset, v_benchmark });

                // asset then benchmark, each flattened to a vector; the scalar result comes back
                // as a decimal.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<CORRELATIONS TO VARIANCE>>ExpCovariance = corr2cov(ExpSigma,ExpCorrC)
        /// </summary>
        /// <param name="expSigma">收益率标准差</param>
        /// <param name="expCorrC">收益率相关性矩阵</param>
        public static object corr2cov(object expSigma, object expCorrC)
        {
            try
            {
                //收益率标准差
                double[] v_expSigma = TwoDimensionsToOneToDouble(expSigma);
                //收益率相关性矩阵
                double[,] v_expCorrC = ToTwoDimensionsDouble(expCorrC);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("CORR2COV").Run(new object[] { v_expSigma, v_expCorrC });
                // Sigma is flattened to a vector and the correlations stay a matrix. The
                // "ExpCovariance" entry comes back as double[,], or null if it is missing or of
                // another type.
                return hash["ExpCovariance"] as double[, ];
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Sharpe Ratio>>夏普比率：Sharpe = sharpe(return,risk_free)
        /// </summary>
        /// <param name="vreturn">投资收益</param>
        /// <param name="riskFree">无风险利率</param>
        public static object Sharpe(object vreturn, object riskFree)
        {
            try
            {

                //Return
                double[] v_Return = TwoDimensionsToOneToDouble(vreturn);
                //riskFree
                double[] v_riskFree = TwoDimensionsToOneToDouble(riskFree);
                //计算
                Hashtable hash;
                // As in portalpha, a single risk-free value is passed as a plain double and
                // several as an array, so a scalar and a one-cell range give the same call.
                if (v_riskFree.Length == 1)
                {
                    hash = RenreLin.Matlab.MatlabDepot.Factory.Create("SHARPE").Run(new object[] { v_Return, v_riskFree[0] });
                }
                else
                {
                    hash = RenreLin.Matlab.MatlabDepot.Factory.Create("SHARPE").Run(new object[] { v_Return, v_riskFree });
                }
                // The "Sharpe" entry is returned as a decimal; a NaN or infinite ratio makes
                // Convert.ToDecimal throw OverflowException.
                return Convert.ToDecimal(hash["Sharpe"]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Yield to Maturity (Discount)>>折价发行的债券收益率：Y = ylddisc(Settle,Maturity,Par,Price,[Basis])
        /// </summary>
        /// <param name="settlement_date">结算日期</param>
        /// <param name="maturity_date">到期日期</param>
        /// <param name="par_value">票面价值</param>
        /// <param name="price">价格</param>
        /// <param name="basis">Basis选项</param>
        public static object ylddisc(object settlement_date, object maturity_date, object par_value, object price, object basis)
        {
            try
            {
                string v_result = "Y";
                //settlement_date
                DateTime v_settlement_date;
                // Text dates parse with Convert.ToDateTime under the current culture. Anything
                // else is read as an OLE Automation date via ConvertToDouble, so a cell Range
                // reads its Value2, and any value ConvertToDouble cannot read becomes 0, the zero
                // day of that scale.
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //par_value
                double v_par_value = ConvertToDouble(par_value);
                //price
                double v_price = ConvertToDouble(price);
                //basis
                double? v_basis = null;
                // The basis is converted here and, when given, passed to the engine below.
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("YLDDISC").Run(new object[] { v_settlement_date, TwoDimensionsToOneToDateTime(v_maturity_date.ToString()), TwoDimensionsToOneToDouble(v_par_value), TwoDimensionsToOneToDouble(v_price), (v_basis.HasValue ? TwoDimensionsToOneToDouble(v_basis) : null) });
                // Settlement reaches the engine as a plain DateTime, but maturity, par, price and
                // a given basis are wrapped in one-element arrays. Maturity is formatted with
                // ToString and parsed back, which keeps it to the second under the same culture,
                // and the doubles box to Double and take the single-value branch. An omitted basis
                // is null. The "Y" entry returns as double[], or null if it is of another type.
                return hash[v_result] as double[];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Bond Price from Coupon Rate>>短期国库券价格=P = prtbill(Settle,Maturity,[Par,Coupon])
        /// </summary>
        /// <param name="settlement_date">结算日期</param>
        /// <param name="maturity_date">到期日期</param>
        /// <param name="par_value">票面价值</param>
        /// <param name="coupon_rate">票面利率</param>
        public static object prtbill(object settlement_date, object maturity_date, object par_value, object coupon_rate)
        {
            try
            {
                string v_result = "P";
                //settlement_date
                DateTime v_settlement_date;
                // Dates use the same rule as ylddisc: text parses under the current culture and
                // everything else is read as an OLE Automation date.
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //par_value
                double v_par_value = ConvertToDouble(par_value);
                //coupon_rate
                double v_coupon_rate = ConvertToDouble(coupon_rate);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("PRTBILL").Run(new object[] { v_settlement_date, v_maturity_date, v_par_value, v_coupon_rate });
                // All four inputs go to the engine as plain scalars, with no array wrapping, and
                // the "P" entry comes back as double[] or null.
                return hash[v_result] as double[];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Yield to Maturity (Bill Price)>>短期国库券收益率:Y = yldtbill(Settle,Maturity,Par,Price)
        /// </summary>
        /// <param name="settlement_date">结算日期</param>
        /// <param name="maturity_date">到期日期</param>
        /// <param name="par_value">票面价值</param>
        /// <param name="price">价格</param>
        public static object yldtbill(object settlement_date, object maturity_date, object par_value, object price)
        {
            //指标计算

            try
            {
                // Only the "Y" entry is read; there is no optional basis for this calculation.
                string v_result = "Y";
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //par_value
                double v_par_value = ConvertToDouble(par_value);
                //price
                double v_price = ConvertToDouble(price);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("YLDTBILL").Run(new object[] { v_settlement_date, TwoDimensionsToOneToDateTime(v_maturity_date.ToString()), TwoDimensionsToOneToDouble(v_par_value), TwoDimensionsToOneToDouble(v_price) });
                // Arguments are wrapped as in ylddisc: settlement is a plain DateTime, while
                // maturity, par and price are one-element arrays.
                return hash[v_result] as double[];
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Accrued Interest Between Coupon Dates (Discount)>>债券计息期内的利息EM：int = acrudisc(Settle,Maturity,Par,Discount,[Period,Basis])
        /// </summary>
        /// <param name="settlement_date">结算日期</param>
        /// <param name="maturity_date">到期日</param>
        /// <param name="par_value">票面价值</param>
        /// <param name="discount_rate">利率</param>
        /// <param name="period">支付周期</param>
        /// <param name="basis">支付周期选项</param>
        public static object acrudisc(object settlement_date, object maturity_date, object par_value, object discount_rate, object period, object basis)
        {
            try
            {
                // The key is "Int" with a capital I; acrubond reads "int" instead, and Hashtable's
                // default comparison is case-sensitive.
                string v_result = "Int";
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //par_value
                double v_par_value = ConvertToDouble(par_value);
                //discount_rate
                double v_discount_rate = ConvertToDouble(discount_rate);
                //period
                double? v_period = null;
                // period and basis are optional nullable doubles: an omitted one is null, and a
                // given one boxes to Double in the argument array.
                if (!period.GetType().Name.Equals("ExcelMissing"))
                {
                    v_period = ConvertToDouble(period);
                }
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("ACRUDISC").Run(new object[] { v_settlement_date, v_maturity_date, v_par_value, v_discount_rate, v_period, v_basis });
                // All six values are passed as scalars or nullable scalars, and the "Int" entry
                // returns as double[] or null.
                return hash[v_result] as double[];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Accrued Interest Within Coupon Dates>>债券计息期内的利息EM：int = acrubond(IssueDate,Settle,NextCouponDate,Par,Coupon,[Period,Basis,EndMonthRule])
        /// </summary>
        /// <param name="issue_date">发行日</param>
        /// <param name="settlement_date">结算日</param>
        /// <param name="next_coupon_date">下一个结算日</param>
        /// <param name="par_value">票面价值</param>
        /// <param name="coupon_rate">票面利率</param>
        /// <param name="period">支付周期</param>
        /// <param name="basis">支付周期选项</param>
        public static object acrubond(object issue_date, object settlement_date, object next_coupon_date, object par_value, object coupon_rate, object period, object basis)
        {
            try
            {
                // The key is lowercase "int", unlike acrudisc's "Int", and the default Hashtable
                // lookup is case-sensitive.
                string v_result = "int";
                //issue_date
                DateTime v_issue_date;
                // Three dates are converted with the same rule: culture-dependent text parsing,
                // otherwise an OLE Automation date number.
                if (issue_date.GetType().Name.Equals("String"))
                {
                    v_issue_date = Convert.ToDateTime(issue_date);
                }
                else
                {
                    v_issue_date = DateTime.FromOADate(ConvertToDouble(issue_date));
                }
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //next_coupon_date
                DateTime v_next_coupon_date;
                if (next_coupon_date.GetType().Name.Equals("String"))
                {
                    v_next_coupon_date = Convert.ToDateTime(next_coupon_date);
                }
                else
                {
                    v_next_coupon_date = DateTime.FromOADate(ConvertToDouble(next_coupon_date));
                }
                //par_value
                double v_par_value = ConvertToDouble(par_value);
                //coupon_rate
                double v_coupon_rate = ConvertToDouble(coupon_rate);
                //period
                double? v_period = null;
                if (!period.GetType().Name.Equals("ExcelMissing"))
                {
                    v_period = ConvertToDouble(period);
                }
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("ACRUBOND").Run(new object[] { v_issue_date, v_settlement_date, v_next_coupon_date, v_par_value, TwoDimensionsToOneToDouble(v_coupon_rate), v_period, v_basis });
                // Only the coupon rate is wrapped into a one-element array; the other values go as
                // scalars. The entry is cast directly to double?[], so another type throws
                // InvalidCastException. Element 0 is returned, and if it is null the caller gets
                // null.
                return ((double?[])hash[v_result])[0];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Bond Price from Discount Rate>>折价发行的债券：P = prdisc(Settle,Maturity,Par,Discount,[Basis])
        /// </summary>
        /// <param name="settlement_date">结算日</param>
        /// <param name="maturity_date">到期日</param>
        /// <param name="par_value">票面价值</param>
        /// <param name="discount_rate">利率</param>
        /// <param name="basis">基础Basis</param>
        public static object prdisc(object settlement_date, object maturity_date, object par_value, object discount_rate, object basis)
        {
            try
            {
                string v_result = "P";
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //par_value
                double v_par_value = ConvertToDouble(par_value);
                //discount_rate
                double v_discount_rate = ConvertToDouble(discount_rate);
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("PRDISC").Run(new object[] { v_settlement_date, TwoDimensionsToOneToDateTime(v_maturity_date.ToString()), TwoDimensionsToOneToDouble(v_par_value), TwoDimensionsToOneToDouble(v_discount_rate), (v_basis.HasValue ? TwoDimensionsToOneToDouble(v_basis) : null) });
                // Wrapping follows ylddisc: plain settlement date, then one-element arrays for
                // maturity, par and discount rate, and for basis when given.
                return hash[v_result] as double[];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Bond Duration from Clean Price>>净价计价的债券久期：[ModDuration,YearDuration,PerDuration]= bnddurp(CleanPrice,CouponRate,Settle,Maturity,[Period,Basis,EndMonthRule]);
        /// </summary>
        /// <param name="clean_price">清洗价</param>
        /// <param name="coupon_rate">票面利率</param>
        /// <param name="settlement_date">结算日</param>
        /// <param name="maturity_date">到期日</param>
        /// <param name="result">结果</param>
        /// <param name="period">支付日期</param>
        /// <param name="basis">支付日期选项</param>
        /// <param name="endMonthRule">年度费率计算</param>
        public static object bnddurp(object clean_price, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {
            try
            {
                string v_result = "ModDuration";
                // Selector 1 picks "YearDuration", 2 picks "PerDuration", and 0 or any other value
                // keeps "ModDuration". There is no ExcelMissing check on this selector.
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "YearDuration";
                }
                else if (Convert.ToInt16(result) == 2)
                {
                    v_result = "PerDuration";
                }
                //clean_price
                double v_clean_price = ConvertToDouble(clean_price);
                //coupon_rate
                double v_coupon_rate = ConvertToDouble(coupon_rate);
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //period
                double? v_period = null;
                if (!period.GetType().Name.Equals("ExcelMissing"))
                {
                    v_period = ConvertToDouble(period);
                }
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //endMonthRule
                double? v_endMonthRule = null;
                // endMonthRule is optional like period and basis, and all three are passed as
                // nullable scalars.
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing"))
                {
                    v_endMonthRule = ConvertToDouble(endMonthRule);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BNDDURP").Run(new object[] { v_clean_price, v_coupon_rate, v_settlement_date, v_maturity_date, v_period, v_basis, v_endMonthRule });
                // The chosen duration comes back as double[,] even for a single bond, or null if
                // it is stored as another type.
                return hash[v_result] as double[, ];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Rate of Return for Treasury Bills>>国家债券的回报率["Y_n(0)"]= beytbill(Settle,Maturity,Discount)
        /// </summary>
        /// <param name="settlement_date">起息日</param>
        /// <param name="maturity_date">到期日</param>
        /// <param name="discount_rate">利率</param>
        public static object beytbill(object settlement_date, object maturity_date, object discount_rate)
        {
            try
            {
                // The key includes parentheses and must match character for character, "Y_n(0)".
                string v_result = "Y_n(0)";
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //discount_rate
                double v_discount_rate = ConvertToDouble(discount_rate);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BEYTBILL").Run(new object[] { v_settlement_date, TwoDimensionsToOneToDateTime(v_maturity_date.ToString()), TwoDimensionsToOneToDouble(v_discount_rate) });
                // Maturity is round-tripped through its current-culture text into a one-element
                // DateTime array, and the discount rate is wrapped as a one-element double array.
                return hash[v_result] as double[];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Simple Interest: The Discount Rate>>折价时的利率:Discount = discrate(Settle,Maturity,Price,Redemption,[Basis])
        /// </summary>
        public static object discrate(object settlement_date, object maturity_date, object par_value, object price, object basis)
        {
            try
            {
                // The "D" key is read from the DISCRATE calculation.
                string v_result = "D";
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //par_value
                double v_par_value = ConvertToDouble(par_value);
                //price
                double v_price = ConvertToDouble(price);
                //basis
                double? v_basis = null;
                // An omitted basis is null in the last slot.
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("DISCRATE").Run(new object[] { v_settlement_date, v_maturity_date, v_price, v_par_value, v_basis });
                // The engine receives price before par value, the reverse of this method's
                // parameter order, then the nullable basis.
                return hash[v_result] as double[];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Yield to Maturity (Periodic)>>债券收益率Y = yldmat(Settle,Maturity,Issue,Price,Par,CouponRate,[Basis])
        /// </summary>
        /// <param name="settlement_date">结算日</param>
        /// <param name="maturity_date">到期日</param>
        /// <param name="issue_date"></param>
        /// <param name="price"></param>
        /// <param name="par_value"></param>
        /// <param name="coupon_rate"></param>
        /// <param name="basis"></param>
        /// <returns></returns>
        public static object yldmat(object settlement_date, object maturity_date, object issue_date, object price, object par_value, object coupon_rate, object basis)
        {
            try
            {
                // Only the "Y" entry is returned, as double[] or null.
                string v_result = "Y";
                //issue_date
                DateTime v_issue_date;
                // The issue date is converted first here, but the engine receives settlement,
                // maturity and issue in that order.
                if (issue_date.GetType().Name.Equals("String"))
                {
                    v_issue_date = Convert.ToDateTime(issue_date);
                }
                else
                {
                    v_issue_date = DateTime.FromOADate(ConvertToDouble(issue_date));
                }
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //price
                double v_price = ConvertToDouble(price);
                //par_value
                double v_par_value = ConvertToDouble(par_value);
                //coupon_rate
                double v_coupon_rate = ConvertToDouble(coupon_rate);
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("YLDMAT").Run(new object[] { v_settlement_date, TwoDimensionsToOneToDateTime(v_maturity_date.ToString()), TwoDimensionsToOneToDateTime(v_issue_date.ToString()), TwoDimensionsToOneToDouble(v_par_value),TwoDimensionsToOneToDouble(price),TwoDimensionsToOneToDouble(v_coupon_rate), (v_basis.HasValue ? TwoDimensionsToOneToDouble(v_basis) : null) });
                // Par value comes before price in the engine's argument list. Price is flattened
                // straight from the original argument through TwoDimensionsToOneToDouble, so a
                // Range of several prices reaches the engine as several values, while par, coupon
                // and basis are one-element arrays and the dates are round-tripped through text.
                return hash[v_result] as double[];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Bond Duration from Yield>>按收益计算的债券久期:[ModDuration,YearDuration,PerDuration]=bnddury(Yield,CouponRate,Settle,Maturity,[Period,Basis,EndMonthRule])
        /// </summary>
        /// <param name="yield"></param>
        /// <param name="coupon_rate"></param>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="result"></param>
        /// <param name="period"></param>
        /// <param name="basis"></param>
        /// <param name="endMonthRule"></param>
        /// <returns></returns>
        public static object bnddury(object yield, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {
            try
            {
                string v_result = "ModDuration";
                // The same duration selector as bnddurp: 1 gives "YearDuration", 2 gives
                // "PerDuration", anything else gives "ModDuration".
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "YearDuration";
                }
                else if (Convert.ToInt16(result) == 2)
                {
                    v_result = "PerDuration";
                }
                //yield
                double v_yield = ConvertToDouble(yield);
                //coupon_rate
                double v_coupon_rate = ConvertToDouble(coupon_rate);
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //period
                double? v_period = null;
                if (!period.GetType().Name.Equals("ExcelMissing"))
                {
                    v_period = ConvertToDouble(period);
                }
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //endMonthRule
                double? v_endMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing"))
                {
                    v_endMonthRule = ConvertToDouble(endMonthRule);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BNDDURY").Run(new object[] { v_yield, v_coupon_rate, v_settlement_date, v_maturity_date, v_period, v_basis, v_endMonthRule });
                // Arguments go in the same order as bnddurp, with yield in the first slot instead
                // of clean price.
                return hash[v_result] as double[, ];
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Bond Convexity from Clean Price>> 债券价格的凸値：[YearConvexity,PerConvexity]= bndconv(Price,CouponRate,Settle,Maturity,[Period,Basis,EndMonthRule])
        /// </summary>
        /// <param name="price">债券的净价</param>
        /// <param name="coupon_rate"></param>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="result"></param>
        /// <param name="period"></param>
        /// <param name="basis"></param>
        /// <param name="endMonthRule"></param>
        /// <returns></returns>
        public static object bndconvp(object price, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {
            try
            {
                string v_result = "YearConvexity";
                // Selector 1 picks "PerConvexity"; 0 or any other value keeps "YearConvexity".
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "PerConvexity";
                }
                //clean_price
                double v_clean_price = ConvertToDouble(price);
                //coupon_rate
                double v_coupon_rate = ConvertToDouble(coupon_rate);
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //period
                double? v_period = null;
                if (!period.GetType().Name.Equals("ExcelMissing"))
                {
                    v_period = ConvertToDouble(period);
                }
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //endMonthRule
                double? v_endMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing"))
                {
                    v_endMonthRule = ConvertToDouble(endMonthRule);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BNDCONVP").Run(new object[] { v_clean_price, v_coupon_rate, v_settlement_date, v_maturity_date, v_period, v_basis, v_endMonthRule });
                // The convexity entry comes back as double[,], or null if the calculation stored
                // it as another type.
                return hash[v_result] as double[, ];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Bond Convexity from Yield>>按回报y计算的债券价格的凸値[YearConvexity,PerConvexity]= bndconvy(Yield,CouponRate,Settle,Maturity,[Period,Basis,Endmonthrule])
        /// </summary>
        /// <param name="yield"></param>
        /// <param name="coupon_rate"></param>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="result"></param>
        /// <param name="period"></param>
        /// <param name="basis"></param>
        /// <param name="endMonthRule"></param>
        /// <returns></returns>
        public static object bndconvy(object yield, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {
            try
            {
                string v_result = "YearConvexity";
                // This uses the same convexity selector as bndconvp, but the first input is a
                // yield rather than a price.
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "PerConvexity";
                }
                //yield
                double v_yield = ConvertToDouble(yield);
                //coupon_rate
                double v_coupon_rate = ConvertToDouble(coupon_rate);
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //period
                double? v_period = null;
                if (!period.GetType().Name.Equals("ExcelMissing"))
                {
                    v_period = ConvertToDouble(period);
                }
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //endMonthRule
                double? v_endMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing"))
                {
                    v_endMonthRule = ConvertToDouble(endMonthRule);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BNDCONVY").Run(new object[] { v_yield, v_coupon_rate, v_settlement_date, v_maturity_date, v_period, v_basis, v_endMonthRule });
                // The argument layout matches bndconvp: four scalars and dates followed by three
                // nullable options.
                return hash[v_result] as double[, ];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Price and Accrued Interest Given Bond Yield>>收益已知时的债券价格[Price,AccruedInt]= bndprice(Yield,CouponRate,Settle,Maturity,[Period,Basis,EndMonthRule])
        /// </summary>
        /// <param name="yield"></param>
        /// <param name="coupon_rate"></param>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="result"></param>
        /// <param name="period"></param>
        /// <param name="basis"></param>
        /// <param name="endMonthRule"></param>
        /// <returns></returns>
        public static object bndprice(object yield, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {
            try
            {
                //yield
                double v_yield = ConvertToDouble(yield);
                //coupon_rate
                double v_coupon_rate = ConvertToDouble(coupon_rate);
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //period
                double? v_period = null;
                if (!period.GetType().Name.Equals("ExcelMissing"))
                {
                    v_period = ConvertToDouble(period);
                }
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //endMonthRule
                double? v_endMonthRule = null;
                // Unlike period and basis, which are wrapped into one-element arrays when given,
                // endMonthRule goes to the engine as a bare nullable double.
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing"))
                {
                    v_endMonthRule = ConvertToDouble(endMonthRule);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BNDPRICE").Run(new object[] { TwoDimensionsToOneToDouble(v_yield), TwoDimensionsToOneToDouble(v_coupon_rate), v_settlement_date, TwoDimensionsToOneToDateTime(v_maturity_date.ToString()), (v_period.HasValue ? TwoDimensionsToOneToDouble(v_period) : null), (v_basis.HasValue ? TwoDimensionsToOneToDouble(v_basis) : null), v_endMonthRule });
                // A selector of 0 returns the "Price" entry as double[]; any other value returns
                // the accrued interest. Null converts to 0, so it also selects Price.
                if (Convert.ToInt16(result) == 0)
                {
                    return hash["Price"] as double[];
                }
                else
                {
                    List<double> list = new List<double>();
                    // The "AccruedInt" entry must be a double?[], otherwise the as-cast gives null
                    // and the foreach throws. Null elements are dropped, so {1.2, null, 0.8}
                    // becomes {1.2, 0.8} and later values move up one place.
                    foreach (double? d in hash["AccruedInt"] as double?[])
                    {
                        if (d != null)
                        {
                            // Each non-null d boxes to Double, so ConvertToDouble formats it and
                            // parses it back before it is added.
                            list.Add(ConvertToDouble(d));
                        }
                    }
                    return list.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Yield to Maturity (Periodic)>>基于年分息，定期付款或者任意的时段的债券的到期收益:[Yield]= bndyield(CleanPrice,CouponRate,Settle,Maturity,[Period,Basis,EndMonthRule])
        /// </summary>
        /// <param name="clean_price"></param>
        /// <param name="coupon_rate"></param>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="result"></param>
        /// <param name="period"></param>
        /// <param name="basis"></param>
        /// <param name="endMonthRule"></param>
        /// <returns></returns>
        public static object bndyield(object clean_price, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {
            try
            {
                string v_result = "Yield";
                // Selector 1 returns "Iterations" instead of "Yield"; any other value returns the
                // yield.
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "Iterations";
                }
                //clean_price
                double v_clean_price = ConvertToDouble(clean_price);
                //coupon_rate
                double v_coupon_rate = ConvertToDouble(coupon_rate);
                //settlement_date
                DateTime v_settlement_date;
                if (settlement_date.GetType().Name.Equals("String"))
                {
                    v_settlement_date = Convert.ToDateTime(settlement_date);
                }
                else
                {
                    v_settlement_date = DateTime.FromOADate(ConvertToDouble(settlement_date));
                }
                //maturity_date
                DateTime v_maturity_date;
                if (maturity_date.GetType().Name.Equals("String"))
                {
                    v_maturity_date = Convert.ToDateTime(maturity_date);
                }
                else
                {
                    v_maturity_date = DateTime.FromOADate(ConvertToDouble(maturity_date));
                }
                //period
                double? v_period = null;
                if (!period.GetType().Name.Equals("ExcelMissing"))
                {
                    v_period = ConvertToDouble(period);
                }
                //basis
                double? v_basis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing"))
                {
                    v_basis = ConvertToDouble(basis);
                }
                //endMonthRule
                double? v_endMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing"))
                {
                    v_endMonthRule = ConvertToDouble(endMonthRule);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BNDYIELD").Run(new object[] { v_clean_price, v_coupon_rate, v_settlement_date, v_maturity_date, v_period, v_basis, v_endMonthRule });
                // The entry comes back as double[], or null if it is stored as another type.
                return hash[v_result] as double[];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Option Sensitivity to Volatility>>价格敏感性：Vega = blsvega(price,strike, rate, time, volatility,[yield])
        /// </summary>
        /// <param name="price">市场价格</param>
        /// <param name="strike">执行价格</param>
        /// <param name="rate">无风险年化利率</param>
        /// <param name="time">到期前剩余时间（年）</param>
        /// <param name="volatility">年化的标准方差</param>
        /// <param name="yield">年化连续红利</param>
        public static object blsvega(object price, object strike, object rate, object time, object volatility, object yield)
        {
            try
            {
                // The only key read is "V".
                string v_result = "V";
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //volatility
                double v_volatility = ConvertToDouble(volatility);
                //yield
                double? v_yield = null;
                // An omitted yield stays null in the last slot; the other five inputs are required
                // scalars.
                if (!yield.GetType().Name.Equals("ExcelMissing"))
                {
                    v_yield = ConvertToDouble(yield);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BLSVEGA").Run(new object[] { v_price, v_strike, v_rate, v_time, v_volatility, v_yield });
                // The vega value is returned as a decimal, so a NaN or infinite result throws
                // OverflowException.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Expiration Profit>>到期收益： P = opprofit(UnderLying,Strike,Cost,Flag,Type)
        /// </summary>
        /// <param name="underline">到期的价格</param>
        /// <param name="strike">执行价格</param>
        /// <param name="cost">期权成本</param>
        /// <param name="flag">1：只有一个期权 0：没有头寸 -1：卖空</param>
        /// <param name="type">1：期权卖　0：期权买</param>
        public static object opprofit(object underline, object strike, object cost, object flag, object type)
        {
            try
            {
                // All five inputs, including the flag and type codes, go to the engine as doubles,
                // and the "P" entry comes back as a decimal.
                string v_result = "P";
                //underline
                double v_underline = ConvertToDouble(underline);
                //strike
                double v_strike = ConvertToDouble(strike);
                //cost
                double v_cost = ConvertToDouble(cost);
                //flag
                double v_flag = ConvertToDouble(flag);
                //type
                double v_type = ConvertToDouble(type);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("OPPROFIT").Run(new object[] { v_underline, v_strike, v_cost, v_flag, v_type});
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Black-Scholes Option Pricing Model>>价格：[Call,Put] = blsprice(price,strike, rate, time, volatility,[yield])
        /// </summary>
        /// <param name="price">市场价格</param>
        /// <param name="strike">执行价格</param>
        /// <param name="rate">无风险年化利率</param>
        /// <param name="time">到期前剩余时间（年）</param>
        /// <param name="volatilty">年化的标准方差</param>
        /// <param name="result">0-call 1-put</param>
        public static object blsprice(object price, object strike, object rate, object time, object volatilty, object result, object yield)
        {
            try
            {
                string v_result = "Call";
                // Selector 1 returns "Put"; 0, null or any other value returns "Call".
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "Put";
                }
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //volatility
                double v_volatility = ConvertToDouble(volatilty);
                //yield
                double? v_yield = null;
                // yield is the last parameter here, after the selector, and it goes into the sixth
                // engine slot as a nullable double.
                if (!yield.GetType().Name.Equals("ExcelMissing"))
                {
                    v_yield = ConvertToDouble(yield);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BLSPRICE").Run(new object[] { v_price, v_strike, v_rate, v_time, v_volatility, v_yield });
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Converts five required inputs to doubles and three optional settings to nullable
        /// doubles, runs "BLKIMPV" with the settings grouped in a nested object array, and returns
        /// one value from the result table as a boxed double, or null.
        /// </summary>
        public static object blkimpv(object price, object strike, object rate, object time, object vvalue, object limit, object tolerance, object vclass)
        {
            try
            {
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //value
                double v_vvalue = ConvertToDouble(vvalue);
                // Each optional setting is null when omitted and a single double when given.
                double? v_limit = null;
                if (!limit.GetType().Name.Equals("ExcelMissing"))
                {
                    v_limit = ConvertToDouble(limit);
                }
                double? v_tolerance = null;
                if (!tolerance.GetType().Name.Equals("ExcelMissing"))
                {
                    v_tolerance = ConvertToDouble(tolerance);
                }
                double? v_class = null;
                if (!vclass.GetType().Name.Equals("ExcelMissing"))
                {
                    v_class = ConvertToDouble(vclass);
                }
                //计算
                double? v_Return = null;
                // The nested array is ordered limit, null, tolerance, class; its second slot is
                // always null here, while blsimpv puts a yield there.
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BLKIMPV").Run(new object[] { v_price, v_strike, v_rate, v_time, v_vvalue, new object[] { v_limit, null, v_tolerance, v_class } });
                // The loop keeps the value of the last entry enumerated. A Hashtable does not
                // enumerate in insertion or key order, so with several entries the key of the
                // returned value is not fixed. With one entry that value is returned, and with
                // none the result stays null.
                foreach (DictionaryEntry de in hash)
                {
                    v_Return = ConvertToDouble(de.Value);
                }
                // The result is a boxed double, or null when the table had no entries.
                return v_Return;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Implied Volatility from Black-Scholes Option Premium>>隐含波动率
        /// </summary>
        /// <param name="price"></param>
        /// <param name="strike"></param>
        /// <param name="rate"></param>
        /// <param name="time"></param>
        /// <param name="vvalue"></param>
        /// <param name="limit"></param>
        /// <param name="vclass"></param>
        /// <param name="yield"></param>
        /// <param name="tolerance"></param>
        public static object blsimpv(object price, object strike, object rate, object time, object vvalue, object limit, object yield, object tolerance, object vclass)
        {
            try
            {
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //value
                double v_vvalue = ConvertToDouble(vvalue);
                // limit, yield and tolerance are each null when omitted and a single double when
                // given.
                double? v_limit = null;
                if (!limit.GetType().Name.Equals("ExcelMissing"))
                {
                    v_limit = ConvertToDouble(limit);
                }
                double? v_yield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing"))
                {
                    v_yield = ConvertToDouble(yield);
                }
                double? v_tolerance = null;
                if (!tolerance.GetType().Name.Equals("ExcelMissing"))
                {
                    v_tolerance = ConvertToDouble(tolerance);
                }
                // class starts true. Only a supplied value that Convert.ToInt32 rounds to 1, such
                // as 1 or 1.4, sets it to false, while 0, 2 or an omitted value keep it true. The
                // && stops Convert.ToInt32 from ever being called on the omitted-argument marker.
                bool v_class = true;
                if (!vclass.GetType().Name.Equals("ExcelMissing") && Convert.ToInt32(vclass) == 1)
                {
                    v_class = false;
                }
                //计算
                double? v_Return = null;
                // The nested settings are ordered limit, yield, tolerance, class, with class as a
                // bool rather than a number.
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BLSIMPV").Run(new object[] { v_price, v_strike, v_rate, v_time, v_vvalue, new object[] { v_limit, v_yield, v_tolerance, v_class } });
                // Like blkimpv, this returns the value of whichever entry is enumerated last, or
                // null for an empty table.
                foreach (DictionaryEntry de in hash)
                {
                    v_Return = ConvertToDouble(de.Value);
                }
                return v_Return;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Option Sensitivity to Updated Price>>价格敏感性：Gamma = blsgamma(price,strike, rate, time, volatility,[yield])
        /// </summary>
        /// <param name="price">市场价格</param>
        /// <param name="strike">执行价格</param>
        /// <param name="rate">无风险年化利率</param>
        /// <param name="time">到期前剩余时间（年）</param>
        /// <param name="volatility">年化的标准方差</param>
        /// <param name="yield">年化连续红利</param>
        public static object blsgamma(object price, object strike, object rate, object time, object volatility, object yield)
        {
            try
            {
                // The only key read is "G".
                string v_result = "G";
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //volatility
                double v_volatility = ConvertToDouble(volatility);
                //yield
                double? v_yield = null;
                // An omitted yield is passed as null.
                if (!yield.GetType().Name.Equals("ExcelMissing"))
                {
                    v_yield = ConvertToDouble(yield);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BLSGAMMA").Run(new object[] { v_price, v_strike, v_rate, v_time, v_volatility, v_yield });
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Option Sensitivity to Interest Rate>>价格敏感性：rho = blsrho(price,strike, rate, time, volatility,[yield])
        /// </summary>
        /// <param name="price">市场价格</param>
        /// <param name="strike">执行价格</param>
        /// <param name="rate">无风险年化利率</param>
        /// <param name="time">到期前剩余时间（年）</param>
        /// <param name="volatility">年化的标准方差</param>
        /// <param name="result">0-CallRho 1-PutRho</param>
        /// <param name="yield">年化连续红利</param>
        public static object blsrho(object price, object strike, object rate, object time, object volatility, object result, object yield)
        {
            try
            {
                // Selector 1 picks "PR"; anything else picks "CR".
                string v_result = "CR";
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "PR";
                }
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //volatility
                double v_volatility = ConvertToDouble(volatility);
                //yield
                double? v_yield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing"))
                {
                    v_yield = ConvertToDouble(yield);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BLSRHO").Run(new object[] { v_price, v_strike, v_rate, v_time, v_volatility, v_yield });
                // Only one of the two rho values is returned, converted to decimal.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Option Sensitivity to Time-to-Maturity>>价格敏感性：Theta = blstheta(price,strike, rate, time, volatility,[yield])
        /// </summary>
        /// <param name="price">市场价格</param>
        /// <param name="strike">执行价格</param>
        /// <param name="rate">无风险年化利率</param>
        /// <param name="time">到期前剩余时间（年）</param>
        /// <param name="volatility">年化的标准方差</param>
        /// <param name="result">0-CallTheta 1-PutTheta</param>
        /// <param name="yield">年化连续红利</param>
        public static object blstheta(object price, object strike, object rate, object time, object volatility, object result, object yield)
        {
            try
            {
                // Selector 1 picks "PT"; anything else picks "CT".
                string v_result = "CT";
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "PT";
                }
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //volatility
                double v_volatility = ConvertToDouble(volatility);
                //yield
                double? v_yield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing"))
                {
                    v_yield = ConvertToDouble(yield);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BLSTHETA").Run(new object[] { v_price, v_strike, v_rate, v_time, v_volatility, v_yield });
                // Only the chosen theta comes back, as a decimal.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// <<Binominal Pricing>>二项式定价:[price,options]= binprice(price,strike,rate,time,step,volatility,flag,['EuOp'],result,[yield],[dividend],[dividend_date])
        /// </summary>
        /// <param name="price">市场价格</param>
        /// <param name="strike">执行价格</param>
        /// <param name="rate">无风险年化利率</param>
        /// <param name="time">到期前剩余时间（年）</param>
        /// <param name="volatility">年化的标准方差</param>
        /// <param name="result">0-PR 1-OPT</param>
        /// <param name="yield">年化连续红利</param>
        /// <param name="step">每步的时间</param>
        /// <param name="flag">1-put or call 0-american put and call</param>
        /// <param name="dividend">分红金额</param>
        /// <param name="dividend_date">分红日</param>
        public static object binprice(object price, object strike, object rate, object time, object step, object volatility, object flag, object result, object yield, object dividend, object dividend_date)
        {
            try
            {
                // Selector 1 picks "OPT"; anything else picks "PR".
                string v_result = "PR";
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "OPT";
                }
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //volatility
                double v_volatility = ConvertToDouble(volatility);
                //step
                double v_step = ConvertToDouble(step);
                //flag
                double v_flag = ConvertToDouble(flag);
                //yield
                double? v_yield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing"))
                {
                    v_yield = ConvertToDouble(yield);
                }
                //dividend
                double[] v_dividend = null;
                // Dividend amounts and dividend dates are each flattened to double arrays and left
                // null when omitted. Dates therefore arrive as OLE Automation day numbers, and a
                // date typed as text becomes 0.
                if (!dividend.GetType().Name.Equals("ExcelMissing"))
                {
                    v_dividend = TwoDimensionsToOneToDouble(dividend);
                }
                //dividend_date
                double[] v_dividend_date = null;
                if (!dividend_date.GetType().Name.Equals("ExcelMissing"))
                {
                    v_dividend_date = TwoDimensionsToOneToDouble(dividend_date);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BINPRICE").Run(new object[] { v_price, v_strike, v_rate, v_time, v_step, v_volatility, v_flag, v_yield, v_dividend, v_dividend_date });
                // Step goes before volatility, as in the parameter list. The chosen entry comes
                // back as double[,], or null if it is stored as another type.
                return hash[v_result] as double[, ];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Option Sensitivity to Current Price>>Delta：blsdelta(price,strike, rate, time, volatility, result,[yield])
        /// </summary>
        /// <param name="price">市场价格</param>
        /// <param name="strike">执行价格</param>
        /// <param name="rate">无风险年化利率</param>
        /// <param name="time">到期前剩余时间（年）</param>
        /// <param name="volatility">年化的标准方差</param>
        /// <param name="result">0-CallDelta 1-PutDelta</param>
        /// <param name="yield">年化连续红利</param>
        public static object blsdelta(object price, object strike, object rate, object time, object volatility, object result, object yield)
        {
            try
            {
                // Selector 1 picks "PD"; anything else picks "CD".
                string v_result = "CD";
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "PD";
                }
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //volatility
                double v_volatility = ConvertToDouble(volatility);
                //yield
                double? v_yield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing"))
                {
                    v_yield = ConvertToDouble(yield);
                }
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BLSDELTA").Run(new object[] { v_price, v_strike, v_rate, v_time, v_volatility, v_yield });
                // The chosen delta comes back as a decimal.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// <<Black Option Pricing Model>>价格: [Call,Put] = blkprice(Price,Strike,Rate, time, volatility)
        /// </summary>
        /// <param name="price">市场价格</param>
        /// <param name="strike">执行价格</param>
        /// <param name="rate">无风险年化利率</param>
        /// <param name="time">到期前剩余时间（年）</param>
        /// <param name="volatility">年化的标准方差</param>
        /// <param name="result">0-call 1-put</param>
        public static object blkprice(object price, object strike, object rate, object time, object volatility,object result)
        {
            try
            {
                // Selector 1 picks "Put"; anything else picks "Call". This calculation takes no
                // yield argument.
                string v_result = "Call";
                if (Convert.ToInt16(result) == 1)
                {
                    v_result = "Put";
                }
                //price
                double v_price = ConvertToDouble(price);
                //strike
                double v_strike = ConvertToDouble(strike);
                //rate
                double v_rate = ConvertToDouble(rate);
                //time
                double v_time = ConvertToDouble(time);
                //volatility
                double v_volatility = ConvertToDouble(volatility);
                //计算
                Hashtable hash = RenreLin.Matlab.MatlabDepot.Factory.Create("BLKPRICE").Run(new object[] { v_price, v_strike, v_rate, v_time, v_volatility });
                // The five scalars go to the engine in parameter order, and one price comes back
                // as a decimal.
                return Convert.ToDecimal(hash[v_result]);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// 当Excel使用类库时，加入注册函数
        /// </summary>
        /// <param name="type"></param>
        [ComRegisterFunction]
        public static void RegisterFunction(Type type)
        {
            // The ComRegisterFunction attribute makes COM registration call this method with the
            // type being registered. It creates the Programmable subkey under
            // HKEY_CLASSES_ROOT\CLSID\{guid} for that class.
            Registry.ClassesRoot.CreateSubKey(GetSubKeyName(type, "Programmable"));
            // The InprocServer32 key is opened for writing rather than created. It must already
            // exist, because OpenSubKey returns null for a missing key and the SetValue below
            // would then throw NullReferenceException.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey(GetSubKeyName(type, "InprocServer32"), true);
            // The empty name sets the key's default value, which here becomes the full path of
            // mscoree.dll in the system directory, written as a plain string.
            key.SetValue("", Environment.SystemDirectory + @"\mscoree.dll", RegistryValueKind.String);
        }
        /// <summary>
        /// 当Excel使用类库时,加入取消注册函数
        /// </summary>
        /// <param name="type"></param>
        [ComUnregisterFunction]
        public static void UnregisterFunction(Type type)
        {
            // Only the Programmable subkey is removed. Passing false means a missing key does not
            // raise an exception, so unregistering twice is harmless.
            Registry.ClassesRoot.DeleteSubKey(GetSubKeyName(type, "Programmable"), false);
        }

        /// <summary>
        /// Builds a registry path of the form CLSID\{GUID}\subKeyName from the type's GUID.
        /// </summary>
        private static string GetSubKeyName(Type type, string subKeyName)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append(@"CLSID\{");
            // Guid.ToString() gives hyphenated lowercase hex, which is uppercased here, so the
            // CLSID path is written with uppercase letters.
            s.Append(type.GUID.ToString().ToUpper());
            s.Append(@"}\");
            s.Append(subKeyName);
            return s.ToString();
        }
    }
}
