// Stand-in for Excel, written from the first commit's callers: a small formula engine. It reads the formulas the
// add-in writes (references, arithmetic, comparisons, text joins and function calls, also calls into an external
// add-in file such as 'C:\dir\FenmeVan.xla'!EM_X(...)), evaluates the few built-in functions below, and hands every
// other function call to the host (ApplicationClass.FunctionHandler), as Excel hands them to add-ins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    enum Tok { Num, Str, Bool, Err, Ref, Name, Prefix, Op, LParen, RParen, Comma, End }

    sealed class Token
    {
        public Tok Kind; public string Text; public int Start, Length;
        public override string ToString() { return Kind + ":" + Text; }
    }

    /// <summary>Splits a formula (without its leading '=') into tokens, keeping their positions for rewriting.</summary>
    static class Lexer
    {
        public static List<Token> Read(string f)
        {
            var list = new List<Token>();
            int i = 0;
            while (i < f.Length)
            {
                char ch = f[i];
                if (char.IsWhiteSpace(ch)) { i++; continue; }
                int start = i;
                if (ch == '"')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < f.Length)
                    {
                        if (f[i] == '"') { if (i + 1 < f.Length && f[i + 1] == '"') { sb.Append('"'); i += 2; continue; } i++; break; }
                        sb.Append(f[i++]);
                    }
                    list.Add(new Token { Kind = Tok.Str, Text = sb.ToString(), Start = start, Length = i - start });
                    continue;
                }
                if (ch == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < f.Length)
                    {
                        if (f[i] == '\'') { if (i + 1 < f.Length && f[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(f[i++]);
                    }
                    if (i < f.Length && f[i] == '!') i++;
                    list.Add(new Token { Kind = Tok.Prefix, Text = sb.ToString(), Start = start, Length = i - start });
                    continue;
                }
                if (ch == '#')
                {
                    foreach (string e in new[] { "#NULL!", "#DIV/0!", "#VALUE!", "#REF!", "#NAME?", "#NUM!", "#N/A" })
                        if (string.Compare(f, i, e, 0, e.Length, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            list.Add(new Token { Kind = Tok.Err, Text = e, Start = i, Length = e.Length }); i += e.Length; goto next;
                        }
                    throw new FormatException("bad error literal");
                }
                if (char.IsDigit(ch) || (ch == '.' && i + 1 < f.Length && char.IsDigit(f[i + 1])))
                {
                    // a number, unless it is a row range like 3:5
                    int j = i; while (j < f.Length && char.IsDigit(f[j])) j++;
                    if (j < f.Length && f[j] == ':' && ch != '.')
                    {
                        int k = j + 1; if (k < f.Length && f[k] == '$') k++;
                        int k0 = k; while (k < f.Length && char.IsDigit(f[k])) k++;
                        if (k > k0) { list.Add(new Token { Kind = Tok.Ref, Text = f.Substring(i, k - i), Start = i, Length = k - i }); i = k; continue; }
                    }
                    while (i < f.Length && (char.IsDigit(f[i]) || f[i] == '.')) i++;
                    if (i < f.Length && (f[i] == 'E' || f[i] == 'e') && i + 1 < f.Length && (char.IsDigit(f[i + 1]) || f[i + 1] == '+' || f[i + 1] == '-'))
                    {
                        i += 2; while (i < f.Length && char.IsDigit(f[i])) i++;
                    }
                    list.Add(new Token { Kind = Tok.Num, Text = f.Substring(start, i - start), Start = start, Length = i - start });
                    continue;
                }
                if (char.IsLetter(ch) || ch == '_' || ch == '$' || ch == '[' || ch == '\\')
                {
                    int j = i;
                    while (j < f.Length && (char.IsLetterOrDigit(f[j]) || f[j] == '_' || f[j] == '.' || f[j] == '$' || f[j] == '[' || f[j] == ']' || f[j] == '\\' || f[j] == ':'))
                    {
                        if (f[j] == '[') { int close = f.IndexOf(']', j); if (close < 0) break; j = close + 1; continue; }
                        j++;
                    }
                    string word = f.Substring(i, j - i);
                    if (j < f.Length && f[j] == '!')
                    {
                        list.Add(new Token { Kind = Tok.Prefix, Text = word, Start = i, Length = j + 1 - i }); i = j + 1; continue;
                    }
                    if (word.EndsWith(":")) { word = word.TrimEnd(':'); j = i + word.Length; }
                    if (A1.ParseArea(word) != null)
                        list.Add(new Token { Kind = Tok.Ref, Text = word, Start = i, Length = j - i });
                    else if (word.IndexOf(':') > 0)
                        throw new FormatException("bad reference " + word);
                    else if (string.Equals(word, "TRUE", StringComparison.OrdinalIgnoreCase) || string.Equals(word, "FALSE", StringComparison.OrdinalIgnoreCase))
                        list.Add(new Token { Kind = Tok.Bool, Text = word.ToUpperInvariant(), Start = i, Length = j - i });
                    else
                        list.Add(new Token { Kind = Tok.Name, Text = word, Start = i, Length = j - i });
                    i = j;
                    continue;
                }
                if (ch == '(') { list.Add(new Token { Kind = Tok.LParen, Text = "(", Start = i, Length = 1 }); i++; continue; }
                if (ch == ')') { list.Add(new Token { Kind = Tok.RParen, Text = ")", Start = i, Length = 1 }); i++; continue; }
                if (ch == ',') { list.Add(new Token { Kind = Tok.Comma, Text = ",", Start = i, Length = 1 }); i++; continue; }
                if ((ch == '<' || ch == '>') && i + 1 < f.Length && (f[i + 1] == '=' || (ch == '<' && f[i + 1] == '>')))
                {
                    list.Add(new Token { Kind = Tok.Op, Text = f.Substring(i, 2), Start = i, Length = 2 }); i += 2; continue;
                }
                if ("+-*/^&=<>%".IndexOf(ch) >= 0) { list.Add(new Token { Kind = Tok.Op, Text = ch.ToString(), Start = i, Length = 1 }); i++; continue; }
                throw new FormatException("unexpected '" + ch + "' in formula");
            next:;
            }
            list.Add(new Token { Kind = Tok.End, Text = "", Start = f.Length, Length = 0 });
            return list;
        }
    }

    abstract class Node { }
    sealed class ConstNode : Node { public object Value; }
    sealed class MissingNode : Node { }
    sealed class RefNode : Node { public string Sheet; public Rect Rect; }
    sealed class FuncNode : Node { public string Name; public string Prefix; public List<Node> Args = new List<Node>(); }
    sealed class UnaryNode : Node { public string Op; public Node X; }
    sealed class BinaryNode : Node { public string Op; public Node A, B; }

    /// <summary>Builds the expression tree of a formula (precedence: comparison, &amp;, + -, * /, ^, unary -, %).</summary>
    sealed class FormulaParser
    {
        readonly List<Token> t; int p;
        FormulaParser(List<Token> tokens) { t = tokens; }

        public static Node Parse(string formula)
        {
            string body = formula.StartsWith("=") ? formula.Substring(1) : formula;
            var parser = new FormulaParser(Lexer.Read(body));
            Node n = parser.Compare();
            if (parser.t[parser.p].Kind != Tok.End) throw new FormatException("unexpected " + parser.t[parser.p].Text);
            return n;
        }

        Token Peek { get { return t[p]; } }
        bool IsOp(params string[] ops) { return Peek.Kind == Tok.Op && ops.Contains(Peek.Text); }

        Node Compare()
        {
            Node a = Concat();
            while (IsOp("=", "<>", "<", ">", "<=", ">=")) { string op = t[p++].Text; a = new BinaryNode { Op = op, A = a, B = Concat() }; }
            return a;
        }
        Node Concat()
        {
            Node a = Additive();
            while (IsOp("&")) { p++; a = new BinaryNode { Op = "&", A = a, B = Additive() }; }
            return a;
        }
        Node Additive()
        {
            Node a = Multiplicative();
            while (IsOp("+", "-")) { string op = t[p++].Text; a = new BinaryNode { Op = op, A = a, B = Multiplicative() }; }
            return a;
        }
        Node Multiplicative()
        {
            Node a = Power();
            while (IsOp("*", "/")) { string op = t[p++].Text; a = new BinaryNode { Op = op, A = a, B = Power() }; }
            return a;
        }
        Node Power()
        {
            Node a = Unary();
            while (IsOp("^")) { p++; a = new BinaryNode { Op = "^", A = a, B = Unary() }; }
            return a;
        }
        Node Unary()
        {
            if (IsOp("-", "+")) { string op = t[p++].Text; return new UnaryNode { Op = op, X = Unary() }; }
            Node x = Primary();
            while (IsOp("%")) { p++; x = new UnaryNode { Op = "%", X = x }; }
            return x;
        }
        Node Primary()
        {
            Token k = t[p];
            switch (k.Kind)
            {
                case Tok.Num: p++; return new ConstNode { Value = double.Parse(k.Text, CultureInfo.InvariantCulture) };
                case Tok.Str: p++; return new ConstNode { Value = k.Text };
                case Tok.Bool: p++; return new ConstNode { Value = k.Text == "TRUE" };
                case Tok.Err: p++; return new ConstNode { Value = ExcelError.FromText(k.Text) };
                case Tok.LParen:
                    {
                        p++; Node n = Compare();
                        if (Peek.Kind != Tok.RParen) throw new FormatException("missing )");
                        p++; return n;
                    }
                case Tok.Prefix:
                    {
                        p++;
                        Token nx = t[p];
                        if (nx.Kind == Tok.Ref) { p++; return MakeRef(k.Text, nx.Text); }
                        if (nx.Kind == Tok.Name) { p++; return Call(nx.Text, k.Text); }
                        throw new FormatException("bad reference after " + k.Text);
                    }
                case Tok.Ref:
                    p++;
                    if (Peek.Kind == Tok.LParen) return Call(k.Text, null);
                    return MakeRef(null, k.Text);
                case Tok.Name:
                    p++;
                    if (Peek.Kind == Tok.LParen) return Call(k.Text, null);
                    return new ConstNode { Value = ExcelError.Name };
            }
            throw new FormatException("unexpected " + k.Text);
        }

        static Node MakeRef(string sheet, string text)
        {
            ParsedRef r = A1.ParseArea(text);
            if (r == null) throw new FormatException("bad reference " + text);
            return new RefNode { Sheet = sheet, Rect = r.Rect };
        }

        Node Call(string name, string prefix)
        {
            var f = new FuncNode { Name = name, Prefix = prefix };
            p++; // (
            if (Peek.Kind == Tok.RParen) { p++; return f; }
            while (true)
            {
                if (Peek.Kind == Tok.Comma || Peek.Kind == Tok.RParen) f.Args.Add(new MissingNode());
                else f.Args.Add(Compare());
                if (Peek.Kind == Tok.Comma) { p++; continue; }
                if (Peek.Kind == Tok.RParen) { p++; return f; }
                throw new FormatException("missing ) after arguments of " + name);
            }
        }
    }

    /// <summary>A reference produced while evaluating (kept as a reference so functions can see the range).</summary>
    sealed class RefValue
    {
        public Sheet Sheet; public Rect Rect;
    }

    /// <summary>Evaluates a parsed formula for one cell of a sheet.</summary>
    sealed class Evaluator
    {
        readonly Sheet sheet; readonly int row, col;
        Evaluator(Sheet s, int r, int c) { sheet = s; row = r; col = c; }

        public static object Evaluate(Node n, Sheet s, int r, int c)
        {
            var ev = new Evaluator(s, r, c);
            object v = ev.Scalar(ev.Eval(n));
            return v ?? 0.0; // a formula that yields an empty cell shows 0
        }

        /// <summary>The rectangles (with sheets) a formula reads, for recalculation of dependents.</summary>
        public static void CollectRefs(Node n, Sheet s, List<KeyValuePair<Sheet, Rect>> into)
        {
            var rn = n as RefNode;
            if (rn != null)
            {
                Sheet target = rn.Sheet == null ? s : s.Book.FindSheet(rn.Sheet);
                if (target != null) into.Add(new KeyValuePair<Sheet, Rect>(target, rn.Rect));
                return;
            }
            var fn = n as FuncNode;
            if (fn != null) { foreach (Node a in fn.Args) CollectRefs(a, s, into); return; }
            var un = n as UnaryNode;
            if (un != null) { CollectRefs(un.X, s, into); return; }
            var bn = n as BinaryNode;
            if (bn != null) { CollectRefs(bn.A, s, into); CollectRefs(bn.B, s, into); }
        }

        object Eval(Node n)
        {
            var cn = n as ConstNode;
            if (cn != null) return cn.Value;
            if (n is MissingNode) return null;
            var rn = n as RefNode;
            if (rn != null)
            {
                Sheet target = rn.Sheet == null ? sheet : sheet.Book.FindSheet(rn.Sheet);
                if (target == null) return ExcelError.Ref;
                return new RefValue { Sheet = target, Rect = rn.Rect };
            }
            var un = n as UnaryNode;
            if (un != null)
            {
                object x = Number(Eval(un.X));
                if (x is ExcelError) return x;
                double d = (double)x;
                return un.Op == "-" ? -d : un.Op == "%" ? d / 100 : d;
            }
            var bn = n as BinaryNode;
            if (bn != null) return Binary(bn.Op, Scalar(Eval(bn.A)), Scalar(Eval(bn.B)));
            return Call((FuncNode)n);
        }

        /// <summary>A value reduced to one cell's value (a one-cell reference gives that cell; a larger one gives #VALUE!).</summary>
        object Scalar(object v)
        {
            var rv = v as RefValue;
            if (rv != null)
            {
                if (rv.Rect.Rows == 1 && rv.Rect.Cols == 1) return rv.Sheet.CellValue(rv.Rect.R1, rv.Rect.C1);
                // implicit intersection with the formula's own row or column
                if (rv.Sheet == sheet && rv.Rect.Cols == 1 && rv.Rect.R1 <= row && row <= rv.Rect.R2) return sheet.CellValue(row, rv.Rect.C1);
                if (rv.Sheet == sheet && rv.Rect.Rows == 1 && rv.Rect.C1 <= col && col <= rv.Rect.C2) return sheet.CellValue(rv.Rect.R1, col);
                return ExcelError.Value;
            }
            return v;
        }

        static object Number(object v)
        {
            if (v is ExcelError) return v;
            if (v == null) return 0.0;
            if (v is double) return v;
            if (v is bool) return (bool)v ? 1.0 : 0.0;
            if (v is string)
            {
                string f, imp;
                object parsed = Values.FromTyped((string)v, false, out f, out imp);
                return parsed is double ? parsed : ExcelError.Value;
            }
            return ExcelError.Value;
        }

        static string Text(object v)
        {
            if (v == null) return "";
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            if (v is double) return Values.General((double)v);
            return v.ToString();
        }

        object Binary(string op, object a, object b)
        {
            if (a is ExcelError) return a;
            if (b is ExcelError) return b;
            if (op == "&") return Text(a) + Text(b);
            if (op == "=" || op == "<>" || op == "<" || op == ">" || op == "<=" || op == ">=")
            {
                int c = CompareValues(a, b);
                switch (op)
                {
                    case "=": return c == 0;
                    case "<>": return c != 0;
                    case "<": return c < 0;
                    case ">": return c > 0;
                    case "<=": return c <= 0;
                    default: return c >= 0;
                }
            }
            object x = Number(a), y = Number(b);
            if (x is ExcelError) return x;
            if (y is ExcelError) return y;
            double p = (double)x, q = (double)y;
            switch (op)
            {
                case "+": return p + q;
                case "-": return p - q;
                case "*": return p * q;
                case "/": return q == 0 ? ExcelError.Div0 : p / q;
                default:
                    double r = Math.Pow(p, q);
                    return double.IsNaN(r) || double.IsInfinity(r) ? ExcelError.Num : r;
            }
        }

        /// <summary>Excel's ordering: numbers before text before booleans; text ignores case; empty equals 0 / "" / FALSE.</summary>
        static int CompareValues(object a, object b)
        {
            if (a == null) a = b is string ? "" : b is bool ? false : 0.0;
            if (b == null) b = a is string ? "" : a is bool ? false : 0.0;
            int ra = a is double ? 0 : a is string ? 1 : 2, rb = b is double ? 0 : b is string ? 1 : 2;
            if (ra != rb) return ra.CompareTo(rb);
            if (a is double) return ((double)a).CompareTo((double)b);
            if (a is string) return string.Compare((string)a, (string)b, StringComparison.OrdinalIgnoreCase);
            return ((bool)a).CompareTo((bool)b);
        }

        /// <summary>The values an argument stands for (every cell of a reference, or the value itself).</summary>
        IEnumerable<object> Flatten(object v, out bool fromRef)
        {
            var rv = v as RefValue;
            fromRef = rv != null;
            if (rv == null) return new[] { v };
            return rv.Sheet.ValuesIn(rv.Rect);
        }

        object Aggregate(FuncNode f, Func<List<double>, object> done, bool countOnly)
        {
            var nums = new List<double>();
            foreach (Node a in f.Args)
            {
                bool fromRef;
                foreach (object v in Flatten(Eval(a), out fromRef))
                {
                    if (v is ExcelError) { if (countOnly) continue; return v; }
                    if (v is double) nums.Add((double)v);
                    else if (!fromRef && !countOnly)
                    {
                        object n = Number(v);
                        if (n is ExcelError) return n;
                        nums.Add((double)n);
                    }
                }
            }
            return done(nums);
        }

        object Call(FuncNode f)
        {
            string name = f.Prefix == null ? f.Name.ToUpperInvariant() : null;
            switch (name)
            {
                case "SUM": return Aggregate(f, l => l.Sum(), false);
                case "AVERAGE": return Aggregate(f, l => l.Count == 0 ? ExcelError.Div0 : l.Average(), false);
                case "MIN": return Aggregate(f, l => l.Count == 0 ? 0.0 : l.Min(), false);
                case "MAX": return Aggregate(f, l => l.Count == 0 ? 0.0 : l.Max(), false);
                case "COUNT": return Aggregate(f, l => (double)l.Count, true);
                case "IF":
                    {
                        if (f.Args.Count < 2 || f.Args.Count > 3) return ExcelError.Value;
                        object c = Number(Scalar(Eval(f.Args[0])));
                        if (c is ExcelError) return c;
                        if ((double)c != 0) return Scalar(Eval(f.Args[1]));
                        return f.Args.Count == 3 ? Scalar(Eval(f.Args[2])) : false;
                    }
                case "ROUND":
                    {
                        if (f.Args.Count != 2) return ExcelError.Value;
                        object x = Number(Scalar(Eval(f.Args[0]))), d = Number(Scalar(Eval(f.Args[1])));
                        if (x is ExcelError) return x;
                        if (d is ExcelError) return d;
                        int digits = (int)(double)d;
                        double scale = Math.Pow(10, digits);
                        return Math.Round((double)x * scale, MidpointRounding.AwayFromZero) / scale;
                    }
                case "CONCATENATE":
                    {
                        var sb = new StringBuilder();
                        foreach (Node a in f.Args)
                        {
                            object v = Scalar(Eval(a));
                            if (v is ExcelError) return v;
                            sb.Append(Text(v));
                        }
                        return sb.ToString();
                    }
            }
            return CallHost(f);
        }

        /// <summary>Any other function goes to the host, with references as Range objects and omitted arguments as Missing.</summary>
        object CallHost(FuncNode f)
        {
            ApplicationClass app = sheet.Book.App;
            if (app.FunctionHandler == null) return ExcelError.Name;
            var args = new object[f.Args.Count];
            for (int i = 0; i < args.Length; i++)
            {
                if (f.Args[i] is MissingNode) { args[i] = Type.Missing; continue; }
                object v = Eval(f.Args[i]);
                var rv = v as RefValue;
                if (rv != null) args[i] = new CellRange(rv.Sheet, rv.Rect);
                else args[i] = Values.ToClient2(v);
            }
            object result;
            try { result = app.FunctionHandler(f.Name, args, new CellRange(sheet, new Rect(row, col, row, col))); }
            catch (Exception) { return ExcelError.Value; }
            if (ReferenceEquals(result, ApplicationClass.UnknownFunction)) return ExcelError.Name;
            var arr = result as Array;
            if (arr != null)
            {
                if (arr.Length == 0) return ExcelError.Value;
                result = arr.Rank == 2 ? arr.GetValue(arr.GetLowerBound(0), arr.GetLowerBound(1)) : arr.GetValue(arr.GetLowerBound(0));
            }
            var r = result as CellRange;
            if (r != null) return r.Sheet.CellValue(r.First.R1, r.First.C1);
            if (result is int)
            {
                ExcelError e = ExcelError.FromCode((int)result);
                if (e != null) return e;
            }
            string formula, imp;
            return result is string ? result : Values.FromClient(result, true, out formula, out imp);
        }
    }

    /// <summary>Rewrites the references or external links of a formula text.</summary>
    static class FormulaText
    {
        /// <summary>The external workbooks/add-ins a formula names: 'C:\dir\[Book.xls]Sheet1'!A1 gives C:\dir\Book.xls,
        /// 'C:\dir\FenmeVan.xla'!F() gives C:\dir\FenmeVan.xla.</summary>
        public static IEnumerable<string> Links(string formula)
        {
            List<Token> tokens;
            try { tokens = Lexer.Read(formula.Substring(1)); }
            catch (FormatException) { yield break; }
            foreach (Token k in tokens)
            {
                if (k.Kind != Tok.Prefix) continue;
                string link = LinkOf(k.Text);
                if (link != null) yield return link;
            }
        }

        static string LinkOf(string prefix)
        {
            int lb = prefix.IndexOf('['), rb = prefix.IndexOf(']');
            if (lb >= 0 && rb > lb) return prefix.Substring(0, lb) + prefix.Substring(lb + 1, rb - lb - 1);
            if (prefix.IndexOf('\\') >= 0 || prefix.IndexOf('/') >= 0 || prefix.EndsWith(".xla", StringComparison.OrdinalIgnoreCase)
                || prefix.EndsWith(".xlam", StringComparison.OrdinalIgnoreCase))
                return prefix;
            return null;
        }

        /// <summary>The formula with every external link to oldLink pointed at newLink; null when it names no such link.</summary>
        public static string ChangeLink(string formula, string oldLink, string newLink)
        {
            List<Token> tokens;
            try { tokens = Lexer.Read(formula.Substring(1)); }
            catch (FormatException) { return null; }
            var sb = new StringBuilder(formula.Substring(1));
            bool changed = false;
            for (int i = tokens.Count - 1; i >= 0; i--)
            {
                Token k = tokens[i];
                if (k.Kind != Tok.Prefix) continue;
                string link = LinkOf(k.Text);
                if (link == null || !string.Equals(link, oldLink, StringComparison.OrdinalIgnoreCase)) continue;
                string text;
                int lb = k.Text.IndexOf('['), rb = k.Text.IndexOf(']');
                if (lb >= 0 && rb > lb)
                    text = System.IO.Path.GetDirectoryName(newLink) + "\\[" + System.IO.Path.GetFileName(newLink) + "]" + k.Text.Substring(rb + 1);
                else
                    text = newLink;
                if (text.StartsWith("\\")) text = text.Substring(1);
                sb.Remove(k.Start, k.Length).Insert(k.Start, "'" + text.Replace("'", "''") + "'!");
                changed = true;
            }
            return changed ? "=" + sb : null;
        }

        /// <summary>Application.ConvertFormula: rewrites the references of a formula between A1 and R1C1 style, relative
        /// parts taken against (baseRow, baseCol). toAbsolute: 1 all absolute, 2 absolute row, 3 absolute column, 4 relative,
        /// null keeps each reference's own kind.</summary>
        public static string Convert(string formula, bool fromA1, bool toA1, int? toAbsolute, int baseRow, int baseCol)
        {
            var sb = new StringBuilder();
            int i = 0;
            while (i < formula.Length)
            {
                char ch = formula[i];
                if (ch == '"' || ch == '\'')
                {
                    int j = i + 1;
                    while (j < formula.Length) { if (formula[j] == ch) { if (j + 1 < formula.Length && formula[j + 1] == ch) { j += 2; continue; } break; } j++; }
                    sb.Append(formula, i, Math.Min(j + 1, formula.Length) - i); i = j + 1; continue;
                }
                if (char.IsLetter(ch) || ch == '$' || (char.IsDigit(ch) && fromA1))
                {
                    int j = i;
                    while (j < formula.Length && (char.IsLetterOrDigit(formula[j]) || formula[j] == '$' || formula[j] == ':' || formula[j] == '[' || formula[j] == ']' || formula[j] == '-' && j > 0 && formula[j - 1] == '[' || formula[j] == '_' || formula[j] == '.')) j++;
                    string word = formula.Substring(i, j - i);
                    bool isCall = j < formula.Length && formula[j] == '(';
                    string converted = isCall ? null : ConvertRef(word, fromA1, toA1, toAbsolute, baseRow, baseCol);
                    sb.Append(converted ?? word); i = j; continue;
                }
                sb.Append(ch); i++;
            }
            return sb.ToString();
        }

        static string ConvertRef(string word, bool fromA1, bool toA1, int? toAbsolute, int baseRow, int baseCol)
        {
            bool rAbs1, cAbs1, rAbs2, cAbs2; Rect rect;
            if (fromA1)
            {
                ParsedRef p = A1.ParseArea(word);
                if (p == null) return null;
                rect = p.Rect; rAbs1 = p.AbsR1; cAbs1 = p.AbsC1; rAbs2 = p.AbsR2; cAbs2 = p.AbsC2;
            }
            else if (!TryParseR1C1(word, baseRow, baseCol, out rect, out rAbs1, out cAbs1, out rAbs2, out cAbs2)) return null;
            if (toAbsolute.HasValue)
            {
                rAbs1 = rAbs2 = toAbsolute == 1 || toAbsolute == 2;
                cAbs1 = cAbs2 = toAbsolute == 1 || toAbsolute == 3;
            }
            if (toA1) return A1.Format(rect, rAbs1 && rAbs2, cAbs1 && cAbs2) .Replace("$$", "$");
            return A1.FormatR1C1(rect, rAbs1 && rAbs2, cAbs1 && cAbs2, baseRow, baseCol);
        }

        static bool TryParseR1C1(string word, int baseRow, int baseCol, out Rect rect, out bool rAbs1, out bool cAbs1, out bool rAbs2, out bool cAbs2)
        {
            rect = default(Rect); rAbs1 = cAbs1 = rAbs2 = cAbs2 = false;
            string[] parts = word.Split(':');
            if (parts.Length > 2) return false;
            int r1, c1, r2, c2;
            if (!R1C1Cell(parts[0], baseRow, baseCol, out r1, out c1, out rAbs1, out cAbs1)) return false;
            if (parts.Length == 1) { r2 = r1; c2 = c1; rAbs2 = rAbs1; cAbs2 = cAbs1; }
            else if (!R1C1Cell(parts[1], baseRow, baseCol, out r2, out c2, out rAbs2, out cAbs2)) return false;
            if (r1 == 0) { r1 = 1; r2 = A1.MaxRows; }
            if (c1 == 0) { c1 = 1; c2 = A1.MaxCols; }
            if (r1 < 1 || c1 < 1 || r2 < 1 || c2 < 1) return false;
            rect = new Rect(r1, c1, r2, c2);
            return true;
        }

        static bool R1C1Cell(string s, int baseRow, int baseCol, out int row, out int col, out bool rAbs, out bool cAbs)
        {
            row = col = 0; rAbs = cAbs = false;
            var m = System.Text.RegularExpressions.Regex.Match(s, @"^(?:R(\[-?\d+\]|\d+)?)?(?:C(\[-?\d+\]|\d+)?)?$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (!m.Success || s.Length == 0) return false;
            bool hasR = s.StartsWith("R", StringComparison.OrdinalIgnoreCase), hasC = s.IndexOf('C') >= 0 || s.IndexOf('c') >= 0;
            if (hasR) Part(m.Groups[1].Value, baseRow, out row, out rAbs);
            if (hasC) Part(m.Groups[2].Value, baseCol, out col, out cAbs);
            return true;
        }

        static void Part(string g, int b, out int n, out bool abs)
        {
            if (g.Length == 0) { n = b; abs = false; return; }
            if (g[0] == '[') { n = b + int.Parse(g.Substring(1, g.Length - 2), CultureInfo.InvariantCulture); abs = false; return; }
            n = int.Parse(g, CultureInfo.InvariantCulture); abs = true;
        }
    }
}
