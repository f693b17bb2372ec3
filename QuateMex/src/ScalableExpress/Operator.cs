/*
 * Evaluates the operators and functions of an expression language, taking operands as Parameter
 * objects whose values are text and returning a new Parameter with a type and a text value. Each
 * CalCulate picks a branch from the operand types (BOOL, NUM, STRING, DATETIME, NULL) and parses
 * the text with bool, double or DateTime TryParse. It then computes and writes the result back as
 * text, so the output of one operator can be read by the next. When no branch fits the types, the
 * result is an ERROR whose value is a multi-line message built by the shared GetErrorMessage
 * helpers and closed by a "不能" line naming the operator. Every result carries operName, so a later
 * error can name the operator that produced a bad operand instead of quoting its text. CalCulate
 * reads pars by index, so callers must pass at least factorCount operands, in left-to-right order.
 */
using System;
using System.Text;

namespace ScalableExpress
{
    /// <summary>
    /// Base for every computing mark. Operands and results travel as Parameter with the value as
    /// text, so each CalCulate parses its inputs again.
    /// </summary>
    public abstract class Operator : Mark
    {
        /// <summary>
        /// 运算因子个数，一般是2
        /// </summary>
        public int factorCount=2;

        /// <summary>
        /// 根据参数进行计算
        /// </summary>
        /// <param name="pars">参数</param>
        /// <returns></returns>
        public abstract Parameter CalCulate(params Parameter[] pars);

        /// <summary>
        /// Function sets type to FUNC after this constructor sets OPER, because a base constructor
        /// runs before the derived one.
        /// </summary>
        public Operator()
        {
            // Every mark built on this class starts as OPER, and the subclass constructors only
            // fill in value, factorCount and priority after this runs.
            this.type = MarkType.OPER;
        }

        /// <summary>
        /// Adds a line only when para is not of the expected type. A value that came out of an
        /// operator is named by that operator; a literal is named by its own text.
        /// </summary>
        protected void GetErrorMessage(Parameter para, ParaType type, StringBuilder sb)
        {
            // This checked overload appends nothing when the operand already has the expected
            // type. AND and OR call it for both operands, so the message gets one line per bad
            // operand and none for a good one.
            if (para.type != type)
            {
                // A null operName is not equal to string.Empty, so an operand with a null operName
                // takes this branch too, not the literal branch.
                if (para.operName != string.Empty)
                {
                    // For example, the NUM result of + checked against BOOL adds the line
                    // "+的结果不是BOOL类型".
                    sb.AppendLine(para.operName + "的结果不是" + type.ToString() + "类型");
                }
                else
                {
                    // A literal is quoted by its raw text. For example, the number 5 checked
                    // against BOOL adds "5不是BOOL类型".
                    sb.AppendLine(para.value + "不是" + type.ToString() + "类型");
                }
            }
        }

        /// <summary>
        /// Adds a line without checking the type. The message reports the actual type for any
        /// operand that is passed in, even when that operand's type was acceptable.
        /// </summary>
        protected void GetErrorMessage(Parameter para, StringBuilder sb)
        {
            // Operators whose accepted types depend on the pair of operands call this overload,
            // because no single expected type can be tested. The caller appends its own closing
            // "不能" line after both operands.
            if (para.operName != string.Empty)
            {
                sb.AppendLine(para.operName + "的结果是" + para.type.ToString() + "类型");
            }
            else
            {
                sb.AppendLine(para.value + "是" + para.type.ToString() + "类型");
            }
        }
    }

    /// <summary>
    /// Marks such as abs, sqrt and round derive from this instead of from Operator so that they are
    /// typed FUNC. Their CalCulate follows the same contract of Parameter in and Parameter out.
    /// </summary>
    public abstract class Function : Operator
    {
        public Function()
        {
            this.type = MarkType.FUNC;
        }

    }

    /// <summary>
    /// Priority 0 is the lowest, so AND and OR are evaluated after every comparison and arithmetic
    /// mark.
    /// </summary>
    public sealed class AND : Operator
    {
        /// <summary>
        /// The value "AND" is the mark's text, and the same text is written into operName of each
        /// result so that error messages can name this operator.
        /// </summary>
        public AND()
        {
            this.value = "AND";
            this.factorCount = 2;
            this.priority = 0;
        }

        /// <summary>
        /// The output value is bool.ToString, which is "True" or "False". bool.TryParse reads that
        /// back, so one AND result can feed another AND or OR.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            // operName is set before any branch, so success results, error results and
            // parse-failure results all carry it.
            result.operName = "AND";
            // If both operands are BOOL but either text fails bool.TryParse, result keeps the type
            // and value of a new Parameter, and no error is produced.
            if (pars[0].type == ParaType.BOOL && pars[1].type == ParaType.BOOL)
            {
                bool a, b;
                if (bool.TryParse(pars[0].value, out a) && bool.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.BOOL;
                    result.value = (a && b).ToString();
                }
            }
            else
            {
                // For example, True AND 5 produces two lines: "5不是BOOL类型" followed by "不能AND". The
                // whole text becomes the ERROR value.
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], ParaType.BOOL, sb);
                this.GetErrorMessage(pars[1], ParaType.BOOL, sb);
                sb.AppendLine("不能AND");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }

    }

    public sealed class OR : Operator
    {
        public OR()
        {
            this.value = "OR";
            this.factorCount = 2;
            this.priority = 0;
        }

        /// <summary>
        /// This mirrors AND with || in place of &amp;&amp;. The right text is parsed only after the
        /// left one parses, but it is still parsed when the left value is True.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "OR";
            if (pars[0].type == ParaType.BOOL && pars[1].type == ParaType.BOOL)
            {
                bool a, b;
                if (bool.TryParse(pars[0].value, out a) && bool.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.BOOL;
                    result.value = (a || b).ToString();
                }
            }
            else
            {
                // As in AND, only the operands that are not BOOL add a line before the closing
                // "不能OR".
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], ParaType.BOOL, sb);
                this.GetErrorMessage(pars[1], ParaType.BOOL, sb);
                sb.AppendLine("不能OR");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    /// <summary>
    /// With text operands this uses string.CompareTo, which is culture-sensitive. It returns the
    /// comparison's sign, and -1 is the value tested here.
    /// </summary>
    public sealed class LESS : Operator
    {
        public LESS()
        {
            this.value = "<";
            this.factorCount = 2;
            this.priority = 10;
        }

        /// <summary>
        /// The text pair is tested first and the number pair second. DATETIME, BOOL, NULL or mixed
        /// operands match neither test and go to the error branch.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "<";
            // Text is compared only with text and numbers only with numbers. A text "5" against
            // the number 5 takes the error branch.
            if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.STRING)
            {
                string a = pars[0].value;
                string b = pars[1].value;
                result.type = ParaType.BOOL;
                // Both values are used exactly as stored, with no trimming, so leading spaces take
                // part in the ordering.
                result.value = (a.CompareTo(b) == -1).ToString();
            }
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                // If parsing fails here, result keeps the type and value of a new Parameter.
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.BOOL;
                    result.value = (a < b).ToString();
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // Both operands are reported whatever their types. For example, "abc" < 5 gives
                // "abc是STRING类型", then "5是NUM类型", then "不能<".
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能<");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class LESSEQ : Operator
    {
        public LESSEQ()
        {
            this.value = "<=";
            this.factorCount = 2;
            this.priority = 10;
        }


        /// <summary>
        /// This has the same three branches as LESS. Only the text test and the numeric operator
        /// differ.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "<=";
            if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.STRING)
            {
                string a = pars[0].value;
                string b = pars[1].value;
                result.type = ParaType.BOOL;
                // Written as "not greater than" so that equal strings (CompareTo gives 0) count as
                // true.
                result.value = (a.CompareTo(b) == 1? false:true).ToString();
            }
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.BOOL;
                    // For example, 3 <= 3 parses both texts to 3.0 and writes "True".
                    result.value = (a <= b).ToString();
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能<=");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class BIG : Operator
    {
        public BIG()
        {
            this.value = ">";
            this.factorCount = 2;
            this.priority = 10;
        }

        /// <summary>
        /// This has the same structure as LESS with the direction reversed. Text uses a CompareTo
        /// result of 1, and numbers use &gt;.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = ">";
            if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.STRING)
            {
                string a = pars[0].value;
                string b = pars[1].value;
                result.type = ParaType.BOOL;
                result.value = (a.CompareTo(b) == 1).ToString();
            }
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.BOOL;
                    // For example, 10 > 9 compares the parsed doubles and writes "True". It does
                    // not compare the texts, so "10" and "9" are not ordered as text here.
                    result.value = (a > b).ToString();
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能>");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class BIGEQ : Operator
    {
        public  BIGEQ()
        {
            this.value = ">=";
            this.factorCount = 2;
            this.priority = 10;
        }

        /// <summary>
        /// This has the same structure as LESSEQ with the direction reversed.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = ">=";
            if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.STRING)
            {
                string a = pars[0].value;
                string b = pars[1].value;
                result.type = ParaType.BOOL;
                // Written as "not less than" so that equal strings (CompareTo gives 0) count as
                // true.
                result.value = (a.CompareTo(b) ==-1? false : true).ToString();
            }
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.BOOL;
                    // For example, 2 >= 3 writes "False".
                    result.value = (a >= b).ToString();
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能>=");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class EQ : Operator
    {
        public EQ()
        {
            this.value = "=";
            this.factorCount = 2;
            this.priority = 10;
        }
        /// <summary>
        /// Equality is defined only within one type pair. A STRING "5" = NUM 5 is an error rather
        /// than False.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "=";
            if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.STRING)
            {
                string a = pars[0].value;
                string b = pars[1].value;
                result.type = ParaType.BOOL;
                // Text equality is an ordinal == comparison, unlike the culture-sensitive
                // CompareTo used by < and >.
                result.value = (a==b).ToString();
            }
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.BOOL;
                    // Exact double equality. Values that went through F10 formatting are rounded
                    // to 10 decimals before they reach this point.
                    result.value = (a==b).ToString();
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能=");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class NOTEQ : Operator
    {
        public NOTEQ()
        {
            this.value = "<>";
            this.factorCount = 2;
            this.priority = 10;
        }
        /// <summary>
        /// Whenever both EQ and this operator reach a BOOL result, this one writes the opposite
        /// value for the same text pair or number pair.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "<>";
            if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.STRING)
            {
                string a = pars[0].value;
                string b = pars[1].value;
                result.type = ParaType.BOOL;
                result.value = (a != b).ToString();
            }
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.BOOL;
                    // Parsed doubles are compared, so "5.0000000000" and "5" are not different
                    // here.
                    result.value = (a != b).ToString();
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能<>");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    /// <summary>
    /// Works on text only and is case-sensitive. An empty right operand always returns True.
    /// </summary>
    public sealed class CONTAIN : Operator
    {
        public CONTAIN()
        {
            this.value = "CONTAIN";
            this.factorCount = 2;
            this.priority = 10;
        }
        /// <summary>
        /// There is no numeric branch, so a NUM operand on either side goes to the error branch.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "CONTAIN";
            if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.STRING)
            {
                string a = pars[0].value;
                string b = pars[1].value;
                result.type = ParaType.BOOL;
                // For example, "abcdef" CONTAIN "cd" writes "True", and "abc" CONTAIN "abcd"
                // writes "False".
                result.value = a.Contains(b).ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能CONTAIN");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class NOTCONTAIN : Operator
    {
        public NOTCONTAIN()
        {
            this.value = "NOTCONTAIN";
            this.factorCount = 2;
            this.priority = 10;
        }
        /// <summary>
        /// This has the same type rule as CONTAIN, and the result is negated, so an empty right
        /// operand always gives False.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "NOTCONTAIN";
            if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.STRING)
            {
                string a = pars[0].value;
                string b = pars[1].value;
                result.type = ParaType.BOOL;
                // For example, "abc" NOTCONTAIN "x" writes "True".
                result.value = (!a.Contains(b)).ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能NOTCONTAIN");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    /// <summary>
    /// Priority 20 is below * and / at 30 and ^ at 40, so it follows the usual precedence.
    /// </summary>
    public sealed class ADD : Operator
    {
        //日期的格式化数组，用来把字符串转化为日期
        string[] dateFormat = new string[] { "yyyy", "yyyyM", "yyyyMM", "yyyyMMdd", "yyyy-MM-dd", "yyyy-M-d", "yyyy/MM/dd", "yyyy/M/d" };
       
        /// <summary>
        /// The + mark sits at priority 20 with -. The dateFormat array is used only by the branches
        /// that read STRING operands as dates.
        /// </summary>
        public ADD()
        {
            this.value = "+";
            this.factorCount = 2;
            this.priority = 20;
        }

        /// <summary>
        /// Branches are tried in order on the pair of operand types. A DATETIME with a NUM in
        /// either order shifts a date by days, two NUMs are added, and a STRING with a NUM in
        /// either order is read as a date plus days. Every other pair, including two STRINGs, ends
        /// in the error branch.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "+";
            //日期 数值
            if (pars[0].type == ParaType.DATETIME && pars[1].type == ParaType.NUM)
            {
                DateTime a;
                double b;
                // The day count may be fractional. For example, adding 0.5 moves the date forward
                // twelve hours, and a negative count moves it back.
                if (DateTime.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.DATETIME;
                    // The date is written back with the current culture's default format. Later
                    // steps parse it with DateTime.TryParse under that same culture.
                    result.value = a.AddDays(b).ToString();
                }
            }
            //数值 日期
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.DATETIME)
            {
                DateTime a;
                double b;
                // The parse order is swapped here so that a still holds the date and b the day
                // count, whichever side they came from.
                if (DateTime.TryParse(pars[1].value, out a) && double.TryParse(pars[0].value, out b))
                {
                    result.type = ParaType.DATETIME;
                    result.value = a.AddDays(b).ToString();
                }
            }
            //数值 数值
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                // double.TryParse and ToString("F10") both use the current culture, so the decimal
                // separator written here is the one the next operator's parse expects.
                double a, b;
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.NUM;
                    // F10 fixes ten decimals. For example, 1 + 2 becomes "3.0000000000".
                    result.value = ((double)(a + b)).ToString("F10");
                }
            }
            //字符串 数值
            else if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.NUM)
            {
                DateTime a;
                double b;
                // DateTime.TryParse is tried first. Only when it fails is the text matched against
                // dateFormat with the current culture (null provider), so compact forms such as
                // yyyyMMdd can still be read as a date. The result is DATETIME, not STRING.
                if ((DateTime.TryParse(pars[0].value, out a) || DateTime.TryParseExact(pars[0].value, this.dateFormat, null, System.Globalization.DateTimeStyles.None, out a)) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.DATETIME;
                    result.value = a.AddDays(b).ToString();
                }
                else
                {
                    // Here a text that is not a date, or a number that does not parse, gives an
                    // ERROR message. The DATETIME branches above instead return the bare Parameter
                    // carrying only operName.
                    StringBuilder sb = new StringBuilder();
                    this.GetErrorMessage(pars[0], sb);
                    this.GetErrorMessage(pars[1], sb);
                    sb.AppendLine("不能+");
                    result.type = ParaType.ERROR;
                    result.value = sb.ToString();
                }
            }
            //数值 字符串
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.STRING)
            {
                double a;
                DateTime b;
                // This is the STRING-NUM case with the sides swapped. a is the day count and b is
                // the date.
                if (double.TryParse(pars[0].value, out a) && (DateTime.TryParse(pars[1].value, out b) || DateTime.TryParseExact(pars[1].value, this.dateFormat, null, System.Globalization.DateTimeStyles.None, out b)))
                {
                    result.type = ParaType.DATETIME;
                    result.value = b.AddDays(a).ToString();
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    this.GetErrorMessage(pars[0], sb);
                    this.GetErrorMessage(pars[1], sb);
                    sb.AppendLine("不能+");
                    result.type = ParaType.ERROR;
                    result.value = sb.ToString();
                }
            }
            //未知类型
            else
            {
                // This catches every other pair, such as two STRINGs, two DATETIMEs or any BOOL
                // operand. Text is never joined here.
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能+");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }

            return result;
        }

        
    }

    /// <summary>
    /// The first operand's type can be NULL. That is the unary minus case handled near the end.
    /// </summary>
    public sealed class SUB : Operator
    {
        //日期的格式化数组，用来把字符串转化为日期
        string[] dateFormat = new string[] { "yyyy", "yyyyM", "yyyyMM", "yyyyMMdd", "yyyy-MM-dd", "yyyy-M-d", "yyyy/MM/dd", "yyyy/M/d" };
       
        /// <summary>
        /// The - mark has the same priority as +, and it uses its own copy of the date formats.
        /// </summary>
        public SUB()
        {
            this.value = "-";
            this.factorCount = 2;
            this.priority = 20;
        }

        /// <summary>
        /// Subtraction covers more pairs than addition. A date minus a number gives a date. A date
        /// or date-like text minus another date or date-like text gives a NUM count of days. Two
        /// numbers subtract, and a NULL left operand negates the right one.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "-";
            //日期 数值
            if (pars[0].type == ParaType.DATETIME && pars[1].type == ParaType.NUM)
            {
                DateTime a;
                double b;
                if (DateTime.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.DATETIME;
                    // Subtracting a number of days adds its negative. For example, 2.5 moves the
                    // date two and a half days earlier.
                    result.value = a.AddDays(-1 * b).ToString();
                }
            }
            //日期 日期
            else if (pars[0].type == ParaType.DATETIME && pars[1].type == ParaType.DATETIME)
            {
                DateTime a,b;
                // A DATETIME operand in this branch is read only with DateTime.TryParse. The
                // exact-format fallback is used only in the branches that involve a STRING.
                if (DateTime.TryParse(pars[0].value, out a) && DateTime.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.NUM;
                    // The difference between two dates is a NUM of days, and it may be fractional
                    // or negative. For example, subtracting the tenth from the first of a month
                    // gives -9.
                    result.value = (a-b).TotalDays.ToString();
                }
            }
            //日期 字符串
            else if (pars[0].type == ParaType.DATETIME && pars[1].type == ParaType.STRING)
            {
                DateTime a,b;
                // Both sides get the TryParseExact fallback, including the DATETIME side, so both
                // operands go through one parse rule before the day count is taken.
                if ((DateTime.TryParse(pars[0].value, out a) || DateTime.TryParseExact(pars[0].value, this.dateFormat, null, System.Globalization.DateTimeStyles.None, out a)) && (DateTime.TryParse(pars[1].value, out b) || DateTime.TryParseExact(pars[1].value, this.dateFormat, null, System.Globalization.DateTimeStyles.None, out b)))
                {
                    result.type = ParaType.NUM;
                    // TotalDays is written with the default double ToString rather than F10, so a
                    // three-day gap reads "3" and a twelve-hour gap reads "0.5".
                    result.value = (a - b).TotalDays.ToString();
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    this.GetErrorMessage(pars[0], sb);
                    this.GetErrorMessage(pars[1], sb);
                    sb.AppendLine("不能-");
                    result.type = ParaType.ERROR;
                    result.value = sb.ToString();
                }
            }
            //字符串 日期
            else if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.DATETIME)
            {
                DateTime a, b;
                // A STRING on the left is subtracted from a DATETIME on the right only as a date.
                // If the text fails both parses, the result is an error message, not a bare
                // Parameter.
                if ((DateTime.TryParse(pars[0].value, out a) || DateTime.TryParseExact(pars[0].value, this.dateFormat, null, System.Globalization.DateTimeStyles.None, out a)) &&
                    (DateTime.TryParse(pars[1].value, out b) || DateTime.TryParseExact(pars[1].value, this.dateFormat, null, System.Globalization.DateTimeStyles.None, out b)))
                {
                    result.type = ParaType.NUM;
                    result.value = (a - b).TotalDays.ToString();
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    this.GetErrorMessage(pars[0], sb);
                    this.GetErrorMessage(pars[1], sb);
                    sb.AppendLine("不能-");
                    result.type = ParaType.ERROR;
                    result.value = sb.ToString();
                }
            }
            //字符串 字符串
            else if (pars[0].type == ParaType.STRING && pars[1].type == ParaType.STRING)
            {
                DateTime a, b;
                // Two STRING operands are only ever treated as dates. There is no text-to-number
                // branch, so texts that parse as neither date form produce an error.
                if ((DateTime.TryParse(pars[0].value, out a) || DateTime.TryParseExact(pars[0].value, this.dateFormat, null, System.Globalization.DateTimeStyles.None, out a)) &&
                    (DateTime.TryParse(pars[1].value, out b) || DateTime.TryParseExact(pars[1].value, this.dateFormat, null, System.Globalization.DateTimeStyles.None, out b)))
                {
                    result.type = ParaType.NUM;
                    result.value = (a - b).TotalDays.ToString();
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    this.GetErrorMessage(pars[0], sb);
                    this.GetErrorMessage(pars[1], sb);
                    sb.AppendLine("不能-");
                    result.type = ParaType.ERROR;
                    result.value = sb.ToString();
                }
            }
            //数值 数值
            else if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                // For example, 5 - 7.5 writes "-2.5000000000".
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.NUM;
                    result.value = ((double)(a-b)).ToString("F10");
                }
            }
            //负数 数值
            else if (pars[0].type == ParaType.NULL && pars[1].type == ParaType.NUM)
            {
                // The number to negate is in pars[1], because the left slot is the NULL
                // placeholder. For example, a negated 3 writes "-3.0000000000".
                double a;
                if (double.TryParse(pars[1].value, out a))
                {
                    result.type = ParaType.NUM;
                    result.value = (-a).ToString("F10");
                }
            }
            //未知类型
            else
            {
                // This catches every remaining pair, such as NUM minus DATETIME or anything with
                // BOOL.
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能-");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }

            return result;
        }
        
    }

    public sealed class MUL : Operator
    {
        public MUL()
        {
            this.value = "*";
            this.factorCount = 2;
            this.priority = 30;
        }
        /// <summary>
        /// Only NUM times NUM is accepted. For example, 2 * 0.5 writes "1.0000000000".
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "*";
            //数值 数值
            if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.NUM;
                    result.value = (a * b).ToString("F10");
                }
            }
            //未知类型
            else
            {
                // A STRING or DATETIME operand is reported with its actual type before "不能*".
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能*");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class DIV : Operator
    {
        public DIV()
        {
            this.value = "/";
            this.factorCount = 2;
            this.priority = 30;
        }
        /// <summary>
        /// Only NUM divided by NUM is accepted. A zero divisor is caught separately inside the
        /// numeric branch and produces its own message instead of the type message.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "/";
            //数值 数值
            if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    // The divisor is checked before dividing because dividing a double by zero
                    // gives Infinity or NaN rather than an exception.
                    if (b != 0)
                    {
                        result.type = ParaType.NUM;
                        // F10 rounds to ten decimals, so 1 / 3 writes "0.3333333333". An EQ test
                        // on that text against a full-precision third then compares the rounded
                        // value.
                        result.value = (a / b).ToString("F10");
                    }
                    else
                    {
                        StringBuilder sb = new StringBuilder();
                        // The divisor is named by the operator that produced it when there is one,
                        // otherwise only the literal 0 is mentioned.
                        if (pars[1].operName != string.Empty)
                        {
                            // For example, a zero divisor that came out of - reads "-的结果是0不能作为除数".
                            sb.AppendLine(pars[1].operName + "的结果是0不能作为除数");
                        }
                        else
                        {
                            // A literal zero divisor gives this fixed message. The divisor's own
                            // text is not quoted, so "0.0" and "0" give the same line.
                            sb.AppendLine("0不能作为除数");
                        }
                        result.type = ParaType.ERROR;
                        result.value = sb.ToString();
                    }
                }
            }
            //未知类型
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能/");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    /// <summary>
    /// Priority 40 matches the functions, so ^ binds tighter than * and /. Its result is not
    /// formatted with F10.
    /// </summary>
    public sealed class Pow : Operator
    {
        public Pow()
        {
            this.value = "^";
            this.factorCount = 2;
            this.priority = 40;
        }
        /// <summary>
        /// Only NUM ^ NUM is accepted. Math.Pow returns NaN for a negative base with a fractional
        /// exponent, and that is written as NUM text rather than as an error.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "^";
            //数值 数值
            if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                // For example, 2 ^ 10 parses to 2.0 and 10.0 and writes "1024".
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    result.type = ParaType.NUM;
                    // The default ToString can write very large or very small results in exponent
                    // form. double.TryParse still reads that form back.
                    result.value = (Math.Pow(a, b)).ToString();
                }
            }
            //未知类型
            else
            {
                // A non-NUM base or exponent adds a type line for each operand before "不能^".
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能^");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class Abs : Function
    {
        /// <summary>
        /// factorCount 1 means the caller passes one operand, and CalCulate reads only pars[0].
        /// </summary>
        public Abs()
        {
            this.value="abs";
            this.factorCount = 1;
            this.priority = 40;

        }
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "abs";
            //数值
            if (pars[0].type==ParaType.NUM)
            {
                double a;
                if (double.TryParse(pars[0].value, out a)){
                result.type = ParaType.NUM;
                // This uses the default ToString rather than F10, so abs(-2.5) writes "2.5".
                result.value = (Math.Abs(a)).ToString();
                }
            }
            //未知类型
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                sb.AppendLine("不能abs");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class Sqr : Function
    {
        /// <summary>
        /// This takes a single operand, like abs.
        /// </summary>
        public Sqr()
        {
            this.value = "sqr";
            this.factorCount = 1;
            this.priority = 40;

        }
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "sqr";
            //数值
            if (pars[0].type == ParaType.NUM)
            {
                double a;
                if (double.TryParse(pars[0].value, out a))
                {
                    result.type = ParaType.NUM;
                    // This squares by multiplying the value by itself. For example, sqr(-3) writes
                    // "9", and a very large value overflows to Infinity as NUM text.
                    result.value = (a*a).ToString();
                }
            }
            //未知类型
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                sb.AppendLine("不能sqr");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class Sqrt : Function
    {
        public Sqrt()
        {
            // This takes a single operand. Negative input is handled inside CalCulate, not by the
            // type check.
            this.value = "sqrt"; this.factorCount = 1;
            this.priority = 40;

        }
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "sqrt";
            //数值
            if (pars[0].type == ParaType.NUM)
            {
                double a;
                if (double.TryParse(pars[0].value, out a))
                {
                    // A negative argument is rejected here because Math.Sqrt would return NaN for
                    // it.
                    if (a < 0)
                    {// 负数
                        result.type = ParaType.ERROR;
                        // This error value is one fixed message with no trailing line break,
                        // unlike the StringBuilder messages, which end with AppendLine.
                        result.value = "负数不能开平方";
                    }
                    else
                    {
                        result.type = ParaType.NUM;
                        // For example, sqrt(2.25) writes "1.5", and sqrt(0) writes "0".
                        result.value = (Math.Sqrt(a)).ToString();
                    }
                }
            }
            //未知类型
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                sb.AppendLine("不能sqrt");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    /// <summary>
    /// With two arguments the first is the value and the second is the number of digits. A NULL
    /// first argument means round(x), which rounds to a whole number.
    /// </summary>
    public sealed class Round : Function
    {
        public Round()
        {
            // factorCount is 2 even for the one-argument form. That form still arrives as two
            // operands, with NULL in the first slot.
            this.value = "round"; this.factorCount = 2;
            this.priority = 40;

        }
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "round";
            //数值 数值
            if (pars[0].type == ParaType.NUM && pars[1].type == ParaType.NUM)
            {
                double a, b;
                // b is the digit count and is later cast to int, which truncates toward zero. For
                // example, a count of 2.9 is used as 2.
                if (double.TryParse(pars[0].value, out a) && double.TryParse(pars[1].value, out b))
                {
                    // The digit count is truncated to an int. Math.Round throws for any count
                    // outside 0 to 15, for example round(1.25, -1), so such a count gives an error.
                    if ((int)b < 0 || (int)b > 15)
                    {
                        result.type = ParaType.ERROR;
                        // Like the sqrt error, this is a single line without a trailing line
                        // break.
                        result.value = "round的位数必须在0到15之间";
                    }
                    else
                    {
                        result.type = ParaType.NUM;
                        // For example, round(3.14159, 2) writes "3.14" with the default ToString,
                        // so no trailing zeros are added.
                        result.value = (Math.Round(a,(int)b)).ToString();
                    }
                }
            }
            //空 数值
            else if (pars[0].type == ParaType.NULL && pars[1].type == ParaType.NUM)
            {
                double a;
                // The value to round is taken from pars[1], because pars[0] is the NULL
                // placeholder of the one-argument form.
                if (double.TryParse(pars[1].value, out a))
                {
                    result.type = ParaType.NUM;
                    // Math.Round without a mode uses banker's rounding, so 2.5 becomes 2 and 3.5
                    // becomes 4.
                    result.value = (Math.Round(a)).ToString();
                }
            }
            //未知类型
            else
            {
                // This also catches a NUM first operand paired with a non-NUM digit count, and a
                // NULL first operand paired with a non-NUM value.
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                this.GetErrorMessage(pars[1], sb);
                sb.AppendLine("不能round");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class Log : Function
    {
        public Log()
        {
            this.value = "log"; this.factorCount = 1;
            this.priority = 40;

        }
        /// <summary>
        /// Only a NUM operand is accepted. Text that fails to parse leaves a Parameter carrying
        /// only operName.
        /// </summary>
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "log";
            //数值
            if (pars[0].type == ParaType.NUM)
            {
                double a;
                if (double.TryParse(pars[0].value, out a))
                {
                    result.type = ParaType.NUM;
                    // This is the base-10 logarithm. A zero argument gives -Infinity and a
                    // negative one gives NaN, and both are returned as NUM text rather than an
                    // error.
                    result.value = (Math.Log10(a)).ToString();
                }
            }
            //未知类型
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                sb.AppendLine("不能log");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class Ln : Function
    {
        public Ln()
        {
            this.value = "ln"; this.factorCount = 1;
            this.priority = 40;

        }
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "ln";
            //数值
            if (pars[0].type == ParaType.NUM)
            {
                double a;
                if (double.TryParse(pars[0].value, out a))
                {
                    // For example, ln(1) writes "0".
                    result.type = ParaType.NUM;
                    // This is the natural logarithm, with the same zero and negative behaviour as
                    // log.
                    result.value = (Math.Log(a)).ToString();
                }
            }
            //未知类型
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                sb.AppendLine("不能ln");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class Exp : Function
    {
        public Exp()
        {
            this.value = "exp"; this.factorCount = 1;
            this.priority = 40;

        }
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "exp";
            //数值
            if (pars[0].type == ParaType.NUM)
            {
                double a;
                if (double.TryParse(pars[0].value, out a))
                {
                    // For example, exp(0) writes "1". The result uses the default ToString, so
                    // large values may come out in exponent form, which double.TryParse still
                    // reads.
                    result.type = ParaType.NUM;
                    // A large argument overflows to Infinity, which is returned as NUM text.
                    result.value = (Math.Exp(a)).ToString();
                }
            }
            //未知类型
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                sb.AppendLine("不能exp");
                result.type = ParaType.ERROR;
                result.value = sb.ToString();
            }
            return result;
        }
    }

    public sealed class Sin : Function
    {
        public Sin()
        {
            this.value = "sin"; this.factorCount = 1;
            this.priority = 40;

        }
        public override Parameter CalCulate(params Parameter[] pars)
        {
            Parameter result = new Parameter();
            result.operName = "sin";
            //数值
            if (pars[0].type == ParaType.NUM)
            {
                double a;
                if (double.TryParse(pars[0].value, out a))
                {
                    // For example, sin(0) writes "0". There is no degree conversion, so sin(90) is
                    // the sine of 90 radians.
                    result.type = ParaType.NUM;
                    // The argument is in radians.
                    result.value = (Math.Sin(a)).ToString();
                }
            }
            //未知类型
            else
            {
                StringBuilder sb = new StringBuilder();
                this.GetErrorMessage(pars[0], sb);
                sb.AppendLine("不能sin");
                result.type = ParaType.ERROR;
                // A non-NUM argument gives one type line for it and then "不能sin".
                result.value = sb.ToString();
            }
            return result;
        }
    }

}
