// Stand-in for NVelocity (not served by NuGet here): evaluates the Velocity template language that
// LordeRex.CreateSql uses: references ($name, $!name, ${name}, $!{name}, \$name), comments (## and
// #* *#), and the directives #if / #elseif / #else / #end and #set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace NVelocity.App
{
    public class VelocityEngine
    {
        private bool initialized;

        public void Init()
        {
            initialized = true;
        }

        /// <summary>
        /// Renders <paramref name="template"/> with the values of <paramref name="context"/> into
        /// <paramref name="writer"/>. A reference with no value is written as it stands ($!name:
        /// as nothing). A malformed directive throws ParseErrorException.
        /// </summary>
        public bool Evaluate(VelocityContext context, TextWriter writer, string logTag, string template)
        {
            if (!initialized) Init();
            if (template == null) return true;
            List<Node> nodes = new Parser(template).ParseBlock(false);
            Render(nodes, context ?? new VelocityContext(), writer);
            return true;
        }

        #region render

        private static void Render(List<Node> nodes, VelocityContext context, TextWriter writer)
        {
            foreach (Node node in nodes)
            {
                if (node.Kind == NodeKind.Text)
                {
                    writer.Write(node.Text);
                }
                else if (node.Kind == NodeKind.Reference)
                {
                    object value = context.ContainsKey(node.Name) ? context.Get(node.Name) : null;
                    if (value != null) writer.Write(Convert.ToString(value, CultureInfo.InvariantCulture));
                    else if (!node.Quiet) writer.Write(node.Text);
                }
                else if (node.Kind == NodeKind.Set)
                {
                    context.Put(node.Name, node.Condition.Eval(context));
                }
                else if (node.Kind == NodeKind.If)
                {
                    for (int i = 0; i < node.Branches.Count; i++)
                    {
                        Branch b = node.Branches[i];
                        if (b.Condition == null || Expr.IsTrue(b.Condition.Eval(context)))
                        {
                            Render(b.Body, context, writer);
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region syntax tree

        private enum NodeKind { Text, Reference, If, Set }

        private class Node
        {
            public NodeKind Kind;
            public string Text;
            public string Name;
            public bool Quiet;
            public Expr Condition;
            public List<Branch> Branches;
        }

        private class Branch
        {
            public Expr Condition;
            public List<Node> Body;
        }

        private class Expr
        {
            public string Op;          // "lit", "ref", "!", "&&", "||", "==", "!=", "<", "<=", ">", ">="
            public object Value;
            public Expr Left, Right;

            public object Eval(VelocityContext context)
            {
                switch (Op)
                {
                    case "lit": return Value;
                    case "ref": return context.Get((string)Value);
                    case "!": return !IsTrue(Left.Eval(context));
                    case "&&": return IsTrue(Left.Eval(context)) && IsTrue(Right.Eval(context));
                    case "||": return IsTrue(Left.Eval(context)) || IsTrue(Right.Eval(context));
                }
                object l = Left.Eval(context), r = Right.Eval(context);
                int? cmp = Compare(l, r);
                switch (Op)
                {
                    case "==": return cmp == 0;
                    case "!=": return cmp != 0;
                    case "<": return cmp < 0;
                    case "<=": return cmp <= 0;
                    case ">": return cmp > 0;
                    default: return cmp >= 0;
                }
            }

            public static bool IsTrue(object value)
            {
                if (value == null) return false;
                if (value is bool) return (bool)value;
                return true;
            }

            private static int? Compare(object l, object r)
            {
                if (l == null || r == null) return l == null && r == null ? 0 : null;
                decimal dl, dr;
                if (decimal.TryParse(Convert.ToString(l, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out dl)
                    && decimal.TryParse(Convert.ToString(r, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out dr))
                    return dl.CompareTo(dr);
                return string.CompareOrdinal(Convert.ToString(l, CultureInfo.InvariantCulture), Convert.ToString(r, CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region parser

        private class Parser
        {
            private readonly string s;
            private int pos;
            private string stopDirective;

            public Parser(string text)
            {
                s = text;
            }

            /// <summary>Reads nodes up to the end of text, or (nested) up to #elseif/#else/#end.</summary>
            public List<Node> ParseBlock(bool nested)
            {
                List<Node> nodes = new List<Node>();
                StringBuilder text = new StringBuilder();
                stopDirective = null;
                while (pos < s.Length)
                {
                    char c = s[pos];
                    if (c == '\\' && pos + 1 < s.Length && s[pos + 1] == '$' && IsRefAt(pos + 1))
                    {
                        // \$name writes $name itself
                        int start = pos + 1;
                        pos = start;
                        ReadReference();
                        text.Append(s, start, pos - start);
                        continue;
                    }
                    if (c == '$' && IsRefAt(pos))
                    {
                        Flush(nodes, text);
                        nodes.Add(ReadReference());
                        continue;
                    }
                    if (c == '#')
                    {
                        if (Peek("##"))
                        {
                            int eol = s.IndexOf('\n', pos);
                            pos = eol < 0 ? s.Length : eol + 1;
                            continue;
                        }
                        if (Peek("#*"))
                        {
                            int end = s.IndexOf("*#", pos + 2, StringComparison.Ordinal);
                            if (end < 0) throw new NVelocity.Exception.ParseErrorException("unterminated comment #*");
                            pos = end + 2;
                            continue;
                        }
                        string name = DirectiveName();
                        if (name == "if")
                        {
                            Flush(nodes, text);
                            nodes.Add(ReadIf());
                            continue;
                        }
                        if (name == "set")
                        {
                            Flush(nodes, text);
                            nodes.Add(ReadSet());
                            continue;
                        }
                        if (name == "elseif" || name == "else" || name == "end")
                        {
                            if (!nested) throw new NVelocity.Exception.ParseErrorException("#" + name + " without #if at " + pos);
                            Flush(nodes, text);
                            SkipDirectiveName(name);
                            stopDirective = name;
                            return nodes;
                        }
                    }
                    text.Append(c);
                    pos++;
                }
                if (nested) throw new NVelocity.Exception.ParseErrorException("#if without #end");
                Flush(nodes, text);
                return nodes;
            }

            private static void Flush(List<Node> nodes, StringBuilder text)
            {
                if (text.Length == 0) return;
                nodes.Add(new Node { Kind = NodeKind.Text, Text = text.ToString() });
                text.Length = 0;
            }

            private bool Peek(string what)
            {
                return string.CompareOrdinal(s, pos, what, 0, what.Length) == 0;
            }

            private bool IsRefAt(int i)
            {
                int j = i + 1;
                if (j < s.Length && s[j] == '!') j++;
                if (j < s.Length && s[j] == '{') j++;
                return j < s.Length && (char.IsLetter(s[j]) || s[j] == '_');
            }

            private Node ReadReference()
            {
                int start = pos;
                pos++; // $
                bool quiet = false, braced = false;
                if (s[pos] == '!') { quiet = true; pos++; }
                if (s[pos] == '{') { braced = true; pos++; }
                string name = ReadIdentifier();
                if (braced)
                {
                    if (pos >= s.Length || s[pos] != '}')
                    {
                        // not a reference after all: the text stays as it is
                        pos = start + 1;
                        return new Node { Kind = NodeKind.Text, Text = "$" };
                    }
                    pos++;
                }
                return new Node { Kind = NodeKind.Reference, Name = name, Quiet = quiet, Text = s.Substring(start, pos - start) };
            }

            private string ReadIdentifier()
            {
                int start = pos;
                while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_')) pos++;
                return s.Substring(start, pos - start);
            }

            /// <summary>Name of the directive at pos (if, elseif, else, end, set; also #{else}), or null.</summary>
            private string DirectiveName()
            {
                foreach (string d in new[] { "elseif", "else", "end", "if", "set" })
                {
                    if (Peek("#" + d) || Peek("#{" + d + "}"))
                    {
                        int after = pos + 1 + d.Length + (Peek("#{") ? 2 : 0);
                        // #endif is not #end; #if must be followed by a parenthesis
                        if (!Peek("#{") && after < s.Length && (char.IsLetterOrDigit(s[after]) || s[after] == '_')) continue;
                        return d;
                    }
                }
                return null;
            }

            private void SkipDirectiveName(string name)
            {
                pos += Peek("#{") ? name.Length + 3 : name.Length + 1;
            }

            private Node ReadIf()
            {
                Node node = new Node { Kind = NodeKind.If, Branches = new List<Branch>() };
                SkipDirectiveName("if");
                Expr cond = ReadParenthesized();
                while (true)
                {
                    List<Node> body = ParseBlock(true);
                    string stop = stopDirective;
                    node.Branches.Add(new Branch { Condition = cond, Body = body });
                    if (stop == "end") break;
                    if (stop == "elseif") cond = ReadParenthesized();
                    else
                    {
                        if (cond == null) throw new NVelocity.Exception.ParseErrorException("#else after #else");
                        cond = null;
                    }
                }
                return node;
            }

            private Node ReadSet()
            {
                SkipDirectiveName("set");
                SkipSpaces();
                Expect('(');
                SkipSpaces();
                if (pos >= s.Length || s[pos] != '$') throw new NVelocity.Exception.ParseErrorException("#set needs a reference at " + pos);
                pos++;
                if (pos < s.Length && s[pos] == '{') pos++;
                string name = ReadIdentifier();
                if (pos < s.Length && s[pos] == '}') pos++;
                SkipSpaces();
                Expect('=');
                Expr value = ReadOr();
                SkipSpaces();
                Expect(')');
                return new Node { Kind = NodeKind.Set, Name = name, Condition = value };
            }

            private Expr ReadParenthesized()
            {
                SkipSpaces();
                Expect('(');
                Expr e = ReadOr();
                SkipSpaces();
                Expect(')');
                return e;
            }

            private void Expect(char c)
            {
                if (pos >= s.Length || s[pos] != c) throw new NVelocity.Exception.ParseErrorException("'" + c + "' expected at " + pos);
                pos++;
            }

            private void SkipSpaces()
            {
                while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
            }

            private bool Accept(params string[] ops)
            {
                SkipSpaces();
                foreach (string op in ops)
                {
                    if (Peek(op))
                    {
                        bool word = char.IsLetter(op[0]);
                        int after = pos + op.Length;
                        if (word && after < s.Length && char.IsLetterOrDigit(s[after])) continue;
                        pos = after;
                        return true;
                    }
                }
                return false;
            }

            private Expr ReadOr()
            {
                Expr e = ReadAnd();
                while (Accept("||", "or")) e = new Expr { Op = "||", Left = e, Right = ReadAnd() };
                return e;
            }

            private Expr ReadAnd()
            {
                Expr e = ReadCompare();
                while (Accept("&&", "and")) e = new Expr { Op = "&&", Left = e, Right = ReadCompare() };
                return e;
            }

            private Expr ReadCompare()
            {
                Expr e = ReadUnary();
                string[][] ops = { new[] { "==", "eq" }, new[] { "!=", "ne" }, new[] { "<=", "le" }, new[] { ">=", "ge" }, new[] { "<", "lt" }, new[] { ">", "gt" } };
                foreach (string[] op in ops)
                {
                    if (Accept(op)) return new Expr { Op = op[0], Left = e, Right = ReadUnary() };
                }
                return e;
            }

            private Expr ReadUnary()
            {
                if (Accept("!", "not")) return new Expr { Op = "!", Left = ReadUnary() };
                SkipSpaces();
                if (pos >= s.Length) throw new NVelocity.Exception.ParseErrorException("expression expected");
                char c = s[pos];
                if (c == '(')
                {
                    pos++;
                    Expr inner = ReadOr();
                    SkipSpaces();
                    Expect(')');
                    return inner;
                }
                if (c == '$')
                {
                    pos++;
                    if (pos < s.Length && s[pos] == '!') pos++;
                    bool braced = pos < s.Length && s[pos] == '{';
                    if (braced) pos++;
                    string name = ReadIdentifier();
                    if (braced) Expect('}');
                    return new Expr { Op = "ref", Value = name };
                }
                if (c == '"' || c == '\'')
                {
                    int end = s.IndexOf(c, pos + 1);
                    if (end < 0) throw new NVelocity.Exception.ParseErrorException("unterminated string at " + pos);
                    string lit = s.Substring(pos + 1, end - pos - 1);
                    pos = end + 1;
                    return new Expr { Op = "lit", Value = lit };
                }
                int start = pos;
                while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '.' || s[pos] == '-')) pos++;
                string word = s.Substring(start, pos - start);
                if (word == "true" || word == "false") return new Expr { Op = "lit", Value = word == "true" };
                decimal number;
                if (decimal.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return new Expr { Op = "lit", Value = number };
                throw new NVelocity.Exception.ParseErrorException("unexpected '" + word + "' at " + start);
            }
        }

        #endregion
    }
}

namespace NVelocity.Exception
{
    /// <summary>A template that does not follow the Velocity syntax.</summary>
    public class ParseErrorException : System.Exception
    {
        public ParseErrorException(string message) : base(message) { }
    }
}
