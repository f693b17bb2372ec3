/*
 * Turns an expression string into a tree of ExpTreeNode nodes and evaluates it. GetMarks scans the
 * text into Mark tokens: numbers, booleans, quoted strings, parentheses, commas, operators looked
 * up from baseOps and custOps, and whatever ALGEBRA.GetAlgebra accepts. ValidateMarks checks each
 * token against its neighbours and the parenthesis totals. GetRoot(List<Mark>) then folds the
 * tokens into a tree on a stack, with BackTrackingByRP and BackTrackingByComma collapsing groups
 * at ')' and ','. Validate and GetRoot(string) run these three stages in that order and store the
 * head in root; ValidateCalculate infers a result type, the Calculate overloads compute values
 * (one reading variables from a DataRow), and ShowTree draws the tree as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using QuateMex.Entity;

namespace ScalableExpress
{
    class ExpTree
    {
        /// <summary>
        /// Head of the tree built by the last Validate or GetRoot(string) call. It is assigned
        /// whenever tokenizing and the neighbour check pass, even when the builder returns null.
        /// When an exception is thrown before that point, it keeps its previous value.
        /// </summary>
        public ExpTreeNode root;
        /// <summary>
        /// Operators tried first by GetOper. The list is public, and GetOps rebuilds the lookup
        /// dictionaries from it at the start of every GetMarks call, so changes made here between
        /// calls take effect. Each instance is added as the Mark for every occurrence of its
        /// operator, so repeated operators in one expression share one object.
        /// </summary>
        public List<Operator> baseOps = new List<Operator>();
        /// <summary>
        /// Operators tried only when the base lookup at the same position does not end in an exact
        /// name; the same rebuild and sharing rules as baseOps apply.
        /// </summary>
        public List<Operator> custOps = new List<Operator>();
        /// <summary>
        /// Keyed by each operator's value text and rebuilt by GetOps, so two operators in one list
        /// with the same value text make Dictionary.Add throw. Lookups scan all keys
        /// case-insensitively rather than hashing.
        /// </summary>
        private Dictionary<string, Operator> dicBaseOps = new Dictionary<string, Operator>();
        /// <summary>
        /// Kept apart from dicBaseOps, so the same text may be a key in both; GetOper then takes
        /// the base operator whenever its scan ends on that exact name.
        /// </summary>
        private Dictionary<string, Operator> dicCustOps = new Dictionary<string, Operator>();
        /// <summary>
        /// Fills the two lists; list membership, not the class, decides whether GetOper tries an
        /// operator in the first or the second pass.
        /// </summary>
        public ExpTree()
        {
            baseOps.Add(new ADD());
            baseOps.Add(new SUB());
            baseOps.Add(new MUL());
            baseOps.Add(new DIV());
            baseOps.Add(new LESS());
            baseOps.Add(new LESSEQ());
            baseOps.Add(new BIG());
            baseOps.Add(new BIGEQ());
            baseOps.Add(new EQ());
            baseOps.Add(new NOTEQ());
            baseOps.Add(new AND());
            baseOps.Add(new OR());

            custOps.Add(new CONTAIN());
            custOps.Add(new NOTCONTAIN());
            custOps.Add(new Pow());
            custOps.Add(new Abs());
            custOps.Add(new Sqr());
            custOps.Add(new Sqrt());
            custOps.Add(new Round());
            custOps.Add(new Log());
            custOps.Add(new Ln());
            custOps.Add(new Exp());
            //自定义运算符
            custOps.Add(new Sin());
            custOps.Add(new Cos());
            custOps.Add(new Tan());
            custOps.Add(new Cot());
        }
        /// <summary>
        /// 验证表达式是否存在语法错误，返回验证结果
        /// </summary>
        /// <param name="exp"></param>
        /// <param name="dicIndicators">用于验证参数类型的字典</param>
        /// <param name="sbOut">错误信息</param>
        /// <returns></returns>
        public bool Validate(string exp, Dictionary<string, Indicator> dicIndicators, out StringBuilder sbOut)
        {
            // Runs tokenizing, neighbour checks and tree building in that order. Every exception
            // from those stages or from the trial evaluation is caught, and its message is
            // returned through sbOut with a false result.
            List<Mark> marks = null;
            sbOut = new StringBuilder();

            try
            {
                marks = GetMarks(exp);

                #region 验证是否存在语法错误
                //验证表达式是否为空
                if (marks == null)
                {
                    // GetMarks returns null only for the empty string. A string of spaces gives an
                    // empty list, which passes ValidateMarks and then fails when the builder pops
                    // its empty stack.
                    sbOut.Append("表达式为空");
                    return false;
                }

                //验证表达式是否存在语法错误
                ValidateMarks(marks);

                //获得表达式二叉树的头结点
                root = GetRoot(marks);
                // The builder returns null for a head that is a leftover parenthesis or an
                // operator with no operands; Validate then returns false and leaves sbOut empty.
                if (root != null)
                {
                    // On success the message holds the value from a trial evaluation, in which
                    // variables take fixed values chosen by their indicator's data type, not real
                    // data.
                    sbOut.AppendLine(ValidateCalculate(root,dicIndicators).value);
                    return true;
                }
                return false;

                #endregion
            }
            catch (Exception ex)
            {
                // The combined message list from ValidateMarks, an unknown-variable message or an
                // operator's ERROR text all end up here as the output.
                sbOut.AppendLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Same pipeline as the overload above, but success also requires the inferred result type
        /// to equal desiredType; on success sbOut holds only a line break.
        /// </summary>
        public bool Validate(string exp, Dictionary<string, Indicator> dicIndicators, ParaType desiredType, out StringBuilder sbOut)
        {
            List<Mark> marks = null;
            sbOut = new StringBuilder();

            try
            {
                marks = GetMarks(exp);

                #region 验证是否存在语法错误
                //验证表达式是否为空
                if (marks == null)
                {
                    sbOut.Append("表达式为空");
                    return false;
                }

                //验证表达式是否存在语法错误
                ValidateMarks(marks);

                //获得表达式二叉树的头结点
                root = GetRoot(marks);
                if (root != null)
                {
                    Parameter para = ValidateCalculate(root, dicIndicators);

                    // The type comes from ValidateCalculate. Numbers, booleans and strings map
                    // directly, variables take the type named by their indicator, and operator
                    // nodes report whatever their CalCulate returns.
                    if (desiredType != para.type)
                    {
                        sbOut.AppendLine("类型不符：表达式结果是" + para.type + "类型, 您选择的类型为" + desiredType);
                        return false;
                    }
                    sbOut.AppendLine();
                    return true;
                }
                return false;

                #endregion
            }
            catch (Exception ex)
            {
                sbOut.AppendLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds and stores root without type checks or indicator lookups. Every exception is
        /// swallowed and reported only as false, so the reason for a failure is lost.
        /// </summary>
        public bool GetRoot(string exp)
        {
            List<Mark> marks = null;

            try
            {
                marks = GetMarks(exp);

                #region 验证是否存在语法错误
                //验证表达式是否为空
                if (marks == null)
                {
                    return false;
                }

                //验证表达式是否存在语法错误
                ValidateMarks(marks);

                //获得表达式二叉树的头结点
                root = GetRoot(marks);
                if (root != null)
                {
                    return true;
                }
                return false;
                #endregion
            }
            catch (Exception)
            {
                // root is left unchanged when the failure happens before the builder returns.
                return false;
            }
        }
        /// <summary>
        /// 获得标记表
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        public List<Mark> GetMarks(string exp)
        {
            // The dictionaries are rebuilt before scanning so that edits made to baseOps and
            // custOps since the last call are seen.
            GetOps();
            // Only the empty string yields null. A null exp fails on exp.Length below, and text
            // made only of spaces yields an empty list.
            if (exp == string.Empty)
            {
                return null;
            }
            // Each character becomes a one-character string, so the scanners compare against
            // string literals and grow operator candidates by concatenation.
            string[] calculate = new string[exp.Length];
            StringBuilder sbNum = new StringBuilder();
            StringBuilder sbOper = new StringBuilder();
            StringBuilder sbString = new StringBuilder();
            List<Mark> marks = new List<Mark>();
            ExpTree expTree = new ExpTree();

            StringBuilder sbError = new StringBuilder();

            // Counts decimal points in the number being read. It is reset only after a number is
            // accepted, because a second point ends the scan with an exception.
            int pointCount = 0;
            Stack<ExpTreeNode> stacks = new Stack<ExpTreeNode>();
            int k = 0;
            for (k = 0; k < exp.Length; k++)
            {
                calculate[k] = exp[k].ToString();
            }
            // Each pass classifies the character at i and lets one scanner consume a whole token,
            // leaving i on the token's last character so the loop increment moves to the next
            // token. The order of tests matters: numbers, parentheses, booleans, comma, quoted
            // strings, operators, then variables, and the first scanner that accepts wins.
            for (int i = 0; i < calculate.Length; i++)
            {
                // Spaces only separate tokens; they never become marks.
                if (calculate[i] == " ")
                {
                    continue;
                }
                //确定数据类型
                //数据类型包括：整数，浮点数，pi（圆周率）,布尔值,变量,字符串
                int num;
                // A digit or a point starts a number. int.TryParse on a single character succeeds
                // here only for a digit, so signs are left to the operator scanner.
                if (int.TryParse(calculate[i], out num) || calculate[i] == ".")
                {
                    //处理第一个字符
                    sbError.Append(calculate[i]);
                    sbNum.Append(calculate[i]);
                    if (calculate[i] == ".")
                    {
                        pointCount = pointCount + 1;
                    }

                    //循环直到找到非数字的字符
                    int startJ = i;
                    // Consumes digits and points until a space or any other character is met. That
                    // character is appended to sbError for a possible message but is not consumed.
                    while ((startJ = startJ + 1) < calculate.Length)
                    {

                        sbError.Append(calculate[startJ]);
                        if (calculate[startJ] == " ")
                        {
                            break;
                        }
                        if (int.TryParse(calculate[startJ], out num))
                        {
                            sbNum.Append(calculate[startJ]);
                        }
                        else if (calculate[startJ] == ".")
                        {
                            pointCount = pointCount + 1;
                            sbNum.Append(calculate[startJ]);
                        }
                        else
                        {

                            break;
                        }
                    }

                    //第二个字符为非数字的，则判定前面的数字有效，并将J的位置退回到最后一个数字的位置上
                    i = startJ = startJ - 1;

                    //判断 小数点数量是否<2
                    if (pointCount < 2 && sbNum.Length > 0)
                    {
                        //若小数点在前面，则判定，将其插入0
                        if (sbNum[0].ToString() == ".")
                        {
                            // A leading point gets a zero in front and a trailing point a zero
                            // behind, so ".5" becomes 0.5, "3." becomes 3.0 and a lone "." becomes
                            // 0.0.
                            sbNum.Insert(0, "0");
                        }

                        //若小数点在后面，则补0
                        if (sbNum[sbNum.Length - 1].ToString() == ".")
                        {
                            sbNum.Append("0");
                        }

                        // The digits-and-point text is handed to double.TryParse. A failed parse
                        // adds no mark and raises no error.
                        double b;
                        //转换成double型
                        if (double.TryParse(sbNum.ToString(), out b))
                        {
                            Number num1 = new Number(b);
                            marks.Add(num1);

                        }
                        // The buffers are cleared for the next number. i already sits on the last
                        // consumed character, so the loop increment lands on the character that
                        // stopped the run, and a space there is then skipped.
                        sbNum.Length = 0;
                        pointCount = 0;
                    }
                    else
                    {
                        sbError.Append(" 是非法字符");
                        // Two or more points, as in "1.2.3", end the whole scan; the message holds
                        // the consumed text plus the stopping character.
                        throw new Exception(sbError.ToString());
                    }
                    sbError.Length = 0;
                }
                else
                {
                    // Parentheses become marks with no nesting check here; ValidateMarks compares
                    // only their totals, and GetRoot pairs them.
                    if (calculate[i] == "(")
                    {
                        Parenthesis lp = new Parenthesis("(");
                        marks.Add(lp);
                    }
                    else if (calculate[i] == ")")
                    {
                        Parenthesis rp = new Parenthesis(")");
                        marks.Add(rp);
                    }
                    else if (GetBOOL(ref calculate, ref i, ref marks))
                    {
                        // GetBOOL has already added the mark and moved i to the word's last
                        // letter. Because it runs before the operator and variable scanners, text
                        // that begins with true or false is split there, so "falsex" becomes false
                        // followed by whatever x scans as.
                        continue;
                    }
                    else if (calculate[i] == ",")
                    {
                        // Commas separate function arguments; the tree builder uses them to split
                        // an argument list.
                        Comma comma = new Comma();
                        marks.Add(comma);
                    }
                    else if (calculate[i] == "'")
                    {
                        //处理第一个字符
                        sbError.Append(calculate[i]);
                        // Everything up to the next single quote is taken literally, spaces
                        // included. No escape exists, so a string cannot contain a quote.
                        int startJ = i;
                        bool hasRq = false;
                        while ((startJ = startJ + 1) < calculate.Length)
                        {

                            sbError.Append(calculate[startJ]);
                            if (calculate[startJ] == "'")
                            {
                                hasRq = true;
                                break;
                            }
                            sbString.Append(calculate[startJ]);

                        }

                        //第二个字符为'的，则判定前面的字符有效，并将J的位置退回到最后一个数字的位置上
                        i = startJ;
                        // i now sits on the closing quote, or past the end when none was found, so
                        // the loop increment skips it. An unterminated string and an empty pair ''
                        // both end the scan with an exception.
                        if (hasRq && sbString.Length > 0)
                        {
                            STRING strmark = new STRING();
                            strmark.value = sbString.ToString();
                            marks.Add(strmark);

                        }
                        else
                        {
                            sbError.Append(" 是非法字符");
                            throw new Exception(sbError.ToString());
                        }

                        //清空
                        sbString.Length = 0;
                        sbError.Length = 0;
                    }
                    else if (GetOper(ref calculate, ref i, ref marks))
                    {
                        // Operators are tried before variables, so text whose longest
                        // operator-prefix run is an exact operator name becomes that operator and
                        // never reaches GetAlgebra.
                        continue;
                    }
                    else if (GetAlgebra(ref calculate, ref i, ref marks))
                    {
                        continue;
                    }
                    else
                    {
                        // A character that no scanner accepts ends the scan. The message names it,
                        // with a separate wording for full-width characters.
                        sbError.Append(calculate[i]);
                        //有可能是全角符号
                        if (IsFullWidthSymbol(calculate[i][0]))
                        {
                            sbError.Append(" 是全角符号");
                        }
                        else
                        {
                            sbError.Append(" 是非法字符");
                        }
                        throw new Exception(sbError.ToString());
                    }
                }
            }
            // Marks are in source order. Nothing here checks whether they form a valid expression;
            // that is left to ValidateMarks and GetRoot.
            return marks;
        }
        /// <summary>
        /// Covers the full-width forms U+FF01 to U+FF5E and the ideographic space U+3000, which
        /// render like their ASCII counterparts but match none of the scanners.
        /// </summary>
        private bool IsFullWidthSymbol(char p)
        {
            if ((p >= 65281 && p <= 65374) || p == 12288)
                return true;
            return false;
        }

        /// <summary>
        /// Matches "true" or "false" in any mix of letter case starting at i; the first letter is
        /// tested by the if, the rest by their position in count. On success it adds a BOOL mark
        /// with the lowercase word, moves i to the last letter and returns true. Otherwise i and
        /// marks are untouched and it returns false.
        /// </summary>
        private bool GetBOOL(ref string[] characters, ref int i, ref List<Mark> marks)
        {
            if (characters[i] == "F" || characters[i] == "f")
            {
                BOOL o = new BOOL();
                //处理第一个字符
                int j = i;
                int count = 0;
                bool success = false;
                // The loop stops at a space, at the first letter that breaks the spelling, or at
                // the first character after the final letter. Text such as "fa" or "fals"
                // therefore returns false.
                while ((j = j + 1) < characters.Length)
                {
                    if (characters[j] == " ")
                    {
                        break;
                    }
                    count++;
                    if (count == 1 && (characters[j] == "a" || characters[j] == "A"))
                    {
                        continue;
                    }
                    else if (count == 2 && (characters[j] == "l" || characters[j] == "L"))
                    {
                        continue;
                    }
                    else if (count == 3 && (characters[j] == "s" || characters[j] == "S"))
                    {
                        continue;
                    }
                    else if (count == 4 && (characters[j] == "e" || characters[j] == "E"))
                    {
                        // Success is set only at the final letter. The loop goes one step further,
                        // so j ends on the character after the word, or at the length when the
                        // word ends the text.
                        o.value = "false";
                        success = true;
                        continue;
                    }

                    break;
                }


                //判断
                if (success)
                {
                    //j往回移1位，防止进入下一个要移的字符里
                    i = j = j - 1;
                    // When the word ends the text, j equals the length and i becomes the last
                    // index; when a character follows, i lands on the final letter.
                    marks.Add(o);
                    return true;
                }
            }
            else if (characters[i] == "T" || characters[i] == "t")
            {
                // Same scan for "true", with success set on the third letter after the t.
                BOOL o = new BOOL();
                //处理第一个字符
                int j = i;
                int count = 0;
                bool success = false;
                while ((j = j + 1) < characters.Length)
                {
                    if (characters[j] == " ")
                    {
                        break;
                    }
                    count++;
                    if (count == 1 && (characters[j] == "r" || characters[j] == "R"))
                    {
                        continue;
                    }
                    else if (count == 2 && (characters[j] == "u" || characters[j] == "U"))
                    {
                        continue;
                    }
                    else if (count == 3 && (characters[j] == "e" || characters[j] == "E"))
                    {
                        o.value = "true";
                        success = true;
                        continue;
                    }

                    break;
                }


                //判断
                if (success)
                {
                    //j往回移1位，防止进入下一个要移的字符里
                    i = j = j - 1;
                    marks.Add(o);
                    return true;
                }
            }
            // Also reached when a word starts with t or f but is not a boolean, which lets the
            // caller try operators and variables next.
            return false;
        }

        private bool GetAlgebra(ref string[] characters, ref int i, ref List<Mark> marks)
        {
            // The cursor and the mark list are passed by reference, so any change
            // ALGEBRA.GetAlgebra makes to i or marks is seen by GetMarks. Its return value decides
            // whether GetMarks moves on or reports an illegal character.
            return ALGEBRA.GetAlgebra(ref characters,ref i,ref marks);
        }
        /// <summary>
        /// 获取运算符
        /// </summary>
        /// <param name="characters"></param>
        /// <param name="i"></param>
        /// <param name="marks"></param>
        /// <returns></returns>
        private bool GetOper(ref string[] characters, ref int i, ref List<Mark> marks)
        {
            // Greedy longest-prefix match: the candidate grows one character at a time while it is
            // still the start of some operator name, and the final candidate must then equal a
            // name exactly. With names "<" and "<=", the input "<=5" grows to "<=", stops at "5",
            // matches "<=" and leaves i on "=". Base names come first; custom names are scanned
            // from the same i only when the base candidate is not an exact name.
            if (IsBaseOperStartWith(characters[i]))
            {
                //处理第一个字符
                StringBuilder sbTemp = new StringBuilder();
                sbTemp.Append(characters[i]);
                int j = i;
                // j ends on the first character that broke the prefix, or at the length when the
                // run reaches the end, so j - 1 is the candidate's last character in both cases.
                while ((j = j + 1) < characters.Length)
                {
                    sbTemp.Append(characters[j]);
                    if (!IsBaseOperStartWith(sbTemp.ToString()))
                    {
                        sbTemp.Remove(sbTemp.Length - 1, 1);
                        break;
                    }
                }
                Operator op;
                // Matching ignores case. The Mark added is the dictionary's Operator instance
                // itself, shared by every occurrence of that operator.
                if (IsBaseOper(sbTemp.ToString(),out op))
                {
                    //j往回移1位，防止进入下一个要移的字符里
                    i = j = j - 1;
                    marks.Add(op);
                    return true;
                }
                else
                {
                    // A base prefix that is not a full name does not fail yet: custom names
                    // beginning with the same character get their own longest-prefix scan from i.
                    if (IsCustOperStartWith(characters[i]))
                    {
                        sbTemp.Length = 0;
                        //处理第一个字符
                        sbTemp.Append(characters[i]);
                        j = i;
                        while ((j = j + 1) < characters.Length)
                        {
                            sbTemp.Append(characters[j]);
                            if (!IsCustOperStartWith(sbTemp.ToString()))
                            {
                                sbTemp.Remove(sbTemp.Length - 1, 1);
                                break;
                            }
                        }
                        if (IsCustOper(sbTemp.ToString(), out op))
                        {
                            marks.Add(op);
                            i = j = j - 1;
                            return true;
                        }
                        else
                        {
                            sbTemp.Append(" 是非法字符");
                        }
                        sbTemp.Length = 0;
                    }
                    else
                    {
                        sbTemp.Append(" 是非法字符");
                    }
                    sbTemp.Length = 0;
                }
            }
            else if (IsCustOperStartWith(characters[i]))
            {
                //处理第一个字符
                StringBuilder sbTemp = new StringBuilder();
                // Only custom names can start with this character; the same grow-then-exact-match
                // rule applies.
                sbTemp.Append(characters[i]);
                int j = i;
                while ((j = j + 1) < characters.Length)
                {
                    sbTemp.Append(characters[j]);
                    if (!IsCustOperStartWith(sbTemp.ToString()))
                    {
                        sbTemp.Remove(sbTemp.Length - 1, 1);
                        break;
                    }
                }
                Operator op;
                if (IsCustOper(sbTemp.ToString(), out op))
                {
                    marks.Add(op);
                    i = j = j - 1;
                    return true;
                }
                else
                {
                    sbTemp.Append(" 是非法字符");
                    sbTemp.Length = 0;
                }
            }
            // No operator matched. i and marks are unchanged, so GetMarks goes on to the variable
            // scanner.
            return false;
        }


        /// <summary>
        /// True when any base name begins with p, ignoring case. Every call scans all keys, so a
        /// scan costs the candidate length times the number of names.
        /// </summary>
        private bool IsBaseOperStartWith(string p)
        {
            foreach (string key in dicBaseOps.Keys)
            {
                if (key.ToUpper().StartsWith(p.ToUpper()))
                    return true;
            }
            return false;
        }
        private bool IsCustOperStartWith(string p)
        {
            foreach (string key in dicCustOps.Keys)
            {
                if (key.ToUpper().StartsWith(p.ToUpper()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Exact match ignoring case. If two keys differ only in case, the first in enumeration
        /// order wins.
        /// </summary>
        private bool IsBaseOper(string p, out Operator op)
        {
            op = null;
            foreach (string key in dicBaseOps.Keys)
            {
                if (key.ToUpper().Equals(p.ToUpper()))
                {
                    op = dicBaseOps[key];
                    return true;
                }
            }
            return false;
        }
        private bool IsCustOper(string p, out Operator op)
        {
            op = null;
            foreach (string key in dicCustOps.Keys)
            {
                if (key.ToUpper().Equals(p.ToUpper()))
                {
                    op = dicCustOps[key];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clearing first keeps repeated calls from hitting Dictionary.Add on existing keys;
        /// duplicate names within one list still throw.
        /// </summary>
        private void GetOps()
        {
            dicBaseOps.Clear();
            dicCustOps.Clear();

            foreach (Operator op in this.baseOps)
            {
                // op.value is the text matched against the expression, so it must be unique within
                // its list.
                dicBaseOps.Add(op.value, op);
            }
            foreach (Operator op in this.custOps)
            {
                dicCustOps.Add(op.value, op);
            }
        }
        /// <summary>
        /// 验证表达式是否存在语法错误
        /// </summary>
        /// <param name="marks"></param>
        private void ValidateMarks(List<Mark> marks)
        {
            // Checks each mark only against the mark directly before and after it, then compares
            // the total counts of '(' and ')'. Every problem found is appended to sb and thrown as
            // one Exception at the end, so the caller gets all the messages at once. Throughout,
            // type <= 0 tests the numeric value of MarkType.
            int i = -1;
            int countLp = 0, countRp = 0;
            StringBuilder sb = new StringBuilder();
            while ((i = i + 1) < marks.Count)
            {
                switch (marks[i].type)
                {
                    case MarkType.OPER://运算符
                        //判断是否为负数
                        bool judge = true;
                        // '-' gets its own rule because it may be a binary minus or a sign; every
                        // other operator needs a usable mark on both sides.
                        if (marks[i].value == "-")
                        {
                            judge = false;
                            int j = i;
                            int Lp = i;
                            //找出 '-' 符号后面第一个符下
                            while ((j = j + 1) < marks.Count)
                            {
                                if (marks[j].type == MarkType.NUM)
                                {
                                    judge = true;
                                    break;
                                }
                                else if (marks[j].type == MarkType.ALGEBRA || (marks[j].type == MarkType.LRP && marks[j].value == "(") || marks[j].type == MarkType.FUNC || marks[j].type == MarkType.DATETIME || marks[j].type == MarkType.STRING)
                                {
                                    judge = false;
                                    while ((Lp = Lp - 1) >= 0)
                                    {
                                        if (marks[Lp].type == MarkType.ALGEBRA || (marks[Lp].type == MarkType.LRP && marks[Lp].value == ")") || marks[Lp].type == MarkType.NUM || marks[Lp].type == MarkType.FUNC || marks[Lp].type == MarkType.DATETIME || marks[Lp].type == MarkType.STRING)
                                        {
                                            judge = true;
                                            break;
                                        }
                                        else
                                        {
                                            judge = false;
                                            break;
                                        }
                                    }
                                    break;
                                }
                                else
                                {
                                    judge = false;
                                    break;
                                }
                            }
                            if (judge == false)
                            {
                                sb.AppendLine("-缺少有效减数");
                            }
                        }
                        else
                        {
                            // After any other operator there must be a next mark that is not a
                            // comma and not at or below zero, except '-', which is allowed so that
                            // "2*-3" passes.
                            judge = false;
                            int j = i;
                            while ((j = j + 1) < marks.Count)
                            {
                                if ((marks[j].type <= 0 && marks[j].value != "-") || marks[j].type == MarkType.COMMA)
                                {
                                    judge = false;
                                    break;
                                }
                                else
                                {
                                    judge = true;
                                    break;
                                }
                            }
                            if (judge == false)
                            {
                                sb.AppendLine(marks[i].value + " 之后没有有效表达式 ");
                            }
                            judge = false;
                            int k = i;
                            // Before the operator there must be a mark that is neither at or below
                            // zero nor '('; an operator at index 0 is reported.
                            while ((k = k - 1) >= 0)
                            {
                                if (marks[k].type <= 0 || (marks[k].type == MarkType.LRP && marks[k].value == "("))
                                {
                                    judge = false;
                                    break;
                                }
                                else
                                {
                                    judge = true;
                                    break;
                                }
                            }
                            if (judge == false)
                            {
                                sb.AppendLine(marks[i].value + " 之前没有有效表达式 ");
                            }
                        }
                        break;
                    case MarkType.FUNC:
                        bool judegFunc = false;
                        // A function must be followed directly by '('; a function as the last mark
                        // is reported.
                        int iFunc = i;
                        while ((iFunc = iFunc + 1) < marks.Count)
                        {
                            if (marks[iFunc].type == MarkType.LRP && marks[iFunc].value == "(")
                            {
                                judegFunc = true;
                                break;
                            }
                            else
                            {
                                judegFunc = false;
                                break;
                            }
                        }
                        if (judegFunc == false)
                        {
                            sb.Append(marks[i].value + " 之后没有有效表达式 ");
                        }
                        judegFunc = true;
                        int iFunc2 = i;
                        // Before a function may come '(', a comma or a mark at or below zero; an
                        // operand such as a number right before it is reported.
                        while ((iFunc2 = iFunc2 - 1) > 0)
                        {
                            //判断之前的部分（判断当前函数是否是第一个参数）
                            if ((marks[iFunc2].type == MarkType.LRP && marks[iFunc2].value == "(") || marks[iFunc2].type == MarkType.COMMA || marks[iFunc2].type <= 0)
                            {
                                judegFunc = true;
                                break;
                            }
                            else
                            {
                                judegFunc = false;
                                break;
                            }
                        }
                        if (judegFunc == false)
                        {
                            sb.Append(marks[i].value + " 之前没有有效表达式 ");
                        }
                        break;
                    case MarkType.COMMA:
                        bool judgeComma = false;
                        int iComma = i;
                        // A comma needs a following mark that is neither another comma nor ')', so
                        // "F(1,)" and "F(1,,2)" are reported.
                        while ((iComma = iComma + 1) < marks.Count)
                        {
                            if (marks[iComma].type == MarkType.COMMA || (marks[iComma].type == MarkType.LRP && marks[iComma].value == ")"))
                            {
                                judgeComma = false;
                                break;
                            }
                            else
                            {
                                judgeComma = true;
                                break;
                            }
                        }
                        if (judgeComma == false)
                        {
                            sb.AppendLine(marks[i].value + " 之后没有有效的表达式 ");
                        }
                        judgeComma = false;
                        int iComma2 = i;
                        // Before a comma there must be a mark that is neither a comma nor '(', so
                        // "F(,1)" is reported.
                        while ((iComma2 = iComma2 - 1) > 0)
                        {
                            //判断之前的部分
                            if (marks[iComma2].type == MarkType.COMMA || (marks[iComma2].type == MarkType.LRP && marks[iComma2].value == "("))
                            {
                                judgeComma = false;
                                break;
                            }
                            else
                            {
                                judgeComma = true;
                                break;
                            }
                        }
                        if (judgeComma == false)
                        {
                            sb.AppendLine(marks[i].value + " 之前没有有效的表达式 ");
                        }
                        break;
                    case MarkType.NUM:
                    case MarkType.ALGEBRA:
                    case MarkType.BOOL:
                    case MarkType.STRING:
                        //判断之后的部分
                        bool judgeN = true;
                        int iNum = i;
                        while ((iNum = iNum + 1) < marks.Count)
                        {
                            if (marks[iNum].type <= 0 || (marks[iNum].type == MarkType.LRP && marks[iNum].value == ")") || marks[iNum].type == MarkType.COMMA)
                            {
                                judgeN = true;
                                break;
                            }
                            else
                            {
                                judgeN = false;
                                break;
                            }
                        }
                        if (judgeN == false)
                        {
                            sb.AppendLine(marks[i].value + " 之后没有有效的表达式 ");
                        }
                        judgeN = true;
                        int iNum2 = i;
                        // Before an operand only ')' is rejected, as in "(1)2".
                        while ((iNum2 = iNum2 - 1) >= 0)
                        {
                            //判断之前的部分
                            if (marks[iNum2].type == MarkType.LRP && marks[iNum2].value == ")")
                            {
                                judgeN = false;
                                break;
                            }
                            else
                            {
                                judgeN = true;
                                break;
                            }
                        }
                        if (judgeN == false)
                        {
                            sb.AppendLine(marks[i].value + " 之前没有有效表达式 ");
                        }
                        break;
                    case MarkType.LRP:
                        bool judgePR = true;
                        // '(' must be followed by a mark above zero or by '-', and preceded by
                        // nothing, '(', a function or a mark at or below zero.
                        if (marks[i].value == "(")
                        {
                            countLp = countLp + 1;
                            judgePR = false;
                            int iLp = i;
                            while ((iLp = iLp + 1) < marks.Count)
                            {
                                if (marks[iLp].type > 0 || marks[iLp].value == "-")
                                {
                                    judgePR = true;
                                    break;
                                }
                                else
                                {
                                    judgePR = false;
                                    break;
                                }
                            }
                            if (judgePR == false)
                            {
                                sb.AppendLine(marks[i].value + " 之后没有有效的表达式 ");
                            }
                            judgePR = true;
                            int iLp2 = i;
                            while ((iLp2 = iLp2 - 1) >= 0)
                            {
                                if (marks[iLp2].type <= 0 || (marks[iLp2].type == MarkType.LRP && marks[iLp2].value == "(") || marks[iLp2].type == MarkType.FUNC)
                                {
                                    judgePR = true;
                                    break;
                                }
                                else
                                {
                                    judgePR = false;
                                    break;
                                }
                            }
                            if (judgePR == false)
                            {
                                sb.AppendLine(marks[i].value + " 之前没有有效表达式 ");
                            }
                        }
                        else
                        {
                            // ')' must be followed by nothing, ')', a comma or a mark at or below
                            // zero, and preceded by something other than '(', a comma or a mark at
                            // or below zero. So "()" and ")" at index 0 are reported.
                            countRp = countRp + 1;
                            judgePR = true;
                            int iRp = i;
                            while ((iRp = iRp + 1) < marks.Count)
                            {
                                if (marks[iRp].type <= 0 || (marks[iRp].type == MarkType.LRP && marks[iRp].value == ")") || marks[iRp].type == MarkType.COMMA)
                                {
                                    judgePR = true;
                                    break;
                                }
                                else
                                {
                                    judgePR = false;
                                    break;
                                }
                            }
                            if (judgePR == false)
                            {
                                sb.AppendLine(marks[i].value + " 之后没有有效的表达式 ");
                            }
                            judgePR = false;
                            int iRp2 = i;
                            while ((iRp2 = iRp2 - 1) >= 0)
                            {
                                if (marks[iRp2].type <= 0 || (marks[iRp2].type == MarkType.LRP && marks[iRp2].value == "(") || marks[iRp2].type == MarkType.COMMA)
                                {
                                    judgePR = false;
                                    break;
                                }
                                else
                                {
                                    judgePR = true;
                                    break;
                                }
                            }
                            if (judgePR == false)
                            {
                                sb.AppendLine(marks[i].value + " 之前没有有效表达式 ");
                            }
                        }
                        break;
                }
            }
            // Only totals are compared here; order is left to the neighbour rules above, which
            // report ")(" because its ')' has nothing before it.
            if (countLp != countRp)
            {
                sb.Insert(0, "左括号和右括号数量不同" + Environment.NewLine);
            }
            if (sb.Length > 0)
            {
                throw new Exception(sb.ToString());
            }
        }

        /// <summary>
        /// 创建二叉树
        /// </summary>
        /// <param name="marks"></param>
        /// <returns></returns>
        public ExpTreeNode GetRoot(List<Mark> marks)
        {
            Stack<ExpTreeNode> stacks = new Stack<ExpTreeNode>();
            // Carries BackTrackingByComma's result from one comma to the next.
            bool lastMarkIsComma = false;
            // Set when a closed group stays as its own stack entry. The next operator then takes
            // that group as its left operand, and the final fold attaches it as a right operand.
            bool lastMarkIsRP = false;
            // Set after a function, '(' or a comma: the next operand or operator starts a new
            // subexpression and is pushed alone instead of joining the node below.
            bool lastMarkIsFunc = false;
            for (int i = 0; i < marks.Count; i++)
            {
                switch (marks[i].type)
                {
                    case MarkType.OPER:
                        ExpTreeNode node7 = new ExpTreeNode();
                        node7.value = marks[i];

                        // A leading operator, such as the '-' in "-5" or "(-5", is pushed with no
                        // left operand and waits for its right one.
                        if (stacks.Count == 0 || lastMarkIsFunc)
                        {
                            stacks.Push(node7);
                            lastMarkIsFunc = false;
                        }
                        else if (lastMarkIsRP)
                        {
                            // After ')' left a closed group on top, that group becomes the new
                            // operator's left operand.
                            ExpTreeNode nodetemp = stacks.Pop();
                            node7.childs[0] = nodetemp;
                            stacks.Push(node7);
                            lastMarkIsRP = false;
                        }
                        else
                        {

                            // Otherwise the node on top decides how the new operator is attached.
                            ExpTreeNode node5 = stacks.Pop();
                            if (node5.value.type == MarkType.LRP && node5.value.value == "(")
                            {
                                stacks.Push(node5);
                                stacks.Push(node7);
                                continue;
                            }
                            else if (node5.value.type == MarkType.OPER && node5.value.value == "-" && node5.childs[0] == null)
                            {
                                node7.childs[0] = node5;
                                stacks.Push(node7);
                                continue;
                            }
                            else if (node5.value.type != MarkType.LRP)
                            {
                                // When the top operator's priority value is below the new one's,
                                // the new operator takes the top's right operand as its own left,
                                // and both are pushed. With [+(1,2)] and a following '*' of higher
                                // value, the stack becomes [+(1,_), *(2,_)]; 3 then fills '*', and
                                // the final fold hangs '*' under '+'.
                                if (node5.value.priority < node7.value.priority)
                                {
                                    if (node5.childs[0] == null && node5.value.type == MarkType.OPER && node5.value.value == "-" && node5.childs[1] != null && node5.childs[1].value.type == MarkType.NUM)
                                    {
                                        node7.childs[0] = node5;
                                        stacks.Push(node7);
                                        continue;
                                    }
                                    else
                                    {
                                        node7.childs[0] = node5.childs[1];
                                        node5.childs[1] = null;
                                        stacks.Push(node5);
                                        stacks.Push(node7);
                                        continue;
                                    }
                                }
                                else if (node7.value.type == MarkType.OPER && node7.value.value == "-" && node5.childs[1] == null && node5.value.type == MarkType.OPER && node5.value.value != "-" && node5.childs[0] != null)
                                {

                                    int k = i;
                                    bool judgeFQ = false;
                                    while ((k = k + 1) < marks.Count)
                                    {
                                        if (marks[k].type == MarkType.NUM)
                                        {
                                            ExpTreeNode node1 = new ExpTreeNode();
                                            node1.value = marks[k];
                                            node7.childs[1] = node1;
                                            node5.childs[1] = node7;
                                            stacks.Push(node5);
                                            // i moves to the number's index, so the loop increment
                                            // skips it and it is not read again as an operand.
                                            i = k;
                                            judgeFQ = true;
                                            break;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    if (judgeFQ == true)
                                    {
                                        continue;
                                    }
                                }
                                // General case: the top node is complete, and earlier nodes are
                                // popped until a parenthesis node, which goes back, or the bottom
                                // of the stack. A node with a lower value than the new operator
                                // ends the climb and stays. A node lower than node5 adopts node5
                                // as its right operand and becomes the subtree. Any other node is
                                // pushed down node5's left side, next to the last one inserted
                                // (node6) or where the left spine's values start to exceed its
                                // own.
                                ExpTreeNode node6 = null;
                                bool judgeAddFirst = false;
                                while (stacks.Count > 0)
                                {
                                    ExpTreeNode node2 = stacks.Pop();
                                    if (node2.value.type != MarkType.LRP)
                                    {
                                        if (node2.value.priority < node7.value.priority)
                                        {
                                            stacks.Push(node2);
                                            // node2 stays in place; the new operator sits above it
                                            // with the folded subtree as its left operand and
                                            // waits for its right one.
                                            node7.childs[0] = node5;
                                            stacks.Push(node7);
                                            judgeAddFirst = true;
                                            break;

                                        }
                                        else if (node2.value.priority < node5.value.priority)
                                        {
                                            node2.childs[1] = node5;
                                            node5 = node2;

                                        }
                                        else
                                        {
                                            if (node6 != null)
                                            {
                                                // node6 is the node most recently pushed down. A
                                                // node with a lower value than node6 must sit above
                                                // it, so its place is found by walking the left
                                                // spine instead.
                                                if (node2.value.priority < node6.value.priority)
                                                {
                                                    ExpTreeNode node = node5;
                                                    // Walks down left children to the node whose value
                                                    // is at most node2's but whose left child's value is
                                                    // greater; node2 is spliced in there and takes that
                                                    // left child as its right operand.
                                                    while (node != null && node.childs[0] != null)
                                                    {
                                                        if (node.value.priority <= node2.value.priority && node.childs[0].value.priority > node2.value.priority)
                                                        {
                                                            break;
                                                        }
                                                        node = node.childs[0];
                                                    }
                                                    node2.childs[1] = node.childs[0];
                                                    node.childs[0] = node2;
                                                }
                                                else
                                                {
                                                    node2.childs[1] = node6.childs[0];
                                                    node6.childs[0] = node2;
                                                }
                                            }
                                            else
                                            {
                                                // First push-down: node2 takes node5's left operand
                                                // as its right and becomes node5's left child.
                                                node2.childs[1] = node5.childs[0];
                                                node5.childs[0] = node2;
                                            }
                                            node6 = node2;
                                        }
                                    }
                                    else
                                    {

                                        stacks.Push(node2);
                                        break;
                                    }
                                }
                                if (judgeAddFirst == true)
                                {
                                    continue;
                                }
                                // Stack exhausted, or a parenthesis reached: the folded subtree
                                // becomes the new operator's left operand.
                                node7.childs[0] = node5;
                                stacks.Push(node7);
                                continue;
                            }
                            //符号
                            else
                            {
                                //符号左括号
                                stacks.Push(node5);
                                stacks.Push(node7);
                                continue;


                            }

                        }
                        break;
                    case MarkType.FUNC:
                        // A function is pushed as a fence. The '(' that follows is pushed above
                        // it, and BackTrackingByRP later replaces or fills its children.
                        ExpTreeNode funcNode = new ExpTreeNode();
                        funcNode.value = marks[i];
                        stacks.Push(funcNode);
                        lastMarkIsFunc = true;
                        break;
                    case MarkType.COMMA:
                        ExpTreeNode commaNode = new ExpTreeNode();
                        commaNode.value = marks[i];

                        // The next argument starts fresh, just as after '('.
                        lastMarkIsFunc = true;
                        lastMarkIsComma = BackTrackingByComma(stacks, commaNode, lastMarkIsComma);
                        break;
                    case MarkType.NUM:
                    case MarkType.ALGEBRA:
                    case MarkType.BOOL:
                    case MarkType.STRING:
                        #region 操作TreeNode node2
                        // An operand is pushed alone at the start of the text, a group or an
                        // argument; otherwise it fills the right slot of the node on top, normally
                        // the operator just read.
                        ExpTreeNode node8 = new ExpTreeNode();
                        node8.value = marks[i];
                        //第一个元素，直接压入根节点

                        if (lastMarkIsFunc)
                        {
                            //如果前一个为func,那么当前元素为函数的第一个参数
                            stacks.Push(node8);
                            lastMarkIsFunc = false;
                        }
                        else if (stacks.Count == 0)
                        {
                            stacks.Push(node8);
                        }
                        else
                        {
                            ExpTreeNode node3 = stacks.Pop();
                            node3.childs[1] = node8;
                            stacks.Push(node3);
                        }
                        #endregion
                        break;
                    case MarkType.LRP:
                        if (marks[i].value == "(")
                        {
                            // '(' stays on the stack as a fence for operator regrouping and for
                            // BackTrackingByRP.
                            ExpTreeNode lNode = new ExpTreeNode();
                            lNode.value = marks[i];
                            stacks.Push(lNode);
                            lastMarkIsFunc = true;
                        }
                        else
                        {
                            // BackTrackingByRP folds everything down to the matching '(' and
                            // removes it; its result says whether the group is still a separate
                            // entry waiting for an operator.
                            lastMarkIsRP = BackTrackingByRP(stacks, lastMarkIsRP);
                        }
                        break;
                }

            }
            // After the last mark, several pending pieces may remain, such as [+(1,_), *(2,3)];
            // they are folded from the top until one node is left. A '(' popped as node1 is
            // dropped, and one popped as node2 is dropped with node1 pushed back.
            ExpTreeNode node4 = null;
            while (stacks.Count > 1)
            {
                ExpTreeNode node1 = stacks.Pop();
                if (node1.value.value != "(")
                {
                    ExpTreeNode node2 = stacks.Pop();
                    if (node2.value.value == "(")
                    {
                        stacks.Push(node1);
                    }
                    else if (lastMarkIsRP)
                    {
                        // A group closed last, or a top with a higher priority value than the node
                        // below, becomes that node's right operand.
                        node2.childs[1] = node1;
                        lastMarkIsRP = false;
                        stacks.Push(node2);
                    }
                    else if (node2.value.priority < node1.value.priority)
                    {
                        node2.childs[1] = node1;
                        stacks.Push(node2);
                    }
                    else
                    {
                        // Otherwise node2's value is at least node1's, so node1 takes node2 as its
                        // left operand. Deeper nodes are merged by the same rules as the operator
                        // case, with node4 tracking the node last pushed down the left spine.
                        if (node2.childs[1] == null)
                        {
                            node2.childs[1] = node1.childs[0];
                        }
                        bool judge = false;
                        while (stacks.Count > 0)
                        {
                            ExpTreeNode nodeTemp = stacks.Pop();
                            // A parenthesis here stops the merge and is dropped.
                            if (nodeTemp.value.type == MarkType.LRP)
                            {
                                break;
                            }
                            else if (nodeTemp.value.priority < node1.value.priority)
                            {
                                // A deeper node with a lower value than node1 ends the merge:
                                // node1 takes node2 as its left operand and becomes nodeTemp's
                                // right operand.
                                node1.childs[0] = node2;
                                nodeTemp.childs[1] = node1;
                                stacks.Push(nodeTemp);
                                judge = true;
                                break;
                            }
                            else if (nodeTemp.value.priority < node2.value.priority)
                            {
                                // A deeper node with a lower value than node2 climbs above it and
                                // adopts node2 as its right operand.
                                nodeTemp.childs[1] = node2;
                                node2 = nodeTemp;
                            }
                            else
                            {
                                if (node4 != null)
                                {
                                    // Same left-spine insertion as in the operator case, with
                                    // node4 as the last inserted node.
                                    if (nodeTemp.value.priority < node4.value.priority)
                                    {
                                        ExpTreeNode node = node2;
                                        while (node != null && node.childs[0] != null)
                                        {
                                            if (node.value.priority <= nodeTemp.value.priority && node.childs[0].value.priority > nodeTemp.value.priority)
                                            {
                                                break;
                                            }
                                            node = node.childs[0];
                                        }
                                        nodeTemp.childs[1] = node.childs[0];
                                        node.childs[0] = nodeTemp;
                                    }
                                    else
                                    {
                                        nodeTemp.childs[1] = node4.childs[0];
                                        node4.childs[0] = nodeTemp;
                                    }
                                }
                                else
                                {
                                    nodeTemp.childs[1] = node2.childs[0];
                                    node2.childs[0] = nodeTemp;
                                }
                                node4 = nodeTemp;
                            }
                        }
                        if (judge == false)
                        {
                            // No lower node was found: node1 becomes the head with node2 as its
                            // left operand. An empty right slot on node2 first takes node1's
                            // former left operand.
                            if (node2.childs[1] == null)
                            {
                                node2.childs[1] = node1.childs[0];
                            }
                            node1.childs[0] = node2;
                            stacks.Push(node1);

                        }
                    }
                }


            }
            // With an empty mark list the stack is empty and Pop throws InvalidOperationException,
            // which Validate and GetRoot(string) catch.
            ExpTreeNode root = stacks.Pop();
            // A lone parenthesis or an operator with neither operand is not a usable tree, so null
            // is returned and the callers report failure.
            if (root.value.type == MarkType.LRP)
            {
                return null;
            }
            else if (root.value.type == MarkType.OPER && root.childs[0] == null && root.childs[1] == null)
            {
                return null;
            }
            return root;

        }
        /// <summary>
        /// Handles ')': pops and merges nodes until the matching '(', which is removed, or a comma,
        /// which marks a multi-argument call; merging follows GetRoot's priority rules. Afterwards,
        /// with a comma, every argument down to the '(' becomes a child of the function below, in
        /// source order. Without one, the single group becomes the right operand of an operator or
        /// childs[1] of a function just beneath; otherwise it is left alone and true is returned so
        /// the next operator adopts it.
        /// </summary>
        private static bool BackTrackingByRP(Stack<ExpTreeNode> stacks, bool lastMarkIsRP)
        {
            bool judgeFromStart = false;
            while (stacks.Count > 0)
            {
                ExpTreeNode node2 = stacks.Pop();
                // The group is already one node when '(' is reached; the fence is dropped.
                if (node2.value.value == "(")
                {
                    break;
                }
                else if (node2.value.value == ",")
                {
                    judgeFromStart = true;
                    stacks.Push(node2);
                    break;
                }
                else
                {
                    if (stacks.Count > 0)
                    {
                        //记录上一个节点，用以设定childs[0]
                        //node1的左孩子
                        ExpTreeNode node1 = stacks.Pop();
                        //回退至左括号
                        if (node1.value.value == "(")
                        {
                            stacks.Push(node2);
                            break;
                        }
                        else if (node1.value.value == ",")
                        {
                            stacks.Push(node1);
                            stacks.Push(node2);
                            judgeFromStart = true;
                            break;
                        }
                            //当node1符号优先级小于node2时，执行以下操作（相等情况直接执行下一条语句）
                        else if (node1.value.priority < node2.value.priority)
                        {
                            // node2 becomes node1's right operand, and the loop runs again with
                            // node1 on top, climbing one level per pass.
                            node1.childs[1] = node2;
                            stacks.Push(node1);
                            continue;
                        }
                        else
                        {
                            if (stacks.Count > 0)
                            {
                                //和node3比较
                                //经过上面的判断，可知，node1优先级大于等于node2
                                bool judgeIsInsert = false;
                                bool judgeIsLp = false;
                                ExpTreeNode insertNode = null;
                                while (stacks.Count > 0)
                                {
                                    // node3 walks further down. '(' or a comma ends the group; a
                                    // node lower than node2 adopts the merged pair; one lower only
                                    // than node1 climbs; an equal-or-higher one is pushed down
                                    // node1's left side as in GetRoot.
                                    ExpTreeNode node3 = stacks.Pop();
                                    if (node3.value.value == "(")
                                    {
                                        if (node1.value.priority < node2.value.priority)
                                        {
                                            node1.childs[1] = node2;
                                            node2 = node1;
                                        }
                                        else
                                        {
                                            if (node1.childs[1] == null)
                                            {
                                                node1.childs[1] = node2.childs[0];
                                            }
                                            node2.childs[0] = node1;
                                        }
                                        // Once the '(' is consumed, the finished group becomes the
                                        // right operand of an operator directly below it;
                                        // otherwise it goes back as its own entry.
                                        if (stacks.Count > 0)
                                        {
                                            ExpTreeNode node4 = stacks.Pop();
                                            if (node4.value.type == MarkType.OPER)
                                            {
                                                node4.childs[1] = node2;
                                                stacks.Push(node4);
                                            }
                                            else
                                            {
                                                stacks.Push(node4);
                                                stacks.Push(node2);
                                            }
                                        }
                                        else
                                        {
                                            stacks.Push(node2);
                                        }
                                        judgeIsInsert = true;
                                        judgeIsLp = true;
                                        break;
                                    }
                                    else if (node3.value.value == ",")
                                    {
                                        if (node1.value.priority < node2.value.priority)
                                        {
                                            node1.childs[1] = node2;
                                            node2 = node1;
                                        }
                                        else
                                        {
                                            if (node1.childs[1] == null)
                                            {
                                                node1.childs[1] = node2.childs[0];
                                            }
                                            node2.childs[0] = node1;
                                        }
                                        stacks.Push(node2);
                                        judgeIsInsert = true;
                                        judgeFromStart = true;
                                        break;
                                    }
                                    else if (node3.value.priority < node2.value.priority)
                                    {
                                        // node3 is lower than node2: node1 is hung left of node2,
                                        // node2 right of node3, and node3 goes on the stack as the
                                        // head.
                                        if (node1.childs[1] == null)
                                        {
                                            node1.childs[1] = node2.childs[0];
                                        }
                                        node2.childs[0] = node1;
                                        node3.childs[1] = node2;
                                        node2 = node3;
                                        stacks.Push(node2);
                                        judgeIsInsert = true;
                                        break;
                                    }
                                    else if (node3.value.priority < node1.value.priority)
                                    {
                                        // node3 is lower only than node1: it adopts node1 as its
                                        // right operand and becomes the new node1, and insertNode
                                        // records it.
                                        node3.childs[1] = node1;
                                        node1 = node3;
                                        insertNode = node3;
                                    }
                                    else//最后判定为相等，判断是否需要插入
                                    {
                                        // Equal to or higher than both: node3 is pushed down
                                        // node1's left side, either below insertNode or where the
                                        // left-spine walk stops.
                                        if (insertNode != null)
                                        {
                                            if (node3.value.priority < insertNode.value.priority)
                                            {
                                                ExpTreeNode node = node1;
                                                while (node != null && node.childs[0] != null)
                                                {
                                                    if ((node.value.priority <= node3.value.priority) && (node.childs[0].value.priority > node3.value.priority))
                                                    {
                                                        break;
                                                    }
                                                    node = node.childs[0];
                                                }
                                                if (node3.childs[1] == null)
                                                {
                                                    node3.childs[1] = node.childs[0];
                                                }
                                                node.childs[0] = node3;
                                                insertNode = node3;
                                            }
                                            else
                                            {
                                                if (node3.childs[1] == null)
                                                {
                                                    node3.childs[1] = insertNode.childs[0];
                                                }
                                                insertNode.childs[0] = node3;
                                                insertNode = node3;
                                            }
                                        }
                                        else
                                        {
                                            if (node3.childs[1] == null)
                                            {
                                                node3.childs[1] = node1.childs[0];
                                            }
                                            node1.childs[0] = node3;
                                            insertNode = node3;
                                        }

                                    }
                                }
                                // Both cases have already pushed the finished node, so the scan
                                // stops.
                                if (judgeIsLp || judgeFromStart)
                                {
                                    break;
                                }
                                if (judgeIsInsert == false)
                                {
                                    // The stack ran out with no insertion: node1 becomes node2's
                                    // left operand, and node2 goes back as the group's head.
                                    if (node1.childs[1] == null)
                                    {
                                        node1.childs[1] = node2.childs[0];
                                    }
                                    node2.childs[0] = node1;
                                    stacks.Push(node2);
                                }
                            }
                            else
                            {
                                // node1 was the bottom entry: node2 becomes its right operand.
                                node1.childs[1] = node2;
                                stacks.Push(node1);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Only one node was left; it goes back unchanged.
                        stacks.Push(node2);
                        break;
                    }
                }
            }
            // More than one entry left means something under the group may still need it.
            if (stacks.Count > 1)
            {
                if (judgeFromStart == true)
                {
                    // Arguments were pushed left to right, so popping yields them last first.
                    // Commas are skipped, and the '(' stops the collection.
                    List<ExpTreeNode> lstFunc = new List<ExpTreeNode>();
                    while (stacks.Count > 0)
                    {
                        ExpTreeNode node = stacks.Pop();
                        if (node.value.type == MarkType.LRP)
                        {
                            break;
                        }
                        else
                        {
                            if (node.value.type != MarkType.COMMA)
                            {
                                lstFunc.Add(node);
                            }
                        }
                    }
                    // The node below the '(' receives the arguments only if it is a function and
                    // at least one argument was found; either way it goes back on the stack.
                    if (stacks.Count > 0)
                    {
                        ExpTreeNode node = stacks.Pop();
                        if (node.value.type == MarkType.FUNC && lstFunc.Count > 0)
                        {
                            node.childs.Clear();
                            // Children are replaced rather than placed in slots 0 and 1, so a
                            // function gets one child per argument. For "F(1,2)" with F a function
                            // mark, the stack [F, (, 1, ",", 2] becomes F with childs [1, 2].
                            for (int i = lstFunc.Count - 1; i >= 0; i--)
                            {
                                node.childs.Add(lstFunc[i]);
                            }
                        }
                        stacks.Push(node);
                        lastMarkIsRP = false;
                    }
                }
                else
                {
                    // No comma: for "F(5)", the stack [F, 5] becomes F with 5 in childs[1], the
                    // slot that single-argument evaluation reads. Under an operator, the group
                    // becomes its right operand.
                    ExpTreeNode nodeRoot = stacks.Pop();
                    ExpTreeNode node1 = stacks.Pop();
                    if (node1.value.type == MarkType.OPER)
                    {
                        lastMarkIsRP = false;
                        node1.childs[1] = nodeRoot;
                        stacks.Push(node1);
                    }
                    else if (node1.value.type == MarkType.FUNC)
                    {
                        lastMarkIsRP = false;
                        node1.childs[1] = nodeRoot;
                        stacks.Push(node1);
                    }
                    else
                    {
                        // Anything else below, such as '(' or an operand, leaves the group on top
                        // and returns true so the next operator adopts it.
                        stacks.Push(node1);
                        stacks.Push(nodeRoot);
                        lastMarkIsRP = true;
                    }
                }
            }
            else
            {
                // A group alone on the stack is flagged the same way for the next operator.
                lastMarkIsRP = true;
            }
            return lastMarkIsRP;
        }
        /// <summary>
        /// 回溯栈，用以替换
        /// </summary>
        /// <param name="stacks"></param>
        /// <param name="node"></param>
        private static bool BackTrackingByComma(Stack<ExpTreeNode> stacks, ExpTreeNode node, bool lastMarkIsComma)
        {

            // Handles ',': folds the current argument into one node above the nearest '(' or
            // earlier comma, using the same priority merging as BackTrackingByRP. When it stops at
            // such a fence, the comma node is pushed on top as a separator. For "F(1,2)", the
            // first comma turns [F, (, 1] into [F, (, 1, ","].
            while (stacks.Count > 0)
            {
                ExpTreeNode node2 = stacks.Pop();
                if (node2.value.value == "(" || node2.value.value == ",")
                {
                    // The argument is already a single node or is empty; the comma goes on top.
                    stacks.Push(node2);
                    stacks.Push(node);
                    break;
                }
                else
                {
                    if (stacks.Count > 0)
                    {
                        //记录上一个节点，用以设定childs[0]
                        //node1的左孩子
                        ExpTreeNode node1 = stacks.Pop();
                        if (node1.value.value == "(" || node1.value.value == ",")
                        {
                            // A one-node argument above a fence is kept as it is, with the comma
                            // pushed on top.
                            stacks.Push(node1);
                            stacks.Push(node2);
                            stacks.Push(node);
                            break;
                        }
                        else if (node1.value.priority < node2.value.priority)
                        {
                            // As in BackTrackingByRP, a top with a higher value becomes node1's
                            // right operand, and the loop climbs.
                            node1.childs[1] = node2;
                            stacks.Push(node1);
                            continue;
                        }
                        else
                        {
                            if (stacks.Count > 0)
                            {
                                //和node3比较
                                //经过上面的判断，可知，node1优先级大于等于node2
                                bool judgeIsInsert = false;
                                bool judgeCD = false;
                                ExpTreeNode insertNode = null;
                                while (stacks.Count > 0)
                                {
                                    ExpTreeNode node3 = stacks.Pop();
                                    if (node3.value.value == "(" || node3.value.value == ",")
                                    {
                                        // At the fence, the merged argument goes back above it and
                                        // the scan stops.
                                        stacks.Push(node3);
                                        if (node1.value.priority < node2.value.priority)
                                        {
                                            node1.childs[1] = node2;
                                            node2 = node1;
                                        }
                                        else
                                        {
                                            if (node1.childs[1] == null)
                                            {
                                                node1.childs[1] = node2.childs[0];
                                            }
                                            node2.childs[0] = node1;
                                        }
                                        stacks.Push(node2);
                                        judgeIsInsert = true;
                                        judgeCD = true;

                                        break;
                                    }
                                    else if (node3.value.priority < node2.value.priority)
                                    {
                                        // node3 is lower than node2: node1 is hung left of node2,
                                        // and node2 right of node3.
                                        if (node1.childs[1] == null)
                                        {
                                            node1.childs[1] = node2.childs[0];
                                        }
                                        node2.childs[0] = node1;
                                        node3.childs[1] = node2;
                                        node2 = node3;
                                        stacks.Push(node2);

                                        judgeIsInsert = true;


                                        break;
                                    }
                                    else if (node3.value.priority < node1.value.priority)
                                    {

                                        // node3 is lower only than node1: it adopts node1 and
                                        // becomes the new node1.
                                        node3.childs[1] = node1;
                                        node1 = node3;
                                        insertNode = node3;
                                    }
                                    else//最后判定为相等，判断是否需要插入
                                    {
                                        // Equal to or higher than both: pushed down node1's left
                                        // side, as in BackTrackingByRP.
                                        if (insertNode != null)
                                        {
                                            if (node3.value.priority < insertNode.value.priority)
                                            {
                                                ExpTreeNode nodeTemp = node1;
                                                while (nodeTemp != null && nodeTemp.childs[0] != null)
                                                {
                                                    if (nodeTemp.value.priority <= node3.value.priority && nodeTemp.childs[0].value.priority > node3.value.priority)
                                                    {
                                                        break;
                                                    }
                                                    nodeTemp = nodeTemp.childs[0];
                                                }
                                                if (node3.childs[1] == null)
                                                {
                                                    node3.childs[1] = nodeTemp.childs[0];
                                                }
                                                nodeTemp.childs[0] = node3;
                                                insertNode = node3;
                                            }
                                            else
                                            {
                                                if (node3.childs[1] == null)
                                                {
                                                    node3.childs[1] = insertNode.childs[0];
                                                }
                                                insertNode.childs[0] = node3;
                                                insertNode = node3;
                                            }
                                        }
                                        else
                                        {
                                            if (node3.childs[1] == null)
                                            {
                                                node3.childs[1] = node1.childs[0];
                                            }
                                            node1.childs[0] = node3;
                                            insertNode = node3;
                                        }

                                    }
                                }
                                if (judgeCD == true)
                                {
                                    break;
                                }
                                if (judgeIsInsert == false)
                                {
                                    // The stack ran out with no insertion: node1 goes under node2,
                                    // and the comma is pushed above.
                                    if (node1.childs[1] == null)
                                    {
                                        node1.childs[1] = node2.childs[0];
                                    }
                                    node2.childs[0] = node1;
                                    stacks.Push(node2);
                                    stacks.Push(node);
                                }
                            }
                            else
                            {
                                // node1 was the bottom entry: node2 becomes its right operand, and
                                // the scan ends.
                                node1.childs[1] = node2;
                                stacks.Push(node1);
                                break;
                            }
                        }
                    }
                    else
                    {
                        stacks.Push(node2);
                        break;
                    }
                }

            }
            // If the entry under the top is an operator, the top becomes its right operand and
            // false is returned; otherwise both stay and true is returned. In "F(1,2)" the top is
            // the comma and 1 lies below it, so nothing changes.
            if (stacks.Count > 1)
            {
                ExpTreeNode nodeRoot = stacks.Pop();
                ExpTreeNode node1 = stacks.Pop();
                if (node1.value.type == MarkType.OPER)
                {
                    lastMarkIsComma = false;
                    node1.childs[1] = nodeRoot;
                    stacks.Push(node1);
                }
                else
                {
                    stacks.Push(node1);
                    stacks.Push(nodeRoot);
                    lastMarkIsComma = true;
                }
            }
            else
            {
                lastMarkIsComma = true;
            }
            return lastMarkIsComma;
        }

        /// <summary>
        /// 校验计算模块
        /// </summary>
        /// <param name="node">ExpTreeNode</param>
        /// <param name="dicIndicators">指标字典，用于校验</param>
        /// <returns>校验结果</returns>
        public Parameter ValidateCalculate(ExpTreeNode node, Dictionary<string, Indicator> dicIndicators)
        {
            // Walks the tree post-order to learn its result type without row data. Each variable
            // must be a key of dicIndicators and takes a fixed value chosen by its IndDataType, so
            // operators can check argument types. An operator result of type ERROR is thrown with
            // its value as the message, which Validate returns as its text.
            Parameter para = new Parameter();
            switch (node.value.type)
            {
                case MarkType.OPER:
                case MarkType.FUNC:
                    // OPER and FUNC marks are cast to Operator to read factorCount, which sizes
                    // the parameter array passed to CalCulate.
                    int paraCount = ((ScalableExpress.Operator)(node.value)).factorCount;
                    Parameter[] paras = new Parameter[paraCount];
                    // A one-parameter operator or function must have its operand in childs[1] and
                    // nothing in childs[0], which is the shape the builder gives a single-argument
                    // call such as F(5).
                    if (paraCount == 1)   //单参数运算符
                    {
                        if (node.childs[0] == null && node.childs[1] != null)
                        {
                            paras[0] = ValidateCalculate(node.childs[1], dicIndicators);
                        }
                        else//参数个数校验
                        {
                            throw new Exception(node.value.value + " 的参数个数不符 ");
                        }

                    }
                    else//多参数运算符
                    {
                        // Otherwise the child count must equal factorCount exactly. Empty slots
                        // are passed as ParaType.NULL, so a two-parameter operator with an empty
                        // left slot, such as a leading '-', still receives two parameters.
                        if (paraCount == node.childs.Count)
                        {
                            for (int i = 0; i < node.childs.Count; i++)
                            {
                                if (node.childs[i] != null)
                                {
                                    paras[i] = ValidateCalculate(node.childs[i], dicIndicators);
                                }
                                else
                                {
                                    paras[i] = new Parameter();
                                    paras[i].type = ParaType.NULL;
                                }
                            }
                        }
                        else//参数个数校验
                        {
                            throw new Exception(node.value.value + " 的参数个数不符 ");
                        }
                    }
                    // The parameters are in slot order, left operand first.
                    para = ((ScalableExpress.Operator)(node.value)).CalCulate(paras);
                    if (para.type == ParaType.ERROR)
                    {
                        throw new Exception(para.value);
                    }
                    return para;
                case MarkType.NUM:
                    para.type = ParaType.NUM;
                    para.value = node.value.value;
                    return para;
                case MarkType.LRP://永远不会执行,通过二叉树转换之后，每一个父节节点都会有1～2个子节点
                    return null;
                case MarkType.ALGEBRA:
                    Indicator ind;
                    // TryGetValue uses the dictionary's own comparer, so case handling of variable
                    // names depends on how dicIndicators was built.
                    if (dicIndicators.TryGetValue(node.value.value, out ind))
                    {
                        para.operName = node.value.value;
                        // IndDataType is upper-cased and trimmed before the switch. Any value
                        // other than DATETIME, DECIMAL or LONG, including an empty one, is treated
                        // as STRING.
                        switch (ind.IndDataType.ToUpper().Trim())
                        {
                            case "DATETIME":
                                para.type = ParaType.DATETIME;
                                // Only the type matters here; the value just lets date operators
                                // run without row data.
                                para.value = DateTime.Now.ToString();
                                break;
                            case "DECIMAL":
                            case "LONG":
                                para.type = ParaType.NUM;
                                para.value = "1";
                                break;
                            case "STRING":
                            case "":
                            default ://string
                                para.type = ParaType.STRING;
                                para.value = "1";
                                break;
                        }
                        return para;
                    }
                    else
                    {
                        // An unknown variable name stops validation with a message that names it.
                        throw new Exception("变量" + node.value.value + "不是有效的指标名称");
                    }
                case MarkType.BOOL:
                    para.type = ParaType.BOOL;
                    para.value = node.value.value;
                    return para;
                case MarkType.STRING:
                    para.type = ParaType.STRING;
                    para.value = node.value.value;
                    return para;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 实际计算模块
        /// </summary>
        /// <param name="node">计算用二叉树</param>
        /// <returns>计算结果</returns>
        public Parameter Calculate(ExpTreeNode node)
        {
            // Evaluates without indicator metadata: every variable counts as the number 1, and
            // values come only from literals in the expression.
            Parameter para = new Parameter();
            switch (node.value.type)
            {
                case MarkType.OPER:
                case MarkType.FUNC:
                    int paraCount = ((ScalableExpress.Operator)(node.value)).factorCount;
                    Parameter[] paras = new Parameter[paraCount];
                    if (paraCount == 1)   //单参数运算符
                    {
                        if (node.childs[0] == null && node.childs[1] != null)
                        {
                            paras[0] = Calculate(node.childs[1]);
                        }
                        else//参数个数校验
                        {
                            throw new Exception(node.value.value + " 的参数个数不符 ");
                        }

                    }
                    else//多参数运算符
                    {
                        if (paraCount == node.childs.Count)
                        {
                            for (int i = 0; i < node.childs.Count; i++)
                            {
                                if (node.childs[i] != null)
                                {
                                    paras[i] = Calculate(node.childs[i]);
                                }
                                else
                                {
                                    paras[i] = new Parameter();
                                    paras[i].type = ParaType.NULL;
                                }
                            }
                        }
                        else//参数个数校验
                        {
                            throw new Exception(node.value.value + " 的参数个数不符 ");
                        }
                    }
                    // Unlike the other two walks, an ERROR Parameter is returned instead of
                    // thrown, so callers must check the result's type.
                    return ((ScalableExpress.Operator)(node.value)).CalCulate(paras);
                case MarkType.NUM:
                    para.type = ParaType.NUM;
                    para.value = node.value.value;
                    return para;
                case MarkType.LRP://永远不会执行,通过二叉树转换之后，每一个父节节点都会有1～2个子节点
                    return null;
                case MarkType.ALGEBRA:
                    para.type = ParaType.NUM;
                    para.value = "1";
                    return para;
                case MarkType.BOOL:
                    para.type = ParaType.BOOL;
                    para.value = node.value.value;
                    return para;
                case MarkType.STRING:
                    para.type = ParaType.STRING;
                    para.value = node.value.value;
                    return para;
                default:
                    return null;
            }
        }
        public string ShowTree(ExpTreeNode root)
        {
            // Draws the tree as text. Each node gets a cell in a grid of GetLevel rows and
            // maxChildCount^(level-1)*2-1 columns, centred over the columns given to its children,
            // and empty cells print as spaces. A three-level binary tree is 2^2*2-1 = 7 columns
            // wide, with the root in column 3 and its children in columns 1 and 5.
            StringBuilder sb = new StringBuilder();
            int level = GetLevel(root);
            int maxChildCount = GetMaxChildCount(root);
            // A root with no children reports 0; using 1 keeps the width at 1 for a single-node
            // tree.
            if (maxChildCount == 0)
            {
                maxChildCount = 1;
            }
            int with = (int)(Math.Pow(maxChildCount, (level - 1)) * 2 - 1);
            ExpTreeNode[,] node2D = new ExpTreeNode[level, with];
            SetNodeToArray(root, node2D, with);
            List<List<string>> pixel2D = new List<List<string>>();
            SetNodeValueToPixel2D(node2D, pixel2D, with);
            foreach (List<string> lstRow in pixel2D)
            {
                foreach (string value in lstRow)
                {
                    sb.Append(value);
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns the largest childs.Count among nodes that hold something in slot 0 or 1, with
        /// null slots counted, so an ordinary binary node gives 2 and a three-argument function
        /// gives 3.
        /// </summary>
        private int GetMaxChildCount(ExpTreeNode node)
        {
            int maxChildCount = 0;
            if (node.childs.Count > 0)
            {
                if (node.childs[0] != null || node.childs[1] != null)
                {
                    foreach (ExpTreeNode n in node.childs)
                    {
                        maxChildCount++;
                    }
                    foreach (ExpTreeNode n in node.childs)
                    {
                        if (n != null)
                        {
                            maxChildCount = Math.Max(maxChildCount, GetMaxChildCount(n));
                        }
                    }
                }
            }
            return maxChildCount;

        }

        private void SetNodeValueToPixel2D(ExpTreeNode[,] node2D, List<List<string>> pixel2D, int with)
        {
            // The two-dimensional array is enumerated row by row, so every with cells close one
            // row of labels.
            List<string> lstRow = new List<string>();
            int idx = 0;
            foreach (ExpTreeNode node in node2D)
            {
                idx++;
                if (node == null)
                {
                    lstRow.Add(" ");
                }
                else
                {
                    lstRow.Add(node.value.value);
                }
                if (idx % with == 0)
                {
                    pixel2D.Add(lstRow);
                    lstRow = new List<string>();
                }
            }
            //处理二位数排布问题
            for (int i = 0; i < pixel2D.Count; i++)
            {
                // A label longer than one character is split one character per cell. The extra
                // characters are inserted after the first in its row, and a space is inserted at
                // the same places in every other row to keep columns aligned; a label "12"
                // therefore adds one column to every row. Count is re-read on each pass, and the
                // inserted single characters fail the length test.
                for (int j = 0; j < pixel2D[i].Count; j++)
                {
                    if (pixel2D[i][j].Length > 1)
                    {
                        string str = pixel2D[i][j];
                        int len = pixel2D[i][j].Length;
                        pixel2D[i][j] = str[0].ToString();
                        for (int l = 1; l < len; l++)
                        {
                            pixel2D[i].Insert(j + l, str[l].ToString());
                        }
                        for (int l = 0; l < pixel2D.Count; l++)
                        {
                            if (l != i)
                            {
                                for (int n = 1; n < len; n++)
                                {
                                    pixel2D[l].Insert(j + n, " ");
                                }
                            }
                        }
                    }
                }

            }

        }

        private void SetNodeToArray(ExpTreeNode node, ExpTreeNode[,] node2D, int with)
        {
            Traversal(node, node2D, 0, 0, with - 1);
        }

        private void Traversal(ExpTreeNode node, ExpTreeNode[,] node2D, int rowIdx, int startP, int endP)
        {
            // Places node in the middle column of [startP, endP] on row rowIdx. Two children get
            // the halves on either side of the middle. Any other count gets equal slices of width
            // (endP - startP) / count, so the range 0..6 with three children gives slices 0..2,
            // 2..4 and 4..6, centred at 1, 3 and 5. Null children are skipped.
            if (node != null)
            {
                int startRowIdx = (startP + endP) / 2;
                node2D[rowIdx, startRowIdx] = node;
                rowIdx++;
                if (node.childs.Count > 0)
                {
                    if (node.childs.Count == 2)
                    {
                        // The middle column stays with the node, so the halves are startP to mid-1
                        // and mid+1 to endP.
                        Traversal(node.childs[0], node2D, rowIdx, startP, startRowIdx - 1);
                        Traversal(node.childs[1], node2D, rowIdx, startRowIdx + 1, endP);
                    }
                    else
                    {
                        int PSubLength = (endP - startP) / node.childs.Count;
                        int count = 0;

                        foreach (ExpTreeNode childNode in node.childs)
                        {
                            Traversal(childNode, node2D, rowIdx, startP + (count * PSubLength), startP + (++count * PSubLength));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth counting the node itself. Null children are ignored, so a leaf or a node with only
        /// empty slots counts as 1.
        /// </summary>
        private int GetLevel(ExpTreeNode node)
        {
            int i = 0;
            if (node != null && node.childs.Count > 0)
            {
                foreach (ExpTreeNode childNode in node.childs)
                {
                    if (childNode != null)
                        i = Math.Max(GetLevel(childNode), i);
                }

            }
            return i + 1;
        }

        internal Parameter Calculate(ExpTreeNode node, DataRow drTemp, Dictionary<string, Indicator> dicIndicators)
        {
            // Evaluates for one data row with the same walk as ValidateCalculate, but each
            // variable's value is read from drTemp's column of the same name and typed from its
            // indicator. Every name in the expression must therefore exist both in dicIndicators
            // and as a column, since the DataRow indexer throws for a missing column.
            Parameter para = new Parameter();
            switch (node.value.type)
            {
                case MarkType.OPER:
                case MarkType.FUNC:
                    int paraCount = ((ScalableExpress.Operator)(node.value)).factorCount;
                    Parameter[] paras = new Parameter[paraCount];
                    if (paraCount == 1)   //单参数运算符
                    {
                        if (node.childs[0] == null && node.childs[1] != null)
                        {
                            paras[0] = Calculate(node.childs[1],drTemp,dicIndicators);
                        }
                        else//参数个数校验
                        {
                            throw new Exception(node.value.value + " 的参数个数不符 ");
                        }

                    }
                    else//多参数运算符
                    {
                        if (paraCount == node.childs.Count)
                        {
                            for (int i = 0; i < node.childs.Count; i++)
                            {
                                if (node.childs[i] != null)
                                {
                                    paras[i] = Calculate(node.childs[i],drTemp,dicIndicators);
                                }
                                else
                                {
                                    paras[i] = new Parameter();
                                    paras[i].type = ParaType.NULL;
                                }
                            }
                        }
                        else//参数个数校验
                        {
                            throw new Exception(node.value.value + " 的参数个数不符 ");
                        }
                    }
                    // ERROR results are thrown, as in ValidateCalculate, so a failure in any
                    // subtree aborts the evaluation of the whole row.
                    para = ((ScalableExpress.Operator)(node.value)).CalCulate(paras);
                    if (para.type == ParaType.ERROR)
                    {
                        throw new Exception(para.value);
                    }
                    return para;
                case MarkType.NUM:
                    para.type = ParaType.NUM;
                    para.value = node.value.value;
                    return para;
                case MarkType.LRP://永远不会执行,通过二叉树转换之后，每一个父节节点都会有1～2个子节点
                    return null;
                case MarkType.ALGEBRA:
                    Indicator ind;
                    if (dicIndicators.TryGetValue(node.value.value, out ind))
                    {
                        para.operName = node.value.value;
                        // The value is the cell's ToString, so a DBNull cell arrives as an empty
                        // string and a date uses the current culture's format.
                        para.value = drTemp[node.value.value].ToString();
                        switch (ind.IndDataType.ToUpper().Trim())
                        {
                            case "DATETIME":
                                para.type = ParaType.DATETIME;
                                break;
                            case "DECIMAL":
                            case "LONG":
                                para.type = ParaType.NUM;
                                break;
                            case "STRING":
                            case "":
                            default ://string
                                para.type = ParaType.STRING;
                                break;
                        }
                        return para;
                    }
                    else
                    {
                        throw new Exception("变量" + node.value.value + "不是有效的指标名称");
                    }
                case MarkType.BOOL:
                    para.type = ParaType.BOOL;
                    para.value = node.value.value;
                    return para;
                case MarkType.STRING:
                    para.type = ParaType.STRING;
                    para.value = node.value.value;
                    return para;
                default:
                    return null;
            }
        }
    }
}
