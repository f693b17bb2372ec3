// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// A parsed filter string such as "[时间] != '平均值' AND [Column1] in ('a','b')": fields in brackets,
    /// quoted strings, numbers, = == != &lt;&gt; &lt; &gt; &lt;= &gt;=, In, Not In, Like, Is [Not] Null, Between, And/Or/Not, parentheses.
    /// </summary>
    internal sealed class FilterCriteria
    {
        abstract class Node { public abstract object Eval(Func<string, object> field); }
        sealed class Const : Node { public object V; public override object Eval(Func<string, object> f) { return V; } }
        sealed class Field : Node { public string Name; public override object Eval(Func<string, object> f) { return f(Name); } }
        sealed class Fn : Node
        {
            public Func<object[], object> Body; public Node[] Args;
            public override object Eval(Func<string, object> f)
            {
                var a = new object[Args.Length];
                for (int i = 0; i < a.Length; i++) a[i] = Args[i].Eval(f);
                return Body(a);
            }
        }

        readonly Node root;
        readonly List<string> tokens = new List<string>();
        int pos;

        FilterCriteria(string text) { Tokenize(text); root = ParseOr(); if (pos < tokens.Count) throw new FormatException("Unexpected '" + tokens[pos] + "' in filter"); }

        /// <summary>Parses a filter; null for an empty string.</summary>
        public static FilterCriteria Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return new FilterCriteria(text);
        }

        public bool Fit(Func<string, object> field) { return IsTrue(root.Eval(field)); }

        void Tokenize(string s)
        {
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '[') { int j = s.IndexOf(']', i); if (j < 0) j = s.Length; tokens.Add("[" + s.Substring(i + 1, j - i - 1)); i = j + 1; continue; }
                if (c == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < s.Length) { if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } break; } sb.Append(s[i++]); }
                    tokens.Add("'" + sb); i++; continue;
                }
                if (c == '#') { int j = s.IndexOf('#', i + 1); if (j < 0) j = s.Length; tokens.Add("#" + s.Substring(i + 1, j - i - 1)); i = j + 1; continue; }
                if ("()," .IndexOf(c) >= 0) { tokens.Add(c.ToString()); i++; continue; }
                if ("=!<>".IndexOf(c) >= 0)
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (two == "==" || two == "!=" || two == "<>" || two == "<=" || two == ">=") { tokens.Add(two); i += 2; } else { tokens.Add(c.ToString()); i++; }
                    continue;
                }
                int k = i;
                while (k < s.Length && !char.IsWhiteSpace(s[k]) && "()[],'=!<>#".IndexOf(s[k]) < 0) k++;
                if (k == i) k++;
                tokens.Add(s.Substring(i, k - i)); i = k;
            }
        }

        string Peek { get { return pos < tokens.Count ? tokens[pos] : null; } }
        bool IsWord(string w) { return Peek != null && string.Equals(Peek, w, StringComparison.OrdinalIgnoreCase); }
        void Expect(string t) { if (Peek != t) throw new FormatException("Expected '" + t + "' in filter"); pos++; }

        Node ParseOr()
        {
            Node l = ParseAnd();
            while (IsWord("or") || Peek == "||") { pos++; Node a = l, b = ParseAnd(); l = new Fn { Args = new[] { a, b }, Body = v => IsTrue(v[0]) || IsTrue(v[1]) }; }
            return l;
        }

        Node ParseAnd()
        {
            Node l = ParseNot();
            while (IsWord("and") || Peek == "&&") { pos++; Node a = l, b = ParseNot(); l = new Fn { Args = new[] { a, b }, Body = v => IsTrue(v[0]) && IsTrue(v[1]) }; }
            return l;
        }

        Node ParseNot()
        {
            if (IsWord("not") || Peek == "!") { pos++; Node n = ParseNot(); return new Fn { Args = new[] { n }, Body = v => !IsTrue(v[0]) }; }
            return ParseCompare();
        }

        Node ParseCompare()
        {
            Node l = ParseOperand();
            bool not = false;
            if (IsWord("not")) { not = true; pos++; }
            if (IsWord("in"))
            {
                pos++; Expect("(");
                var items = new List<Node>();
                if (Peek != ")") { items.Add(ParseOperand()); while (Peek == ",") { pos++; items.Add(ParseOperand()); } }
                Expect(")");
                var args = new List<Node> { l }; args.AddRange(items);
                bool n = not;
                return new Fn { Args = args.ToArray(), Body = v => { for (int i = 1; i < v.Length; i++) if (LooseEquals(v[0], v[i])) return !n; return n; } };
            }
            if (IsWord("like"))
            {
                pos++; Node r = ParseOperand(); bool n = not;
                return new Fn { Args = new[] { l, r }, Body = v => Like(v[0], v[1]) != n };
            }
            if (IsWord("between"))
            {
                pos++; Expect("("); Node a = ParseOperand(); Expect(","); Node b = ParseOperand(); Expect(")"); bool n = not;
                return new Fn { Args = new[] { l, a, b }, Body = v => (Compare(v[0], v[1]) >= 0 && Compare(v[0], v[2]) <= 0) != n };
            }
            if (IsWord("is"))
            {
                pos++; bool isNot = false;
                if (IsWord("not")) { isNot = true; pos++; }
                if (!IsWord("null")) throw new FormatException("Expected Null in filter");
                pos++;
                return new Fn { Args = new[] { l }, Body = v => IsNull(v[0]) != isNot };
            }
            string op = Peek;
            if (op == "=" || op == "==" || op == "!=" || op == "<>" || op == "<" || op == ">" || op == "<=" || op == ">=")
            {
                pos++; Node r = ParseOperand();
                return new Fn
                {
                    Args = new[] { l, r },
                    Body = v =>
                    {
                        if (op == "=" || op == "==") return LooseEquals(v[0], v[1]);
                        if (op == "!=" || op == "<>") return !LooseEquals(v[0], v[1]);
                        if (IsNull(v[0]) || IsNull(v[1])) return false;
                        int c = Compare(v[0], v[1]);
                        return op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<=" ? c <= 0 : c >= 0;
                    }
                };
            }
            return l;
        }

        Node ParseOperand()
        {
            string t = Peek;
            if (t == null) throw new FormatException("Unexpected end of filter");
            pos++;
            if (t == "(") { Node n = ParseOr(); Expect(")"); return n; }
            if (t[0] == '[') return new Field { Name = t.Substring(1) };
            if (t[0] == '\'') return new Const { V = t.Substring(1) };
            if (t[0] == '#') { DateTime d; return new Const { V = DateTime.TryParse(t.Substring(1), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : t.Substring(1) }; }
            if (string.Equals(t, "null", StringComparison.OrdinalIgnoreCase)) return new Const { V = null };
            if (string.Equals(t, "true", StringComparison.OrdinalIgnoreCase)) return new Const { V = true };
            if (string.Equals(t, "false", StringComparison.OrdinalIgnoreCase)) return new Const { V = false };
            decimal num;
            if (decimal.TryParse(t.TrimEnd('m', 'M', 'd', 'D', 'f', 'F', 'L', 'l'), NumberStyles.Float, CultureInfo.InvariantCulture, out num)) return new Const { V = num };
            if (t == "-" ) { Node n = ParseOperand(); return new Fn { Args = new[] { n }, Body = v => -ToDecimal(v[0]) }; }
            if (Peek == "(")
            {
                pos++;
                var args = new List<Node>();
                if (Peek != ")") { args.Add(ParseOr()); while (Peek == ",") { pos++; args.Add(ParseOr()); } }
                Expect(")");
                string name = t.ToLowerInvariant();
                Func<object[], object> body;
                switch (name)
                {
                    case "contains": body = v => Str(v[0]).IndexOf(Str(v[1]), StringComparison.CurrentCultureIgnoreCase) >= 0; break;
                    case "startswith": body = v => Str(v[0]).StartsWith(Str(v[1]), StringComparison.CurrentCultureIgnoreCase); break;
                    case "endswith": body = v => Str(v[0]).EndsWith(Str(v[1]), StringComparison.CurrentCultureIgnoreCase); break;
                    case "isnullorempty": body = v => IsNull(v[0]) || Str(v[0]).Length == 0; break;
                    case "isnull": body = v => IsNull(v[0]); break;
                    case "len": body = v => (decimal)Str(v[0]).Length; break;
                    case "upper": body = v => Str(v[0]).ToUpper(); break;
                    case "lower": body = v => Str(v[0]).ToLower(); break;
                    case "trim": body = v => Str(v[0]).Trim(); break;
                    default: throw new FormatException("Unknown function " + t + " in filter");
                }
                return new Fn { Args = args.ToArray(), Body = body };
            }
            throw new FormatException("Unexpected '" + t + "' in filter");
        }

        static bool IsNull(object v) { return v == null || v is DBNull; }
        static bool IsTrue(object v) { return v is bool && (bool)v; }
        static string Str(object v) { return IsNull(v) ? string.Empty : Convert.ToString(v, CultureInfo.CurrentCulture); }

        static bool TryNumber(object v, out decimal d)
        {
            d = 0;
            if (IsNull(v) || v is bool || v is DateTime) return false;
            if (v is IConvertible && !(v is string)) { try { d = Convert.ToDecimal(v, CultureInfo.InvariantCulture); return true; } catch (Exception) { return false; } }
            return decimal.TryParse(Str(v), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }
        static decimal ToDecimal(object v) { decimal d; TryNumber(v, out d); return d; }

        internal static bool LooseEquals(object a, object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            decimal x, y;
            if (TryNumber(a, out x) && TryNumber(b, out y)) return x == y;
            if (a is DateTime || b is DateTime) return Compare(a, b) == 0;
            if (a is bool || b is bool) return string.Equals(Str(a), Str(b), StringComparison.OrdinalIgnoreCase);
            return Str(a) == Str(b);
        }

        static int Compare(object a, object b)
        {
            decimal x, y;
            if (TryNumber(a, out x) && TryNumber(b, out y)) return x.CompareTo(y);
            if (a is DateTime || b is DateTime)
            {
                DateTime d1, d2;
                if ((a is DateTime ? (d1 = (DateTime)a) == d1 : DateTime.TryParse(Str(a), out d1)) && (b is DateTime ? (d2 = (DateTime)b) == d2 : DateTime.TryParse(Str(b), out d2)))
                    return d1.CompareTo(d2);
            }
            return string.Compare(Str(a), Str(b), StringComparison.CurrentCulture);
        }

        static bool Like(object value, object pattern)
        {
            string s = Str(value), p = Str(pattern);
            var rx = new StringBuilder("^");
            foreach (char c in p) rx.Append(c == '%' ? ".*" : c == '_' ? "." : System.Text.RegularExpressions.Regex.Escape(c.ToString()));
            rx.Append('$');
            return System.Text.RegularExpressions.Regex.IsMatch(s, rx.ToString(), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
        }
    }
}
