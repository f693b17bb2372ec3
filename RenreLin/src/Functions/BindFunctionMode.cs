/*
 * Pairs an indicator with a mapped function and a display signature built from that function's
 * parameter descriptions. The static GetFuntionMode fetches the indicator from IndicatorCache by
 * ID and the function from FFMappingOperator under the ExcelData category. It then fills all four
 * properties, taking Name from the indicator and building Functionname with GetFunctionName. The
 * constructors only store the values they are given.
 */
using QuateMex.Entity;
using RenreLin.OfficeData;
using RenreLin.Cache;

namespace RenreLin.Functions
{
    public class BindFunctionMode
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string functionname;

        /// <summary>
        /// When filled by GetFuntionMode, this holds the full signature text, such as "SUM(a,b)",
        /// not the bare function name.
        /// </summary>
        public string Functionname
        {
            get { return functionname; }
            set { functionname = value; }
        }
        private Indicator current_Indicator;

        public Indicator Current_Indicator
        {
            get { return current_Indicator; }
            set { current_Indicator = value; }
        }
        private FFMappingFunction current_FFMappingFunction;

        public FFMappingFunction Current_FFMappingFunction
        {
            get { return current_FFMappingFunction; }
            set { current_FFMappingFunction = value; }
        }
        public BindFunctionMode()
        { }
        public BindFunctionMode(string name, string functionName, Indicator indicator, FFMappingFunction current_fFMappingFunction)
        {
            this.Name = name;
            this.Functionname = functionName;
            Current_Indicator = indicator;
            Current_FFMappingFunction = current_fFMappingFunction;
        }

        /// <summary>
        /// Joins each parameter's Description with commas and drops the trailing comma. For
        /// example, "SUM" with descriptions "a" and "b" gives "SUM(a,b)", and an empty array gives
        /// "SUM()".
        /// </summary>
        public static string GetFunctionName(string functionName, FFMappingFunctionParameter[] parameters)
        {
            string paraname = string.Empty;
            foreach (FFMappingFunctionParameter para in parameters)
            {
                paraname += para.Description + ",";
            }
            // Substring removes the final comma only when at least one parameter was appended;
            // otherwise the empty string is used as it is.
            return functionName + "(" + (paraname.Length > 0 ? paraname.Substring(0, paraname.Length - 1) : paraname) + ")";
        }
        /// <summary>
        /// 得到已知指标、已知函数属性
        /// </summary>
        /// <param name="funcName"></param>
        /// <param name="indictorID"></param>
        /// <returns></returns>
        public static BindFunctionMode GetFuntionMode(string funcName, string indictorID)
        {
            BindFunctionMode bind = new BindFunctionMode();
            Indicator ind = IndicatorCache.GetIndicatorByIndicatorID(indictorID);
            // The category is passed as the enum value's name string, via ToString.
            FFMappingFunction ffm = FFMappingOperator.PelrivexInstance.GetFunction(funcName, GalraNix.Globals.Category.ExcelData.ToString());
            bind.Current_Indicator = ind;
            bind.Current_FFMappingFunction = ffm;
            // Neither lookup result is checked, so if either yields null, reading IndicatorName or
            // Name throws NullReferenceException.
            bind.Name = ind.IndicatorName;
            bind.Functionname = GetFunctionName(ffm.Name, ffm.Parameters);
            return bind;
        }
    }
}
