/*
 * Pairs an indicator with a mapping function and a readable signature of that function.
 * GetFuntionMode fetches the indicator from IndicatorCache by ID and the function by name from
 * FFMappingOperator, then fills a new instance, using GetFunctionName to build the signature text.
 */
using GaldaLix;
using MelnoVanInterface;
using RenreLin.Cache;
using QuateMex.Entity;
using RenreLin.OfficeData;
using MelnoVanInterface.IndicatorManage;
using GalraNix;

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

        /// <summary>
        /// Stores the values as passed; unlike GetFuntionMode, nothing is looked up and
        /// functionName is not reformatted.
        /// </summary>
        public BindFunctionMode(string name, string functionName, Indicator indicator, FFMappingFunction current_fFMappingFunction)
        {
            this.Name = name;
            this.Functionname = functionName;
            this.Current_Indicator = indicator;
            this.Current_FFMappingFunction = current_fFMappingFunction;
        }

        /// <summary>
        /// Joins each parameter's Description with a trailing comma, then trims the last comma. For
        /// example, "Sum" with descriptions "a" and "b" accumulates "a,b," and returns "Sum(a,b)";
        /// with no parameters it returns "Sum()".
        /// </summary>
        public static string GetFunctionName(string functionName, FFMappingFunctionParameter[] parameters)
        {
            string str = string.Empty;
            FFMappingFunctionParameter[] ffParameters = parameters;
            foreach (FFMappingFunctionParameter ffParameter in ffParameters)
            {
                str +=ffParameter.Description+ ",";
            }
            return functionName + "(" + (str.Length > 0 ? str.Substring(0, str.Length - 1) : str) + ")";

        }

        public static BindFunctionMode GetFuntionMode(string funcName, string indictorID)
        {
            BindFunctionMode bindFunctionMode = new BindFunctionMode();

QuateMex.Entity.Indicator indicator = IndicatorCache.GetIndicatorByIndicatorID(indictorID);
            // The function is looked up in the Home category only, passed as the enum member's
            // name.
            FFMappingFunction ffFunction = FFMappingOperator.PelrivexInstance.GetFunction(funcName, GalraNix.Globals.Category.Home.ToString());

            bindFunctionMode.Current_Indicator = indicator;
            bindFunctionMode.Current_FFMappingFunction = ffFunction;
            // Name comes from the indicator's IndicatorName. Functionname is rebuilt from the
            // fetched function's own Name and Parameters, not copied from funcName.
            bindFunctionMode.Name = indicator.IndicatorName;
            bindFunctionMode.Functionname = GetFunctionName(ffFunction.Name, ffFunction.Parameters);
            return bindFunctionMode;
        }
    }
}
