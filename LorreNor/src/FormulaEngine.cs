using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// 指标公式解释器。源码由分号分开的语句组成：
    ///   名称:表达式[,属性]  输出一条线（属性 COLORSTICK 为柱线，NODRAW 不画）；
    ///   名称:=表达式        中间变量；
    ///   表达式              无名输出。
    /// 表达式支持数字、+ - * /、比较（&gt; &lt; &gt;= &lt;= = &lt;&gt;）、AND/OR、括号，
    /// 行情变量 OPEN/O HIGH/H LOW/L CLOSE/C VOL/V AMOUNT，参数名，
    /// 函数 MA EMA SMA REF HHV LLV SUM STD ABS MAX MIN IF。无值的点为 NaN。
    /// </summary>
    public class FormulaEngine
    {
        /// <summary>一条输出线</summary>
        public class OutputLine
        {
            public string Name;
            public double[] Values;
            public FORMULA_LINETYPE LineType = FORMULA_LINETYPE.LINETYPE_LINE;
            public bool NoDraw;
        }

        private readonly Dictionary<string, double[]> _series = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, double> _params = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
        private readonly int _len;
        private string _src;
        private int _pos;

        /// <summary>以 K 线和参数建立（bars 可为空数组，只做语法检查）</summary>
        public FormulaEngine(OneKLineDataRec[] bars, IDictionary<string, double> parameters)
        {
            _len = bars.Length;
            double[] o = new double[_len], h = new double[_len], l = new double[_len], c = new double[_len], v = new double[_len], a = new double[_len];
            for (int i = 0; i < _len; i++)
            {
                o[i] = bars[i].Open;
                h[i] = bars[i].High;
                l[i] = bars[i].Low;
                c[i] = bars[i].Close;
                v[i] = bars[i].Volume;
                a[i] = bars[i].Amount;
            }
            _series["OPEN"] = _series["O"] = o;
            _series["HIGH"] = _series["H"] = h;
            _series["LOW"] = _series["L"] = l;
            _series["CLOSE"] = _series["C"] = c;
            _series["VOL"] = _series["V"] = _series["VOLUME"] = v;
            _series["AMOUNT"] = a;
            if (parameters != null)
            {
                foreach (KeyValuePair<string, double> p in parameters)
                {
                    _params[p.Key] = p.Value;
                }
            }
        }

        /// <summary>运行源码，返回输出线；语法错误抛 FormatException（消息指出位置）</summary>
        public List<OutputLine> Run(string source)
        {
            List<OutputLine> lines = new List<OutputLine>();
            foreach (string raw in SplitStatements(source ?? string.Empty))
            {
                string stmt = raw.Trim();
                if (stmt.Length == 0)
                {
                    continue;
                }
                string name = null;
                bool assign = false;
                int colon = FindColon(stmt);
                if (colon > 0)
                {
                    name = stmt.Substring(0, colon).Trim();
                    assign = colon + 1 < stmt.Length && stmt[colon + 1] == '=';
                    stmt = stmt.Substring(colon + (assign ? 2 : 1));
                    if (!IsIdentifier(name))
                    {
                        throw new FormatException("输出名不正确: " + name);
                    }
                }
                List<string> attrs = new List<string>();
                string[] parts = SplitTopLevel(stmt, ',');
                for (int i = 1; i < parts.Length; i++)
                {
                    attrs.Add(parts[i].Trim().ToUpperInvariant());
                }
                double[] values = Evaluate(parts[0]);
                if (assign)
                {
                    _series[name] = values;
                    continue;
                }
                OutputLine line = new OutputLine();
                line.Name = name ?? ("OUT" + (lines.Count + 1));
                line.Values = values;
                if (attrs.Contains("COLORSTICK"))
                {
                    line.LineType = FORMULA_LINETYPE.LINETYPE_MACD;
                }
                else if (attrs.Contains("STICK") || attrs.Contains("VOLSTICK"))
                {
                    line.LineType = FORMULA_LINETYPE.LINETYPE_STICK;
                }
                else if (attrs.Contains("DOTLINE"))
                {
                    line.LineType = FORMULA_LINETYPE.LINETYPE_DOTLINE;
                }
                line.NoDraw = attrs.Contains("NODRAW");
                if (name != null)
                {
                    _series[name] = values;
                }
                lines.Add(line);
            }
            return lines;
        }

        private static IEnumerable<string> SplitStatements(string source)
        {
            StringBuilder sb = new StringBuilder();
            bool comment = false;
            foreach (char ch in source)
            {
                if (comment)
                {
                    if (ch == '}')
                    {
                        comment = false;
                    }
                    continue;
                }
                if (ch == '{')
                {
                    comment = true;
                }
                else if (ch == ';')
                {
                    yield return sb.ToString();
                    sb.Length = 0;
                }
                else
                {
                    sb.Append(ch);
                }
            }
            yield return sb.ToString();
        }

        private static int FindColon(string stmt)
        {
            int i = stmt.IndexOf(':');
            if (i <= 0)
            {
                return -1;
            }
            return IsIdentifier(stmt.Substring(0, i).Trim()) ? i : -1;
        }

        private static bool IsIdentifier(string s)
        {
            if (string.IsNullOrEmpty(s) || !(char.IsLetter(s[0]) || s[0] == '_'))
            {
                return false;
            }
            foreach (char ch in s)
            {
                if (!(char.IsLetterOrDigit(ch) || ch == '_'))
                {
                    return false;
                }
            }
            return true;
        }

        private static string[] SplitTopLevel(string s, char sep)
        {
            List<string> parts = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == sep && depth == 0)
                {
                    parts.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(s.Substring(start));
            return parts.ToArray();
        }

        #region 表达式
        private double[] Evaluate(string expr)
        {
            _src = expr;
            _pos = 0;
            double[] v = ParseOr();
            SkipSpace();
            if (_pos < _src.Length)
            {
                throw new FormatException("多余的字符: " + _src.Substring(_pos));
            }
            return v;
        }

        private void SkipSpace()
        {
            while (_pos < _src.Length && char.IsWhiteSpace(_src[_pos]))
            {
                _pos++;
            }
        }

        private bool Accept(string token)
        {
            SkipSpace();
            if (string.Compare(_src, _pos, token, 0, token.Length, StringComparison.OrdinalIgnoreCase) == 0)
            {
                bool word = char.IsLetter(token[0]);
                int end = _pos + token.Length;
                if (word && end < _src.Length && char.IsLetterOrDigit(_src[end]))
                {
                    return false;
                }
                _pos = end;
                return true;
            }
            return false;
        }

        private double[] ParseOr()
        {
            double[] a = ParseAnd();
            while (Accept("OR") || Accept("||"))
            {
                double[] b = ParseAnd();
                a = Zip(a, b, (x, y) => (x != 0 || y != 0) ? 1 : 0);
            }
            return a;
        }

        private double[] ParseAnd()
        {
            double[] a = ParseCompare();
            while (Accept("AND") || Accept("&&"))
            {
                double[] b = ParseCompare();
                a = Zip(a, b, (x, y) => (x != 0 && y != 0) ? 1 : 0);
            }
            return a;
        }

        private double[] ParseCompare()
        {
            double[] a = ParseAdd();
            while (true)
            {
                if (Accept(">=")) a = Zip(a, ParseAdd(), (x, y) => x >= y ? 1 : 0);
                else if (Accept("<=")) a = Zip(a, ParseAdd(), (x, y) => x <= y ? 1 : 0);
                else if (Accept("<>") || Accept("!=")) a = Zip(a, ParseAdd(), (x, y) => x != y ? 1 : 0);
                else if (Accept(">")) a = Zip(a, ParseAdd(), (x, y) => x > y ? 1 : 0);
                else if (Accept("<")) a = Zip(a, ParseAdd(), (x, y) => x < y ? 1 : 0);
                else if (Accept("=")) a = Zip(a, ParseAdd(), (x, y) => x == y ? 1 : 0);
                else return a;
            }
        }

        private double[] ParseAdd()
        {
            double[] a = ParseMul();
            while (true)
            {
                if (Accept("+")) a = Zip(a, ParseMul(), (x, y) => x + y);
                else if (Accept("-")) a = Zip(a, ParseMul(), (x, y) => x - y);
                else return a;
            }
        }

        private double[] ParseMul()
        {
            double[] a = ParseUnary();
            while (true)
            {
                if (Accept("*")) a = Zip(a, ParseUnary(), (x, y) => x * y);
                else if (Accept("/")) a = Zip(a, ParseUnary(), (x, y) => y == 0 ? double.NaN : x / y);
                else return a;
            }
        }

        private double[] ParseUnary()
        {
            if (Accept("-"))
            {
                double[] a = ParseUnary();
                return Map(a, x => -x);
            }
            if (Accept("+"))
            {
                return ParseUnary();
            }
            return ParsePrimary();
        }

        private double[] ParsePrimary()
        {
            SkipSpace();
            if (_pos >= _src.Length)
            {
                throw new FormatException("表达式不完整");
            }
            if (Accept("("))
            {
                double[] v = ParseOr();
                if (!Accept(")"))
                {
                    throw new FormatException("缺少右括号");
                }
                return v;
            }
            char ch = _src[_pos];
            if (char.IsDigit(ch) || ch == '.')
            {
                int start = _pos;
                while (_pos < _src.Length && (char.IsDigit(_src[_pos]) || _src[_pos] == '.'))
                {
                    _pos++;
                }
                return Constant(double.Parse(_src.Substring(start, _pos - start), CultureInfo.InvariantCulture));
            }
            if (char.IsLetter(ch) || ch == '_')
            {
                int start = _pos;
                while (_pos < _src.Length && (char.IsLetterOrDigit(_src[_pos]) || _src[_pos] == '_'))
                {
                    _pos++;
                }
                string name = _src.Substring(start, _pos - start);
                if (Accept("("))
                {
                    List<double[]> args = new List<double[]>();
                    if (!Accept(")"))
                    {
                        do
                        {
                            args.Add(ParseOr());
                        }
                        while (Accept(","));
                        if (!Accept(")"))
                        {
                            throw new FormatException("缺少右括号: " + name);
                        }
                    }
                    return Call(name.ToUpperInvariant(), args);
                }
                double p;
                if (_params.TryGetValue(name, out p))
                {
                    return Constant(p);
                }
                double[] s;
                if (_series.TryGetValue(name, out s))
                {
                    return s;
                }
                throw new FormatException("未知的名称: " + name);
            }
            throw new FormatException("不能识别的字符: " + ch);
        }
        #endregion

        #region 函数
        private double[] Constant(double value)
        {
            double[] v = new double[_len];
            for (int i = 0; i < _len; i++)
            {
                v[i] = value;
            }
            return v;
        }

        private double[] Map(double[] a, Func<double, double> f)
        {
            double[] v = new double[_len];
            for (int i = 0; i < _len; i++)
            {
                v[i] = f(a[i]);
            }
            return v;
        }

        private double[] Zip(double[] a, double[] b, Func<double, double, double> f)
        {
            double[] v = new double[_len];
            for (int i = 0; i < _len; i++)
            {
                v[i] = double.IsNaN(a[i]) || double.IsNaN(b[i]) ? double.NaN : f(a[i], b[i]);
            }
            return v;
        }

        private static int N(double[] arg)
        {
            return arg.Length == 0 ? 0 : (int)Math.Round(arg[arg.Length - 1]);
        }

        private void Need(string name, List<double[]> args, int count)
        {
            if (args.Count != count)
            {
                throw new FormatException(name + " 需要 " + count + " 个参数");
            }
        }

        private double[] Call(string name, List<double[]> args)
        {
            switch (name)
            {
                case "MA":
                    Need(name, args, 2);
                    return Window(args[0], N(args[1]), w => { double s = 0; foreach (double x in w) s += x; return s / w.Count; });
                case "SUM":
                    Need(name, args, 2);
                    return Window(args[0], N(args[1]), w => { double s = 0; foreach (double x in w) s += x; return s; });
                case "HHV":
                    Need(name, args, 2);
                    return Window(args[0], N(args[1]), w => { double m = double.MinValue; foreach (double x in w) m = Math.Max(m, x); return m; });
                case "LLV":
                    Need(name, args, 2);
                    return Window(args[0], N(args[1]), w => { double m = double.MaxValue; foreach (double x in w) m = Math.Min(m, x); return m; });
                case "STD":
                    Need(name, args, 2);
                    return Window(args[0], N(args[1]), w =>
                    {
                        if (w.Count < 2) return double.NaN;
                        double s = 0; foreach (double x in w) s += x;
                        double m = s / w.Count, q = 0;
                        foreach (double x in w) q += (x - m) * (x - m);
                        return Math.Sqrt(q / (w.Count - 1));
                    });
                case "EMA":
                    Need(name, args, 2);
                    {
                        int n = N(args[1]);
                        return Smooth(args[0], 2.0 / (n + 1));
                    }
                case "SMA":
                    Need(name, args, 3);
                    {
                        int n = N(args[1]);
                        int m = N(args[2]);
                        return Smooth(args[0], n == 0 ? 1 : (double)m / n);
                    }
                case "REF":
                    Need(name, args, 2);
                    {
                        int n = N(args[1]);
                        double[] v = new double[_len];
                        for (int i = 0; i < _len; i++)
                        {
                            v[i] = i - n >= 0 && i - n < _len ? args[0][i - n] : double.NaN;
                        }
                        return v;
                    }
                case "ABS":
                    Need(name, args, 1);
                    return Map(args[0], Math.Abs);
                case "MAX":
                    Need(name, args, 2);
                    return Zip(args[0], args[1], Math.Max);
                case "MIN":
                    Need(name, args, 2);
                    return Zip(args[0], args[1], Math.Min);
                case "IF":
                    Need(name, args, 3);
                    {
                        double[] v = new double[_len];
                        for (int i = 0; i < _len; i++)
                        {
                            v[i] = double.IsNaN(args[0][i]) ? double.NaN : (args[0][i] != 0 ? args[1][i] : args[2][i]);
                        }
                        return v;
                    }
                default:
                    throw new FormatException("未知的函数: " + name);
            }
        }

        /// <summary>长度 n 的滑动窗口（不足 n 个有值点时为 NaN）</summary>
        private double[] Window(double[] a, int n, Func<List<double>, double> f)
        {
            double[] v = new double[_len];
            List<double> w = new List<double>();
            for (int i = 0; i < _len; i++)
            {
                w.Clear();
                for (int j = Math.Max(0, i - n + 1); j <= i && n > 0; j++)
                {
                    if (!double.IsNaN(a[j]))
                    {
                        w.Add(a[j]);
                    }
                }
                v[i] = n > 0 && w.Count == n ? f(w) : double.NaN;
            }
            return v;
        }

        /// <summary>指数平滑 Y = alpha*X + (1-alpha)*Y'，首个有值点取 X</summary>
        private double[] Smooth(double[] a, double alpha)
        {
            double[] v = new double[_len];
            double prev = double.NaN;
            for (int i = 0; i < _len; i++)
            {
                if (double.IsNaN(a[i]))
                {
                    v[i] = prev;
                    continue;
                }
                prev = double.IsNaN(prev) ? a[i] : alpha * a[i] + (1 - alpha) * prev;
                v[i] = prev;
            }
            return v;
        }
        #endregion
    }
}
