/*
 * Collects the string constants of the expression language in MarkValue and the suffixes of error
 * messages in ErrorType. MarkValue pairs ASCII symbols with their full-width or Chinese
 * counterparts: quotes, parentheses, CONTAIN and NOTCONTAIN. It also names the function symbols,
 * which match the values set in Function subclasses such as "cos", and lists single letters in
 * both cases. Each ErrorType string begins with a space.
 */
namespace ScalableExpress
{
    public class MarkValue
    {
        public const string SPA = " ";
        public const string COMMA = ",";
        public const string DOT = ".";
        public const string SHARP = "#";

        public const string ZERO = "0";
        public const string ONE = "1";
        public const string TWO = "2";
        public const string NINE = "9";

        /// <summary>
        /// LQUOTES and RQUOTES are the same ASCII double quote, which both opens and closes; only
        /// the full-width forms differ.
        /// </summary>
        public const string LQUOTES = "\"";
        public const string LQUOTES_C = "“";

        public const string RQUOTES = "\"";
        public const string RQUOTES_C = "”";

        /// <summary>
        /// The single-quote pair likewise shares one ASCII character, with distinct full-width
        /// opening and closing forms.
        /// </summary>
        public const string LSQUOTES = "'";
        public const string LSQUOTES_C = "‘";

        public const string RSQUOTES = "'";
        public const string RSQUOTES_C = "’";


        public const string Underline = "_";

        public const string TRUE = "true";
        public const string FALSE = "false";

        /// <summary>
        /// Accuracy is a .NET numeric format string for fixed-point with ten decimals, so
        /// 1.5.ToString(Accuracy) gives "1.5000000000" in the invariant culture.
        /// </summary>
        public const string Accuracy = "F10";

        public const string DATETIME = "DATETIME";
        public const string STRING = "STRING";
        public const string DECIMAL = "DECIMAL";
        public const string LONG = "LONG";
        public const string EMPTY = "";

        public const string AND = "AND";
        public const string OR = "OR";
        public const string ADD = "+";
        public const string SUB = "-";
        public const string MUL = "*";
        public const string DIV = "/";
        public const string LESS = "<";
        /// <summary>
        /// LESSEQ, BIGEQ and NOTEQ each begin with LESS or BIG, so a prefix match against the
        /// one-character form also hits them.
        /// </summary>
        public const string LESSEQ = "<=";
        public const string BIG = ">";
        public const string BIGEQ = ">=";
        public const string NOTEQ = "<>";

        public const string EQ = "=";

        public const string LP = "(";
        public const string RP = ")";

        /// <summary>
        /// These full-width parentheses are characters distinct from LP and RP.
        /// </summary>
        public const string LP_C = "（";
        public const string RP_C = "）";

        public const string CONTAIN = "CONTAIN";
        public const string CONTAIN_C = "包含";

        public const string NOTCONTAIN = "NOTCONTAIN";
        /// <summary>
        /// The Chinese form is 不 followed by 包含, built from the three characters NOT_C, BAO_C and
        /// HAN_C below.
        /// </summary>
        public const string NOTCONTAIN_C = "不包含";

        public const string Abs = "abs";
        public const string Sqr = "sqr";
        public const string Sqrt = "sqrt";
        public const string Round = "round";
        //logarithm
        public const string Log = "log";
        public const string Ln = "ln";
        //exp
        public const string Exp = "exp";
        //sin
        public const string Sin = "sin";
        //cos
        public const string Cos = "cos";
        //tan
        public const string Tan = "tan";
        //cot
        public const string Cot = "cot";
        /// <summary>
        /// Pow is the caret symbol rather than a word like the other function names.
        /// </summary>
        public const string Pow = "^";

        /// <summary>
        /// These letters, upper and lower case, cover exactly the letters of the keywords AND, OR,
        /// TRUE, FALSE, CONTAIN and NOTCONTAIN.
        /// </summary>
        public const string A = "A";
        public const string a = "a";
        public const string N = "N";
        public const string n = "n";
        public const string D = "D";
        public const string d = "d";
        public const string O = "O";
        public const string o = "o";
        public const string R = "R";
        public const string r = "r";
        public const string T = "T";
        public const string t = "t";
        public const string U = "U";
        public const string u = "u";
        public const string E = "E";
        public const string e = "e";
        public const string F = "F";
        public const string f = "f";
        public const string L = "L";
        public const string l = "l";
        public const string S = "S";
        public const string s = "s";
        public const string C = "C";
        public const string c = "c";
        public const string I = "I";
        public const string i = "i";

        public const string NOT_C = "不";
        public const string BAO_C = "包";
        public const string HAN_C = "含";

        /// <summary>
        /// z and Z are not letters of any of those keywords.
        /// </summary>
        public const string z = "z";
        public const string Z = "Z";
    }

    public class ErrorType
    {
        /// <summary>
        /// The three suffixes read "is an illegal character", "is a full-width symbol" and
        /// "contains full-width symbols".
        /// </summary>
        public const string INVALID = " 是非法字符";
        public const string FULLWIDTHSYMBOLS = " 是全角符号";
        public const string CONTAINFULLWIDTH = " 包含全角符号";
    }
}
