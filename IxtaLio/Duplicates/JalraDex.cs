/*
 * Exposes financial worksheet functions to Excel through COM. Each function turns its cell
 * arguments into doubles, date arrays or matrices. These arguments can be doubles, strings, Excel
 * Range COM objects, or the ExcelMissing marker for omitted optionals. The function then asks
 * Factory.Create for a named IAlgorithm, runs it, and returns one entry of the Hashtable it gets
 * back, often chosen by a numeric result selector. Private helpers flatten ranges into arrays,
 * read a range's value block into a zero-based matrix, and turn date strings or OLE Automation
 * serial numbers into DateTime. No state is shared between calls. The registration hooks add and
 * remove a Programmable key under the class's CLSID, and bndprice queries physical memory through
 * kernel32 when its calculation fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using RenreLin.Matlab.MatlabDepot;

using LanraVel;

namespace IxtaLio
{
    /// <summary>
    /// Holds static helpers and worksheet functions plus one instance function, pvvar. No member
    /// keeps fields, so calls can run in any order, and a result depends only on the arguments and
    /// on what the algorithm factory returns.
    /// </summary>
    public class JalraDex
    {

        /// <summary>
        /// Sequential layout keeps the members in declaration order, so GlobalMemoryStatus can fill
        /// them field by field through the ref parameter. Each of the eight members is a 32-bit
        /// unsigned count.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORY_INFO
        {
            /// Unsigned32
            public uint dwLength;

            /// Unsigned32
            public uint dwMemoryLoad;

            /// Unsigned32
            public uint dwTotalPhys;

            /// Unsigned32
            public uint dwAvailPhys;

            /// Unsigned32
            public uint dwTotalPageFile;

            /// Unsigned32
            public uint dwAvailPageFile;

            /// Unsigned32
            public uint dwTotalVirtual;

            /// Unsigned32
            public uint dwAvailVirtual;
        }

        /// <summary>
        /// Binds to the Win32 GlobalMemoryStatus export in kernel32. The struct is passed by
        /// reference, so the native call fills the caller's instance in place. Only the failure
        /// path of bndprice calls it.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("kernel32", EntryPoint = "GlobalMemoryStatus")]
        public static extern void GlobalMemoryStatus(
            ref MEMORY_INFO memoryInfo
        );

        //test two dimensions 
        public static object TestTwoDimension(object p)
        {
            // Ignores its argument and always returns the same 3-by-1 string array, so a caller
            // sees one column of three rows.
            return new string[3, 1] { { "1" }, { "0" }, { "2" } };
        }

        /// <summary>
        /// Builds a rows-by-columns grid of coordinate labels. With rows 2 and columns 3 the first
        /// row is (0,0) (0,1) (0,2) and the second is (1,0) (1,1) (1,2). Zero for either size gives
        /// an empty array. A negative size makes the allocation throw OverflowException.
        /// </summary>
        public static object MakeArray(int rows, int columns)
        {
            string[,] results = new string[rows, columns];

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    results[i, j] = string.Format("({0},{1})", i, j);
                }
            }
            return results;
        }

        #region private functions
        /// <summary>
        /// Flattens a numeric argument into a one-dimensional array. A boxed Double becomes a
        /// one-element array, and anything else is treated as an Excel Range whose cells are read
        /// one by one. A value of any other type makes the as-cast yield null, so the foreach
        /// throws NullReferenceException. A null argument throws at GetType.
        /// </summary>
        private static double[] TwoDimensionsToOneToDouble(object TwoDimensions)
        {
            // Compares the runtime type name instead of testing for double. A boxed double? that
            // holds a value also matches, because boxing a nullable produces a plain Double.
            // Several callers rely on this to wrap scalars such as a par value or a basis.
            if (TwoDimensions.GetType().Name.Equals("Double"))
            { return new double[] { JalraDex.ConvertToDouble(TwoDimensions) }; }
            Microsoft.Office.Interop.Excel.Range range = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            List<double> list = new List<double>();
            foreach (Microsoft.Office.Interop.Excel.Range cell in range)
            {
                // Each cell's Value2 is turned into text and parsed back. Text that does not parse
                // becomes 0, and an empty cell, whose Value2 is null, throws
                // NullReferenceException at ToString. Cells holding 1.5, abc and 3 give {1.5, 0,
                // 3}.
                list.Add(JalraDex.ConvertToDouble(cell.Value2.ToString()));
            }

            return list.ToArray();   
        }

        /// <summary>
        /// Joins a numeric argument into one pipe-separated string. A Double is converted directly,
        /// and a Range contributes each cell's Value2 followed by a pipe. An empty cell adds
        /// nothing but its separator, because concatenating null adds no text.
        /// </summary>
        private static string TwoDimensionsDoubleToOneToString(object TwoDimensions)
        {
            if (TwoDimensions.GetType().Name.Equals("Double"))
            { return Convert.ToString(TwoDimensions); }
            Microsoft.Office.Interop.Excel.Range range = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            string temp = string.Empty;
            foreach (Microsoft.Office.Interop.Excel.Range cell in range)
            {
                temp += cell.Value2 + "|";
            }

            // Trim strips every leading and trailing pipe, not just the last one. Cells 1, 2,
            // empty, empty produce 1|2||| and return 1|2. A blank first cell loses its leading
            // slot the same way, so slot positions are not kept at either end.
            return temp.Trim('|');
        }

        /// <summary>
        /// Turns a date argument into a DateTime array. A string is parsed by Convert.ToDateTime
        /// under the current culture. A Double is read as an OLE Automation serial through
        /// DateTime.FromOADate. Anything else is walked as a Range cell by cell.
        /// </summary>
        private static DateTime[] TwoDimensionsToOneToDateTime(object TwoDimensions)
        {
            if (TwoDimensions.GetType().Name.Equals("String"))
            { return new DateTime[] { Convert.ToDateTime(TwoDimensions) }; }
            else if (TwoDimensions.GetType().Name.Equals("Double"))
            { return new DateTime[] { DateTime.FromOADate(JalraDex.ConvertToDouble(TwoDimensions)) }; }
            Microsoft.Office.Interop.Excel.Range range = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            List<DateTime> list = new List<DateTime>();
            string dateType = string.Empty;
            foreach (Microsoft.Office.Interop.Excel.Range cell in range)
            {
                // Cells are sorted by the runtime type of Value2, and null gives an empty name.
                // Blank cells, booleans and other types are therefore skipped, and the result can
                // be shorter than the range. A range holding a date string, a blank and a serial
                // number yields two dates. Value2 reports dates stored in cells as serial doubles,
                // which is why the Double branch goes through FromOADate.
                dateType = cell.Value2 == null ? string.Empty : cell.Value2.GetType().Name;
                if (dateType.Equals("String")) list.Add(Convert.ToDateTime(cell.Value2));
                else if (dateType.Equals("Double")) list.Add(DateTime.FromOADate(JalraDex.ConvertToDouble(cell.Value2)));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Converts dates the same way as TwoDimensionsToOneToDateTime, but formats each one as
        /// MM/dd/yyyy and joins them with pipes. The slash in the pattern is replaced by the
        /// current culture's date separator. Unlike that method, a blank cell is not skipped: its
        /// null Value2 throws at GetType, while a cell of a type other than String or Double is
        /// simply left out.
        /// </summary>
        private static string TwoDimensionsDatetimeToOneToString(object TwoDimensions)
        {
            if (TwoDimensions.GetType().Name.Equals("String"))
            { return Convert.ToDateTime(TwoDimensions).ToString("MM/dd/yyyy"); }
            else if (TwoDimensions.GetType().Name.Equals("Double"))
            {  return DateTime.FromOADate(JalraDex.ConvertToDouble(TwoDimensions)).ToString("MM/dd/yyyy");}
            Microsoft.Office.Interop.Excel.Range range = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            string temp = string.Empty;
            string dateType = string.Empty;
            foreach (Microsoft.Office.Interop.Excel.Range cell in range)
            {
                dateType = cell.Value2.GetType().Name;
                if (dateType.Equals("String")) temp += Convert.ToDateTime(cell.Value2).ToString("MM/dd/yyyy") + "|";
                else if (dateType.Equals("Double")) temp += DateTime.FromOADate(JalraDex.ConvertToDouble(cell.Value2)).ToString("MM/dd/yyyy") + "|";
            }

            // Trims at both ends like the numeric joiner, so a single date comes back without any
            // separator.
            return temp.Trim('|');
        }

        /// <summary>
        /// Returns the same string as TwoDimensionsDoubleToOneToString for the same input. A Double
        /// is converted as is, and a Range is joined cell by cell with pipes and trimmed at both
        /// ends.
        /// </summary>
        private static string ToTwoDimensionsDoubleToString(object TwoDimensions)
        {
            if (TwoDimensions.GetType().Name.Equals("Double"))
            { return Convert.ToString(TwoDimensions); }
            Microsoft.Office.Interop.Excel.Range range = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            string temp = string.Empty;
            foreach (Microsoft.Office.Interop.Excel.Range cell in range)
            {
                temp += cell.Value2 + "|";
            }

            return temp.Trim('|');
        }

        /// <summary>
        /// Copies a double matrix into an object matrix of the same shape, boxing each element, so
        /// a result can be handed back to Excel as object[,]. A 2-by-3 input gives a 2-by-3 output,
        /// with element [1,2] taken from source [1,2]. A null source throws at GetLength.
        /// </summary>
        private static object[,] ToTwoObjectDouble(double[,] sorce)
        {
            object[,] result = new object[sorce.GetLength(0), sorce.GetLength(1)];

            for (int i = 0; i < sorce.GetLength(0); i++)
            {
                for (int j = 0; j < sorce.GetLength(1); j++)
                {
                    result[i, j] = sorce[i, j];
                }
            }

            return result;
        }


        /// <summary>
        /// Reads a numeric argument into a zero-based double matrix. A Double becomes a 1-by-1
        /// matrix. Otherwise the argument is read as a Range, and its whole value block is fetched
        /// in one get_Value call rather than cell by cell.
        /// </summary>
        private static double[,] ToTwoDimensionsDouble(object TwoDimensions)
        {
            if (TwoDimensions.GetType().Name.Equals("Double"))
            { double[,] check = new double[1, 1]; check[0, 0] = JalraDex.ConvertToDouble(TwoDimensions); return check; }
            Microsoft.Office.Interop.Excel.Range dataRange = TwoDimensions as Microsoft.Office.Interop.Excel.Range;
            // get_Value with Missing.Value returns the block as an object[,] whose indexes start
            // at 1. That is why GetUpperBound gives the row and column counts directly. The cast
            // needs a range of more than one cell, since a single cell comes back as a scalar.
            object[,] data = (object[,])dataRange.get_Value(Missing.Value);
            long RangeRows = data.GetUpperBound(0);
            long RangeColumns = data.GetUpperBound(1);

            // For a 3-by-2 range the upper bounds are 3 and 2, so the matrix is [3,2]. Source cell
            // data[1,1] lands in [0,0] and data[3,2] in [2,1]. The i+1 and j+1 offsets convert
            // between the one-based and zero-based indexes.
            double[,] rangeValues = new double[RangeRows, RangeColumns];

            for (long i = 0; i < RangeRows; i++)
                for (long j = 0; j < RangeColumns; j++)
                    rangeValues[i, j] = JalraDex.ConvertToDouble(data[i + 1, j + 1].ToString());
            return rangeValues;
        }

        /// <summary>
        /// Converts a DataTable into a row-major object matrix, with one row per DataRow and one
        /// column per DataColumn in table order. A null table or one with no rows returns null
        /// rather than an empty matrix. Values are copied as stored, so a null field arrives as
        /// DBNull.Value.
        /// </summary>
        private static object ConvertToObjectArray(System.Data.DataTable dt)
        {
            if (dt == null || dt.Rows.Count == 0) return null;
            //建立一個object的二位陣列 來存放表格的數值
            object[,] objArray = new object[dt.Rows.Count, dt.Columns.Count];
            int r = 0;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                int c = 0;
                foreach (System.Data.DataColumn dc in dt.Columns)
                {
                    objArray[r, c] = dr[dc];
                    c++;
                }
                r++;
            }

            return objArray;
        }
        #endregion

        #region publi function
        /// <summary>
        /// Scalar converter used by the worksheet functions, branching on the runtime type name.
        /// Strings are parsed. Double and any type whose name contains Int, such as Int32 or
        /// UInt16, are printed and parsed back. A COM object whose type name contains ComObject,
        /// such as the runtime's __ComObject wrapper, is cast to a Range and its Value2 parsed. Any
        /// other type, such as Decimal or Boolean, and any text that fails to parse yields 0. A
        /// null value throws at GetType.
        /// </summary>
        private static double ConvertToDouble(object value)
        {
            string type = value.GetType().Name;
            double result = 0;
            if (type.Equals("String")) double.TryParse(value.ToString(), out result);
            // This test is a separate if, not an else-if of the String test. A string never
            // matches it or the ComObject test, so the value already parsed is kept. For example,
            // '2.5' gives 2.5, and an Int32 7 goes through '7' to 7.0.
            if (type.Equals("Double") || type.Contains("Int")) double.TryParse(value.ToString(), out result);
            else if (type.Contains("ComObject")) double.TryParse(((Microsoft.Office.Interop.Excel.Range)value).Value2.ToString(), out result);
            return result;
        }
        #endregion
        #region 金融
        #region 現值

        /// <summary>
        /// Instance method, unlike the other worksheet functions, so it needs a JalraDex object to
        /// call it. Cash flows are flattened to doubles and the rate becomes a scalar. The date
        /// factors become a DateTime array only when supplied; otherwise PVVAR receives null.
        /// </summary>
        public object pvvar(object cash_flow, object rate, object date_factor)
        {
            // The catch rethrows with a bare throw, which keeps the original stack trace.
            // Conversion and algorithm exceptions therefore reach the caller unchanged, and the
            // same pattern wraps every worksheet function below.
            try
            {
                double[] dCash_flow = TwoDimensionsToOneToDouble(cash_flow);
                double dRate = JalraDex.ConvertToDouble(rate);
                DateTime[] dDate_factor = null;
                // An omitted optional argument arrives as an object whose runtime type name is
                // ExcelMissing. Comparing the name means no reference to that type is needed here.
                // The same test guards most optional arguments further down.
                if (!date_factor.GetType().Name.Equals("ExcelMissing")) dDate_factor = TwoDimensionsToOneToDateTime(date_factor);
                // Factory.Create returns an IAlgorithm for the given name. Run takes the converted
                // arguments in that algorithm's order and returns a Hashtable of named results,
                // from which one entry is read.
                IAlgorithm pv = Factory.Create("PVVAR");//建立計算物件
                Hashtable pvresult = pv.Run(dCash_flow, dRate, dDate_factor);
                // A missing PV key makes the lookup yield null, and Convert.ToDecimal(null)
                // returns 0 rather than throwing. This holds for every decimal-returning function
                // below.
                return Convert.ToDecimal(pvresult["PV"]);
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 現金流量折現現值與修正折現值與債券存續期間
        public static object cfdur(object cashflow, object yield, object result)
        {
            try
            {
                // An omitted selector becomes 0 before conversion. Only 1 selects MD, and every
                // other number, including 0 and 2, selects D. Convert.ToInt16 rounds a double to
                // the nearest integer with ties to even, so 0.6 becomes 1 and picks MD, while 1.5
                // becomes 2 and picks D.
                if (result.GetType().Name.Equals("ExcelMissing")) result = 0;
                string resulttype = "D"; if (Convert.ToInt16(result) == 1) resulttype = "MD";
                double[] dcashflow = TwoDimensionsToOneToDouble(cashflow);
                double dyield = JalraDex.ConvertToDouble(yield);


                IAlgorithm cfdur = Factory.Create("CFDUR");
                // CFDUR gets the flattened cash flows and the scalar yield. Only the entry named
                // by resulttype, D or MD, is returned.
                Hashtable hresult = cfdur.Run(dcashflow, dyield);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 現金流量凸性
        /// <summary>
        /// Same flow as cfdur with a fixed result key: it flattens the cash flows, converts the
        /// yield, runs CFCONV and returns the CX entry as decimal. The local variable named cfdur
        /// holds the CFCONV algorithm.
        /// </summary>
        public static object cfconv(object cashflow, object yield)
        {
            try
            {
                string resulttype = "CX";
                double[] dcashflow = TwoDimensionsToOneToDouble(cashflow);
                double dyield = JalraDex.ConvertToDouble(yield);


                IAlgorithm cfdur = Factory.Create("CFCONV");
                Hashtable hresult = cfdur.Run(dcashflow, dyield);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 有效年利率與名目年利率
        /// <summary>
        /// Converts the effective rate and the period count to doubles and returns the APR entry of
        /// NOMRR. Blank or unparsable text reaches the algorithm as 0, since ConvertToDouble does
        /// not report failure.
        /// </summary>
        public static object nomrr(object epr, object periods)
        {
            try
            {
                string resulttype = "APR";
                double depr = JalraDex.ConvertToDouble(epr);
                double dperiods = JalraDex.ConvertToDouble(periods);

                IAlgorithm nomrr = Factory.Create("NOMRR");
                Hashtable hresult = nomrr.Run(depr, dperiods);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算課稅後投報率

        /// <summary>
        /// Both inputs are scalars, and a single-cell Range passed for either one is read through
        /// its Value2. The result is the R entry of TAXEDRR.
        /// </summary>
        public static object taxedrr(object vreturn, object tax)
        {

            try
            {
                string resulttype = "R";
                double dreturn = JalraDex.ConvertToDouble(vreturn);
                double dtax = JalraDex.ConvertToDouble(tax);

                IAlgorithm taxedrr = Factory.Create("TAXEDRR");
                Hashtable hresult = taxedrr.Run(dreturn, dtax);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }

        }
        #endregion

        #region 年效利率

        /// <summary>
        /// Runs the conversion opposite to nomrr: APR and periods become doubles, EFFRR runs, and
        /// its R entry comes back as decimal.
        /// </summary>
        public static object effrr(object apr, object periods)
        {

            try
            {
                string resulttype = "R";
                double dapr = JalraDex.ConvertToDouble(apr);
                double dperiods = JalraDex.ConvertToDouble(periods);

                IAlgorithm effrr = Factory.Create("EFFRR");
                Hashtable hresult = effrr.Run(dapr, dperiods);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }

        }
        #endregion

        #region 共變數矩陣與相關矩陣轉換
        /// <summary>
        /// 共變數矩陣與相關矩陣轉換
        /// </summary>
        /// <param name="expCovariance"></param>
        /// <param name="result">0 回傳標準差，其他回傳相關矩陣</param>
        /// <returns></returns>
        public static object cov2corr(object expCovariance, object result)
        {

            try
            {
                // The covariance argument must be a single Double or a multi-cell range. It is
                // read into a zero-based matrix before COV2CORR runs.
                double[,] dExpCovariance = ToTwoDimensionsDouble(expCovariance);

                IAlgorithm cov2corr = Factory.Create("COV2CORR");
                Hashtable hresult = cov2corr.Run(dExpCovariance);
                // Selector 0 returns the ExpSigma vector and any other value returns the ExpCorrC
                // matrix. The as-casts give null instead of throwing if the stored entry has a
                // different type.
                if (Convert.ToInt16(result) == 0)
                    return hresult["ExpSigma"] as double[];
                return hresult["ExpCorrC"] as double[,];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 投資組合風險值計算

        public static object portvrisk(object expected_return, object portfolio_risk, object riskThreshold, object portfolio_value)
        {

            try
            {
                // Expected returns and risks are required vectors. The threshold and portfolio
                // value are flattened only when supplied and otherwise reach PORTVRISK as null.
                string resulttype = "ValueAtRisk";
                double[] dexpected_return = TwoDimensionsToOneToDouble(expected_return);
                double[] dportfolio_risk = TwoDimensionsToOneToDouble(portfolio_risk);
                double[] dRiskThreshold = null;
                double[] dportfolio_value = null;

                if (!riskThreshold.GetType().Name.Equals("ExcelMissing")) dRiskThreshold = TwoDimensionsToOneToDouble(riskThreshold);
                if (!portfolio_value.GetType().Name.Equals("ExcelMissing")) dportfolio_value = TwoDimensionsToOneToDouble(portfolio_value);


                IAlgorithm portvrisk = Factory.Create("PORTVRISK");
                Hashtable hresult = portvrisk.Run(dexpected_return, dportfolio_risk, dRiskThreshold, dportfolio_value);

                List<double> temp = new List<double>();
                for (int i = 0; i < hresult.Count; i++)
                {
                    temp.Add(Convert.ToDouble(hresult[resulttype + (i + 1)]));
                }

                return temp.ToArray();
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算資本資產定價模型的α與β
        /// <summary>
        /// 計算資本資產定價模型的α與β
        /// </summary>
        /// <param name="vreturn"></param>
        /// <param name="benchmark"></param>
        /// <param name="result">0(預設):α；1：β1；2：β2</param>
        /// <param name="risk_free"></param>
        /// <returns></returns>
        public static object regCL(object vreturn, object benchmark, object result, object risk_free)
        {

            try
            {
                // An omitted selector or 0 gives α, 1 gives β1 and 2 gives β2, and any other
                // number falls back to α. regHM and regTM repeat this mapping.
                string resulttype = "α";
                if (result.GetType().Name.Equals("ExcelMissing")) result = 0;
                if (Convert.ToInt16(result) == 1) resulttype = "β1"; else if (Convert.ToInt16(result) == 2) resulttype = "β2";
                double[] dexpReturn = TwoDimensionsToOneToDouble(vreturn);
                double[] dbenchmark = TwoDimensionsToOneToDouble(benchmark);
                double[] dRiskFree = null;
                if (!risk_free.GetType().Name.Equals("ExcelMissing"))
                    dRiskFree = TwoDimensionsToOneToDouble(risk_free);
                IAlgorithm cl = Factory.Create("CL");
                // The algorithm takes the benchmark before the fund returns, the reverse of this
                // function's parameter order. The risk-free series is null when omitted.
                Hashtable hresult = cl.Run(dbenchmark, dexpReturn, dRiskFree);

                return Convert.ToDecimal(hresult[resulttype]);


            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算投資組合Alpha

        public static object portalpha(object asset, object benchmark, object choice, object result, object riskFree)
        {


            try
            {
                string resulttype = "Alpha";
                // A selector of 1 returns RAReturn and any other value returns Alpha.
                if (Convert.ToInt16(result) == 1) resulttype = "RAReturn";

                string[] dchoice;
                // choice picks the model code, passed as a one-element string array: 0 gives xs, 1
                // gives capm and any other number gives mm.
                if (Convert.ToInt16(choice) == 0) dchoice = new string[] { "xs" };
                else if (Convert.ToInt16(choice) == 1) dchoice = new string[] { "capm" };
                else dchoice = new string[] { "mm" };

                double[] dasset = TwoDimensionsToOneToDouble(asset);
                double[] dbenchmark = TwoDimensionsToOneToDouble(benchmark);
                double[] driskFree = TwoDimensionsToOneToDouble(riskFree);

                Hashtable pa;
                // A single risk-free cell is passed as a scalar and a longer series as an array,
                // so PORTALPHA receives a different argument shape depending on range size. One
                // cell holding 0.02 passes 0.02, while three cells pass a three-element array.
                if (driskFree.Length == 1) pa = Factory.Create("PORTALPHA").Run(dasset, dbenchmark, driskFree[0], dchoice);
                else pa = Factory.Create("PORTALPHA").Run(dasset, dbenchmark, driskFree, dchoice);

                // Returns only the first element of the chosen result array. If the entry is not a
                // double[], the as-cast yields null and the index throws NullReferenceException.
                return (pa[resulttype] as double[])[0];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算投資組合平均數與共變異數
        /// <summary>
        /// 計算投資組合平均數與共變異數
        /// </summary>
        /// <param name="expected_return"></param>
        /// <param name="expected_covariance_matrix"></param>
        /// <param name="weights"></param>
        /// <param name="result">0(預設):PortRisk；1：PortReturn</param>
        /// <returns></returns>
        public static object portstats(object expected_return, object expected_covariance_matrix, object result, object weights)
        {

            try
            {

                // A selector of 1 returns PortReturn and any other value returns PortRisk. Returns
                // are flattened to a vector and the covariance is read as a matrix. Weights are
                // optional and reach PORTSTATS as null when omitted.
                string resulttype = "PortRisk";
                if (Convert.ToInt16(result) == 1) resulttype = "PortReturn";
                double[] dexpected_return = TwoDimensionsToOneToDouble(expected_return);
                double[,] dexpected_covariance_matrix = ToTwoDimensionsDouble(expected_covariance_matrix);

                double[] dweights = null;
                if (!weights.GetType().Name.Equals("ExcelMissing")) dweights = TwoDimensionsToOneToDouble(weights);


                IAlgorithm portstats = Factory.Create("PORTSTATS");
                Hashtable hresult = portstats.Run(dexpected_return, dexpected_covariance_matrix, dweights);

                return Convert.ToDecimal(hresult[resulttype]);


            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 持有物件與資產布局的轉換
        /// <summary>
        /// 持有物件與資產布局的轉換
        /// </summary>
        /// <param name="holdings"></param>
        /// <param name="prices"></param>
        /// <param name="budget"></param>
        /// <returns></returns>
        public static object holdings2weights(object holdings, object prices, object budget)
        {

            try
            {
                string resulttype = "Weights";

                double[] dholdings = TwoDimensionsToOneToDouble(holdings);
                double[] dprices = TwoDimensionsToOneToDouble(prices);
                // An omitted budget defaults to 1 rather than null, so HOLDINGS2WEIGHTS always
                // receives a value here. A supplied budget that does not parse becomes 0.
                double? dbudget;
                if (!budget.GetType().Name.Equals("ExcelMissing")) dbudget = JalraDex.ConvertToDouble(budget);
                else dbudget = 1;


                IAlgorithm holdings2weights = Factory.Create("HOLDINGS2WEIGHTS");
                Hashtable hresult = holdings2weights.Run(dholdings, dprices, dbudget);

                // The Weights matrix is boxed into object[,] before returning. If the entry is not
                // a double[,], ToTwoObjectDouble receives null and throws at GetLength.
                return ToTwoObjectDouble(hresult[resulttype] as double[,]);
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 資訊比率
        public static object inforatio(object asset, object benchmark)
        {

            try
            {
                // Flattens both series and passes them as asset then benchmark. The
                // InformationRatio entry is returned as decimal.
                string resulttype = "InformationRatio";
                double[] dasset = TwoDimensionsToOneToDouble(asset);
                double[] dbenchmark = TwoDimensionsToOneToDouble(benchmark);

                IAlgorithm inforatio = Factory.Create("INFORATIO");
                Hashtable hresult = inforatio.Run(dasset, dbenchmark);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 崔納比率
        public static object Treynor(object vreturn, object benchmark, object risk_free)
        {

            try
            {
                // The result key contains a space. As in regCL, TREYNOR receives the benchmark
                // first, then the returns, then the optional risk-free series.
                string resulttype = "Treynor Ratio";
                double[] dreturn = TwoDimensionsToOneToDouble(vreturn);
                double[] dbenchmark = TwoDimensionsToOneToDouble(benchmark);
                double[] dRiskFree = null;
                if (!risk_free.GetType().Name.Equals("ExcelMissing"))
                    dRiskFree = TwoDimensionsToOneToDouble(risk_free);

                IAlgorithm tr = Factory.Create("TREYNOR");
                Hashtable hresult = tr.Run(dbenchmark, dreturn, dRiskFree);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 產生指數加權平均數與共變異數
        /// <summary>
        /// 產生指數加權平均數與共變異數
        /// </summary>
        /// <param name="return_series"></param>
        /// <param name="result">0(預設):ERet；其他：ECov</param>
        /// <param name="decayfactor"></param>
        /// <returns></returns>
        public static object ewstats(object return_series, object result, object decayfactor)
        {

            try
            {
                // The return series is read as a matrix. The decay factor stays null when omitted,
                // and any nonzero selector switches the returned entry from ERet to ECov. The
                // entry is returned as stored, without conversion.
                double[,] dreturn_series = ToTwoDimensionsDouble(return_series);
                double? ddecayfactor = null;
                if (!decayfactor.GetType().Name.Equals("ExcelMissing")) ddecayfactor = JalraDex.ConvertToDouble(decayfactor);
                string resulttype = "ERet";

                if (Convert.ToInt16(result) != 0) resulttype = "ECov";
                IAlgorithm ewstats = Factory.Create("EWSTATS");
                Hashtable hresult = ewstats.Run(dreturn_series, ddecayfactor);

                return hresult[resulttype];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 資產布局與持有物件的轉換
        /// <summary>
        /// 資產布局與持有物件的轉換
        /// </summary>
        /// <param name="value"></param>
        /// <param name="weights"></param>
        /// <param name="prices"></param>
        /// <returns></returns>
        public static object weights2holdings(object value, object weights, object prices)
        {

            try
            {

                // All three arguments are flattened, including value, so a scalar portfolio value
                // reaches WEIGHTSHOLDINGS as a one-element array. The Holdings entry is returned
                // uncast.
                string resulttype = "Holdings";//;返回計算總類別結果
                double[] dvalue = TwoDimensionsToOneToDouble(value);
                double[] dweights = TwoDimensionsToOneToDouble(weights);
                double[] dprices = TwoDimensionsToOneToDouble(prices);

                IAlgorithm weights2holdings = Factory.Create("WEIGHTSHOLDINGS");
                Hashtable hresult = weights2holdings.Run(dvalue, dweights, dprices);

                return hresult[resulttype];


            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算派迪曼評比指標
        /// <summary>
        /// 計算派迪曼評比指標
        /// </summary>
        /// <param name="vreturn"></param>
        /// <param name="benchmark"></param>
        /// <param name="result">0(預設):α；1：β1；2：β2</param>
        /// <param name="risk_free"></param>
        /// <returns></returns>
        public static object regHM(object vreturn, object benchmark, object result, object risk_free)
        {

            try
            {
                // Uses the same selector mapping and argument order as regCL, run through the HM
                // algorithm. The risk-free series is null when omitted.
                string resulttype = "α";
                if (result.GetType().Name.Equals("ExcelMissing")) result = 0;
                if (Convert.ToInt16(result) == 1) resulttype = "β1"; else if (Convert.ToInt16(result) == 2) resulttype = "β2";
                double[] dexpReturn = TwoDimensionsToOneToDouble(vreturn);
                double[] dbenchmark = TwoDimensionsToOneToDouble(benchmark);
                double[] dRiskFree;

                if (risk_free.GetType().Name.Equals("ExcelMissing")) dRiskFree = null; else dRiskFree = TwoDimensionsToOneToDouble(risk_free);

                IAlgorithm hm = Factory.Create("HM");
                Hashtable hresult = hm.Run(dbenchmark, dexpReturn, dRiskFree);
                return Convert.ToDecimal(hresult[resulttype]);

            }
            catch (Exception) { throw; }
        }

        #endregion

        #region 計算崔勒&摩爾評比指標
        /// <summary>
        ///  計算崔勒&摩爾評比指標
        /// </summary>
        /// <param name="vreturn"></param>
        /// <param name="benchmark"></param>
        /// <param name="result">0(預設):α；1：β1；2：β2</param>
        /// <param name="risk_free"></param>
        /// <returns></returns>
        public static object regTM(object vreturn, object benchmark, object result, object risk_free)
        {

            try
            {
                // Follows the same flow as regHM with the TM algorithm: benchmark, returns, then
                // the optional risk-free series.
                string resulttype = "α";
                if (result.GetType().Name.Equals("ExcelMissing")) result = 0;
                if (Convert.ToInt16(result) == 1) resulttype = "β1"; else if (Convert.ToInt16(result) == 2) resulttype = "β2";
                double[] dexpReturn = TwoDimensionsToOneToDouble(vreturn);
                double[] dbenchmark = TwoDimensionsToOneToDouble(benchmark);
                double[] dRiskFree;
                if (risk_free.GetType().Name.Equals("ExcelMissing")) dRiskFree = null; else dRiskFree = TwoDimensionsToOneToDouble(risk_free);

                IAlgorithm tm = Factory.Create("TM");
                Hashtable hresult = tm.Run(dbenchmark, dexpReturn, dRiskFree);
                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }

        #endregion

        #region 投資組合追蹤誤差
        public static object te(object asset, object benchmark)
        {

            try
            {
                // Flattens asset and benchmark in that order and returns the TE entry as decimal.
                string resulttype = "TE";
                double[] dasset = TwoDimensionsToOneToDouble(asset);
                double[] dbenchmark = TwoDimensionsToOneToDouble(benchmark);

                IAlgorithm TE = Factory.Create("TE");
                Hashtable hresult = TE.Run(dasset, dbenchmark);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 相關矩陣與標準差來產生共變異數矩陣
        /// <summary>
        /// 相關矩陣與標準差來產生共變異數矩陣
        /// </summary>
        /// <param name="expSigma"></param>
        /// <param name="expCorrC"></param>
        /// <returns></returns>
        public static object corr2cov(object expSigma, object expCorrC)
        {

            try
            {
                // Takes a standard-deviation vector and a correlation matrix, the shapes cov2corr
                // returns. The ExpCovariance entry is returned, or null if that entry is not a
                // double[,].
                double[] dexpSigma = TwoDimensionsToOneToDouble(expSigma);
                double[,] dexpCorrC = ToTwoDimensionsDouble(expCorrC);

                IAlgorithm corr2cov = Factory.Create("CORR2COV");
                Hashtable hresult = corr2cov.Run(dexpSigma, dexpCorrC);
                return hresult["ExpCovariance"] as double[,];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 夏普指標
        public static object Sharpe(object vreturn, object riskFree)
        {

            try
            {
                double[] dreturn = TwoDimensionsToOneToDouble(vreturn);
                double[] driskFree = TwoDimensionsToOneToDouble(riskFree);

                Hashtable sr;
                // Uses the same split as portalpha: one risk-free cell goes to SHARPE as a scalar
                // and several cells go as an array. The Sharpe entry is returned as decimal.
                if (driskFree.Length == 1) sr = Factory.Create("SHARPE").Run(dreturn, driskFree[0]);
                else sr = Factory.Create("SHARPE").Run(dreturn, driskFree);

                return Convert.ToDecimal(sr["Sharpe"]);

            }
            catch (Exception) { throw; }

        }
        #endregion

        #region 折價發行貼現債券到期收益率
        /// <summary>
        /// 折價發行貼現債券到期收益率
        /// </summary>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="par_value"></param>
        /// <param name="price"></param>
        /// <param name="basis"></param>
        /// <returns></returns>
        public static object ylddisc(object settlement_date, object maturity_date, object par_value, object price, object basis)
        {

            try
            {
                string resulttype = "Y";
                DateTime dsettlement_date;
                // A date given as text is parsed under the current culture. Any other date goes
                // through ConvertToDouble and DateTime.FromOADate, so an unparsable value becomes
                // serial 0, the OLE base day, rather than failing. A serial outside the range
                // FromOADate accepts throws ArgumentException. Every bond function below converts
                // its dates this way.
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double dpar_value = JalraDex.ConvertToDouble(par_value);
                double dprice = JalraDex.ConvertToDouble(price);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);


                IAlgorithm ylddisc = Factory.Create("YLDDISC");
                // Most inputs are rewrapped as one-element arrays. The maturity date is turned
                // into text with ToString and read back through the string branch of
                // TwoDimensionsToOneToDateTime, which relies on the current culture parsing its
                // own format and drops fractions of a second. Par value, price and a supplied
                // basis go through the Double branch. Settlement stays a single DateTime.
                Hashtable hresult = ylddisc.Run(dsettlement_date, TwoDimensionsToOneToDateTime(dmaturity_date.ToString()), TwoDimensionsToOneToDouble(dpar_value), TwoDimensionsToOneToDouble(dprice), (dbasis.HasValue ? TwoDimensionsToOneToDouble(dbasis) : null));
                // Returns the Y entry as double[], or null if the entry has another type.
                return hresult[resulttype] as double[];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算短期政府公債價格
        /// <summary>
        /// 計算短期政府公債價格
        /// </summary>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="par_value"></param>
        /// <param name="coupon_rate"></param>
        /// <returns></returns>
        public static object prtbill(object settlement_date, object maturity_date, object par_value, object coupon_rate)
        {

            try
            {
                // Unlike ylddisc, PRTBILL receives plain scalars and single DateTime values rather
                // than one-element arrays. The P entry is returned as double[].
                string resulttype = "P";

                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double dpar_value = JalraDex.ConvertToDouble(par_value);
                double dcoupon_rate = JalraDex.ConvertToDouble(coupon_rate);


                IAlgorithm ylddisc = Factory.Create("PRTBILL");
                Hashtable hresult = ylddisc.Run(dsettlement_date, dmaturity_date, dpar_value, dcoupon_rate);
                return hresult[resulttype] as double[];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算短期政府公債報酬率
        /// <summary>
        /// 計算短期政府公債報酬率
        /// </summary>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="par_value"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public static object yldtbill(object settlement_date, object maturity_date, object par_value, object price)
        {

            try
            {
                // Wraps maturity, par value and price into one-element arrays the same way as
                // ylddisc, but takes no basis argument.
                string resulttype = "Y";

                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double dpar_value = JalraDex.ConvertToDouble(par_value);
                double dprice = JalraDex.ConvertToDouble(price);


                IAlgorithm ylddisc = Factory.Create("YLDTBILL");
                Hashtable hresult = ylddisc.Run(dsettlement_date, TwoDimensionsToOneToDateTime(dmaturity_date.ToString()), TwoDimensionsToOneToDouble(dpar_value), TwoDimensionsToOneToDouble(dprice));
                return hresult[resulttype] as double[];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 貼現利率債券的應計利息
        /// <summary>
        /// 貼現利率債券的應計利息
        /// </summary>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="par_value"></param>
        /// <param name="discount_rate"></param>
        /// <param name="period"></param>
        /// <param name="basis"></param>
        /// <returns></returns>
        public static object acrudisc(object settlement_date, object maturity_date, object par_value, object discount_rate, object period, object basis)
        {

            try
            {
                // Period and basis are optional and pass through as null when omitted. All values
                // go to ACRUDISC as scalars, and the Int entry is returned as double[].
                string resulttype = "Int";

                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double dpar_value = JalraDex.ConvertToDouble(par_value);
                double ddiscount_rate = JalraDex.ConvertToDouble(discount_rate);
                double? dperiod = null;
                if (!period.GetType().Name.Equals("ExcelMissing")) dperiod = JalraDex.ConvertToDouble(period);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);


                IAlgorithm acrudisc = Factory.Create("ACRUDISC");
                Hashtable hresult = acrudisc.Run(dsettlement_date, dmaturity_date, dpar_value, ddiscount_rate, dperiod, dbasis);
                return hresult[resulttype] as double[];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算債券附息發行票息的應計利息
        /// <summary>
        /// 計算債券附息發行票息的應計利息
        /// </summary>
        /// <param name="issue_date"></param>
        /// <param name="settlement_date"></param>
        /// <param name="next_coupon_date"></param>
        /// <param name="par_value"></param>
        /// <param name="coupon_rate"></param>
        /// <param name="period"></param>
        /// <param name="basis"></param>
        /// <returns></returns>
        public static object acrubond(object issue_date, object settlement_date, object next_coupon_date, object par_value, object coupon_rate, object period, object basis)
        {

            try
            {
                // The result key is lowercase int, unlike the Int of acrudisc. Hashtable string
                // keys compare case-sensitively by default, so these are different entries.
                string resulttype = "int";

                DateTime dissue_date;
                if (issue_date.GetType().Name.Equals("String")) dissue_date = Convert.ToDateTime(issue_date);
                else dissue_date = DateTime.FromOADate(JalraDex.ConvertToDouble(issue_date));
                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dnext_coupon_date;
                if (next_coupon_date.GetType().Name.Equals("String")) dnext_coupon_date = Convert.ToDateTime(next_coupon_date);
                else dnext_coupon_date = DateTime.FromOADate(JalraDex.ConvertToDouble(next_coupon_date));
                double dpar_value = JalraDex.ConvertToDouble(par_value);
                double dcoupon_rate = JalraDex.ConvertToDouble(coupon_rate);
                double? dperiod = null;
                if (!period.GetType().Name.Equals("ExcelMissing")) dperiod = JalraDex.ConvertToDouble(period);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);


                IAlgorithm acrubond = Factory.Create("ACRUBOND");
                // Only the coupon rate is wrapped into an array; the dates and the par value stay
                // scalar.
                Hashtable hresult = acrubond.Run(dissue_date, dsettlement_date, dnext_coupon_date, dpar_value, TwoDimensionsToOneToDouble(dcoupon_rate), dperiod, dbasis);
                // The entry is cast to double?[] and its first element returned. The explicit cast
                // throws InvalidCastException for another array type, and a null first element
                // returns null to the caller.
                return ((double?[])hresult[resulttype])[0];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region  計算折現利率債券的價格	
        /// <summary>
        /// 計算折現利率債券的價格	
        /// </summary>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="par_value"></param>
        /// <param name="discount_rate"></param>
        /// <param name="basis"></param>
        /// <returns></returns>
        public static object prdisc(object settlement_date, object maturity_date, object par_value, object discount_rate, object basis)
        {

            try
            {
                // Uses the same wrapping as ylddisc: maturity makes the string round trip into a
                // one-element DateTime[], and par value, discount rate and a supplied basis become
                // one-element double arrays.
                string resulttype = "P";
                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double dpar_value = JalraDex.ConvertToDouble(par_value);
                double ddiscount_rate = JalraDex.ConvertToDouble(discount_rate);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);


                IAlgorithm prdisc = Factory.Create("PRDISC");
                Hashtable hresult = prdisc.Run(dsettlement_date, TwoDimensionsToOneToDateTime(dmaturity_date.ToString()), TwoDimensionsToOneToDouble(dpar_value), TwoDimensionsToOneToDouble(ddiscount_rate), (dbasis.HasValue ? TwoDimensionsToOneToDouble(dbasis) : null));
                return hresult[resulttype] as double[];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算附息債券的存續期間
        /// <summary>
        /// 計算附息債券的存續期間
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
        public static object bnddurp(object clean_price, object coupon_rate, object settlement_date, object maturity_date, object result,
            object period, object basis, object endMonthRule)
        {

            try
            {
                // A selector of 1 returns YearDuration and 2 returns PerDuration; 0 or any other
                // value returns ModDuration. The entry is returned as a double matrix.
                string resulttype = "ModDuration";
                if (Convert.ToInt16(result) == 1) resulttype = "YearDuration"; else if (Convert.ToInt16(result) == 2) resulttype = "PerDuration";
                double dclean_price = JalraDex.ConvertToDouble(clean_price);
                double dcoupon_rate = JalraDex.ConvertToDouble(coupon_rate);
                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double? dperiod = null;
                if (!period.GetType().Name.Equals("ExcelMissing")) dperiod = JalraDex.ConvertToDouble(period);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);
                double? dendMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing")) dendMonthRule = JalraDex.ConvertToDouble(endMonthRule);


                IAlgorithm bnddurp = Factory.Create("BNDDURP");
                // Period, basis and the end-of-month rule are each null when omitted, so BNDDURP
                // sees null for every argument left out.
                Hashtable hresult = bnddurp.Run(dclean_price, dcoupon_rate, dsettlement_date, dmaturity_date, dperiod, dbasis, dendMonthRule);
                return hresult[resulttype] as double[, ];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算短期政府公債的到期收益率
        /// <summary>
        /// 計算短期政府公債的到期收益率
        /// </summary>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="discount_rate"></param>
        /// <returns></returns>
        public static object beytbill(object settlement_date, object maturity_date, object discount_rate)
        {

            try
            {
                // The result key is the literal text Y_n(0). Maturity and discount rate are
                // wrapped into one-element arrays as in ylddisc.
                string resulttype = "Y_n(0)";

                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double ddiscount_rate = JalraDex.ConvertToDouble(discount_rate);

                IAlgorithm beytbill = Factory.Create("BEYTBILL");
                Hashtable hresult = beytbill.Run(dsettlement_date, TwoDimensionsToOneToDateTime(dmaturity_date.ToString()), TwoDimensionsToOneToDouble(ddiscount_rate));
                return hresult[resulttype] as double[];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算折現利率債券的報酬率
        /// <summary>
        /// 計算折現利率債券的報酬率
        /// </summary>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="par_value"></param>
        /// <param name="price"></param>
        /// <param name="basis"></param>
        /// <returns></returns>
        public static object discrate(object settlement_date, object maturity_date, object par_value, object price, object basis)
        {

            try
            {
                string resulttype = "D";


                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double dpar_value = JalraDex.ConvertToDouble(par_value);
                double dprice = JalraDex.ConvertToDouble(price);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);

                IAlgorithm discrate = Factory.Create("DISCRATE");
                // Run receives price before par value, the reverse of this function's parameter
                // order. The D entry comes back as double[].
                Hashtable hresult = discrate.Run(dsettlement_date, dmaturity_date, dprice, dpar_value, dbasis);
                return hresult[resulttype] as double[];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算債券到期年收益率
        /// <summary>
        /// 計算債券到期年收益率
        /// </summary>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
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
                // Issue and maturity dates each make the string round trip into one-element
                // DateTime arrays. Par value, price and coupon rate are wrapped by
                // TwoDimensionsToOneToDouble. YLDMAT takes its arguments in this order:
                // settlement, maturity, issue, par, price, coupon, basis.
                string resulttype = "Y";


                DateTime dissue_date;
                if (issue_date.GetType().Name.Equals("String")) dissue_date = Convert.ToDateTime(issue_date);
                else dissue_date = DateTime.FromOADate(JalraDex.ConvertToDouble(issue_date));
                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double dprice = JalraDex.ConvertToDouble(price);
                double dpar_value = JalraDex.ConvertToDouble(par_value);
                double dcoupon_rate = JalraDex.ConvertToDouble(coupon_rate);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);

                IAlgorithm yldmat = Factory.Create("YLDMAT");
                Hashtable hresult = yldmat.Run(dsettlement_date, TwoDimensionsToOneToDateTime(dmaturity_date.ToString()), TwoDimensionsToOneToDateTime(dissue_date.ToString()), TwoDimensionsToOneToDouble(dpar_value), TwoDimensionsToOneToDouble(price), TwoDimensionsToOneToDouble(dcoupon_rate), (dbasis.HasValue ? TwoDimensionsToOneToDouble(dbasis) : null));
                return hresult[resulttype] as double[];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算附息債券的存續期間
        /// <summary>
        /// 計算附息債券的存續期間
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
        public static object bnddury(object yield, object coupon_rate, object settlement_date, object maturity_date, object result,
            object period, object basis, object endMonthRule)
        {

            try
            {
                string resulttype = "ModDuration";
                // Same selector and optional-argument handling as bnddurp. The first input is a
                // yield rather than a clean price, and the algorithm is BNDDURY.
                if (Convert.ToInt16(result) == 1) resulttype = "YearDuration"; else if (Convert.ToInt16(result) == 2) resulttype = "PerDuration";
                double dyield = JalraDex.ConvertToDouble(yield);
                double dcoupon_rate = JalraDex.ConvertToDouble(coupon_rate);
                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double? dperiod = null;
                if (!period.GetType().Name.Equals("ExcelMissing")) dperiod = JalraDex.ConvertToDouble(period);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);
                double? dendMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing")) dendMonthRule = JalraDex.ConvertToDouble(endMonthRule);


                IAlgorithm bnddury = Factory.Create("BNDDURY");
                Hashtable hresult = bnddury.Run(dyield, dcoupon_rate, dsettlement_date, dmaturity_date, dperiod, dbasis, dendMonthRule);
                return hresult[resulttype] as double[, ];
            }
            catch (Exception) { throw; }
        }
        #endregion


        #region 計算附息債券的凸性	

        #region
        /// <summary>
        /// Computes convexity from a price. A selector of 1 returns PerConvexity and every other
        /// value returns YearConvexity. Period, basis and the end-of-month rule pass as null when
        /// omitted.
        /// </summary>
        public static object bndconvp(object price, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {

            try
            {
                string resulttype = "YearConvexity";
                if (Convert.ToInt16(result) == 1) resulttype = "PerConvexity";
                double dprice = JalraDex.ConvertToDouble(price);
                double dcoupon_rate = JalraDex.ConvertToDouble(coupon_rate);
                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double? dperiod = null;
                if (!period.GetType().Name.Equals("ExcelMissing")) dperiod = JalraDex.ConvertToDouble(period);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);
                double? dendMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing")) dendMonthRule = JalraDex.ConvertToDouble(endMonthRule);


                IAlgorithm bndconvp = Factory.Create("BNDCONVP");
                Hashtable hresult = bndconvp.Run(dprice, dcoupon_rate, dsettlement_date, dmaturity_date, dperiod, dbasis, dendMonthRule);
                return hresult[resulttype] as double[, ];
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region
        /// <summary>
        /// Yield-based counterpart of bndconvp, with the same selector and optional handling, run
        /// through BNDCONVY.
        /// </summary>
        public static object bndconvy(object yield, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {

            try
            {
                string resulttype = "YearConvexity";
                if (Convert.ToInt16(result) == 1) resulttype = "PerConvexity";
                double dyield = JalraDex.ConvertToDouble(yield);
                double dcoupon_rate = JalraDex.ConvertToDouble(coupon_rate);
                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double? dperiod = null;
                if (!period.GetType().Name.Equals("ExcelMissing")) dperiod = JalraDex.ConvertToDouble(period);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);
                double? dendMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing")) dendMonthRule = JalraDex.ConvertToDouble(endMonthRule);


                IAlgorithm bndconvy = Factory.Create("BNDCONVY");
                Hashtable hresult = bndconvy.Run(dyield, dcoupon_rate, dsettlement_date, dmaturity_date, dperiod, dbasis, dendMonthRule);
                return hresult[resulttype] as double[, ];
            }
            catch (Exception) { throw; }
        }
        #endregion


        #endregion


        #region 計算債券的價格
        /// <summary>
        /// 計算債券的價格
        /// </summary>
        /// <param name="yield"></param>
        /// <param name="coupon_rate"></param>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="result">0(預設):Price；1：AccruedInt</param>
        /// <param name="period"></param>
        /// <param name="basis"></param>
        /// <param name="endMonthRule"></param>
        /// <returns></returns>
        public static object bndprice(object yield, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {

            try
            {
                // Converts the bond inputs the same way as the duration functions. The selector is
                // read later, inside the inner try, so a selector that fails to convert also
                // passes through the memory-reading catch.
                double dyield = JalraDex.ConvertToDouble(yield);
                double dcoupon_rate = JalraDex.ConvertToDouble(coupon_rate);
                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double? dperiod = null;
                if (!period.GetType().Name.Equals("ExcelMissing")) dperiod = JalraDex.ConvertToDouble(period);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);
                double? dendMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing")) dendMonthRule = JalraDex.ConvertToDouble(endMonthRule);

                // These two locals are assigned only on the failure path below.
                long MemoryInMB;
                long AvailablePhysicalMemoryInMB;
                try
                {
                    // Yield, coupon rate, period and basis are wrapped into one-element arrays. A
                    // missing period or basis is passed to the engine as null.
                    Hashtable hresult = Factory.Create("BNDPRICE").Run(TwoDimensionsToOneToDouble(dyield), TwoDimensionsToOneToDouble(dcoupon_rate), dsettlement_date, TwoDimensionsToOneToDateTime(dmaturity_date.ToString()), (dperiod.HasValue ? TwoDimensionsToOneToDouble(dperiod) : null), (dbasis.HasValue ? TwoDimensionsToOneToDouble(dbasis) : null), dendMonthRule);

                    // Selector 0 returns the Price array as stored. Any other value returns the
                    // AccruedInt array with its null entries dropped, so positions shift: {1.5,
                    // null, 2.0} comes back as {1.5, 2.0}.
                    if (Convert.ToInt16(result) == 0)
                    {
                        return hresult["Price"] as double[];
                    }

                    List<double> temp = new List<double>();
                    foreach (double? value in hresult["AccruedInt"] as double?[])
                    {
                        if (value.HasValue)
                        {
                            // A double? that holds a value boxes to a plain Double, so
                            // ConvertToDouble takes its Double branch and round-trips the number
                            // through text.
                            temp.Add(JalraDex.ConvertToDouble(value));
                        }
                    }

                    return temp.ToArray();



                }
                catch (Exception)
                {
                    // On any failure, GlobalMemoryStatus reads total and available physical
                    // memory, and two divisions by 1024 turn bytes into megabytes. For example,
                    // 2147483648 bytes gives 2048 MB. The original exception is then rethrown
                    // unchanged.
                    JalraDex.MEMORY_INFO memoryInfo = new JalraDex.MEMORY_INFO();
                    GlobalMemoryStatus(ref memoryInfo);
                    MemoryInMB = Convert.ToInt64(memoryInfo.dwTotalPhys.ToString()) / 1024 / 1024;
                    AvailablePhysicalMemoryInMB = Convert.ToInt64(memoryInfo.dwAvailPhys.ToString()) / 1024 / 1024;

                    throw;
                }
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 計算殖利率
        /// <summary>
        /// 計算殖利率
        /// </summary>
        /// <param name="clean_price"></param>
        /// <param name="coupon_rate"></param>
        /// <param name="settlement_date"></param>
        /// <param name="maturity_date"></param>
        /// <param name="result">0(預設):Yield；1：Iterations</param>
        /// <param name="period"></param>
        /// <param name="basis"></param>
        /// <param name="endMonthRule"></param>
        /// <returns></returns>
        public static object bndyield(object clean_price, object coupon_rate, object settlement_date, object maturity_date, object result, object period, object basis, object endMonthRule)
        {

            try
            {
                // A selector of 1 returns Iterations and any other value returns Yield, both read
                // as double[]. The other conversions match bnddurp.
                string resulttype = "Yield";
                if (Convert.ToInt16(result) == 1) resulttype = "Iterations";
                double dclean_price = JalraDex.ConvertToDouble(clean_price);
                double dcoupon_rate = JalraDex.ConvertToDouble(coupon_rate);
                DateTime dsettlement_date;
                if (settlement_date.GetType().Name.Equals("String")) dsettlement_date = Convert.ToDateTime(settlement_date);
                else dsettlement_date = DateTime.FromOADate(JalraDex.ConvertToDouble(settlement_date));
                DateTime dmaturity_date;
                if (maturity_date.GetType().Name.Equals("String")) dmaturity_date = Convert.ToDateTime(maturity_date);
                else dmaturity_date = DateTime.FromOADate(JalraDex.ConvertToDouble(maturity_date));
                double? dperiod = null;
                if (!period.GetType().Name.Equals("ExcelMissing")) dperiod = JalraDex.ConvertToDouble(period);
                double? dbasis = null;
                if (!basis.GetType().Name.Equals("ExcelMissing")) dbasis = JalraDex.ConvertToDouble(basis);
                double? dendMonthRule = null;
                if (!endMonthRule.GetType().Name.Equals("ExcelMissing")) dendMonthRule = JalraDex.ConvertToDouble(endMonthRule);


                IAlgorithm bndyield = Factory.Create("BNDYIELD");
                Hashtable hresult = bndyield.Run(dclean_price, dcoupon_rate, dsettlement_date, dmaturity_date, dperiod, dbasis, dendMonthRule);
                return hresult[resulttype] as double[];
            }
            catch (Exception) { throw; }
        }
        #endregion
        #endregion

        #region 期權EXCEL
        /// <summary>
        /// 計算歐式選擇權的Vega值
        /// </summary>
        /// <param name="price"></param>
        /// <param name="strike"></param>
        /// <param name="rate"></param>
        /// <param name="time"></param>
        /// <param name="volatility"></param>
        /// <param name="yield">無分紅股票選擇權為空值</param>
        /// <returns></returns>
        public static object blsvega(object price, object strike, object rate, object time, object volatility, object yield)
        {
            try
            {
                // Takes five required scalars plus an optional yield that reaches BLSVEGA as null
                // when omitted. The V entry comes back as decimal.
                string resulttype = "V";
                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dvolatility = JalraDex.ConvertToDouble(volatility);
                double? dyield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing")) dyield = JalraDex.ConvertToDouble(yield);

                IAlgorithm blsvega = Factory.Create("BLSVEGA");
                Hashtable hresult = blsvega.Run(dprice, dstrike, drate, dtime, dvolatility, dyield);
                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 選擇權損益
        /// </summary>
        /// <param name="underline"></param>
        /// <param name="strike"></param>
        /// <param name="cost"></param>
        /// <param name="flag"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object opprofit(object underline, object strike, object cost, object flag, object type)
        {
            try
            {
                string resulttype = "P";
                double dunderline = JalraDex.ConvertToDouble(underline);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double dcost = JalraDex.ConvertToDouble(cost);
                // flag and type are read as doubles like the prices. A cell holding 1 reaches
                // OPPROFIT as 1.0, and text that does not parse reaches it as 0.0.
                double dflag = JalraDex.ConvertToDouble(flag);
                double dtype = JalraDex.ConvertToDouble(type);


                IAlgorithm opprofit = Factory.Create("OPPROFIT");
                Hashtable hresult = opprofit.Run(dunderline, dstrike, dcost, dflag, dtype);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }

        public static object blsprice(object price, object strike, object rate, object time, object volatilty, object result, object yield)
        {
            try
            {
                // A selector of 1 returns Put and any other value returns Call. An omitted yield
                // reaches BLSPRICE as null.
                string resulttype = "Call";
                if (Convert.ToInt16(result) == 1) resulttype = "Put";
                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dvolatilty = JalraDex.ConvertToDouble(volatilty);
                double? dyield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing")) dyield = JalraDex.ConvertToDouble(yield);

                IAlgorithm blsprice = Factory.Create("BLSPRICE");
                Hashtable hresult = blsprice.Run(dprice, dstrike, drate, dtime, dvolatilty, dyield);

                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 計算標的資產選擇權的隱含波動率。
        /// </summary>
        /// <param name="price"></param>
        /// <param name="strike"></param>
        /// <param name="rate"></param>
        /// <param name="time"></param>
        /// <param name="vvalue"></param>
        /// <param name="limit"></param>
        /// <param name="tolerance"></param>
        /// <param name="vclass"></param>
        /// <returns></returns>
        public static object blkimpv(object price, object strike, object rate, object time, object vvalue, object limit, object tolerance, object vclass)
        {
            try
            {

                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dvvalue = JalraDex.ConvertToDouble(vvalue);
                double? dlimit = null;
                if (!limit.GetType().Name.Equals("ExcelMissing")) dlimit = JalraDex.ConvertToDouble(limit);
                double? dtolerance = null;
                if (!tolerance.GetType().Name.Equals("ExcelMissing")) dtolerance = JalraDex.ConvertToDouble(tolerance);
                double? dvclass = null;
                if (!vclass.GetType().Name.Equals("ExcelMissing")) dvclass = JalraDex.ConvertToDouble(vclass);
                double? dresult = null;
                IAlgorithm blkimpv = Factory.Create("BLKIMPV");
                // Limit, tolerance and class go into a four-slot object array whose second slot is
                // null. blsimpv puts the yield in that slot, so both functions use the same slot
                // order.
                Hashtable hresult = blkimpv.Run(dprice, dstrike, drate, dtime, dvvalue, new object[] { dlimit, null, dtolerance, dvclass });
                // Each entry of the table is converted, and the value enumerated last is returned.
                // Hashtable enumeration order is not defined, so the result is fixed only when the
                // table holds one entry. An empty table returns null.
                foreach (System.Collections.DictionaryEntry de in hresult)
                {
                    dresult = JalraDex.ConvertToDouble(de.Value);
                }
                return dresult;
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 計算無分紅股票歐式選擇權的隱含波動率。
        /// </summary>
        /// <param name="price"></param>
        /// <param name="strike"></param>
        /// <param name="rate"></param>
        /// <param name="time"></param>
        /// <param name="vvalue"></param>
        /// <param name="limit"></param>
        /// <param name="yield"></param>
        /// <param name="tolerance"></param>
        /// <param name="vclass"></param>
        /// <returns></returns>
        public static object blsimpv(object price, object strike, object rate, object time, object vvalue, object limit, object yield, object tolerance, object vclass)
        {
            try
            {
                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dvvalue = JalraDex.ConvertToDouble(vvalue);
                double? dlimit = null;
                if (!limit.GetType().Name.Equals("ExcelMissing")) dlimit = JalraDex.ConvertToDouble(limit);
                double? dyield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing")) dyield = JalraDex.ConvertToDouble(yield);
                double? dtolerance = null;
                if (!tolerance.GetType().Name.Equals("ExcelMissing")) dtolerance = JalraDex.ConvertToDouble(tolerance);
                // The class flag starts as true and becomes false only for 1. It stays true for an
                // omitted argument or any other number, such as 0 or 2.
                Boolean dvclass = true;
                if (!vclass.GetType().Name.Equals("ExcelMissing"))
                    if (Convert.ToInt32(vclass) == 1) dvclass = false;

                double? dresult = null;
                IAlgorithm blsimpv = Factory.Create("BLSIMPV");
                Hashtable hresult = blsimpv.Run(dprice, dstrike, drate, dtime, dvvalue, new object[] { dlimit, dyield, dtolerance, dvclass });
                foreach (System.Collections.DictionaryEntry de in hresult)
                {
                    dresult = JalraDex.ConvertToDouble(de.Value);
                }
                return dresult;
            }
            catch (Exception) { throw; }
        }

        public static object blsgamma(object price, object strike, object rate, object time, object volatility, object yield)
        {
            try
            {
                // Returns the G entry, computed from the same five scalars and optional yield as
                // blsvega.
                string resulttype = "G";
                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dvolatility = JalraDex.ConvertToDouble(volatility);
                double? dyield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing")) dyield = JalraDex.ConvertToDouble(yield);

                IAlgorithm blsgamma = Factory.Create("BLSGAMMA");
                Hashtable hresult = blsgamma.Run(dprice, dstrike, drate, dtime, dvolatility, dyield);
                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }

        public static object blsrho(object price, object strike, object rate, object time, object volatility, object result, object yield)
        {
            try
            {
                // A selector of 1 returns PR and any other value returns CR. An omitted yield
                // passes as null.
                string resulttype = "CR";
                if (Convert.ToInt16(result) == 1) resulttype = "PR";
                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dvolatility = JalraDex.ConvertToDouble(volatility);
                double? dyield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing")) dyield = JalraDex.ConvertToDouble(yield);

                IAlgorithm blsrho = Factory.Create("BLSRHO");
                Hashtable hresult = blsrho.Run(dprice, dstrike, drate, dtime, dvolatility, dyield);
                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }

        public static object blstheta(object price, object strike, object rate, object time, object volatility, object result, object yield)
        {
            try
            {
                // A selector of 1 returns PT and any other value returns CT. The inputs are
                // handled as in blsrho.
                string resulttype = "CT";
                if (Convert.ToInt16(result) == 1) resulttype = "PT";
                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dvolatility = JalraDex.ConvertToDouble(volatility);
                double? dyield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing")) dyield = JalraDex.ConvertToDouble(yield);

                IAlgorithm blstheta = Factory.Create("BLSTHETA");
                Hashtable hresult = blstheta.Run(dprice, dstrike, drate, dtime, dvolatility, dyield);
                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }

        public static object binprice(object price, object strike, object rate, object time, object step, object volatility, object flag, object result, object yield, object dividend, object dividend_date)
        {
            try
            {
                // A selector of 1 returns the OPT matrix and any other value returns PR. Dividend
                // amounts and dates are flattened only when supplied. Dividend dates are read as
                // plain numbers, so date cells arrive as serial values rather than DateTime.
                string resulttype = "PR";
                if (Convert.ToInt16(result) == 1) resulttype = "OPT";
                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dstep = JalraDex.ConvertToDouble(step);
                double dvolatility = JalraDex.ConvertToDouble(volatility);
                double dflag = JalraDex.ConvertToDouble(flag);
                double? dyield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing")) dyield = JalraDex.ConvertToDouble(yield);
                double[] ddividend = null;
                if (!dividend.GetType().Name.Equals("ExcelMissing")) ddividend = TwoDimensionsToOneToDouble(dividend);
                double[] ddividend_date = null;
                if (!dividend_date.GetType().Name.Equals("ExcelMissing")) ddividend_date = TwoDimensionsToOneToDouble(dividend_date);

                IAlgorithm binprice = Factory.Create("BINPRICE");
                Hashtable hresult = binprice.Run(dprice, dstrike, drate, dtime, dstep, dvolatility, dflag, dyield, ddividend, ddividend_date);
                return hresult[resulttype] as double[, ];
            }
            catch (Exception) { throw; }
        }

        public static object blsdelta(object price, object strike, object rate, object time, object volatility, object result, object yield)
        {
            try
            {
                // A selector of 1 returns PD and any other value returns CD. An omitted yield
                // passes as null.
                string resulttype = "CD";
                if (Convert.ToInt16(result) == 1) resulttype = "PD";
                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dvolatility = JalraDex.ConvertToDouble(volatility);
                double? dyield = null;
                if (!yield.GetType().Name.Equals("ExcelMissing")) dyield = JalraDex.ConvertToDouble(yield);

                IAlgorithm blsdelta = Factory.Create("BLSDELTA");
                Hashtable hresult = blsdelta.Run(dprice, dstrike, drate, dtime, dvolatility, dyield);
                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// 計算標的資產歐式選擇權的Black 模型
        /// </summary>
        /// <param name="price"></param>
        /// <param name="strike"></param>
        /// <param name="rate"></param>
        /// <param name="time"></param>
        /// <param name="volatility"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public static object blkprice(object price, object strike, object rate, object time, object volatility, object result)
        {
            try
            {
                // A selector of 1 returns Put and any other value returns Call. Unlike blsprice,
                // this function has no yield argument.
                string resulttype = "Call";
                if (Convert.ToInt16(result) == 1) resulttype = "Put";
                double dprice = JalraDex.ConvertToDouble(price);
                double dstrike = JalraDex.ConvertToDouble(strike);
                double drate = JalraDex.ConvertToDouble(rate);
                double dtime = JalraDex.ConvertToDouble(time);
                double dvolatility = JalraDex.ConvertToDouble(volatility);

                IAlgorithm blkprice = Factory.Create("BLKPRICE");
                Hashtable hresult = blkprice.Run(dprice, dstrike, drate, dtime, dvolatility);
                return Convert.ToDecimal(hresult[resulttype]);
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region 註冊
        /// <summary>
        /// Runs during .NET COM registration of this class's type. It creates
        /// CLSID\{GUID}\Programmable under HKEY_CLASSES_ROOT, which marks the class as a
        /// programmable automation server. It then sets the default value of InprocServer32 to
        /// mscoree.dll in the system directory, so the runtime loads the class in process.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        public static void RegisterFunction(Type type)
        {
            Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(GetSubKeyName(type, "Programmable"));
            // OpenSubKey returns null when InprocServer32 does not exist, so the standard
            // registration must already have created it. Opening it writable allows SetValue to
            // replace the default value.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(GetSubKeyName(type, "InprocServer32"), true);
            key.SetValue("", System.Environment.SystemDirectory + @"\mscoree.dll", Microsoft.Win32.RegistryValueKind.String);
        }

        [System.Runtime.InteropServices.ComUnregisterFunction()]
        public static void UnregisterFunction(Type type)
        {
            // Removes only the Programmable key. Passing false makes DeleteSubKey return quietly
            // when the key is already gone, and the rest of the CLSID entry is left to the
            // standard unregistration.
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKey(GetSubKeyName(type, "Programmable"),false);
        }

        /// <summary>
        /// Builds a path under CLSID from the type's GUID, upper-cased and wrapped in braces,
        /// followed by the requested subkey, giving CLSID\{GUID}\Programmable. Registry paths are
        /// case-insensitive, so the upper-casing only affects how the path is written.
        /// </summary>
        private static string GetSubKeyName(Type type, string subKeyName)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append(@"CLSID\{");
            s.Append(type.GUID.ToString().ToUpper());
            s.Append(@"}\");
            s.Append(subKeyName);
            return s.ToString();
        }
        #endregion
    }


}
