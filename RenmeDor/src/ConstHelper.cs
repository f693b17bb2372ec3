/*
 * Holds shared constants: a placeholder shown for null, a default row count, numeric format
 * strings and step intervals, zero-value text, settlement speed and settlement way labels, and
 * separator characters.
 */
namespace RenmeDor
{
    public class ConstHelper
    {
        
        public const string DefaultNullDisplayValue = "--";
        public const int DefaultRowCount = 2000;
        /// <summary>
        /// These are .NET fixed-point format specifiers, where the digit after f sets the decimal
        /// count; for example, 3.14159 formatted with f1 gives 3.1.
        /// </summary>
        public const string FormatDouble0 = "f0";
        public const string FormatDouble1 = "f1";
        public const string FormatDouble2 = "f4";
        public const string FormatDouble4 = "f4";
        public const string FormatDouble8 = "f8";
        /// <summary>
        /// Step sizes written as text, for 1, 2 and 4 decimal places.
        /// </summary>
        public const string Intervalf1 = "0.1";
        public const string Intervalf2 = "0.01";
        public const string Intervalf4 = "0.0001";
        /// <summary>
        /// Zero written with four, two and no decimals.
        /// </summary>
        public const string DoubleDefaultValueD4 = "0.0000";
        public const string DoubleDefaultValueD2 = "0.00";
        public const string DoubleDefaultValueD0 = "0";
        //清算速度
        public const string LiquidationSpeedT0 = "T+0";
        public const string LiquidationSpeedT1 = "T+1";
        public const string LiquidationSpeedEndDay = "日终估值";
        public const string LiquidationSpeedDuringDay = "日间估值";
        /// <summary>
        /// Separators are char constants, so they can be passed straight to string.Split.
        /// </summary>
        public const char SplitCharComma = ',';
        //行分隔符
        public const char SplitCharLine = '|';
        //分组分隔符
        public const char SplitCharUpArrow = '^';
        //结算方式
        public const string SettleWayDVP = "券款对付";
        public const string SettleWaySCP = "见券付款";
        public const string SettleWaySPP = "见款付券";
    }
}
