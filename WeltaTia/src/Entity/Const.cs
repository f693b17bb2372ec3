/*
 * Shared constants for indicator data sources, the template folder and file suffix, display
 * formats and column limits, plus a running ID counter.
 */
using System.Windows.Forms;

namespace WeltaTia.Entity
{
    class Const
    {
        public static string IndicatorSource = "IND_FCIND";
        public static string NewIndicatorSource = "MOD_INDICATOR_BYCATEGORYCODE";
        public static string TemplatePath = "FinancialCompare\\";
        /// <summary>
        /// Stripped from file names for display and appended again when a template is loaded.
        /// </summary>
        public static string suffixName = ".FCT";
        public static string blank = " ";
        public static string date = "yyyy-MM-dd";
        static int i=0;
        /// <summary>
        /// Each read returns the counter and then increments it, so successive reads give 0, 1, 2
        /// and so on.
        /// </summary>
        public static int ID { get { return i++; }  }

        public static string doub = "f2";
  
        
        public static string Null = "";
        public static int MaxIndicator = 100;
        public static int MaxColNum = 200;
        public static string MaxColWorning = "表格列超过最大限制，请减少指标，\n股票，报告期或者纵比分析选项的\n个数。";
    }

}
