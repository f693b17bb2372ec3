namespace IxreBex.Utils
{
    /// <summary>
    /// 符号的枚举定义
    /// </summary>
    public class MarkValue
    {
        /// <summary>
        /// 空格
        /// </summary>
        public const string SPA = " ";
        /// <summary>
        /// 点
        /// </summary>
        public const string DOT = ".";
        /// <summary>
        /// 井号
        /// </summary>
        public const string SHARP = "#";
        /// <summary>
        /// 数字0
        /// </summary>
        public const string ZERO = "0";
        /// <summary>
        /// 左引号
        /// </summary>
        public const string LQUOTES = "\"";
        /// <summary>
        /// The full-width "C" forms are listed next to the ASCII ones so input typed with a Chinese
        /// keyboard is recognised too.
        /// </summary>
        public const string LQUOTES_C = "“";
        /// <summary>
        /// 右引号
        /// </summary>
        public const string RQUOTES = "\"";
        public const string RQUOTES_C = "”";
        /// <summary>
        /// 左单引号
        /// </summary>
        public const string LSQUOTES = "'";
        public const string LSQUOTES_C = "‘";
        /// <summary>
        /// 右单引号
        /// </summary>
        public const string RSQUOTES = "'";
        public const string RSQUOTES_C = "’";
        /// <summary>
        /// 日期类
        /// </summary>
        public const string DATETIME = "DATETIME";
        /// <summary>
        /// 字符串类
        /// </summary>
        public const string STRING = "STRING";
        /// <summary>
        /// 小数类 
        /// </summary>
        public const string DECIMAL = "DECIMAL";
        /// <summary>
        /// 整数类
        /// </summary>
        public const string LONG = "LONG";
        /// <summary>
        /// 空字符串
        /// </summary>
        public const string EMPTY = "";
        /// <summary>
        /// 括号类型
        /// </summary>
        public const string LRP = "LRP";
        /// <summary>
        /// 代数类型
        /// </summary>
        public const string ALGEBRA = "ALGEBRA";
        /// <summary>
        /// 布尔值类型
        /// </summary>
        public const string BOOL = "BOOL";
        /// <summary>
        /// 布尔值真
        /// </summary>
        public const string TRUE = "true";
        /// <summary>
        /// 布尔值假
        /// </summary>
        public const string FALSE = "false";
        /// <summary>
        /// 小数复制精度
        /// </summary>
        public const string Accuracy = "F10";
        // 运算符定义
        /// <summary>
        /// 并且
        /// </summary>
        public const string AND = "AND";
        /// <summary>
        /// 或者
        /// </summary>
        public const string OR = "OR";
        /// <summary>
        /// 加号
        /// </summary>
        public const string ADD = "+";
        /// <summary>
        /// 减号
        /// </summary>
        public const string SUB = "-";
        /// <summary>
        /// 乘号
        /// </summary>
        public const string MUL = "*";
        /// <summary>
        /// 除号
        /// </summary>
        public const string DIV = "/";
        /// <summary>
        /// 小于
        /// </summary>
        public const string LESS = "<";
        /// <summary>
        /// 小于等于
        /// </summary>
        public const string LESSEQ = "<=";
        /// <summary>
        /// 大于
        /// </summary>
        public const string BIG = ">";
        /// <summary>
        /// 大于等于
        /// </summary>
        public const string BIGEQ = ">=";
        /// <summary>
        /// 不等于
        /// </summary>
        public const string NOTEQ = "<>";
        /// <summary>
        /// 等于
        /// </summary>
        public const string EQ = "=";
        /// <summary>
        /// 左括号
        /// </summary>
        public const string LP = "(";
        /// <summary>
        /// 右括号
        /// </summary>
        public const string RP = ")";
        /// <summary>
        /// 全角左括号
        /// </summary>
        public const string LP_C = "（";
        /// <summary>
        /// 全角右括号
        /// </summary>
        public const string RP_C = "）";
        /// <summary>
        /// 包含
        /// </summary>
        public const string CONTAIN = "CONTAIN";
        /// <summary>
        /// 包含
        /// </summary>
        public const string CONTAIN_C = "包含";
        /// <summary>
        /// 不包含
        /// </summary>
        public const string NOTCONTAIN = "NOTCONTAIN";
        /// <summary>
        /// 不包含
        /// </summary>
        public const string NOTCONTAIN_C = "不包含";

        /// <summary>
        /// Upper and lower case single letters, one pair per letter used in the keywords AND, OR,
        /// TRUE, FALSE, CONTAIN and NOTCONTAIN, so each keyword can be matched letter by letter
        /// without regard to case.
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

        /// <summary>
        /// The three characters of 不包含 one by one, for matching the Chinese containment keywords
        /// one character at a time.
        /// </summary>
        public const string NOT_C = "不";
        public const string BAO_C = "包";
        public const string HAN_C = "含";
    }
    /// <summary>
    /// 错误类型
    /// </summary>
    public class ErrorType
    {
        /// <summary>
        /// Messages in Chinese for the user; most end with a space so more text can be added after
        /// them.
        /// </summary>
        public const string INVALIDBLANK = "不能包含空格";
        public const string INVALID = "是非法字符 ";
        public const string NOTEXIST = "不存在 ";
        public const string OPCONFLICT = "运算符冲突 ";
        public const string NOTDATE = "不是日期 ";
        public const string ISDATE = "是日期类型 ";
        public const string DISCONNECT = "缺少运算符与前面相连 ";
    }
}
