/*
 * Turns a text condition into a binary expression tree, checks it, and evaluates it against data
 * rows. GetMarksNotTolerant, or the laxer GetMarks, scans the text one character at a time into
 * Mark tokens: numbers, arithmetic and comparison operators, AND, OR, CONTAIN and NOTCONTAIN
 * keywords in English or Chinese form, parentheses, #-numbered variables, booleans and quoted
 * strings. ValidateMarks checks each token against its immediate neighbours, GetRoot folds the
 * token list into a tree on a stack ordered by Mark.Priority(), and Simplify collapses a unary
 * minus over a number into a negative literal. Validate(marks, sbOut, algebras) chains these
 * steps, type-checks the tree with CalculateForValidate, and stores the tree in the root field
 * that Matching later evaluates per DataRow, so that Validate overload must run before Matching.
 * ShowTree draws a tree as aligned text rows, while VerifyHasOperators and RepalceAlgebra inspect
 * or rewrite token lists before they are parsed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxreBex.Utils;
using QuateMex.Entity;
using System.Globalization;
using System.Data;
using System.Windows.Forms;
namespace IxreBex.Utils
{
    /// <summary>
    /// 数学表达式
    /// </summary>
    public class ExpTree
    {

        /// <summary>
        /// 初始化一个数学表达式
        /// </summary>
        public ExpTree()
        {

        }

        /// <summary>
        /// 根节点
        /// </summary>
        public ExpTreeNode root;


        #region 验证表达式相关方法

        /// <summary>
        /// 判断表达式中是否包含变量
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool HasALGEBRA(ExpTreeNode node)
        {
            // Depth-first search for a variable node: the node itself is tested first, then the
            // left subtree, then the right subtree, and the first true goes straight back up the
            // call chain so the rest of the tree is not visited. The node argument must not be
            // null, because its value is read before any child is checked. For the tree of #1 > 3
            // the root is an operator, so the search descends and returns true on reaching #1 in
            // the left child.
            bool result = false;

            //判断表达式中是否包含变量
            if (node.value.Type() == MarkType.ALGEBRA)
            {
                result = true;
            }

            // An early return on the node's own match means a variable at the root never costs a
            // visit to its children.
            if (result)
            {
                return result;
            }

            //如果左子树不为空
            if (node.left != null)
            {
                // The left child is searched before the right one, so in a tree whose variables
                // sit only on the left the right side is never entered.
                result = HasALGEBRA(node.left);
                if (result)
                {
                    return result;
                }

                //如果右子树不为空
                if (node.right != null)
                {
                    // The right subtree is searched only after the left subtree reported no
                    // variable.
                    result = HasALGEBRA(node.right);
                    if (result)
                    {
                        return result;
                    }
                }
            }

            // Reaching this line means neither this node nor any searched child held a variable,
            // so result is false.
            return result;
        }


        /// <summary>
        /// 验证表达式
        /// </summary>
        /// <param name="exp"></param>
        /// <param name="sbOut"></param>
        /// <returns></returns>
        public bool Validate(string exp, out StringBuilder sbOut)
        {
            // Diagnostic parse of raw text: it tokenizes strictly, builds the tree and writes a
            // report, without the type check that the other overload runs. The report is a result
            // line, a '---' separator, the tree drawing, another separator, then one line per mark
            // value and a closing separator. A true return only means tokenizing and tree building
            // did not throw; on any exception the message is appended and false is returned.
            List<Mark> marks = null;
            ExpTreeNode root = null;
            // sbOut is assigned before the try block, so the caller receives a fresh builder even
            // when the first call throws; any text the caller held before is not reused here.
            sbOut = new StringBuilder();
            try
            {
                // GetMarksNotTolerant returns null for an empty string or for text carrying the
                // query-time marker; GetRoot then cannot read the list, and the resulting
                // exception is turned into report text by the catch below.
                marks = GetMarksNotTolerant(exp, sbOut);
                // GetRoot throws on an empty list because it pops from an empty stack at the end;
                // it returns null when only a parenthesis or an operator with no operands is left.
                root = GetRoot(marks);
                // A null root means the tokens formed no usable tree, so the result and drawing
                // sections are left out and only the mark listing follows.
                if (root != null)
                {
                    sbOut.AppendLine(Calculate(root));
                    sbOut.AppendLine("---");
                    // ShowTree needs a non-null root because GetLevel reads the root's children,
                    // which is why this call sits inside the null check.
                    sbOut.Append(ShowTree(root));
                    sbOut.AppendLine("---");
                }

                // marks can be null only when the tokenizer returned null for empty or marker
                // text, and in those cases GetRoot has already thrown, so this listing runs
                // whenever tokenizing succeeded.
                if (marks != null)
                {
                    foreach (Mark item in marks)
                    {
                        sbOut.AppendLine(item.Value());
                    }
                    sbOut.AppendLine("---");
                }
                // true is returned without looking at the tree; a null root still counts as
                // success for this diagnostic overload.
                return true;
            }
            catch (Exception ex)
            {

                // On failure the exception text is the whole report. Tokenizer errors carry the
                // characters read so far followed by the illegal-character note, or the collected
                // space warnings; GetRoot failures carry the framework message.
                sbOut.AppendLine(ex.Message);
                return false;
            }            
        }

        /// <summary>
        /// 验证表达式
        /// </summary>
        /// <param name="marks"></param>
        /// <param name="sbOut"></param>
        /// <param name="algebras"></param>
        /// <returns></returns>
        public bool Validate(List<Mark> marks, StringBuilder sbOut, Dictionary<string, IndexListRecord> algebras)
        {
            // The field is cleared first so a call that fails in ValidateMarks leaves no tree from
            // an earlier expression for Matching to use. Once GetRoot returns, the new tree is
            // stored here before the type check, so a later type failure still leaves that tree in
            // root.
            this.root = null;

            // Order matters: ValidateMarks throws on neighbour errors before GetRoot sees the
            // list, GetRoot builds the tree, Simplify folds signed numbers, and only then
            // CalculateForValidate checks types, since it expects folded literals for negative
            // numbers.
            try
            {
                //验证标记的有效性
                ValidateMarks(marks);

                //获取表达式树根结点
                this.root = GetRoot(marks);
                // A null root means GetRoot rejected the token layout even though every neighbour
                // rule passed, for example when only a parenthesis node was left on its stack.
                if (this.root != null)
                {
                    // Simplify may hand back a different node, for instance the number under a
                    // root unary minus, so the result must be written back to root.
                    this.root = Simplify(this.root);
                    string type = "";
                    // CalculateForValidate writes type and lookup errors into sbOut instead of
                    // throwing; the out type receives the type name of the whole expression but is
                    // not used further here.
                    string result = CalculateForValidate(this.root, algebras, out type, sbOut);
                    // Any text in sbOut at this point counts as failure, including text the caller
                    // had put in before the call, so callers should pass an empty builder.
                    // Messages from CalculateForValidate are therefore the whole failure report.
                    if (sbOut.Length > 0)
                    {
                        return false;
                    }
                    bool bResult;
                    // The expression as a whole must produce text that bool.TryParse accepts, such
                    // as the result of a comparison or of AND, OR or CONTAIN. A purely arithmetic
                    // expression like 1+2 yields a number and is rejected here, as is a null
                    // result from a subtree that produced no value.
                    if (result == null || !bool.TryParse(result, out bResult))
                    {
                        sbOut.AppendLine("运算结果不是布尔型");
                        return false;
                    }

                    // On success sbOut holds the evaluated sample result, the tree drawing and the
                    // mark listing, each section closed by a '---' line.
                    sbOut.AppendLine(result);
                    sbOut.AppendLine("---");
                    // Drawing the simplified tree shows negative literals as single nodes rather
                    // than a minus over a number.
                    sbOut.Append(ShowTree(this.root));
                    sbOut.AppendLine("---");
                }
                else
                {
                    // Reached when GetRoot returned null, so no type check runs and the caller
                    // gets a plain invalid-expression message.
                    sbOut.AppendLine("不是有效表达式");
                    return false;
                }

                // marks is known to be non-null here because ValidateMarks already read its Count;
                // the check only guards later edits.
                if (marks != null)
                {
                    foreach (Mark item in marks)
                    {
                        sbOut.AppendLine(item.Value());
                    }
                    sbOut.AppendLine("---");
                }
                // true means neighbour rules, tree building and type checking all passed and root
                // now holds the simplified tree.
                return true;
            }
            catch (Exception ex)
            {
                // Neighbour errors from ValidateMarks arrive as one multi-line message; other
                // exceptions, such as GetRoot popping an empty stack for an empty list or a parse
                // inside the evaluators, are reported the same way.
                sbOut.AppendLine(ex.Message);                
                return false;
            }
        }

        /// <summary>
        /// 验证标记的有效性
        /// </summary>
        /// <param name="marks"></param>
        private void ValidateMarks(List<Mark> marks)
        {
            // Neighbour check over the token list: each mark is compared only with the mark
            // directly after it and the one directly before it, because every inner while loop
            // breaks on its first pass. Problems are collected in sb and thrown together as one
            // Exception, so the caller sees all of them instead of the first. The list must not be
            // null, since marks.Count is read immediately.
            int idnex = -1;
            // lrpR counts opening and lrpL closing parentheses; only their totals are compared at
            // the end, so the order of parentheses is judged solely by the neighbour rules below.
            int lrpR = 0;
            int lrpL = 0;
            StringBuilder sb = new StringBuilder();
            // idnex starts at -1 and is pre-incremented, so the first pass reads index 0 and the
            // loop ends after the last mark.
            while (++idnex < marks.Count)
            {
                // The switch picks the neighbour rule by MarkType; all operand kinds share the
                // same shape, while parentheses and operators have their own rules.
                switch (marks[idnex].Type())
                {
                    // A number must be followed by an operator, a closing parenthesis or nothing,
                    // and must not come straight after a closing parenthesis. In 3 (4 the 3 fails
                    // its following check because the next mark is an opening parenthesis.
                    case MarkType.NUM:
                        {
                            //判断后面的是否是有效的表达式
                            bool result = true;
                            int idnex2 = idnex;
                            // When the number is the last mark the loop body never runs and result
                            // keeps its initial true, so a trailing number passes.
                            while (++idnex2 < marks.Count)
                            {
                                if (marks[idnex2].Type() == MarkType.OPER
                                    || (marks[idnex2].Type() == MarkType.LRP
                                    && marks[idnex2].Value() == ")"))
                                {
                                    result = true;
                                    break;
                                }
                                else
                                {
                                    result = false;
                                    break;
                                }
                            }

                            // The message names the number's own value, so a user can see which
                            // literal has a bad successor.
                            if (!result)
                            {
                                sb.AppendLine(marks[idnex].Value() + " 之后没有有效的表达式 ");
                            }


                            //判断前面的是否是有效的表达式
                            result = true;
                            // The preceding check restarts from true, so a number at the start of
                            // the list passes.
                            int idnex3 = idnex;
                            // Any previous mark other than ')' is accepted here, including another
                            // number; the earlier number's own following check is what reports two
                            // numbers in a row.
                            while (--idnex3 >= 0)
                            {
                                if (marks[idnex3].Type() == MarkType.LRP
                                    && marks[idnex3].Value() == ")")
                                {
                                    result = false;
                                    break;
                                }
                                else
                                {
                                    result = true;
                                    break;
                                }
                            }

                            if (!result)
                            {
                                sb.AppendLine(marks[idnex].Value() + " 之前没有有效表达式 ");
                            }
                            // Each case ends with break so one mark is checked by exactly one
                            // rule.
                            break;
                        }
                    // Parentheses carry their direction in Value(), which the tokenizer has
                    // normalised to ASCII '(' or ')' even for full-width input.
                    case MarkType.LRP:
                        {

                            bool result = true;
                            // For '(' the next mark may be anything except an operator other than
                            // '-', so (-5) passes but (*2) does not; the previous mark must be an
                            // operator, another '(' or nothing.
                            if (marks[idnex].Value() == "(")
                            {
                                // Incremented for each opening parenthesis; compared with lrpL
                                // after the scan.
                                lrpR++;

                                //判断后面的是否是有效的表达式
                                result = false;
                                // result was set to false just before this loop, so an opening
                                // parenthesis that ends the list is reported.
                                int idnex2 = idnex;
                                while (++idnex2 < marks.Count)
                                {
                                    if (marks[idnex2].Type() == MarkType.OPER
                                        && marks[idnex2].Value() != "-" )
                                    {
                                        result = false;
                                        break;
                                    }
                                    else
                                    {
                                        result = true;
                                        break;
                                    }
                                }
                                             
                                // Reports '(' followed by a binary operator or by nothing.
                                if (!result)
                                {
                                    sb.AppendLine(marks[idnex].Value() + " 之后没有有效的表达式 ");
                                }

                                //判断前面的是否是有效的表达式
                                result = true;
                                // result starts true, so '(' as the first mark passes. A previous
                                // number, variable, literal or ')' is reported, which rejects 2(3)
                                // and )(.
                                int idnex3 = idnex;
                                while (--idnex3 >= 0)
                                {
                                    if (marks[idnex3].Type() == MarkType.OPER
                                            || (marks[idnex3].Type() == MarkType.LRP
                                                && marks[idnex3].Value() != ")"))
                                    {
                                        result = true;
                                        break;
                                    }
                                    else
                                    {
                                        result = false;
                                        break;
                                    }
                                }

                                if (!result)
                                {
                                    sb.AppendLine(marks[idnex].Value() + " 之前没有有效表达式 ");
                                }
                            }
                            else
                            {
                                // Incremented for each closing parenthesis; only the total is
                                // compared with lrpR.
                                lrpL++;

                                //判断后面的是否是有效的表达式
                                result = true;
                                // After ')' only an operator, another ')' or the end of the list
                                // is accepted, so (1)2 and (1)#1 are reported.
                                int idnex2 = idnex;
                                while (++idnex2 < marks.Count)
                                {
                                    if (marks[idnex2].Type() == MarkType.OPER
                                        || (marks[idnex2].Type() == MarkType.LRP
                                        && marks[idnex2].Value() == ")"))
                                    {
                                        result = true;
                                        break;
                                    }
                                    else
                                    {
                                        result = false;
                                        break;
                                    }
                                }

                                if (!result)
                                {
                                    sb.AppendLine(marks[idnex].Value() + " 之后没有有效的表达式 ");
                                }


                                //判断前面的是否是有效的表达式
                                result = false;
                                // result starts false, so a ')' at the very start is reported. An
                                // operator or '(' just before it is also an error, which rejects
                                // () and (1+).
                                int idnex3 = idnex;
                                while (--idnex3 >= 0)
                                {
                                    if (marks[idnex3].Type() == MarkType.OPER
                                        || (marks[idnex3].Type() == MarkType.LRP
                                        && marks[idnex3].Value() == "("))
                                    {
                                        result = false;
                                        break;
                                    }
                                    else
                                    {
                                        result = true;
                                        break;
                                    }
                                }

                                // Reports ')' with nothing valid before it; the message text is
                                // shared with the other cases.
                                if (!result)
                                {
                                    sb.AppendLine(marks[idnex].Value() + " 之前没有有效表达式 ");
                                }
                            }
                            break;
                        }
                    // A variable follows the same rule as a number on its right side, but on its
                    // left it needs an operator, an opening parenthesis or nothing. So #1#2 and 3
                    // #1 are both reported, the latter by this check as well as by the number's
                    // own check.
                    case MarkType.ALGEBRA:
                        {
                            //判断后面的是否是有效的表达式
                            bool result = true;
                            int idnex2 = idnex;
                            // Only the very next mark is read; a variable at the end of the list
                            // passes.
                            while (++idnex2 < marks.Count)
                            {
                                if (marks[idnex2].Type() == MarkType.OPER
                                    || (marks[idnex2].Type() == MarkType.LRP
                                    && marks[idnex2].Value() == ")"))
                                {
                                    result = true;
                                    break;
                                }
                                else
                                {
                                    result = false;
                                    break;
                                }
                            }

                            if (!result)
                            {
                                sb.AppendLine(marks[idnex].Value() + " 之后没有有效的表达式 ");
                            }


                            //判断前面的是否是有效的表达式
                            result = true;
                            // Unlike the number rule, the preceding mark must be positively an
                            // operator or '(': anything else, including ')' or another operand, is
                            // an error.
                            int idnex3 = idnex;
                            while (--idnex3 >= 0)
                            {
                                if (marks[idnex3].Type() == MarkType.OPER 
                                    || ( marks[idnex3].Type() == MarkType.LRP 
                                        && marks[idnex3].Value() == "(" ))
                                {
                                    result = true;
                                    break;
                                }
                                else
                                {
                                    result = false;
                                    break;
                                }
                            }

                            if (!result)
                            {
                                sb.AppendLine(marks[idnex].Value() + " 之前没有有效表达式 ");
                            }

                            break;
                        }
                    // Boolean literals get exactly the variable rule: an operator, ')' or nothing
                    // after, an operator, '(' or nothing before.
                    case MarkType.BOOL:
                        {
                            //判断后面的是否是有效的表达式
                            bool result = true;
                            int idnex2 = idnex;
                            while (++idnex2 < marks.Count)
                            {
                                if (marks[idnex2].Type() == MarkType.OPER
                                    || (marks[idnex2].Type() == MarkType.LRP
                                    && marks[idnex2].Value() == ")"))
                                {
                                    result = true;
                                    break;
                                }
                                else
                                {
                                    result = false;
                                    break;
                                }
                            }

                            if (!result)
                            {
                                sb.AppendLine(marks[idnex].Value() + " 之后没有有效的表达式 ");
                            }


                            //判断前面的是否是有效的表达式
                            result = true;
                            int idnex3 = idnex;
                            while (--idnex3 >= 0)
                            {
                                if (marks[idnex3].Type() == MarkType.OPER 
                                    || (marks[idnex3].Type() == MarkType.LRP
                                    && marks[idnex3].Value() == "("))
                                {
                                    result = true;
                                    break;
                                }
                                else
                                {
                                    result = false;
                                    break;
                                }
                            }

                            if (!result)
                            {
                                sb.AppendLine(marks[idnex].Value() + " 之前没有有效表达式 ");
                            }
                            break;
                        }
                    // Quoted string literals use the same rule as variables and booleans, so 'a'
                    // 'b' is reported on both sides.
                    case MarkType.STRING:
                        {
                            //判断后面的是否是有效的表达式
                            bool result = true;
                            int idnex2 = idnex;
                            while (++idnex2 < marks.Count)
                            {
                                if (marks[idnex2].Type() == MarkType.OPER
                                    || (marks[idnex2].Type() == MarkType.LRP
                                    && marks[idnex2].Value() == ")"))
                                {
                                    result = true;
                                    break;
                                }
                                else
                                {
                                    result = false;
                                    break;
                                }
                            }

                            if (!result)
                            {
                                sb.AppendLine(marks[idnex].Value() + " 之后没有有效的表达式 ");
                            }


                            //判断前面的是否是有效的表达式
                            result = true;
                            int idnex3 = idnex;
                            while (--idnex3 >= 0)
                            {
                                if (marks[idnex3].Type() == MarkType.OPER
                                    || (marks[idnex3].Type() == MarkType.LRP
                                    && marks[idnex3].Value() == "("))
                                {
                                    result = true;
                                    break;
                                }
                                else
                                {
                                    result = false;
                                    break;
                                }
                            }

                            if (!result)
                            {
                                sb.AppendLine(marks[idnex].Value() + " 之前没有有效表达式 ");
                            }
                            break;
                        }
                    // Operators split into '-' and all others, because only '-' may act as a sign.
                    case MarkType.OPER:
                        {
                            //减法时
                            bool result = true;
                            // For '-' the rule depends on what follows: a number may follow in any
                            // position, while a variable or '(' makes the minus count as binary.
                            if (marks[idnex].Value() == "-")
                            {
                                //判断后面是否有有效操作符
                                result = false;
                                int idnex2 = idnex;
                                // Only the next mark is inspected. A number directly after '-'
                                // passes regardless of what precedes, which is how -5 at the start
                                // and 3*-5 pass.
                                while (++idnex2 < marks.Count)
                                {
                                    // A numeric successor accepts the minus at once; the preceding
                                    // mark is not checked in this case.
                                    if (marks[idnex2].Type() == MarkType.NUM)
                                    {
                                        result = true;
                                        break;
                                    }
                                    else if (marks[idnex2].Type() == MarkType.ALGEBRA
                                        || (marks[idnex2].Type() == MarkType.LRP
                                        && marks[idnex2].Value() == "("))
                                    {
                                        // Before a variable or '(' the minus must be binary: the
                                        // mark before it has to be a variable, ')' or a number.
                                        // With no mark before it result stays false, so a leading
                                        // -#1 or -(…) is reported, and so is 2*-#1 because an
                                        // operator precedes the minus.
                                        result = false;
                                        int idnex3 = idnex;
                                        // The condition groups as ALGEBRA, or ')' , or NUM,
                                        // because && binds tighter than || in C#.
                                        while (--idnex3 >= 0)
                                        {
                                            if (marks[idnex3].Type() == MarkType.ALGEBRA ||
                                                marks[idnex3].Type() == MarkType.LRP &&
                                                marks[idnex3].Value() == ")" || 
                                                marks[idnex3].Type() == MarkType.NUM )
                                            {
                                                result = true;
                                                break;
                                            }
                                            else
                                            {
                                                result = false;
                                                break;
                                            }
                                        }
                                        // This break leaves the outer look-ahead after deciding
                                        // from the preceding mark.
                                        break;
                                    }
                                    else
                                    {
                                        // Any other successor, such as an operator, a boolean or a
                                        // string, makes the minus invalid.
                                        result = false;
                                        break;
                                    }
                                }

                                // A minus with nothing after it also leaves result false, so a
                                // trailing '-' gets the missing-subtrahend message.
                                if (!result)
                                {
                                    sb.AppendLine("-缺少有效减数");
                                }
                            }
                            else
                            {
                                //判断后面的是否是有效的表达式
                                result = false;
                                int idnex2 = idnex;
                                while (++idnex2 < marks.Count)
                                {
                                    //后面可以跟表达式
                                    if (marks[idnex2].Type() == MarkType.OPER
                                        && marks[idnex2].Value() != "-" )
                                    {
                                        result = false;
                                        break;
                                    }
                                    else
                                    {
                                        result = true;
                                        break;
                                    }
                                }
                                if (!result)
                                {
                                    sb.AppendLine(marks[idnex].Value() + " 之后没有有效表达式 ");
                                }

                                //判断前面的是否是有效的表达式
                                result = false;
                                // Before a binary operator there must be an operand or ')'; an
                                // operator, '(' or the start of the list leaves result false, so
                                // +1, (*2 and 1+*2 are reported.
                                int idnex3 = idnex;
                                while (--idnex3 >= 0)
                                {
                                    //前面可以跟表达式
                                    if (marks[idnex3].Type() == MarkType.OPER
                                        || (marks[idnex3].Type() == MarkType.LRP && marks[idnex3].Value() == "("))
                                    {
                                        result = false;
                                        break;
                                    }
                                    else
                                    {
                                        result = true;
                                        break;
                                    }
                                }

                                if (!result)
                                {
                                    sb.AppendLine(marks[idnex].Value() + " 之前没有有效表达式 ");
                                }
                            }
                        }
                        break;
                    // Mark types outside the listed cases pass without any neighbour check.
                    default:
                        break;
                }
            }

            // Counts are compared after the scan; the mismatch message is inserted at position 0
            // so it heads the thrown text. Equal counts in the wrong order, such as )(, pass this
            // test and are left to the neighbour rules.
            if (lrpL != lrpR)
            {
                sb.Insert(0, "左括号和右括号数量不同" + Environment.NewLine);
            }

            // All collected lines go out as one Exception whose Message is the joined text; an
            // empty sb means the list passed.
            if (sb.Length > 0)
            {
                throw new Exception(sb.ToString());
            }
        }






        /// <summary>
        /// 根据字符串创建表达是列表，发现错误则立即返回
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        public List<Mark> GetMarksNotTolerant(string exp, StringBuilder sbOut)
        {
            // Strict tokenizer. Unknown characters, malformed keywords, empty or unterminated
            // quoted strings and numbers with two decimal points throw at once; spaces inside a
            // multi-character token are only recorded in sbOut and thrown together after the whole
            // text is scanned. Only string.Empty returns null here; a null exp would fail on the
            // Contains call below.
            if (exp == string.Empty)
            {
                //不包含标记
                return null;
            }

            //如果表达式是统计指标查询才有的表达式，返回空
            if(exp.Contains("【查询时询问】"))
            {
                // Text containing the query-time marker is not parsed at all, and callers get null
                // rather than an empty list.
                return null;
            }

            //标记列表
            List<Mark> marks = new List<Mark>();

            //存储当前数字
            StringBuilder numberSB = new StringBuilder();

            //存储当前变量
            StringBuilder algebraSB = new StringBuilder();

            //存储当前字符串
            StringBuilder stringSB = new StringBuilder();

            //存储纯表达式
            StringBuilder exSB = new StringBuilder();

            //表达式树
            ExpTree et = new ExpTree();

            //错误信息
            StringBuilder error = new StringBuilder();

            //小数点数量
            int pointNumber = 0;

            //表达式树结点栈
            var nodeStack = new Stack<ExpTreeNode>();

            //存储表达式字符串
            string[] exps = new string[exp.Length];
            // Each character becomes its own one-character string so every test below is a plain
            // string comparison. A character outside the Basic Multilingual Plane is stored as two
            // surrogate halves, each of which falls to the illegal-character branch.
            for (int i = 0; i < exp.Length; i++)
            {
                exps[i] = exp[i].ToString();
            }

            // Branches that read ahead move i themselves and leave it on the last character they
            // used, so the loop increment lands on the first unread character.
            for (int i = 0; i < exps.Length; i++)
            {


                //分并标记类型
                if (exps[i] == " ")
                {
                    
                    // Spaces between tokens are ignored; spaces inside a token are handled by the
                    // branch that reads that token.
                    continue;
                }//是数字
                else if (int.TryParse(exps[i], out int numberResult) || exps[i] == ".")
                {
                    //是数字、小数点或运算符
                    error.Append(exps[i]);
                    // A token starts here when the character is a single digit, which int.TryParse
                    // accepts, or a '.', so .5 starts a number. numberSB gets digits and dots
                    // only.
                    numberSB.Append(exps[i]);
                    // exSB keeps the raw token text including any spaces, so it can later be
                    // compared with the digits-only numberSB.
                    exSB.Append(exps[i]);

                    if (exps[i] == ".")
                    {
                        // pointNumber counts dots across the whole number; two or more make the
                        // token illegal.
                        pointNumber++;
                    }

                    //读取后面的数字和小数点
                    int index = i;
                    // Reads ahead over digits, dots and spaces; spaces go only into exSB. The
                    // first other character stops the scan with index resting on it.
                    while (++index < exps.Length)
                    {
                        // error collects every character read, including the stopping one, so an
                        // illegal-number message shows the text up to where reading stopped.
                        error.Append(exps[index]);                       
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        else if (int.TryParse(exps[index], out int numberIndexResult))
                        {
                            numberSB.Append(exps[index]);
                            exSB.Append(exps[index]);
                            continue;
                        }
                        else if (exps[index] == ".")
                        {
                            pointNumber++;
                            numberSB.Append(exps[index]);
                            exSB.Append(exps[index]);
                            continue;
                        }
                        else
                        {
                            // Any other character, such as an operator or a letter, ends the
                            // number; it is handled in the next pass of the outer loop.
                            break;
                        }
                    }
                    // Stepping back one lets the loop's i++ resume at the character that stopped
                    // the scan. At the end of the text index equals the length, so i becomes the
                    // last index and the outer loop ends.
                    i = index = --index;
                    

                    //如果输入项有效，则添加标记
                    if (pointNumber < 2 && numberSB.Length > 0 )
                    {
                        // If spaces split the digits, numberSB no longer occurs inside the trimmed
                        // raw text: for 1 2 numberSB is 12 while exSB is "1 2", so a warning is
                        // recorded. Trailing spaces are removed by Trim first, so "12 " followed
                        // by an operator passes.
                        if (!exSB.ToString().Trim().Contains(numberSB.ToString()))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        // exSB is cleared here so the next token's raw text starts empty.
                        exSB.Length = 0;

                        // A leading dot gets a zero in front and a trailing dot a zero behind, so
                        // .5 becomes 0.5 and 5. becomes 5.0 before parsing; a lone '.' becomes
                        // 0.0.
                        if (numberSB[0].ToString() == ".")
                        {
                            numberSB.Insert(0, "0");
                        }

                        if (numberSB[numberSB.Length - 1].ToString() == ".")
                        {
                            numberSB.Append("0");
                        }

                        // double.TryParse uses the current culture's number format; only a
                        // successful parse adds a Number mark holding the double.
                        if (double.TryParse(numberSB.ToString(), out double number))
                        {
                            //数字类型标记
                            Number numberMark = new Number();
                            numberMark.value = number;
                            marks.Add(numberMark);
                        }
                        // Both buffers must be reset here because they are shared by every number
                        // in the text; a leftover dot count would make the next number look like
                        // it had two points.
                        numberSB.Length = 0;
                        pointNumber = 0;
                    }
                    else
                    {
                        // Reached for two or more dots, as in 1.2.3; the message holds the
                        // characters read so far followed by the illegal-character note.
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    // error is cleared after a successful token so the next error message starts
                    // fresh.
                    error.Length = 0;
                }//是加法运算符
                else if (exps[i] == "+")
                {
                    // Single-character arithmetic operators become Operator marks holding the same
                    // character; signs and binary minus are told apart later, not here.
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    marks.Add(addMark);
                }//是减法运算符
                else if (exps[i] == "-")
                {
                    Operator subMark = new Operator();
                    subMark.value = exps[i];
                    marks.Add(subMark);
                }//是乘法运算符
                else if (exps[i] == "*")
                {
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    marks.Add(addMark);
                }//是除法运算符
                else if (exps[i] == "/")
                {
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    marks.Add(addMark);
                }//是等于号
                else if (exps[i] == "=")
                {
                    // '=' is always a one-character operator, so == yields two separate '=' marks,
                    // which ValidateMarks then reports.
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    marks.Add(addMark);
                }//判断小于等于
                else if (exps[i] == "<")
                {
                    // '<' may absorb one following '=' or '>' to form <= or <>; point counts
                    // non-space characters after it, so only the very next one can be joined.
                    exSB.Append(exps[i]);
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    int index = i;
                    // point stays 0 across spaces, so "< =" still joins but is warned about below.
                    int point = 0;
                    while (++index < exps.Length)
                    {
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        point ++;
                       
                            // On a match the loop continues, and the next non-space character has
                            // point 2 and stops the scan, leaving index on it. Any other first
                            // character stops the scan immediately, so '<' stays alone.
                            if (point == 1 && (exps[index] == "=" || exps[index] == ">"))
                            {
                                exSB.Append(exps[index]);
                                addMark.value = addMark.value + exps[index];
                                continue;
                            }
                            else
                            {
                                break;
                            }                           
                    }
                    // Stepping back lets the outer loop process the character that stopped the
                    // look-ahead.
                    i = index = --index;
                    // Spaces between the two characters, as in "< =", leave an inner space after
                    // trimming and are recorded as a warning; spaces after a lone '<' are trimmed
                    // away and pass.
                    if(exSB.ToString().Trim().Contains(" "))
                    {
                        sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                    }
                    exSB.Length = 0;
                    marks.Add(addMark);
                }//判断大于等于
                else if (exps[i] == ">")
                {
                    // '>' may absorb only a following '=' to form >=; ">" followed by "<" gives
                    // two separate marks.
                    exSB.Append(exps[i]);
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    int index = i;
                    int point = 0;
                    while (++index < exps.Length)
                    {
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        point++;

                        // The same point counter limits the join to the first non-space character.
                        if (point == 1 && exps[index] == "=")
                        {
                            exSB.Append(exps[index]);
                            addMark.value = addMark.value + exps[index];
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    i = index = --index;
                    // The raw text is checked for inner spaces exactly as for '<'.
                    if (exSB.ToString().Trim().Contains(" "))
                    {
                        sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                    }
                    exSB.Length = 0;
                    marks.Add(addMark);    
                }
                else if (exps[i] == "A" || exps[i] == "a")//判断AND
                {
                    // 'A' starts AND. N counts non-space characters after it: the first must be N
                    // and the second D, in either case, or the loop breaks with judge still false.
                    // The mark value is the upper-case text AND whatever case was typed.
                    error.Append(exps[i]);
                    exSB.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int N = 0;
                    bool judge = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        N++;
                        if (N == 1)
                        {
                            // A first character other than N falls through to the D test, which
                            // cannot match at N == 1, so the scan breaks.
                            if (exps[index] == "N" || exps[index] == "n")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        // judge turns true only on a D in second position; the loop then
                        // continues, and the next non-space character breaks it.
                        if (N == 2 && (exps[index] == "D" || exps[index] == "d"))
                        {
                            exSB.Append(exps[index]);
                            addMark.value = "AND";
                            judge = true;
                            continue;
                        }                       
                            // Every mismatch and the character after a complete AND reach this
                            // break, leaving index on the character to be reprocessed.
                            break;                           
                    }
                    i = index = --index;
                    // A lone A or AN throws with the characters read; a complete AND with inner
                    // spaces is added but warned about.
                    if (judge)
                    {
                        if (exSB.ToString().Trim().Contains(" "))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;

                }
                else if (exps[i] == "O" || exps[i] == "o")
                {
                    // 'O' starts OR; every R that follows, with spaces allowed between, is folded
                    // into this one mark, and the first other character stops the scan.
                    error.Append(exps[i]);
                    exSB.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    bool judge = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        // Unlike AND, there is no position counter here, so the test applies to
                        // each following non-space character in turn.
                        if (exps[index] == "R" || exps[index] == "r")
                        {
                            exSB.Append(exps[index]);
                            addMark.value = "OR";
                            judge = true;
                        }
                        else
                        {
                            break;
                        }
                    }
                    i = index = --index;
                    // O with no following R throws; the mark value is the upper-case text OR.
                    if (judge)
                    {
                        if (exSB.ToString().Trim().Contains(" "))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                         
                }//判断左括号
                else if (exps[i] == "(" || exps[i] == "（")
                {
                    // Full-width parentheses are normalised to ASCII so later code only compares
                    // against '(' and ')'.
                    Parenthesis addMark = new Parenthesis();
                    addMark.value = "(";
                    marks.Add(addMark);
                }//判断右括号
                else if (exps[i] == ")" || exps[i] == "）")
                {
                    // The closing form is normalised the same way, keeping lrpL and lrpR
                    // comparable in ValidateMarks.
                    Parenthesis addMark = new Parenthesis();
                    addMark.value = ")";
                    marks.Add(addMark);
                }//判断变量
                else if (exps[i] == "#")//以#开头的判断为变量
                {
                    // A variable is '#' followed by one or more digits; the digits end at the
                    // first non-digit, non-space character.
                    error.Append(exps[i]);
                    algebraSB.Append(exps[i]);
                    exSB.Append(exps[i]);
                    int index = i;
                    // Spaces between digits are skipped but kept in exSB, so #1 2 reads as #12 and
                    // gets a warning below.
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        // A non-digit ends the variable and is left for the outer loop.
                        if (!int.TryParse(exps[index], out int indexResult))
                        {                           
                                break;
                        }
                        else
                        {
                            algebraSB.Append(exps[index]);
                            exSB.Append(exps[index]);
                        }                        
                    }
                    // Stepping back leaves the stopping character for the next pass.
                    i = index = --index;

                    // A length of 1 means only '#' was read, as in #+, which throws.
                    if (algebraSB.Length > 1)
                    {
                        // If spaces split the digits, the compact name is not inside the trimmed
                        // raw text, so a warning is recorded while the mark is still added.
                        if (!exSB.ToString().Trim().Contains(algebraSB.ToString()))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        ALGEBRA addMark = new ALGEBRA();
                        addMark.value = algebraSB.ToString();
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    // Both error and algebraSB are cleared so the next variable starts with empty
                    // buffers.
                    error.Length = 0;
                    algebraSB.Length = 0;

                }
                else if (exps[i] == "T" || exps[i] == "t")//判断true
                {
                    // 'T' starts true: judge counts non-space characters, and r, u, e must occupy
                    // positions 1 to 3 in any case. The first mismatch skips all later tests and
                    // reaches the break with result still false.
                    error.Append(exps[i]);
                    exSB.Append(exps[i]);
                    BOOL addMark = new BOOL();
                    int index = i;
                    // judge rises only on non-space characters, so "t r u e" still matches but is
                    // warned about.
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);                        
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        judge++;                       

                        if (judge == 1)
                        {
                            if (exps[index] == "r" || exps[index] == "R")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }                          
                        }
                        if (judge == 2)
                        {
                            if (exps[index] == "u" || exps[index] == "U")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        // Only the final e sets the value and result; t, tr or tru alone throws.
                        if (judge == 3 && (exps[index] == "e" || exps[index] == "E"))
                        {
                            exSB.Append(exps[index]);
                            addMark.value = true;
                            result = true;
                            continue;
                        }                       

                        {
                            // Reached by a mismatch or by the character after a complete true,
                            // which ends the token.
                            break;
                        }


                    }
                    // index is stepped back so the character that ended the word is processed
                    // next.
                    i = index = --index;

                    // A complete true becomes a BOOL mark holding the value true.
                    if (result)
                    {
                        if (exSB.ToString().Trim().Contains(" "))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断False
                else if (exps[i] == "F" || exps[i] == "f")
                {
                    // 'F' starts false with the same counting scheme: a, l, s, e must fill
                    // positions 1 to 4 in any case.
                    error.Append(exps[i]);
                    exSB.Append(exps[i]);
                    BOOL addMark = new BOOL();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        judge++;

                        if (judge == 1)
                        {
                            if (exps[index] == "a" || exps[index] == "A")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 2)
                        {
                            if (exps[index] == "l" || exps[index] == "L")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 3)
                        {
                            if (exps[index] == "s" || exps[index] == "S")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        // The e in position 4 completes the word and gives a BOOL mark holding
                        // false.
                        if (judge == 4 && (exps[index] == "e" || exps[index] == "E"))
                        {
                            exSB.Append(exps[index]);
                            addMark.value = false;
                            result = true;
                            continue;
                        }
                       
                            // Any mismatch, or the character after a complete false, ends the scan
                            // here.
                            break;
                        

                    }
                    i = index = --index;
                    if (result)
                    {
                        if (exSB.ToString().Trim().Contains(" "))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断是否含有
                else if (exps[i] == "包")
                {
                    // The Chinese keyword for contains needs its second character directly after
                    // the first, spaces aside; it becomes the same CONTAIN mark as the English
                    // spelling.
                    error.Append(exps[i]);
                    exSB.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        judge++;
                        // judge == 1 restricts the match to the first non-space character after
                        // the opening one.
                        if (judge == 1 && exps[index] == "含")
                        {
                            exSB.Append(exps[index]);
                            addMark.value = "CONTAIN";
                            result = true;
                            continue;
                        }                        
                            // A mismatch or the character after the keyword ends the scan.
                            break;                        
                    }
                    i = index = --index;
                    if (result)
                    {
                        if (exSB.ToString().Trim().Contains(" "))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }
                else if (exps[i] == "C" || exps[i] == "c")//判断contain
                {
                    // Spelled-out CONTAIN in any letter case yields the CONTAIN operator; each
                    // letter must come in its own position, spaces allowed between but warned
                    // about.
                    error.Append(exps[i]);
                    exSB.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        judge++;
                        if (judge == 1)
                        {
                            if (exps[index] == "O" || exps[index] == "o")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 2)
                        {
                            if (exps[index] == "N" || exps[index] == "n")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 3)
                        {
                            if (exps[index] == "T" || exps[index] == "t")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 4)
                        {
                            if (exps[index] == "A" || exps[index] == "a")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 5)
                        {
                            if (exps[index] == "I" || exps[index] == "i")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        // Only the sixth letter sets the value and result, so CONTAI or CON alone
                        // throws.
                        if (judge == 6 && (exps[index] == "N" || exps[index] == "n"))
                        {
                            exSB.Append(exps[index]);
                            addMark.value = "CONTAIN";
                            result = true;
                            continue;
                        }
                        {
                            // A mismatch, or the character after the sixth letter, ends the scan.
                            break;
                        }
                    }
                    i =  index = --index;
                    if (result)
                    {
                        if (exSB.ToString().Trim().Contains(" "))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        marks.Add(addMark);
                    }
                    else
                    {
                        // The space warning is written to sbOut before the exception is thrown, so
                        // a caller sharing that builder sees both the warning and the
                        // illegal-character text.
                        if (exSB.ToString().Trim().Contains(" "))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断不包含
                else if (exps[i] == "不")
                {
                    // The Chinese keyword for does not contain is three characters and gives a
                    // NOTCONTAIN mark.
                    error.Append(exps[i]);
                    exSB.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        judge++;
                        if (judge == 1)
                        {
                            if (exps[index] == "包")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        // The third character must be in second non-space position after the
                        // opening one.
                        if (judge == 2 && exps[index] == "含")
                        {
                            exSB.Append(exps[index]);
                            addMark.value = "NOTCONTAIN";
                            result = true;
                            continue;
                        }                       
                            break;                        
                    }
                    i = index = --index;
                    if (result)
                    {
                        if (exSB.ToString().Trim().Contains(" "))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断NOTCONTAIN
                else if (exps[i] == "N" || exps[i] == "n")
                {
                    // Spelled-out NOTCONTAIN in any letter case; nine letters must follow N in
                    // order.
                    error.Append(exps[i]);
                    exSB.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        if (exps[index] == " ")
                        {
                            exSB.Append(exps[index]);
                            continue;
                        }
                        judge++;
                        if (judge == 1)
                        {
                            if (exps[index] == "O" || exps[index] == "o")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 2)
                        {
                            if (exps[index] == "T" || exps[index] == "t")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 3)
                        {
                            if (exps[index] == "C" || exps[index] == "c")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 4)
                        {
                            if (exps[index] == "O" || exps[index] == "o")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 5)
                        {
                            if (exps[index] == "N" || exps[index] == "n")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 6)
                        {
                            if (exps[index] == "T" || exps[index] == "t")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 7)
                        {
                            if (exps[index] == "A" || exps[index] == "a")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        if (judge == 8)
                        {
                            if (exps[index] == "I" || exps[index] == "i")
                            {
                                exSB.Append(exps[index]);
                                continue;
                            }
                        }
                        // Only the ninth following letter completes the keyword.
                        if (judge == 9 && (exps[index] == "N" || exps[index] == "n"))
                        {
                            exSB.Append(exps[index]);
                            addMark.value = "NOTCONTAIN";
                            result = true;
                            continue;
                        }
                            // Any mismatch ends the scan; an incomplete word throws after the step
                            // back.
                            break;
                        
                    }
                    i = index = --index;
                    if (result)
                    {
                        if (exSB.ToString().Trim().Contains(" "))
                        {
                            sbOut.AppendLine(exSB.ToString().Trim() + "不能包含空格");
                        }
                        exSB.Length = 0;
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断单引号
                else if (exps[i] == "'" || exps[i] == "‘")
                {
                    // Text between an opening ' or ‘ and the next ' or ’ becomes a STRING mark
                    // verbatim, spaces included; either closing form ends it, whichever opened it.
                    error.Append(exps[i]);
                    STRING addMark = new STRING();
                    int index = i;
                    bool result = false;
                    //取得单引号中的字符串
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        // No escape sequence exists, so a quote character cannot appear inside a
                        // string literal.
                        if (exps[index] == "'" || exps[index] == "’")
                        {
                            addMark.value = stringSB.ToString();
                            // An empty pair such as '' leaves result false and throws.
                            if (addMark.value != string.Empty)
                            {
                                result = true;
                            }
                            break;
                        }
                        else
                        {
                            // Every character up to the closing quote is kept, including spaces
                            // and operator characters.
                            stringSB.Append(exps[index]);
                        }
                    }

                    // i is left on the closing quote itself, so the loop increment moves past it;
                    // there is no step back here as in the other branches. Without a closing quote
                    // index equals the length and result stays false, which throws.
                    i = index;
                    // stringSB is cleared only after a successful string, since a failure throws
                    // anyway.
                    if (result)
                    {
                        marks.Add(addMark);
                        stringSB.Length = 0;
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }
                else
                {
                    // Any other character, for example a letter that starts no keyword or a
                    // bracket outside the parenthesis pair, throws with that single character
                    // named.
                    error.Append(exps[i]);
                    error.Append("是非法字符 ");
                    throw new Exception(error.ToString());
                   
                }
            }

            // Space warnings collected across the whole scan are thrown as one exception here, so
            // no list is returned when any exist; sbOut still holds them for the caller.
            if (sbOut.Length > 0)
            {
                throw new Exception(sbOut.ToString());
            }
            // The list holds the marks in text order; it is empty only when exp was all spaces.
            return marks;
        }

        /// <summary>
        /// 根据字符串创建表达是列表
        /// </summary>
        /// <param name="exp"></param>
        /// <returns></returns>
        public List<Mark> GetMarks(string exp)
        {
            // Lenient counterpart of GetMarksNotTolerant: the same token rules, but spaces inside
            // a token are skipped without any warning, so 1 2 reads as 12 and "< =" as <=. There
            // is no special case for the query-time marker; its bracket characters are illegal and
            // throw. Illegal characters, malformed keywords and bad numbers still throw
            // immediately.
            if (exp == string.Empty)
            {
                //不包含标记
                return null;
            }                    

            //存储当前数字
            StringBuilder numberSB = new StringBuilder();

            //存储当前变量
            StringBuilder algebraSB = new StringBuilder();

            //存储当前字符串
            StringBuilder stringSB = new StringBuilder();

            //标记列表
            List<Mark> marks = new List<Mark>();

            ExpTree et = new ExpTree();

            //错误信息
            StringBuilder error = new StringBuilder();

           

            //小数点数量
            int pointNumber = 0;

            //表达式树结点栈
            var nodeStack = new Stack<ExpTreeNode>();

            //存储表达式字符串
            string[] exps = new string[exp.Length];
            // Each character is turned into a one-character string so the branches compare
            // strings.
            for (int i = 0; i < exp.Length; i++)
            {
                exps[i] = exp[i].ToString();
                
            }

            // As in the strict version, branches that read ahead leave i on their last used
            // character.
            for (int i = 0; i < exps.Length; i++)
            {
                
               
                //分并标记类型
                if (exps[i] == " ")
                {                    
                    // Spaces between tokens are skipped.
                    continue;
                }//是数字
                else if (int.TryParse(exps[i], out int numberResult) || exps[i] == ".")
                {                   
                    //是数字、小数点或运算符
                    error.Append(exps[i]);
                    // Only numberSB is filled; without exSB there is nothing to warn about spaces
                    // inside the number.
                    numberSB.Append(exps[i]);

                    if (exps[i] == ".")
                    {
                        pointNumber++;
                    }

                    //读取后面的数字和小数点
                    int index = i;
                    // Digits, dots and spaces are read on; spaces are simply dropped, so digits
                    // separated by spaces merge into one number.
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);                        
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else if (int.TryParse(exps[index], out int numberIndexResult))
                        {
                            numberSB.Append(exps[index]);
                            continue;
                        }
                        else if(exps[index] == ".")
                        {
                            pointNumber++;
                            numberSB.Append(exps[index]);
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // Stepping back leaves the stopping character for the outer loop.
                    i = index = --index;
                   

                    //如果输入项有效，则添加标记
                    if (pointNumber < 2 && numberSB.Length > 0 )
                    {
                        // Leading and trailing dots are padded with zeros as in the strict
                        // tokenizer, so .5 parses as 0.5.
                        if (numberSB[0].ToString() == ".")
                        {
                            numberSB.Insert(0, "0");
                        }

                        if (numberSB[numberSB.Length - 1].ToString() == ".")
                        {
                            numberSB.Append("0");
                        }

                        // Parsing uses the current culture; a successful parse adds a Number mark.
                        if (double.TryParse(numberSB.ToString(), out double number))
                        {
                            //数字类型标记
                            Number numberMark = new Number();
                            numberMark.value = number;
                            marks.Add(numberMark);
                        }
                        numberSB.Length = 0;
                        pointNumber = 0;
                    }
                    else
                    {
                        // Two or more decimal points throw with the text read so far.
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//是加法运算符
                else if (exps[i] == "+")
                {
                    // Single-character operators map directly to Operator marks.
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    marks.Add(addMark);
                }//是减法运算符
                else if (exps[i] == "-")
                {
                    Operator subMark = new Operator();
                    subMark.value = exps[i];
                    marks.Add(subMark);
                }//是乘法运算符
                else if (exps[i] == "*")
                {
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    marks.Add(addMark);
                }//是除法运算符
                else if (exps[i] == "/")
                {
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    marks.Add(addMark);
                }//是等于号
                else if (exps[i] == "=")
                {
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    marks.Add(addMark);
                }//判断小于等于
                else if (exps[i] == "<")
                {
                    // '<' joins a following '=' or '>', spaces between allowed without warning.
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    int index = i;
                    int point = 0;
                    while (++index < exps.Length)
                    {
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            point++;
                            // point limits the join to the first non-space character after '<'.
                            if (point == 1 && (exps[index] == "=" || exps[index] == ">"))
                            {
                                addMark.value = addMark.value + exps[index];
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    i = index = --index;
                    marks.Add(addMark);
                }//判断大于等于
                else if (exps[i] == ">")
                {
                    // '>' joins only '='.
                    Operator addMark = new Operator();
                    addMark.value = exps[i];
                    int index = i;
                    int point = 0;
                    while (++index < exps.Length)
                    {
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            point++;
                            if (point == 1 && exps[index] == "=")
                            {
                                addMark.value = addMark.value + exps[index];
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    i = index = --index;
                    marks.Add(addMark);
                }
                else if (exps[i] == "A" || exps[i] == "a")//判断AND
                {
                    // AND is read with the same position counter as the strict tokenizer, here
                    // with explicit else branches; spaces are ignored silently.
                    error.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int N = 0;
                    bool judge = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            // N counts non-space characters after A; position 1 must be N and
                            // position 2 D.
                            N++;
                            if (N == 1)
                            {
                                if (exps[index] == "N" || exps[index] == "n")
                                {
                                    continue;
                                }
                            }
                            if (N == 2)
                            {
                                if (exps[index] == "D" || exps[index] == "d")
                                {                                    
                                    addMark.value = "AND";
                                    judge = true;
                                    continue;
                                }
                            }
                            {
                                break;
                            }
                           
                        }
                    }
                    i = index = --index;
                    if (judge)
                    {
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;

                }
                else if (exps[i] == "O" || exps[i] == "o")
                {
                    // Every R after O, spaces allowed, is folded into one OR mark.
                    error.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    bool judge = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            // The first character that is not R ends the scan.
                            if (exps[index] == "R" || exps[index] == "r")
                            {
                                addMark.value = "OR";
                                judge = true;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    i = index = --index;
                    if (judge)
                    {
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                         
                }//判断左括号
                else if (exps[i] == "(" || exps[i] == "（")
                {
                    // Full-width parentheses are normalised to ASCII.
                    Parenthesis addMark = new Parenthesis();
                    addMark.value = "(";
                    marks.Add(addMark);
                }//判断右括号
                else if (exps[i] == ")" || exps[i] == "）")
                {
                    Parenthesis addMark = new Parenthesis();
                    addMark.value = ")";
                    marks.Add(addMark);
                }//判断变量
                else if (exps[i] == "#")//以#开头的判断为变量
                {
                    // '#' plus digits forms a variable; spaces between digits are dropped, so #1 2
                    // becomes #12 here with no warning.
                    error.Append(exps[i]);
                    algebraSB.Append(exps[i]);
                    int index = i;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            // The first non-digit ends the variable name.
                            if (!int.TryParse(exps[index], out int indexResult))
                            {
                                
                                break;
                            }
                            else
                            {
                                algebraSB.Append(exps[index]);
                            }
                        }
                    }
                    i = index = --index;

                    // '#' with no digit after it throws.
                    if (algebraSB.Length > 1)
                    {
                        ALGEBRA addMark = new ALGEBRA();
                        addMark.value = algebraSB.ToString();
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                    algebraSB.Length = 0;

                }
                else if (exps[i] == "T" || exps[i] == "t")//判断true
                {
                    // true is matched letter by letter, each wrong letter breaking out at once.
                    error.Append(exps[i]);
                    BOOL addMark = new BOOL();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            // judge counts only non-space characters, so position checks ignore
                            // spaces.
                            judge++;
                        }

                        // The explicit else break on each position stops at the first wrong
                        // letter.
                        if (judge == 1)
                        {
                            if (exps[index] == "r" || exps[index] == "R")
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (judge == 2)
                        {
                            if (exps[index] == "u" || exps[index] == "U")
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (judge == 3)
                        {
                            if (exps[index] == "e" || exps[index] == "E")
                            {
                                addMark.value = true;
                                result = true;
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        // Reached only for the character after a complete true, which ends the
                        // token.
                        break;
                    }
                    i = index = --index;

                    if (result)
                    {
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断False
                else if (exps[i] == "F" || exps[i] == "f")
                {
                    // false is matched the same way over four positions.
                    error.Append(exps[i]);
                    BOOL addMark = new BOOL();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            judge++;
                        }

                        if (judge == 1)
                        {
                            if (exps[index] == "a" || exps[index] == "A")
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (judge == 2)
                        {
                            if (exps[index] == "l" || exps[index] == "L")
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (judge == 3)
                        {
                            if (exps[index] == "s" || exps[index] == "S")
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (judge == 4)
                        {
                            if (exps[index] == "e" || exps[index] == "E")
                            {
                                addMark.value = false;
                                result = true;
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        // Reached for the character after a complete false.
                        break;
                    }
                    i = index = --index;
                    if (result)
                    {
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断是否含有
                else if (exps[i] == "包")
                {
                    // The Chinese contains keyword needs its second character as the next
                    // non-space character.
                    error.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            // judge counts non-space characters after the first one.
                            judge++;
                            if (judge == 1)
                            {
                                if (exps[index] == "含")
                                {
                                    addMark.value = "CONTAIN";
                                    result = true;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // Any character after the keyword ends the scan.
                            break;
                        }
                    }
                    i = index = --index;
                    if (result)
                    {
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }
                else if (exps[i] == "C" || exps[i] == "c")//判断contain
                {
                    // Spelled-out CONTAIN, any case, spaces ignored.
                    error.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            // Each position must hold the expected letter or the scan breaks with
                            // result false.
                            judge++;
                            if (judge == 1)
                            {
                                if (exps[index] == "O" || exps[index] == "o")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 2)
                            {
                                if (exps[index] == "N" || exps[index] == "n")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 3)
                            {
                                if (exps[index] == "T" || exps[index] == "t")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 4)
                            {
                                if (exps[index] == "A" || exps[index] == "a")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 5)
                            {
                                if (exps[index] == "I" || exps[index] == "i")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 6)
                            {
                                if (exps[index] == "N" || exps[index] == "n")
                                {
                                    addMark.value = "CONTAIN";
                                    result = true;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // The character after a complete CONTAIN ends the scan.
                            break;
                        }
                    }
                    i =  index = --index;
                    if (result)
                    {
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断不包含
                else if (exps[i] == "不")
                {
                    // The Chinese does-not-contain keyword gives NOTCONTAIN.
                    error.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            judge++;
                            if (judge == 1)
                            {
                                if (exps[index] == "包")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 2)
                            {
                                if (exps[index] == "含")
                                {
                                    addMark.value = "NOTCONTAIN";
                                    result = true;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    i = index = --index;
                    if (result)
                    {
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断NOTCONTAIN
                else if (exps[i] == "N" || exps[i] == "n")
                {
                    // Spelled-out NOTCONTAIN, any case, spaces ignored.
                    error.Append(exps[i]);
                    Operator addMark = new Operator();
                    int index = i;
                    int judge = 0;
                    bool result = false;
                    while (++index < exps.Length)
                    {
                        if (exps[index] == " ")
                        {
                            continue;
                        }
                        else
                        {
                            judge++;
                            if (judge == 1)
                            {
                                if (exps[index] == "O" || exps[index] == "o")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 2)
                            {
                                if (exps[index] == "T" || exps[index] == "t")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 3)
                            {
                                if (exps[index] == "C" || exps[index] == "c")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 4)
                            {
                                if (exps[index] == "O" || exps[index] == "o")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 5)
                            {
                                if (exps[index] == "N" || exps[index] == "n")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 6)
                            {
                                if (exps[index] == "T" || exps[index] == "t")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 7)
                            {
                                if (exps[index] == "A" || exps[index] == "a")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 8)
                            {
                                if (exps[index] == "I" || exps[index] == "i")
                                {
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (judge == 9)
                            {
                                if (exps[index] == "N" || exps[index] == "n")
                                {
                                    addMark.value = "NOTCONTAIN";
                                    result = true;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    i = index = --index;
                    if (result)
                    {
                        marks.Add(addMark);
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }//判断单引号
                else if (exps[i] == "'" || exps[i] == "‘")
                {
                    // Quoted strings are read exactly as in the strict tokenizer: verbatim
                    // content, non-empty, and closed by ' or ’.
                    error.Append(exps[i]);
                    STRING addMark = new STRING();
                    int index = i;
                    bool result = false;
                    //取得单引号中的字符串
                    while (++index < exps.Length)
                    {
                        error.Append(exps[index]);
                        if (exps[index] == "'" || exps[index] == "’")
                        {
                            addMark.value = stringSB.ToString();
                            if (addMark.value != string.Empty)
                            {
                                result = true;
                            }
                            break;
                        }
                        else
                        {
                            stringSB.Append(exps[index]);
                        }
                    }

                    // i rests on the closing quote so the loop increment skips it.
                    i = index;
                    if (result)
                    {
                        marks.Add(addMark);
                        stringSB.Length = 0;                        
                    }
                    else
                    {
                        error.Append("是非法字符 ");
                        throw new Exception(error.ToString());
                    }

                    error.Length = 0;
                }
                else
                {
                    // Unrecognised characters throw with the character named.
                    error.Append(exps[i]);
                    error.Append("是非法字符 ");
                    throw new Exception(error.ToString());
                   
                }
            }


            // Unlike the strict tokenizer, nothing is thrown after the scan, since no warnings are
            // collected.
            return marks;
        }       

        /// <summary>
        /// 取得表达式最顶层节点
        /// </summary>
        /// <returns></returns>
        public ExpTreeNode GetRoot(List<Mark> marks)
        {
            //临时存储表达式树节点的栈
            Stack<ExpTreeNode> nodeStack = new Stack<ExpTreeNode>();

            //判断是否左括号
            bool isLRPL = false;

            //判断是否右括号
            bool isLRPR = false;

            //解析表达式标记，建立表达式树
            for (int i = 0; i < marks.Count; i++)
            {
                //按不同标记类型进行处理
                switch (marks[i].Type())
                {
                    // Each operator becomes a node and is placed relative to the subtree roots on
                    // the stack. The stack holds pending subtree roots and '(' marker nodes, most
                    // recent on top; isLRPL means the previous mark was '(' and isLRPR means a
                    // closed group is waiting on top to be used as an operand.
                    case MarkType.OPER://是运算符
                        // The node holds the operator mark; its children are filled in as operands
                        // and later operators arrive.
                        ExpTreeNode nodeOpe1 = new ExpTreeNode();
                        nodeOpe1.value = marks[i];

                        // An operator with nothing before it, or right after '(', has no left
                        // operand yet and is pushed alone; this is how a leading sign as in -5 or
                        // (-5) starts.
                        if (nodeStack.Count == 0 || isLRPL == true)
                        {
                            nodeStack.Push(nodeOpe1);
                            // isLRPL is cleared because the '(' now has something above it.
                            isLRPL = false;
                        }
                        else
                        {
                            // A just-closed parenthesised group sits on top as its own subtree; it
                            // becomes this operator's left operand, as the group does in (1+2)*3.
                            if (isLRPR)
                            {
                                ExpTreeNode preNodeOpe1 = nodeStack.Pop();
                                nodeOpe1.left = preNodeOpe1;
                                nodeStack.Push(nodeOpe1);
                                isLRPR = false;
                                // The new operator is now the pending subtree root and waits for
                                // its right operand.
                                continue;
                            }
                            else
                            {
                                //从栈顶开始查表达式树节点
                                ExpTreeNode preNodeOpe1 = nodeStack.Pop();


                                //判断是不是左括号进行操作
                                if (preNodeOpe1.value.Type() == MarkType.LRP && preNodeOpe1.value.Value() == "(")
                                {
                                    // With '(' on top the operator goes above it, keeping the
                                    // group open; the marker is pushed back first so the order is
                                    // preserved.
                                    nodeStack.Push(preNodeOpe1);
                                    nodeStack.Push(nodeOpe1);
                                    continue;
                                }

                                //如果是减号，并且减号的左子树为空
                                if (preNodeOpe1.value.Type() == MarkType.OPER && preNodeOpe1.value.Value() == "-"
                               && preNodeOpe1.left == null)
                                {
                                    // A unary minus on top, one with no left child, becomes this
                                    // operator's left operand whole. So -5*3 builds * with left
                                    // -(5) and right 3, and the sign binds tighter than any
                                    // operator after it; Simplify later turns -(5) into the
                                    // literal -5.
                                    nodeOpe1.left = preNodeOpe1;
                                    nodeStack.Push(nodeOpe1);
                                    continue;
                                }


                                //如果第一个结点不是左括号
                                if (preNodeOpe1.value.Type() != MarkType.LRP)
                                {
                                    //如果第一个结点的优先级低于当前运算符的优先级，则第一个结点作为当前运算符的子节点
                                    if (preNodeOpe1.value.Priority() < nodeOpe1.value.Priority())
                                    {
                                        //符合条件，将当前运算符节点与最顶层节点关联
                                        if (preNodeOpe1.left == null && preNodeOpe1.value.Type() == MarkType.OPER
                                            && preNodeOpe1.value.Value() == "-" && preNodeOpe1.right != null
                                            && preNodeOpe1.right.value.Type() == MarkType.NUM)
                                        {
                                            nodeOpe1.left = preNodeOpe1;
                                            nodeStack.Push(nodeOpe1);
                                            continue;
                                        }
                                        // The new operator has a higher Priority() than the top
                                        // node, so it takes over the top node's right operand as
                                        // its own left operand, and both are pushed with the top
                                        // node waiting for the new subtree as its right child. If
                                        // * ranks above + and + on top holds 1 and 2, an arriving
                                        // * takes 2, leaving + with only 1; the next 3 fills * on
                                        // the right and the final pass hangs * under +.
                                        nodeOpe1.left = preNodeOpe1.right;

                                        //将顶层节点的右子树置为空
                                        preNodeOpe1.right = null;

                                        //将顶层节点入栈
                                        nodeStack.Push(preNodeOpe1);

                                        //将当前节点入栈
                                        nodeStack.Push(nodeOpe1);
                                        // Both nodes are on the stack now, the lower-priority one
                                        // underneath, and the next operand will attach to the top
                                        // one.
                                        continue;
                                    }
                                    else
                                    {
                                        // A '-' right after a binary operator that still lacks its
                                        // right operand, as in 5*-3, is read as a sign: if the
                                        // next mark is a number, a minus node over that number
                                        // becomes the pending operator's right child.
                                        if (nodeOpe1.value.Value() == "-" && preNodeOpe1.right == null && preNodeOpe1.value.Type() == MarkType.OPER
                                        && preNodeOpe1.value.Value() != "-" && preNodeOpe1.left != null)
                                        {
                                            // isNumber records whether the sign could be attached,
                                            // which decides whether the general placement below
                                            // still runs.
                                            bool isNumber = false;
                                            // The loop body runs at most once, because every path
                                            // through it ends in break; it only looks at the mark
                                            // right after the minus.
                                            for (int j = i; ++j < marks.Count;)
                                            {
                                                // Only a numeric literal is folded this way; a
                                                // variable or '(' after the sign leaves isNumber
                                                // false.
                                                if (marks[j].Type() == MarkType.NUM)
                                                {
                                                    ExpTreeNode nodeNumber = new ExpTreeNode();
                                                    nodeNumber.value = marks[j];
                                                    nodeOpe1.right = nodeNumber;
                                                    preNodeOpe1.right = nodeOpe1;
                                                    nodeStack.Push(preNodeOpe1);
                                                    // Moving i to the number consumes it, so the main
                                                    // loop does not attach it a second time.
                                                    i = j;
                                                    isNumber = true;
                                                }
                                                break;
                                            }

                                            // When the next mark was not a number, the minus falls
                                            // through to the general placement below as a binary
                                            // operator.
                                            if (isNumber)
                                            {
                                                continue;
                                            }
                                        }

                                        //不符合条件，继续查找
                                        ExpTreeNode tempNodeOpe = null;
                                        // General case, the new operator binds no tighter than the
                                        // top node: earlier nodes are popped down to the nearest
                                        // '(' and merged into preNodeOpe1, which then becomes the
                                        // left operand of the new operator. tempNodeOpe remembers
                                        // the last node spliced into the merged tree's left spine,
                                        // so later splices keep their order.
                                        bool isAdd = false;
                                        // Each popped node is compared with the new operator and
                                        // with the merged root. A node of lower Priority() than
                                        // the new operator stops the walk and stays on the stack,
                                        // so the new operator will become its right child later; a
                                        // node of lower Priority() than the merged root becomes
                                        // the new root with the old one as its right child; any
                                        // other node is spliced into the left spine.
                                        while (nodeStack.Count > 0)
                                        {
                                            //取得栈顶的一个结点
                                            ExpTreeNode preNodeOpe = nodeStack.Pop();

                                            //如果不是左括号
                                            if (preNodeOpe.value.Type() != MarkType.LRP)
                                            {
                                                //如果栈中的某个节点优先级小于第一个节点的优先级，则将当前运算符优先级最小的节点作为父节点，直接添加到当前子节点上
                                                if (preNodeOpe.value.Priority() < nodeOpe1.value.Priority())
                                                {
                                                    //将栈中元素还回栈中
                                                    nodeStack.Push(preNodeOpe);

                                                    //将当前运算符优先级最小的节点作为父节点，直接添加到当前子节点上
                                                    nodeOpe1.left = preNodeOpe1;

                                                    //将插入的运算符按不小于原结点的右子树逆序插入到结点的右子树
                                                    nodeStack.Push(nodeOpe1);


                                                    //标记已经插入
                                                    isAdd = true;
                                                    // isAdd tells the code after the loop that the new
                                                    // operator is already on the stack with the merged
                                                    // tree as its left child.
                                                    break;
                                                }
                                                //如果栈中的某个节点优先级小于最顶层的节点，则将最顶层节点挂在此节点的右子树上
                                                else if (preNodeOpe.value.Priority() < preNodeOpe1.value.Priority())
                                                {
                                                    //将前面的子树挂当前节点
                                                    preNodeOpe.right = preNodeOpe1;

                                                    //上级节点的子树为当前节点
                                                    preNodeOpe1 = preNodeOpe;
                                                }
                                                else
                                                {
                                                    //判断是否有临时节点
                                                    if (tempNodeOpe != null)
                                                    {
                                                        //如果当前节点的优先级小于临时节点的优先级
                                                        if (preNodeOpe.value.Priority() < tempNodeOpe.value.Priority())
                                                        {
                                                            //查询当前节点的父节点
                                                            ExpTreeNode tempupper = preNodeOpe1;
                                                            // Walks down the left spine to the first link where
                                                            // the parent's Priority() is at most the spliced
                                                            // node's and the child's is higher, and stops there;
                                                            // with no such link it stops at the bottom node,
                                                            // whose left child is null.
                                                            for (; tempupper != null && tempupper.left != null; tempupper = tempupper.left)
                                                            {
                                                                //求出当前节点的子节点
                                                                if (tempupper.value.Priority() <= preNodeOpe.value.Priority()
                                                                    && tempupper.left.value.Priority() > preNodeOpe.value.Priority())
                                                                {
                                                                    // The found parent keeps its position; the spliced
                                                                    // node is slotted between it and its old left child.
                                                                    break;
                                                                }

                                                            }

                                                            //将处理的子节点的子树成为右子树
                                                            preNodeOpe.right = tempupper.left;
                                                            // The spliced node takes the parent's old left
                                                            // subtree as its right operand and becomes the
                                                            // parent's new left child.
                                                            tempupper.left = preNodeOpe;
                                                        }
                                                        else
                                                        {
                                                            //将处理的上级节点的子树成为右子树
                                                            preNodeOpe.right = tempNodeOpe.left;

                                                            //将处理的上级节点的子树作为子节点
                                                            tempNodeOpe.left = preNodeOpe;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //父节点优先级大于子节点优先级，则将当前节点作为兄弟节点挂在第一个的子树上
                                                        preNodeOpe.right = preNodeOpe1.left;

                                                        //节点插入在子第一个子节点的右边
                                                        preNodeOpe1.left = preNodeOpe;
                                                    }

                                                    // The node just spliced becomes the reference for
                                                    // the next splice.
                                                    tempNodeOpe = preNodeOpe;
                                                }
                                            }//是左括号
                                            else
                                            {
                                                //继续将左括号压入栈中
                                                nodeStack.Push(preNodeOpe);
                                                // '(' ends the walk and goes back on the stack, so
                                                // merging never crosses into an enclosing group.
                                                break;
                                            }
                                        }

                                        //如果已经插入，则下一个表达式
                                        if (isAdd)
                                        {
                                            // Skips the default placement below because the
                                            // operator was already pushed inside the loop.
                                            continue;
                                        }

                                        //将当前运算符设为头结点的父节点
                                        nodeOpe1.left = preNodeOpe1;

                                        //将头结点放在栈中
                                        nodeStack.Push(nodeOpe1);
                                    }
                                }
                                else//是左括号
                                {
                                    //将左括号放在栈中
                                    nodeStack.Push(preNodeOpe1);
                                    // Keeps '(' below the new operator so the group stays open
                                    // until ')' arrives.
                                    nodeStack.Push(nodeOpe1);

                                }
                            }
                        }

                        // Operators always continue the for loop; only parentheses reach the code
                        // after the switch.
                        continue;
                    // Operands of every kind are treated alike: they are pushed as a new subtree
                    // after '(' or on an empty stack, and otherwise attached as the right operand
                    // of the node on top.
                    case MarkType.NUM:
                    case MarkType.ALGEBRA:
                    case MarkType.BOOL:
                    case MarkType.STRING:
                        // The operand node is a leaf at this point; operators that arrive later
                        // may adopt it as a left child.
                        ExpTreeNode node3 = new ExpTreeNode();
                        node3.value = marks[i];

                        //是左括号
                        if (isLRPL)
                        {
                            // Directly after '(' the operand starts the group's first subtree and
                            // isLRPL is cleared.
                            nodeStack.Push(node3);
                            isLRPL = false;
                        }
                        else
                        {
                            if (nodeStack.Count == 0)
                            {
                                // The first mark of the expression is pushed as the initial
                                // subtree, for example the 1 in 1+2.
                                nodeStack.Push(node3);
                            }
                            else
                            {
                                //取得栈顶的一个数
                                ExpTreeNode Opesign = nodeStack.Pop();
                                // The top node is the latest operator still waiting for its right
                                // operand, so in 1+2 the 2 becomes +'s right child and + goes back
                                // on the stack.
                                Opesign.right = node3;
                                nodeStack.Push(Opesign);
                            }
                        }

                        // Operands never reach the parenthesis handling after the switch.
                        continue;
                    // Parentheses break out of the switch; all other cases continue the loop
                    // inside it.
                    case MarkType.LRP:
                        break;
                    // Mark types outside the listed ones are skipped without creating a node.
                    default:
                        continue;
                }


                //判断是不是左括号
                if (marks[i].Value() == "(")
                {
                    // An opening parenthesis becomes a marker node on the stack; isLRPL tells the
                    // next mark to start a fresh subtree instead of attaching to what lies below.
                    ExpTreeNode nodeBracket1 = new ExpTreeNode();
                    nodeBracket1.value = marks[i];

                    nodeStack.Push(nodeBracket1);
                    // The flag is cleared by the next operand or operator.
                    isLRPL = true;

                    continue;
                }

                //是右括号
                while (nodeStack.Count > 0)
                {
                    //取得栈顶的结点
                    ExpTreeNode node1 = nodeStack.Pop();

                    //如果当前结点是左括号则跳出循环
                    if (node1.value.Value() == "(")
                    {
                        // A closing parenthesis folds every subtree root above the matching '('
                        // into one tree and drops the marker; a '(' found on top right away means
                        // the group held no pending piece and is simply removed.
                        break;
                    }

                    // node1 is the top piece and node2 the one below it; the pair is joined by
                    // priority, mirroring the operator placement above.
                    if (nodeStack.Count > 0)
                    {
                        // node2 is popped so it can be compared with node1 and joined to it.
                        ExpTreeNode node2 = nodeStack.Pop();

                        //如果局部根节点结点是左括号作为当前节点的左子树
                        if (node2.value.Value() == "(")
                        {
                            // With the '(' right below, the group holds a single subtree, which is
                            // pushed back without the marker, as in (1+2).
                            nodeStack.Push(node1);
                            break;
                        }

                        //判断当前运算符的优先级是否高于括号里面插入运算符的优先级
                        if (node2.value.Priority() < node1.value.Priority())
                        {
                            //将插入位置的右子树作为当前运算符的左子树
                            node2.right = node1;
                            //将新的独立的子树操作符入栈
                            nodeStack.Push(node2);
                            // A lower-Priority node2 adopts node1 as its right child and the
                            // merged node goes back for the next round, so inside (1+2*3) the *
                            // ends under +.
                            continue;
                        }
                        else
                        {
                            // Otherwise node1 binds no tighter; if more nodes remain the walk
                            // continues toward the '(' or a lower-priority node.
                            if (nodeStack.Count > 0)
                            {
                                // isAdd marks that the merged group was placed; isTemp marks that
                                // its '(' was found, which ends the closing-parenthesis work.
                                bool isAdd = false;

                                //判断是否找到左括号
                                bool isTemp = false;
                                //临时存储顶层节点
                                ExpTreeNode tempNodeOpe = null;

                                //查找下一个兄弟子树插入的位置
                                while (nodeStack.Count > 0)
                                {
                                    // Each further node is compared with the current pair,
                                    // splicing it in the same way as the operator walk.
                                    ExpTreeNode node = nodeStack.Pop();

                                    //如果当前的局部根节点是左括号，将当前插入的子树作为当前节点的子树
                                    if (node.value.Value() == "(")
                                    {
                                        //此子树优先级大于插入节点的优先级，则直接挂右子树
                                        if (node2.value.Priority() < node1.value.Priority())
                                        {
                                            // Reaching '(' with node2 of lower Priority() than
                                            // node1 makes node2 the group root with node1 on its
                                            // right.
                                            node2.right = node1;
                                            //插入节点作为当前子树的根
                                            node1 = node2;
                                        }
                                        else
                                        {
                                            //插入节点的优先级大于局部根的优先级，则直接挂左子树
                                            if (node2.right == null)
                                            {
                                                // Otherwise node2 is hung into node1's left side,
                                                // taking node1's old left operand as its right child
                                                // when it has none.
                                                node2.right = node1.left;
                                            }
                                            // node2 now sits under node1 and node1 stays the group
                                            // root.
                                            node1.left = node2;
                                        }

                                        //执行到这里，局部根节点前面还会有子树
                                        if (nodeStack.Count > 0)
                                        {
                                            //取得前面的子树
                                            ExpTreeNode alpha = nodeStack.Pop();
                                            //此子树为操作符，说明括号中的子树只有当前节点，则将前面的子树挂在当前节点子树的右子树上
                                            if (alpha.value.Type() == MarkType.OPER)
                                            {
                                                // Below the '(' lies what preceded the group: an
                                                // operator there takes the finished group as its
                                                // right child, as * does in 2*(1+2).
                                                alpha.right = node1;
                                                nodeStack.Push(alpha);
                                            }
                                            else
                                            {
                                                // A non-operator below stays and the group is pushed
                                                // above it as its own piece.
                                                nodeStack.Push(alpha);
                                                nodeStack.Push(node1);
                                            }
                                        }
                                        else
                                        {
                                            // An empty stack below the '(' means the group is the
                                            // whole expression so far.
                                            nodeStack.Push(node1);
                                        }

                                        // Both flags are set so the outer loop ends without the
                                        // fallbacks below.
                                        isTemp = true;
                                        isAdd = true;
                                        break;
                                    }
                                    //如果当前子节点优先级小于插入运算符的优先级
                                    else if (node.value.Priority() < node1.value.Priority())
                                    {
                                        //插入节点的优先级大于局部根的优先级，则直接挂左子树
                                        if (node2.right == null)
                                        {
                                            // A node of lower Priority() than node1 is found
                                            // before the '(': node2 goes into node1's left side
                                            // and node1 becomes that node's right child.
                                            node2.right = node1.left;
                                        }
                                        // node1 keeps node2 as left operand before being hung
                                        // under the lower node.
                                        node1.left = node2;

                                        //将当前节点挂在比当前子节点低的节点下
                                        node.right = node1;
                                        //重新赋值插入节点有参数
                                        node1 = node;
                                        // The lower node is now the piece on top and is pushed
                                        // back for further folding.
                                        nodeStack.Push(node1);
                                        isAdd = true;
                                        break;
                                    }

                                    //如果当前子树优先级小于第一个子树，则当前插入子树作为最近的兄弟节点
                                    if (node.value.Priority() < node2.value.Priority())
                                    {
                                        // A node of lower Priority() than node2 becomes the new
                                        // root of the left part, with node2 as its right child.
                                        node.right = node2;
                                        node2 = node;
                                        tempNodeOpe = node;
                                    }
                                    else if (tempNodeOpe != null)
                                    {
                                        //如果当前子节点优先级小于临时子树
                                        if (node.value.Priority() < tempNodeOpe.value.Priority())
                                        {
                                            //查询当前节点的父节点
                                            ExpTreeNode tempupper = node2;
                                            // The same left-spine search as in the operator walk
                                            // finds where a node of intermediate priority belongs.
                                            for (; tempupper != null && tempupper.left != null; tempupper = tempupper.left)
                                            {
                                                //求出当前节点的子节点
                                                if (tempupper.value.Priority() <= node.value.Priority()
                                                    && tempupper.left.value.Priority() > node.value.Priority())
                                                {
                                                    break;
                                                }

                                            }
                                            //如果当前节点的右子树为空，则指向父节点的左子树
                                            if (node.right == null)
                                            {
                                                // The spliced node takes over the parent's old left
                                                // subtree when its own right slot is empty.
                                                node.right = tempupper.left;
                                            }
                                            //将当前节点作为父节点的左子树
                                            tempupper.left = node;
                                        }
                                        else
                                        {
                                            //如果当前节点的右子树为空，则将临时节点的左子树作为当前节点的右子树
                                            if (node.right == null)
                                            {
                                                // With a priority not below tempNodeOpe the node is
                                                // slotted directly under the last spliced node.
                                                node.right = tempNodeOpe.left;
                                            }
                                            //将当前节点作为临时节点的左子树
                                            tempNodeOpe.left = node;

                                        }

                                        //将此兄弟节点赋值临时节点
                                        tempNodeOpe = node;
                                    }
                                    else
                                    {
                                        //如果当前节点的右子树为空
                                        if (node.right == null)
                                        {
                                            //将第第一个节点的左子树作为当前节点的右子树
                                            node.right = node2.left;
                                        }

                                        //将当前节点作为第2个子树的左子树
                                        node2.left = node;
                                        //将此兄弟节点赋值临时节点
                                        tempNodeOpe = node;

                                    }
                                }

                                //已经找到左括号，结束括号处理
                                if (isTemp)
                                {
                                    // The group was completed at its '(' and nothing else is done
                                    // for this parenthesis.
                                    break;
                                }

                                //如果是右边的子树，
                                if (isAdd)
                                {
                                    // The group was hung under a lower-priority node and the loop
                                    // continues folding from there.
                                    continue;
                                }

                                //执行到这里，一直到栈底都没找到左括号，将最后一个结点作为操前插入的右子树
                                if (node2.right == null)
                                {
                                    // The stack ran out without a '(': node2 is hung in as node1's
                                    // left operand and node1 is pushed as the result.
                                    node2.right = node1.left;
                                }
                                node1.left = node2;
                                // node1 goes back as the merged piece and the outer loop tries
                                // again with what remains.
                                nodeStack.Push(node1);
                                continue;
                            }
                            else//栈为0说明前面的局部根节点是左括号
                            {
                                //节点挂在右子树上
                                node2.right = node1;
                                // Nothing remains below node2, so node1 becomes its right child
                                // and folding stops.
                                nodeStack.Push(node2);
                                break;
                            }
                        }                            
                    }
                    else
                    {
                        // A single piece with an empty stack below is pushed back as the whole
                        // group.
                        nodeStack.Push(node1);
                        break;
                    }
                }

                //判断栈中是否还有数据，如果没有则不用再操作了
                if (nodeStack.Count > 1)
                {
                    //取得栈中右括号左边的结点
                    ExpTreeNode addNode1 = nodeStack.Pop();
                    // After folding, if a piece lies below the group and is an operator, that
                    // operator adopts the group as its right child.
                    ExpTreeNode addNode2 = nodeStack.Pop();
                    if (addNode2.value.Type() == MarkType.OPER)
                    {
                        // The group has been consumed as an operand, so no closed group is
                        // waiting.
                        isLRPR = false;
                        addNode2.right = addNode1;
                        nodeStack.Push(addNode2);
                    }
                    else
                    {
                        // A non-operator below keeps both pieces, with the group on top.
                        nodeStack.Push(addNode2);
                        nodeStack.Push(addNode1);
                        isLRPR = true;
                    }
                }
                else
                {
                    // A lone group on the stack is left for the next operator to take as its left
                    // operand, as in (1+2)*3.
                    isLRPR = true;
                }
            }

            //标记是否有临时子树
            ExpTreeNode tempSub = null;

            // Once every mark is read, pieces still on the stack are joined pairwise from the top
            // until one remains. tempSub keeps the last node spliced into a left spine between
            // rounds.
            while (nodeStack.Count > 1)
            {
                ExpTreeNode qNodeOpe = nodeStack.Pop();

                // An unmatched '(' on top is discarded; ValidateMarks normally rejects unequal
                // counts before this point.
                if (qNodeOpe.value.Value() == "(")
                {
                    continue;
                }
                else
                {
                    // The piece below is popped to be joined with the one above.
                    ExpTreeNode qPreNodeOpe = nodeStack.Pop();

                    //如果等于左括号
                    if (qPreNodeOpe.value.Value() == "(")
                    {
                        // A '(' below means the upper piece is put back and the marker is dropped.
                        nodeStack.Push(qNodeOpe);
                        continue;
                    }

                    // A group closed by the last ')' makes the lower piece take it as its right
                    // child without a priority test.
                    if (isLRPR)
                    {
                        qPreNodeOpe.right = qNodeOpe;
                        isLRPR = false;
                        nodeStack.Push(qPreNodeOpe);
                        continue;
                    }

                    // A lower-Priority lower piece adopts the upper one as its right child, which
                    // finishes trees like 1+2*3 left on the stack as + and *.
                    if (qPreNodeOpe.value.Priority() < qNodeOpe.value.Priority())
                    {
                        qPreNodeOpe.right = qNodeOpe;
                        nodeStack.Push(qPreNodeOpe);
                        continue;
                    }

                    // Otherwise the upper piece binds no tighter: the upper piece's left operand
                    // moves into the lower piece's empty right slot before the remaining stack is
                    // searched.
                    if (qPreNodeOpe.right == null)
                    {
                        qPreNodeOpe.right = qNodeOpe.left;
                    }

                    bool isAdd = false;

                    // Walks down the remaining pieces, stopping at a parenthesis or at a node that
                    // should become the parent.
                    while (nodeStack.Count > 0)
                    {
                        ExpTreeNode tempLoop = nodeStack.Pop();

                        // A parenthesis ends the walk; it is not pushed back, so it is dropped
                        // from the result.
                        if (tempLoop.value.Type() == MarkType.LRP)
                        {
                            break;
                        }

                        //如果此子节点优先级小于现有寻找的子节点优先级，则退出循环，作为顶层节点的子节点
                        if (tempLoop.value.Priority() < qNodeOpe.value.Priority())
                        {
                            // A node of lower Priority() than the upper piece becomes its parent:
                            // the upper piece takes the merged lower part as its left child and
                            // hangs on the right of that node.
                            qNodeOpe.left = qPreNodeOpe;
                            tempLoop.right = qNodeOpe;
                            nodeStack.Push(tempLoop);
                            isAdd = true;
                            break;
                        }

                        //如果此子节点优先级小于最顶层节点优先级，则作为兄弟节点插入
                        if (tempLoop.value.Priority() < qPreNodeOpe.value.Priority())
                        {
                            // A node of lower Priority() than the merged root becomes the new root
                            // with the old one on its right.
                            tempLoop.right = qPreNodeOpe;
                            qPreNodeOpe = tempLoop;
                            continue;
                        }


                        //如果存在临时子树，如果此子节点的优先级小于临时子节点的优先级，则获取比此节点优先级小的且min(子树.优先级)最接近此子节点的优先级的其余子树，并插入其中，否则挂子树下
                        //如果不存在临时子树，将此子节点挂在顶层节点的左子树
                        if (tempSub != null)
                        {
                            //如果此子节点优先级小于临时子节点的优先级，则获取比此节点优先级小的且min(子树.优先级)最接近此子节点的优先级的其余子树，并插入其中
                            if (tempLoop.value.Priority() < tempSub.value.Priority())
                            {
                                //查询此节点的父节点
                                ExpTreeNode tempNode = qPreNodeOpe;
                                // Left-spine search as before: the node is inserted between the
                                // first parent not above its priority and a child above it.
                                for (; tempNode != null && tempNode.left != null; tempNode = tempNode.left)
                                {
                                    //求出此节点的子节点
                                    if (tempNode.value.Priority() <= tempLoop.value.Priority()
                                        && tempNode.left.value.Priority() > tempLoop.value.Priority())
                                    {
                                        break;
                                    }
                                }
                                //将此节点的右子树作为父节点的右子树
                                tempLoop.right = tempNode.left;
                                //此节点作为父节点的子树
                                tempNode.left = tempLoop;
                            }
                            else
                            {
                                //此节点的右子树，作为临时节点的左子树
                                tempLoop.right = tempSub.left;
                                //临时节点的兄弟节点作为此节点的左子树
                                tempSub.left = tempLoop;
                            }

                            // The node just spliced becomes the reference for the next one.
                            tempSub = tempLoop;
                        }
                        else
                        {
                            //将顶层节点的左子树作为此节点的右子树
                            tempLoop.right = qPreNodeOpe.left;

                            //将此节点作为顶层节点的左子树
                            qPreNodeOpe.left = tempLoop;
                            // First splice of this pass: the node goes directly under the merged
                            // root's left side.
                            tempSub = tempLoop;
                        }
                    }

                    //如果栈为空，总没找到左括号，只能作为当前节点的一侧子树
                    if (!isAdd)
                    {
                        // With no lower-priority parent found, the upper piece is hung as the left
                        // child of the merged root, taking its left subtree when its own right is
                        // empty, and the root goes back on the stack.
                        if (qNodeOpe.right == null)
                        {
                            qNodeOpe.right = qPreNodeOpe.left;
                        }
                        qPreNodeOpe.left = qNodeOpe;
                        nodeStack.Push(qPreNodeOpe);
                    }
                }
            }

            // An empty mark list leaves the stack empty, and Stack.Pop then throws
            // InvalidOperationException, which the Validate overloads report as text.
            ExpTreeNode node0 = nodeStack.Pop();
            //如果是左右括号则表达式错误，不记录此表达式树
            if (node0.value.Type() == MarkType.LRP)
            {
                // A parenthesis node as the final result means the marks formed no tree.
                return null;
            }

            // An operator with no operands, such as a lone +, is not accepted as a tree either.
            if (node0.value.Type() == MarkType.OPER && node0.left == null && node0.right == null)
            {
                return null;
            }

            // The returned node is the tree root; its unary minus nodes still have a null left
            // child until Simplify runs.
            return node0;
        }

        /// <summary>
        /// 计算表达式
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>       
        public string Calculate(ExpTreeNode node)
        {
            return null;
        }


        /// <summary>
        /// Exact formats tried, under the current culture, when DateTime.TryParse rejects a value:
        /// year alone, year and month, compact year-month-day, and dashed or slashed forms with or
        /// without leading zeros. Every date test in the class uses this list.
        /// </summary>
        private string[] dateFormat = { "yyyy", "yyyyM", "yyyyMM", "yyyyMMdd", "yyyy-MM-dd", "yyyy-M-d", "yyyy/MM/dd", "yyyy/M/d" };

        /// <summary>
        /// 以模拟值计算表达式，验证类型是否匹配
        /// </summary>
        /// <param name="node"></param>
        /// <param name="algebras"></param>
        /// <param name="type"></param>
        /// <param name="sbOut"></param>
        /// <returns></returns>
        public string CalculateForValidate(ExpTreeNode node, Dictionary<string, IndexListRecord> algebras, out string type, StringBuilder sbOut)
        {
            // Type check by bottom-up evaluation with values chosen per type: numbers and strings
            // as written, variables by their declared IndDataType. Each node returns its value as
            // text and its type name through type, one of DECIMAL, STRING, DATETIME, BOOL or empty
            // for untyped; a mismatch writes a message to sbOut and the node returns null, which
            // makes every operator above it return null too.
            type = "";
            switch (node.value.Type())
            {
                case MarkType.OPER:
                    {
                        string left = null;
                        string right = null;
                        string leftType = "";
                        string rightType = "";
                        // Children are evaluated left then right, so their messages appear in
                        // sbOut in that order.
                        if (node.left != null)
                        {
                            left = CalculateForValidate(node.left, algebras, out leftType, sbOut);
                        }
                        if (node.right != null)
                        {
                            right = CalculateForValidate(node.right, algebras, out rightType, sbOut);
                        }
                        // A minus with only a right operand is a sign: a numeric right gives its
                        // negation typed DECIMAL, so a minus over 5 returns -5. A non-numeric
                        // right falls through, and with left still null the node returns null.
                        if (node.value.Value() == "-" && right != null && left == null)
                        {
                            leftType = "DECIMAL";
                            if (double.TryParse(right, out double number))
                            {
                                type = "DECIMAL";
                                return (0 - number).ToString();
                            }
                        }

                        // Binary operators are checked only when both sides produced a value.
                        if (left != null && right != null && node.left != null && node.right != null)
                        {
                            // Equal types go straight to the operator check; the shared type seeds
                            // type, which the operator may change, for example a comparison turns
                            // it into BOOL.
                            if (leftType == rightType)
                            {
                                type = leftType;
                                return CalculateForValidate(left, node.left.value, node.value.Value(), right, node.right.value, ref type, leftType, rightType, sbOut);
                            }
                            else if (leftType != "" && rightType == "")
                            {
                                // Left typed and right untyped: CanTransfer judges the right value
                                // by its node's MarkType. On success rightType becomes that mark's
                                // type name for the operator check. An untyped side comes from a
                                // variable with an unrecognised IndDataType or from an operator
                                // whose result carries no type.
                                if (CanTransfer(leftType, left, node.left.value, node.right.value.Type(), right, node.right.value, sbOut))
                                {
                                    // The left side's type is used as the operation type.
                                    type = leftType;
                                    rightType = GetTypeValue(node.right.value.Type());
                                    return CalculateForValidate(left, node.left.value, node.value.Value(), right, node.right.value, ref type, leftType, rightType, sbOut);
                                }
                            }
                            else if (leftType == "" && rightType != "")
                            {
                                // Mirror case: the right side is typed and the left side is judged
                                // by its MarkType.
                                if (CanTransfer(rightType, right, node.right.value, node.left.value.Type(), left, node.left.value, sbOut))
                                {
                                    type = rightType;
                                    leftType = GetTypeValue(node.left.value.Type());
                                    return CalculateForValidate(left, node.left.value, node.value.Value(), right, node.right.value, ref type, leftType, rightType, sbOut);
                                }
                            }
                            else if (leftType == "DATETIME" && rightType == "STRING" ||
                                leftType == "DATETIME" && rightType == "DECIMAL")
                            {
                                // A date against a string or a number is allowed when the values
                                // parse: both as dates for a string, a date and a double for a
                                // number. The result keeps the DATETIME type and the operator
                                // branch decides what is legal, for example date plus number adds
                                // days.
                                if (CanTransfer(leftType, left, node.left.value, rightType, right, node.right.value, sbOut))
                                {
                                    type = leftType;
                                    return CalculateForValidate(left, node.left.value, node.value.Value(),
                                      right, node.right.value, ref type, leftType, rightType, sbOut);
                                }
                            }
                            else if (leftType == "STRING" && rightType == "DATETIME" ||
                                leftType == "DECIMAL" && rightType == "DATETIME")
                            {
                                // Mirror case with the date on the right; CanTransfer is called
                                // with the date side first.
                                if (CanTransfer(rightType, right, node.right.value, leftType, left, node.left.value, sbOut))
                                {
                                    type = rightType;
                                    return CalculateForValidate(left, node.left.value, node.value.Value(),
                                      right, node.right.value, ref type, leftType, rightType, sbOut);
                                }
                            }
                            else
                            {
                                // Any other pair, such as STRING with DECIMAL or BOOL with
                                // DECIMAL, gets one message built from the operand texts, their
                                // type descriptions and the operator's verb. Operator operands are
                                // described by their operator and a result suffix rather than by
                                // value.
                                leftType = GetTypeValueC(leftType);
                                rightType = GetTypeValueC(rightType);
                                string opCn = GetOpValueC(node.value.Value());
                                if (node.left.value.Type() == MarkType.OPER)
                                {
                                    left = node.left.value.Value() + "的运算结果";
                                }
                                else
                                {
                                    left = node.left.value.Value();
                                }

                                if (node.right.value.Type() == MarkType.OPER)
                                {
                                    right = node.right.value.Value() + "的运算结果";
                                }
                                else
                                {
                                    right = node.right.value.Value();
                                }

                                sbOut.AppendLine(left + leftType + right + rightType + "不能" + opCn);
                            }
                        }
                        // After a message or a failed CanTransfer the node falls through to return
                        // null.
                        break;
                    }

                // Number literals are typed DECIMAL and returned as their mark text.
                case MarkType.NUM:
                    type = "DECIMAL";
                    return node.value.Value();
                // Parenthesis nodes carry no value.
                case MarkType.LRP:
                    return null;
                case MarkType.ALGEBRA:
                    // A variable must be in algebras; its IndDataType, upper-cased and trimmed,
                    // picks the value used for checking: the current time as text for DATETIME, 1
                    // typed DECIMAL for DECIMAL and LONG, 1 typed STRING for empty or STRING, and
                    // 1 untyped for anything else. So #1/#2 cannot trigger the zero-divisor
                    // message here, and #1 CONTAIN 'x' is checked as text.
                    if (algebras.TryGetValue(node.value.Value(), out IndexListRecord record))
                    {
                        switch (record.Indicator.IndDataType.ToUpper().Trim())
                        {
                            case "DATETIME":
                                type = "DATETIME";
                                // The current time formatted by the current culture is what later
                                // date parses read back.
                                return DateTime.Now.ToString();
                            case "DECIMAL":
                            case "LONG":
                                type = "DECIMAL";
                                return "1";
                            case "":
                            case "STRING":
                                type = "STRING";
                                return "1";
                            default:
                                type = "";
                                return "1";
                        }

                    }
                    else
                    {
                        // Unknown variables are reported and the node returns null, which stops
                        // all checks above it.
                        sbOut.AppendLine(node.value.Value() + "不存在 ");
                    }

                    break;
                // Boolean literals are typed BOOL so AND and OR can check both sides.
                case MarkType.BOOL:
                    type = "BOOL";
                    return node.value.Value();
                // String literals are typed STRING with their quoted text.
                case MarkType.STRING:
                    type = "STRING";
                    return node.value.Value();
                default:
                    return null;
            }

            return null;
        }

        /// <summary>
        /// Checks whether an untyped operand, identified by its MarkType, fits a typed one, and
        /// writes two message lines when it does not. type1C and type2C are the descriptions used
        /// in those lines; for a MarkType other than BOOL, NUM or STRING the second description is
        /// the negation of the first.
        /// </summary>
        private bool CanTransfer(string type1, string value1, Mark mark1, MarkType markType2,
            string value2, Mark mark2, StringBuilder sbOut)
        {
            string type1C = string.Empty;
            string type2C = string.Empty;
            if (type1 == "DATETIME")
            {
                type1C = "是日期类型 ";
            }
            else if (type1 == "DECIMAL")
            {
                type1C = "是数字 ";
            }
            else if (type1 == "STRING")
            {
                type1C = "是字符串 ";
            }

            if (markType2 == MarkType.BOOL)
            {
                type2C = "是布尔型 ";
            }
            else if (markType2 == MarkType.NUM)
            {
                type2C = "是数字 ";
            }
            else if (markType2 == MarkType.STRING)
            {
                type2C = "是字符串 ";
            }
            else
            {
                type2C = "不" + type1C;
            }

            // DATETIME against a STRING mark: both values must parse as dates, by
            // DateTime.TryParse or one of the dateFormat patterns.
            if (type1 == "DATETIME" && markType2 == MarkType.STRING)
            {
                if (DateTime.TryParse(value1, out DateTime date1) || DateTime.TryParseExact(value1,
                    dateFormat, null, System.Globalization.DateTimeStyles.None, out date1))
                {
                    if (DateTime.TryParse(value2, out DateTime date2) || DateTime.TryParseExact(value2,
                            dateFormat, null, System.Globalization.DateTimeStyles.None, out date2))
                    {
                        return true;
                    }
                }
                // The first line names the mismatch and the second spells out each side's type.
                sbOut.AppendLine(mark1.Value() + "和" + value2 + "是不同的类型" );
                sbOut.AppendLine(mark1.Value() + type1C + value2 + type2C);
                return false;
            }
            else if (type1 == "DATETIME" && markType2 == MarkType.NUM)
            {
                // DATETIME against a NUM mark: a date on the left and a double on the right; on
                // failure each unparsable side gets its own message.
                if (DateTime.TryParse(value1, out DateTime date1) || DateTime.TryParseExact(value1,
                   dateFormat, null, System.Globalization.DateTimeStyles.None, out date1))
                {
                    if (double.TryParse(value2, out double date2))
                    {
                        return true;
                    }
                }
                if (!(DateTime.TryParse(value1, out date1) || DateTime.TryParseExact(value1,
                   dateFormat, null, System.Globalization.DateTimeStyles.None, out date1)))
                {
                    sbOut.AppendLine(mark1.Value() + "不是有效日期");
                }

                if (!double.TryParse(value2, out double d))
                {
                    sbOut.AppendLine(value2 + "不是有效数字");
                }
                return false;
            }
            else if (type1 == "DECIMAL" && markType2 == MarkType.NUM)
            {
                // DECIMAL against a NUM mark passes when both texts parse as doubles.
                if (double.TryParse(value1, out double number) && double.TryParse(value2, out double number2))
                {
                    return true;
                }
                sbOut.AppendLine(mark1.Value() + "和" + value2 + "是不同的类型");
                sbOut.AppendLine(mark1.Value() + type1C + value2 + type2C);
                return false;
            }
            else if(type1 == "STRING" && markType2 == MarkType.STRING)
            {
                // Two strings are always compatible.
                return true;
            }
            else
            {
                // Every other pairing fails; an operator mark is named by its operator and a
                // result suffix instead of a value.
                if (mark1.Type() == MarkType.OPER)
                {
                    value1 = mark1.Value() + "的运算结果";
                }
                else
                {
                    value1 = mark1.Value();
                }
                sbOut.AppendLine(value1 + "和" + value2 + "是不同的类型");
                sbOut.AppendLine(value1 + type1C + value2 + type2C);
                return false;
            }
        }
        /// <summary>
        /// Same rules as the overload above, keyed by type names instead of MarkType; it is used
        /// when both sides already carry a type and one of them is DATETIME.
        /// </summary>
        private bool CanTransfer(string type1, string value1, Mark mark1, string markType2,
            string value2, Mark mark2, StringBuilder sbOut)
        {
            string type1C = string.Empty;
            string type2C = string.Empty;
            if (type1 == "DATETIME")
            {
                type1C = "是日期类型 ";
            }
            else if (type1 == "DECIMAL")
            {
                type1C = "是数字 ";
            }
            else if (type1 == "STRING")
            {
                type1C = "是字符串 ";
            }

            if (markType2 == "BOOL")
            {
                type2C = "是布尔型 ";
            }
            else if (markType2 == "DECIMAL")
            {
                type2C = "是数字 ";
            }
            else if (markType2 == "STRING")
            {
                type2C = "是字符串 ";
            }
            else
            {
                type2C = "不" + type1C;
            }

            // A DATETIME with a STRING passes only when both values parse as dates.
            if (type1 == "DATETIME" && markType2 == "STRING")
            {
                if (DateTime.TryParse(value1, out DateTime date1) || DateTime.TryParseExact(value1,
                    dateFormat, null, System.Globalization.DateTimeStyles.None, out date1))
                {
                    if (DateTime.TryParse(value2, out DateTime date2) || DateTime.TryParseExact(value2,
                            dateFormat, null, System.Globalization.DateTimeStyles.None, out date2))
                    {
                        return true;
                    }
                }

                sbOut.AppendLine(mark1.Value() + "和" + value2 + "是不同的类型");
                sbOut.AppendLine(mark1.Value() + type1C + value2 + type2C);
                return false;
            }
            else if (type1 == "DATETIME" && markType2 == "DECIMAL")
            {
                // A DATETIME with a DECIMAL passes when the left text is a date and the right a
                // double.
                if (DateTime.TryParse(value1, out DateTime date1) || DateTime.TryParseExact(value1,
                   dateFormat, null, System.Globalization.DateTimeStyles.None, out date1))
                {
                    if (double.TryParse(value2, out double date2))
                    {
                        return true;
                    }
                }

                if (!(DateTime.TryParse(value1, out date1) || DateTime.TryParseExact(value1,
                   dateFormat, null, System.Globalization.DateTimeStyles.None, out date1)))
                {
                    sbOut.AppendLine(mark1.Value() + "不是有效日期");
                }

                if (!double.TryParse(value2, out double d))
                {
                    sbOut.AppendLine(value2 + "不是有效数字");
                }

                return false;
            }
            else if (type1 == "DECIMAL" && markType2 == "DECIMAL")
            {
                // Two DECIMAL values pass when both parse as doubles.
                if (double.TryParse(value1, out double number) && double.TryParse(value2, out double number2))
                {
                    return true;
                }
                sbOut.AppendLine(mark1.Value() + "和" + value2 + "是不同的类型");
                sbOut.AppendLine(mark1.Value() + type1C + value2 + type2C);
                return false;
            }
            else if (type1 == "STRING" && markType2 == "STRING")
            {
                // Two strings pass unconditionally.
                return true;
            }
            else
            {
                // Any other pairing is reported with both type descriptions.
                if (mark1.Type() == MarkType.OPER)
                {
                    value1 = mark1.Value() + "的运算结果";
                }
                else
                {
                    value1 = mark1.Value();
                }

                sbOut.AppendLine(value1 + "和" + value2 + "是不同的类型");
                sbOut.AppendLine(value1 + type1C + value2 + type2C);
                return false;
            }

        }

        /// <summary>
        /// Applies operator p to already checked values and returns the result as text, or null
        /// with a message in sbOut when the types do not fit. type enters as the common type and
        /// leaves as the result type: unchanged for arithmetic, BOOL for comparisons and logic,
        /// DECIMAL for date minus date. Messages name variables by their #-name and operator
        /// results by operator plus a result suffix instead of the values used.
        /// </summary>
        private string CalculateForValidate(string left, Mark leftMark, string p, string right, Mark rightMark, ref string type, string leftType, string rightType, StringBuilder sbOut)
        {

            // A missing operand ends the check with no result and no message.
            if (left == null || right == null)
            {
                return null;
            }

            try
            {                

                // Every operand is tried as double, date and bool up front; the branches below
                // pick the flags they need.
                DateTime leftDate = DateTime.Now;
                DateTime rightDate = DateTime.Now;
                bool isDoubleCg = false;
                bool isDouleL = false;
                bool isDouleR = false;
                bool isDateTimeL = false;
                bool isDateTimeR = false;
                bool isDateTimeCg = false;
                bool isBoolL = false;
                bool isBool = false;
                bool isBoolR = false;
                double leftDouble = 0;
                double rightDouble = 0;
                bool leftBool = false;
                bool rightBool = false;

                

                isDouleL = double.TryParse(left, out leftDouble);
                isDouleR = double.TryParse(right, out rightDouble);

                isDoubleCg = (isDouleL && isDouleR);

                // Date parsing tries the culture-aware DateTime.TryParse first, then the exact
                // dateFormat list with a null provider, which means the current culture.
                isDateTimeL = DateTime.TryParse(left, out leftDate) ||
                    DateTime.TryParseExact(left, dateFormat, null, System.Globalization.DateTimeStyles.None, out leftDate);
                isDateTimeR = DateTime.TryParse(right, out rightDate) ||
                    DateTime.TryParseExact(right, dateFormat, null, System.Globalization.DateTimeStyles.None, out rightDate);

                isDateTimeCg = (isDateTimeL && isDateTimeR);

                // bool.TryParse accepts True and False in any letter case, with surrounding white
                // space.
                isBoolL = bool.TryParse(left, out leftBool);
                isBoolR = bool.TryParse(right, out rightBool);

                isBool = (isBoolL && isBoolR);
 
                string result = null;
                switch (p)
                {
                    // Addition: untyped and DECIMAL operands add as doubles, strings are rejected,
                    // and a date plus a number in either order adds that many days. With #1 of
                    // type DATETIME, #1 + 3 yields the current time three days on and stays
                    // DATETIME.
                    case "+":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                // The sum is formatted with the current culture and read back by
                                // the parent's parses.
                                result = (double.Parse(left) + double.Parse(right)).ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                              
                                // Each side that is not a number is named before the closing
                                // cannot-add text, so a single line covers both operands.
                                if(!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }
                                
                                    // The line ends here so each failed operator produces one
                                    // line.
                                    sbOut.AppendLine("不能加");
                            }
                        }
                        else if (type == "STRING")
                        {
                            if (leftMark.Type() == MarkType.ALGEBRA)
                            {
                                left = leftMark.Value();
                            }
                            else if (leftMark.Type() == MarkType.OPER)
                            {
                                left = leftMark.Value() + "的结果";
                            }

                            if (rightMark.Type() == MarkType.ALGEBRA)
                            {
                                right = rightMark.Value();
                            }
                            else if (rightMark.Type() == MarkType.OPER)
                            {
                                right = rightMark.Value() + "的结果";
                            }
                            // Any + with a STRING type is rejected; string concatenation is not
                            // supported.
                            sbOut.Append(left + "是字符串 ");
                            sbOut.Append(right + "是字符串 ");
                            sbOut.AppendLine("不能加");
                        }
                        else if (type == "DATETIME")
                        {                            
                            // A date plus a number adds fractional days as well, since AddDays
                            // takes a double.
                            if (leftType == "DATETIME" && isDateTimeL && rightType == "DECIMAL" && isDouleR)
                            {
                                result = leftDate.AddDays(rightDouble).ToString();
                            }
                            else if (leftType == "DECIMAL" && isDouleL && rightType == "DATETIME" && isDateTimeR)
                            {
                                result = rightDate.AddDays(leftDouble).ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                // Unsupported date pairs list both type descriptions.
                                sbOut.Append(left + GetTypeValueC(leftType));
                                sbOut.Append(right + GetTypeValueC(rightType));
                                sbOut.AppendLine("不能相加");
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            // DECIMAL operands must both parse; otherwise each non-number is
                            // named.
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) + double.Parse(right)).ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能加");
                            }
                        }
                        break;
                    // Subtraction: date minus number goes back that many days, and date minus date
                    // gives the difference in days as a double and switches type to DECIMAL, so #1
                    // - #2 > 2 compares numbers in its parent.
                    case "-":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                // Untyped operands subtract as doubles when both parse.
                                result = (double.Parse(left) - double.Parse(right)).ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能减");
                            }
                        }
                        else if (type == "STRING")
                        {
                            if (leftMark.Type() == MarkType.ALGEBRA)
                            {
                                left = leftMark.Value();
                            }
                            else if (leftMark.Type() == MarkType.OPER)
                            {
                                left = leftMark.Value() + "的结果";
                            }

                            if (rightMark.Type() == MarkType.ALGEBRA)
                            {
                                right = rightMark.Value();
                            }
                            else if (rightMark.Type() == MarkType.OPER)
                            {
                                right = rightMark.Value() + "的结果";
                            }
                            // Strings cannot be subtracted.
                            sbOut.Append(left + "是字符串 ");
                            sbOut.Append(right + "是字符串 ");
                            sbOut.AppendLine("不能减");
                        }
                        else if (type == "DATETIME")
                        {
                            
                            if (leftType == "DATETIME" && isDateTimeL && rightType == "DECIMAL" && isDouleR)
                            {
                                // Negating the day count turns AddDays into a step back.
                                result = leftDate.AddDays(-1 * rightDouble).ToString();
                            }
                            else if (leftType == "DATETIME" && isDateTimeL && rightType == "DATETIME" && isDateTimeR)
                            {
                                // TimeSpan.TotalDays includes the fraction of a day.
                                var result1 = leftDate - rightDate;
                                result = result1.TotalDays.ToString();
                                type = "DECIMAL";
                            }
                            else
                            {
                                // Only variables are renamed in this message; other operands keep
                                // their values.
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }

                                sbOut.Append(left + GetTypeValueC(leftType));
                                sbOut.Append(right + GetTypeValueC(rightType));
                                sbOut.AppendLine("不能减");
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            // DECIMAL subtraction mirrors addition.
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) - double.Parse(right)).ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能减");
                            }
                        }
                        break;
                    // Multiplication works only on numbers; dates and strings are reported.
                    case "*":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                // Untyped operands multiply when both parse as doubles.
                                result = (double.Parse(left) * double.Parse(right)).ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能乘");
                            }
                        }
                        else if (type == "STRING")
                        {
                            if (leftMark.Type() == MarkType.ALGEBRA)
                            {
                                left = leftMark.Value();
                            }
                            else if (leftMark.Type() == MarkType.OPER)
                            {
                                left = leftMark.Value() + "的结果";
                            }

                            if (rightMark.Type() == MarkType.ALGEBRA)
                            {
                                right = rightMark.Value();
                            }
                            else if (rightMark.Type() == MarkType.OPER)
                            {
                                right = rightMark.Value() + "的结果";
                            }
                            sbOut.Append(left + "是字符串 ");
                            sbOut.Append(right + "是字符串 ");
                            sbOut.AppendLine("不能乘");
                        }
                        else if (type == "DATETIME")
                        {
                            // Dates cannot be multiplied, whatever the other side is.
                            if (leftMark.Type() == MarkType.ALGEBRA)
                            {
                                left = leftMark.Value();
                            }
                            if (rightMark.Type() == MarkType.ALGEBRA)
                            {
                                right = rightMark.Value();
                            }

                            
                            sbOut.Append(left + GetTypeValueC(leftType));
                            sbOut.Append(right + GetTypeValueC(rightType));
                            sbOut.AppendLine("不能乘");
                        }
                        else if (type == "DECIMAL")
                        {
                            // DECIMAL multiplication needs two parsable numbers.
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) * double.Parse(right)).ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能乘");
                            }
                        }
                        break;
                    // Division: numbers with a non-zero divisor. A zero divisor is reported,
                    // naming the variable when the divisor is one; since variables are checked
                    // with the value 1, that message appears only for a zero computed from
                    // literals.
                    case "/":
                        if (type == "")
                        {
                            // The && short-circuit means double.Parse(right) runs only when both
                            // sides parsed, so it cannot throw here.
                            if (isDoubleCg && double.Parse(right) != 0)
                            {
                                result = (double.Parse(left) / double.Parse(right)).ToString();
                            }
                            else
                            {                                
                                
                                // The type message is written only when a side is not numeric;
                                // otherwise the divisor must be zero.
                                if (!isDoubleCg)
                                {
                                    if (leftMark.Type() == MarkType.ALGEBRA)
                                    {
                                        left = leftMark.Value();
                                    }
                                    else if (leftMark.Type() == MarkType.OPER)
                                    {
                                        left = leftMark.Value() + "的结果";
                                    }

                                    if (rightMark.Type() == MarkType.ALGEBRA)
                                    {
                                        right = rightMark.Value();
                                    }
                                    else if (rightMark.Type() == MarkType.OPER)
                                    {
                                        right = rightMark.Value() + "的结果";
                                    }

                                    if (!isDouleL)
                                    {
                                        sbOut.Append(left + "不是数字 ");
                                    }
                                    if (!isDouleR)
                                    {
                                        sbOut.Append(right + "不是数字 ");
                                    }

                                    sbOut.AppendLine("不能除");
                                }
                                else if(double.Parse(right) == 0)
                                {
                                    // A divisor variable is named; a literal zero gets the plain
                                    // message.
                                    if (rightMark.Type() == MarkType.ALGEBRA)
                                    {
                                        right = rightMark.Value();
                                        sbOut.AppendLine(right + "是0不能做除数");
                                    }
                                    else
                                    {
                                        sbOut.AppendLine("0不能做除数");
                                    }
                                }
                            }
                        }
                        else if (type == "STRING")
                        {
                            if (leftMark.Type() == MarkType.ALGEBRA)
                            {
                                left = leftMark.Value();
                            }
                            else if (leftMark.Type() == MarkType.OPER)
                            {
                                left = leftMark.Value() + "的结果";
                            }

                            if (rightMark.Type() == MarkType.ALGEBRA)
                            {
                                right = rightMark.Value();
                            }
                            else if (rightMark.Type() == MarkType.OPER)
                            {
                                right = rightMark.Value() + "的结果";
                            }

                            // Strings cannot be divided.
                            sbOut.Append(left + "是字符串 ");
                            sbOut.Append(right + "是字符串 ");
                            sbOut.AppendLine("不能除");
                        }
                        else if (type == "DATETIME")
                        {
                           
                            // Dates cannot be divided.
                            if (leftMark.Type() == MarkType.ALGEBRA)
                            {
                                left = leftMark.Value();
                            }
                            if (rightMark.Type() == MarkType.ALGEBRA)
                            {
                                right = rightMark.Value();
                            }

                            sbOut.Append(left + GetTypeValueC(leftType));
                            sbOut.Append(right + GetTypeValueC(rightType));
                            sbOut.AppendLine("不能除");

                        }
                        else if (type == "DECIMAL")
                        {
                            // DECIMAL division follows the same zero rule.
                            if (isDoubleCg && double.Parse(right) != 0)
                            {
                                result = (double.Parse(left) / double.Parse(right)).ToString();
                            }
                            else
                            {
                                if (!isDoubleCg)
                                {
                                    if (leftMark.Type() == MarkType.ALGEBRA)
                                    {
                                        left = leftMark.Value();
                                    }
                                    else if (leftMark.Type() == MarkType.OPER)
                                    {
                                        left = leftMark.Value() + "的结果";
                                    }

                                    if (rightMark.Type() == MarkType.ALGEBRA)
                                    {
                                        right = rightMark.Value();
                                    }
                                    else if (rightMark.Type() == MarkType.OPER)
                                    {
                                        right = rightMark.Value() + "的结果";
                                    }

                                    if (!isDouleL)
                                    {
                                        sbOut.Append(left + "不是数字 ");
                                    }
                                    if (!isDouleR)
                                    {
                                        sbOut.Append(right + "不是数字 ");
                                    }

                                    sbOut.AppendLine("不能除");
                                }
                                else if (double.Parse(right) == 0)
                                {
                                    if (rightMark.Type() == MarkType.ALGEBRA)
                                    {
                                        right = rightMark.Value();
                                        sbOut.AppendLine(right + "是0不能做除数");
                                    }
                                    else
                                    {
                                        sbOut.AppendLine("0不能做除数");
                                    }
                                }
                            }
                        }
                        break;
                    // Comparisons: numeric when both sides parse as double, string.CompareTo for
                    // untyped text and STRING operands, and ToOADate for DATETIME. A DATETIME
                    // comparison with a DECIMAL side is reported. type becomes BOOL afterwards,
                    // even when a message was written.
                    case "<":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) < double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                // Untyped operands that are not both numbers are ordered as text
                                // by the current culture's comparison.
                                bool result2 = left.CompareTo(right) == -1;
                                result = result2.ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            // STRING comparisons use text order directly, so numbers typed as
                            // strings compare by characters.
                            bool result2 = left.CompareTo(right) == -1;
                            result = result2.ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            // Both sides must parse as dates and neither may be declared DECIMAL,
                            // so a date compared with a plain number is reported even when the
                            // number could parse as a date.
                            if (isDateTimeCg && leftType != "DECIMAL" && rightType != "DECIMAL")
                            {
                                // ToOADate turns each date into a double of days, so the
                                // comparison includes the time of day.
                                bool result2 = leftDate.ToOADate() < rightDate.ToOADate();
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                sbOut.Append(left + GetTypeValueC(leftType));
                                sbOut.Append(right + GetTypeValueC(rightType));
                                sbOut.AppendLine("不能比较");
                            } 
                        }
                        else if (type == "DECIMAL")
                        {
                            // DECIMAL comparisons need both sides to parse; otherwise each
                            // non-number is named.
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) < double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能比较");
                            }
                        }
                        // Setting BOOL here lets AND and OR above this node accept it.
                        type = "BOOL";
                        break;
                    // Less-or-equal follows the same type rules as less-than, accepting equal
                    // values too.
                    case "<=":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) <= double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                bool result2 = left.CompareTo(right) == -1 || left.CompareTo(right) == 0;
                                result = result2.ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            bool result2 = left.CompareTo(right) == -1 || left.CompareTo(right) == 0;
                            result = result2.ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg && leftType != "DECIMAL" && rightType != "DECIMAL")
                            {
                                bool result2 = leftDate.ToOADate() <= rightDate.ToOADate();
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                sbOut.Append(left + GetTypeValueC(leftType));
                                sbOut.Append(right + GetTypeValueC(rightType));
                                sbOut.AppendLine("不能比较");
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) <= double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能比较");
                            }
                        }
                        type = "BOOL";
                        break;
                    // Greater-than mirrors less-than with the order reversed.
                    case ">":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) > double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                bool result2 = left.CompareTo(right) == 1;
                                result = result2.ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            bool result2 = left.CompareTo(right) == 1;
                            result = result2.ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg && leftType != "DECIMAL" && rightType != "DECIMAL")
                            {
                                bool result2 = leftDate.ToOADate() > rightDate.ToOADate();
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                sbOut.Append(left + GetTypeValueC(leftType));
                                sbOut.Append(right + GetTypeValueC(rightType));
                                sbOut.AppendLine("不能比较");
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) > double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能比较");
                            }
                        }
                        type = "BOOL";
                        break;
                    // Greater-or-equal mirrors less-or-equal.
                    case ">=":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) >= double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                bool result2 = left.CompareTo(right) == 0 || left.CompareTo(right) == 1;
                                result = result2.ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            bool result2 = left.CompareTo(right) == 0 || left.CompareTo(right) == 1;
                            result = result2.ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg && leftType != "DECIMAL" && rightType != "DECIMAL")
                            {
                                bool result2 = leftDate.ToOADate() >= rightDate.ToOADate();
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                sbOut.Append(left + GetTypeValueC(leftType));
                                sbOut.Append(right + GetTypeValueC(rightType));
                                sbOut.AppendLine("不能比较");
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) >= double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能比较");
                            }
                        }
                        type = "BOOL";
                        break;
                    // Equality: doubles compared with ==, text with CompareTo equal to zero, or
                    // equal OLE date values.
                    case "=":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) == double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                bool result2 = left.CompareTo(right) == 0;
                                result = result2.ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            bool result2 = left.CompareTo(right) == 0;
                            result = result2.ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg && leftType != "DECIMAL" && rightType != "DECIMAL")
                            {
                                bool result2 = leftDate.ToOADate() == rightDate.ToOADate();
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                sbOut.Append(left + GetTypeValueC(leftType));
                                sbOut.Append(right + GetTypeValueC(rightType));
                                sbOut.AppendLine("不能比较");
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) == double.Parse(right);
                                result = result2.ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能比较");
                            }
                        }
                        type = "BOOL";
                        break;
                    // Not-equal is the negation of the equality test in every type branch.
                    case "<>":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                bool result2 = double.Parse(left) == double.Parse(right);
                                result = (!result2).ToString();
                            }
                            else
                            {
                                bool result2 = left.CompareTo(right) == 0;
                                result = (!result2).ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            bool result2 = left.CompareTo(right) == 0;
                            result = (!result2).ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg && leftType != "DECIMAL" && rightType != "DECIMAL")
                            {
                                result = (!(leftDate.ToOADate() == rightDate.ToOADate())).ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                sbOut.Append(left + GetTypeValueC(leftType));
                                sbOut.Append(right + GetTypeValueC(rightType));
                                sbOut.AppendLine("不能比较");
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                result = (!(double.Parse(left) == double.Parse(right))).ToString();
                            }
                            else
                            {
                                if (leftMark.Type() == MarkType.ALGEBRA)
                                {
                                    left = leftMark.Value();
                                }
                                else if (leftMark.Type() == MarkType.OPER)
                                {
                                    left = leftMark.Value() + "的结果";
                                }

                                if (rightMark.Type() == MarkType.ALGEBRA)
                                {
                                    right = rightMark.Value();
                                }
                                else if (rightMark.Type() == MarkType.OPER)
                                {
                                    right = rightMark.Value() + "的结果";
                                }

                                if (!isDouleL)
                                {
                                    sbOut.Append(left + "不是数字 ");
                                }
                                if (!isDouleR)
                                {
                                    sbOut.Append(right + "不是数字 ");
                                }

                                sbOut.AppendLine("不能比较");
                            }
                        }
                        type = "BOOL";
                        break;
                    // Both operands must parse with bool.TryParse, otherwise each non-boolean side
                    // is named. The ternary gives ordinary AND: true only when both sides are
                    // true.
                    case "AND":
                        if (isBool)
                        {
                            bool result2 = leftBool ? rightBool : false;
                            result = result2.ToString();
                        }
                        else
                        {
                            if (leftMark.Type() == MarkType.ALGEBRA)
                            {
                                left = leftMark.Value();
                            }
                            else if (leftMark.Type() == MarkType.OPER)
                            {
                                left = leftMark.Value() + "的结果";
                            }

                            if (rightMark.Type() == MarkType.ALGEBRA)
                            {
                                right = rightMark.Value();
                            }
                            else if (rightMark.Type() == MarkType.OPER)
                            {
                                right = rightMark.Value() + "的结果";
                            }

                            if (!isBoolL)
                            {
                                sbOut.Append(left + "不是布尔型 ");
                            }
                            if (!isBoolR)
                            {
                                sbOut.Append(right + "不是布尔型 ");
                            }

                            sbOut.AppendLine("不能与运算");
                        }
                        // AND always yields a BOOL-typed node.
                        type = "BOOL";
                        break;
                    // OR follows the same rules: both sides boolean, true when either is true.
                    case "OR":
                        if (isBool)
                        {
                            bool result2 = leftBool ? true : rightBool;
                            result = result2.ToString();
                        }
                        else
                        {
                            if (leftMark.Type() == MarkType.ALGEBRA)
                            {
                                left = leftMark.Value();
                            }
                            else if (leftMark.Type() == MarkType.OPER)
                            {
                                left = leftMark.Value() + "的结果";
                            }

                            if (rightMark.Type() == MarkType.ALGEBRA)
                            {
                                right = rightMark.Value();
                            }
                            else if (rightMark.Type() == MarkType.OPER)
                            {
                                right = rightMark.Value() + "的结果";
                            }

                            if (!isBoolL)
                            {
                                sbOut.Append(left + "不是布尔型 ");
                            }
                            if (!isBoolR)
                            {
                                sbOut.Append(right + "不是布尔型 ");
                            }

                            sbOut.AppendLine("不能或运算");
                        }
                        type = "BOOL";
                        break;
                    // Substring test on the text of both sides with no type check, so it also runs
                    // on numbers or dates; string.Contains is ordinal, so letter case matters.
                    case "CONTAIN":
                        result = left.Contains(right).ToString();
                        type = "BOOL";
                        break;
                    // NOTCONTAIN is the negation of the same ordinal test.
                    case "NOTCONTAIN":
                        result = (!(left.Contains(right))).ToString();
                        type = "BOOL";
                        break;
                    // An operator text outside the known set gives null, which fails the boolean
                    // test in Validate.
                    default:
                        result = null;
                        break;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Exceptions from the parses are passed on to the caller, where Validate turns
                // them into text.
                throw ex;
            }
        }


        /// <summary>
        /// Maps a mark's MarkType to the type names the checker uses; an operator maps to the
        /// untyped empty name and NUM to DECIMAL.
        /// </summary>
        private string GetTypeValue(MarkType markType)
        {
            switch (markType)
            {
                case MarkType.OPER:
                    return "";
                case MarkType.NUM:
                    return "DECIMAL";
                case MarkType.LRP:
                    return "LRP";
                case MarkType.ALGEBRA:
                    return "ALGEBRA";
                case MarkType.BOOL:
                    return "BOOL";
                case MarkType.STRING:
                    return "STRING";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Chinese type description appended after an operand in messages; unknown names, including
        /// the empty name, read as string.
        /// </summary>
        private string GetTypeValueC(string type)
        {
            switch (type)
            {
                case "DECIMAL":
                    return "是数字 ";
                case "BOOL":
                    return "是布尔型 ";
                case "DATETIME":
                    return "是日期类型 ";                    
                case "STRING":                    
                default:
                    return "是字符串 ";
            }
        }

        /// <summary>
        /// Operator verb for messages; operators not listed, such as &lt;&gt;, CONTAIN and
        /// NOTCONTAIN, get the generic word set at the start.
        /// </summary>
        private string GetOpValueC(string op)
        {
            string opCn = "运算";
            switch (op)
            {
                case "+":
                    opCn = "加";
                    break;
                case "-":
                    opCn = "减";
                    break;
                case "*":
                    opCn = "乘";
                    break;
                case "/":
                    opCn = "除";
                    break;
                case "<":
                case "<=":
                case ">":
                case ">=":
                case "=":
                    opCn = "比较";
                    break;
                case "AND":
                    opCn = "AND";
                    break;
                case "OR":
                    opCn = "OR";
                    break;
            }

            return opCn;
        }


        /// <summary>
        /// Runtime counterpart of the checking evaluator: applies p to row values and reports the
        /// result type through resultType, writing no messages. Arithmetic or comparisons it cannot
        /// compute leave the initial text false typed BOOL, so a mismatched operand makes a
        /// condition fail quietly.
        /// </summary>
        private string Calculate(string left, string p, string right, string type, ref string resultType)
        {

            // A null operand, as from a variable missing in the dictionary, yields null, and
            // Matching then reads the whole condition as false.
            if (left == null || right == null)
            {
                return null;
            }

            try
            {

                DateTime leftDate = DateTime.Now;
                DateTime rightDate = DateTime.Now;
                bool isDoubleCg = false;
                bool isDouleL = false;
                bool isDouleR = false;
                bool isDateTimeL = false;
                bool isDateTimeR = false;
                bool isDateTimeCg = false;
                bool isBoolCg = false;
                bool leftBool = false;
                bool rightBool = false;

                isDouleL = double.TryParse(left, out double leftDouble);
                isDouleR = double.TryParse(right, out double rightDouble);

                isDoubleCg = (isDouleL && isDouleR);

                isDateTimeL = DateTime.TryParse(left, out leftDate) ||
                    DateTime.TryParseExact(left, dateFormat, null, System.Globalization.DateTimeStyles.None, out leftDate);
                isDateTimeR = DateTime.TryParse(right, out rightDate) ||
                    DateTime.TryParseExact(right, dateFormat, null, System.Globalization.DateTimeStyles.None, out rightDate);

                isDateTimeCg = (isDateTimeL && isDateTimeR);

                // With && the right side is parsed only when the left side is boolean; the two
                // values are read only when both parsed.
                isBoolCg = bool.TryParse(left, out leftBool) && bool.TryParse(right, out rightBool);

                // The defaults make any unhandled case read as a false condition.
                string result = "false";
                resultType = "BOOL";
                switch (p)
                {
                    case "+":
                        if (isDoubleCg)
                        {
                            // Arithmetic results use the F10 format, so 1+2 gives 3 followed by
                            // ten decimal places, which parent nodes parse back as a double.
                            result = (double.Parse(left) + double.Parse(right)).ToString("F10");
                            resultType = "DECIMAL";
                        }
                        else if (isDateTimeL && isDouleR)
                        {
                            // A date plus a number moves the date by that many days; the sum is
                            // typed DATETIME.
                            result = leftDate.AddDays(rightDouble).ToString();
                            resultType = "DATETIME";
                        }
                        else if (isDouleL && isDateTimeR)
                        {
                            result = rightDate.AddDays(leftDouble).ToString();
                            resultType = "DATETIME";
                        }
                        break;
                    case "-":
                        if (isDoubleCg)
                        {
                            result = (double.Parse(left) - double.Parse(right)).ToString("F10");
                            resultType = "DECIMAL";
                        }
                        else if (isDateTimeL && isDouleR)
                        {
                            // A date minus a number steps back that many days.
                            result = leftDate.AddDays(-1 * rightDouble).ToString();
                            resultType = "DATETIME";
                        }
                        else if (isDateTimeL && isDateTimeR)
                        {
                            // Two dates subtract to a day count typed DECIMAL.
                            result = (leftDate - rightDate).TotalDays.ToString();
                            resultType = "DECIMAL";
                        }
                        break;
                    case "*":
                        if (isDoubleCg)
                        {
                            // Multiplication applies only to two numbers.
                            result = (double.Parse(left) * double.Parse(right)).ToString("F10");
                            resultType = "DECIMAL";
                        }
                        break;
                    case "/":
                        // A zero divisor skips the division, leaving false typed BOOL.
                        if (isDoubleCg && double.Parse(right) != 0)
                        {
                            result = (double.Parse(left) / double.Parse(right)).ToString("F10");
                            resultType = "DECIMAL";
                        }
                        break;
                    // Comparisons branch on the type chosen by the caller; the untyped branch
                    // falls back to text order when the values are not both numbers.
                    case "<":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) < double.Parse(right)).ToString();
                            }
                            else
                            {
                                result = (left.CompareTo(right) == -1).ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            result = (left.CompareTo(right) == -1).ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            // A DATETIME comparison needs both values to parse as dates; otherwise
                            // the result stays false.
                            if (isDateTimeCg)
                            {
                                result = (leftDate.ToOADate() < rightDate.ToOADate()).ToString();
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            // A DECIMAL comparison needs both values to parse; an empty column
                            // value gives false.
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) < double.Parse(right)).ToString();
                            }
                        }
                        break;
                    // Less-or-equal follows the same scheme.
                    case "<=":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) <= double.Parse(right)).ToString();
                            }
                            else
                            {
                                result = (left.CompareTo(right) == -1 || left.CompareTo(right) == 0).ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            result = (left.CompareTo(right) == -1 || left.CompareTo(right) == 0).ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg)
                            {
                                result = (leftDate.ToOADate() <= rightDate.ToOADate()).ToString();
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) <= double.Parse(right)).ToString();
                            }
                        }
                        break;
                    // Greater-than follows the same scheme.
                    case ">":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) > double.Parse(right)).ToString();
                            }
                            else
                            {
                                result = (left.CompareTo(right) == 1).ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            result = (left.CompareTo(right) == 1).ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg)
                            {
                                result = (leftDate.ToOADate() > rightDate.ToOADate()).ToString();
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) > double.Parse(right)).ToString();
                            }
                        }
                        break;
                    // Greater-or-equal follows the same scheme.
                    case ">=":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) >= double.Parse(right)).ToString();
                            }
                            else
                            {
                                result = (left.CompareTo(right) == 0 || left.CompareTo(right) == 1).ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            result = (left.CompareTo(right) == 0 || left.CompareTo(right) == 1).ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg)
                            {
                                result = (leftDate.ToOADate() >= rightDate.ToOADate()).ToString();
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) >= double.Parse(right)).ToString();
                            }
                        }
                        break;
                    // Equality uses the same per-type tests; for DATETIME the OLE date values must
                    // be exactly equal.
                    case "=":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) == double.Parse(right)).ToString();
                            }
                            else
                            {
                                result = (left.CompareTo(right) == 0).ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            result = (left.CompareTo(right) == 0).ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg)
                            {
                                result = (leftDate.ToOADate() == rightDate.ToOADate()).ToString();
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                result = (double.Parse(left) == double.Parse(right)).ToString();
                            }
                        }
                        break;
                    // Not-equal negates equality, except where the values do not parse, where the
                    // default false remains.
                    case "<>":
                        if (type == "")
                        {
                            if (isDoubleCg)
                            {
                                result = (!(double.Parse(left) == double.Parse(right))).ToString();
                            }
                            else
                            {
                                result = (!(left.CompareTo(right) == 0)).ToString();
                            }
                        }
                        else if (type == "STRING")
                        {
                            result = (!(left.CompareTo(right) == 0)).ToString();
                        }
                        else if (type == "DATETIME")
                        {
                            if (isDateTimeCg)
                            {
                                result = (!(leftDate.ToOADate() == rightDate.ToOADate())).ToString();
                            }
                        }
                        else if (type == "DECIMAL")
                        {
                            if (isDoubleCg)
                            {
                                result = (!(double.Parse(left) == double.Parse(right))).ToString();
                            }
                        }
                        break;
                    // AND needs two boolean texts; anything else leaves false.
                    case "AND":
                        if (isBoolCg)
                        {
                            result = (leftBool ? rightBool : false).ToString();
                        }
                        break;
                    // OR needs two boolean texts as well, so true OR a non-boolean still gives
                    // false.
                    case "OR":
                        if (isBoolCg)
                        {
                            result = (leftBool ? true : rightBool).ToString();
                        }
                        break;
                    // Ordinal substring test on the raw texts.
                    case "CONTAIN":
                        result = (left.Contains(right)).ToString();
                        break;
                    case "NOTCONTAIN":
                        result = (!(left.Contains(right))).ToString();
                        break;
                    default:
                        result = null;
                        break;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws a tree as text: one row per level, 2^level - 1 cells per row, each node in the
        /// middle of the cell range of its subtree. The root must not be null because GetLevel
        /// reads it.
        /// </summary>
        public string ShowTree(ExpTreeNode root)
        {
            StringBuilder sb = new StringBuilder();

            int level = GetLevel(root);

            //一行需要的长度，比如说,总共4行，那么每一行需要长度为15
            int with = 2;
            // with starts at 2 and doubles level - 1 times, giving 2^level, and the decrement
            // leaves 2^level - 1 cells; for a three-level tree that is 8 - 1 = 7.
            for (int i = 1; i < level; i++)
            {
                with *= 2;
            }
            with--;

            //将所有结点放到二维数组中，空的位置用null补充
            ExpTreeNode[,] node2D = new ExpTreeNode[level, with];
            // Unused cells stay null, which the next step turns into spaces.
            SetNodeToArray(root, node2D, with);

            List<List<string>> pixel2D = new List<List<string>>();
            // pixel2D receives one list of cell strings per row.
            SetNodeValueToPixel2D(node2D, pixel2D, with);

            //输出结点
            foreach (List<string> list in pixel2D)
            {
                foreach (string oneValue in list)
                {
                    sb.Append(oneValue);
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Flattens node2D row by row, since C# enumerates a rectangular array in row-major order,
        /// into lists of cell strings: a space for an empty cell and the mark's Value() otherwise.
        /// </summary>
        private void SetNodeValueToPixel2D(ExpTreeNode[,] node2D, List<List<string>> pixel2D, int with)
        {
            //一行的像素
            List<string> toPisCol = new List<string>();
            //计数器
            int i = 0;

            //将结点转换为字符串
            foreach (ExpTreeNode node in node2D)
            {
                i++;
                if (node == null)
                {
                    //结点为空，用空格代替
                    toPisCol.Add(" ");
                }
                else
                {
                    // The cell holds the whole mark text, which may be longer than one character.
                    toPisCol.Add(node.value.Value());
                }

                //换行
                if (i % with == 0)
                {
                    //汇总每一行数据
                    pixel2D.Add(toPisCol);

                    // A row ends after with cells and a fresh list starts the next one.
                    toPisCol = new List<string>();
                }
            }

            //不等宽问题,
            for (int row = 0; row < pixel2D.Count; row++)
            {
                //循环每一行
                for (int col = 0; col < pixel2D[row].Count; col++)
                {
                    //123这种串
                    if (pixel2D[row][col].Length > 1)
                    {
                        // A multi-character value is spread over several cells: the first
                        // character stays, the rest are inserted after it, and every other row
                        // gets the same number of spaces at that position so the columns stay
                        // aligned. A 12 below a + becomes cells 1 and 2, and the + row gains one
                        // space.
                        string str = pixel2D[row][col];
                        int valLength = pixel2D[row][col].Length;
                        pixel2D[row][col] = str[0].ToString();
                        for (int oneAdd = 1; oneAdd < valLength; oneAdd++)
                        {
                            pixel2D[row].Insert(col + oneAdd, str[oneAdd].ToString());
                        }

                        //其他的行空出 valLength
                        for (int backLine = 0; backLine < pixel2D.Count; backLine++)
                        {
                            if (backLine != row)
                            {
                                for (int sLength = 1; sLength < valLength; sLength++)
                                {
                                    pixel2D[backLine].Insert(col + sLength, " ");
                                }

                            }

                        }

                    }

                }

            }

        }

        /// <summary>
        ///将所有的树结点转化为二维数据 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="node2D"></param>
        /// <param name="with"></param>
        private void SetNodeToArray(ExpTreeNode node, ExpTreeNode[,] node2D, int with)
        {
            // Fills node2D from the root over the full column range 0 to with - 1.
            Traversal(node, node2D, 0, 0, with - 1);
        }

        private void Traversal(ExpTreeNode node, ExpTreeNode[,] node2D, int rowIdx, int startP, int endP)
        {
            // Puts the node at the midpoint of its range; the left child gets the part before it
            // and the right child the part after it. With 7 cells the root lands in column 3 and
            // its children in columns 1 and 5.
            int colIndex = (startP + endP) / 2;
            node2D[rowIdx, colIndex] = node;
            rowIdx++;
            if (node.left != null)
            {
                Traversal(node.left, node2D, rowIdx, startP, colIndex - 1);
            }
            if (node.right != null)
            {
                Traversal(node.right, node2D, rowIdx, colIndex + 1, endP);
            }
        }

        /// <summary>
        /// 取得层数
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private int GetLevel(ExpTreeNode node)
        {
            // Height counted in nodes: a leaf is 1, and each parent adds one to the deeper of its
            // two sides.
            int leftSum = 0;
            int rightSum = 0;
            if (node.left != null)
            {
                leftSum += GetLevel(node.left);
            }

            if (node.right != null)
            {
                rightSum += GetLevel(node.right);
            }

            return Math.Max(leftSum, rightSum) + 1;
        }

        #endregion               


        #region 对表达式操作的方法
        /// <summary>
        /// 判断表达式中指定变量是否参与AND、OR以外的运算
        /// </summary>
        /// <param name="marks"></param>
        /// <param name="algebra"></param>
        /// <returns></returns>
        public bool VerifyHasOperators(ref List<Mark> marks, string algebra)
        {
            // Reports whether any occurrence of the variable sits next to an operator other than
            // AND or OR. For each occurrence it looks forward and then backward to the nearest
            // operator mark, skipping operands and parentheses, and the first non-logical operator
            // found returns true. marks is passed by ref but never replaced. In #1 > 3 AND #2 it
            // is true for #1 and false for #2.
            int markIdx = -1;

            // A null list has no variable, so the answer is false.
            if (marks == null)
            {
                return false;
            }

            while (++markIdx < marks.Count)
            {
                if (marks[markIdx].Type() == MarkType.ALGEBRA && marks[markIdx].Value() == algebra)
                {
                    int markIdxTemp = markIdx;
                    // Forward look: operands and parentheses are passed over until an operator
                    // appears.
                    while (++markIdxTemp < marks.Count)
                    {
                        if (marks[markIdxTemp].Type() == MarkType.OPER)
                        {
                            if (marks[markIdxTemp].Value() == "AND" ||
                                marks[markIdxTemp].Value() == "OR")
                            {
                                // AND or OR ends the look in that direction without a verdict.
                                break;
                            }
                            else
                            {
                                return true;
                            }

                        }
                    }

                    int markIdxBack = markIdx;
                    // Backward look from the same occurrence, with the same rule.
                    while (--markIdxBack >= 0)
                    {
                        if (marks[markIdxBack].Type() == MarkType.OPER)
                        {
                            if (marks[markIdxBack].Value() == "AND" ||
                                marks[markIdxBack].Value() == "OR")
                            {
                                break;
                            }
                            else
                            {
                                return true;
                            }

                        }
                    }
                }
            }

            // false means every occurrence touches only AND or OR, or the variable does not occur.
            return false;
        }


        /// <summary>
        /// 将变量用变量值替换
        /// </summary>
        /// <param name="marks"></param>
        /// <param name="algebra"></param>
        /// <param name="algebraValue"></param>
        public bool RepalceAlgebra(ref List<Mark> marks, string algebra, string algebraValue)
        {
            // Replaces each occurrence of the variable in marks with the tokens of algebraValue,
            // returning true when at least one was replaced. The value is tokenized strictly, so
            // bad text throws; empty text or text with the query-time marker gives null and leaves
            // marks untouched.
            bool hasChange = false;

            //定义一个数学表达式
            StringBuilder sb1 = new StringBuilder();
            // sb1 collects space warnings for the value; if any exist GetMarksNotTolerant throws
            // after scanning.
            List<Mark> list = GetMarksNotTolerant(algebraValue, sb1);
            if (list != null && list.Count > 0)
            {
                // Several tokens are wrapped in parentheses so they keep their grouping inside the
                // surrounding expression: #1*2 with the value 3+4 becomes (3+4)*2.
                if (list.Count > 1)
                {
                    if (marks != null)
                    {
                        //循环要替代的标记，找到要替代的变量，用表达式替代
                        int k = -1;
                        while (++k < marks.Count)
                        {
                            if (marks[k].Type() == MarkType.ALGEBRA && marks[k].Value() == algebra)
                            {
                                hasChange = true;
                                // Index trace for [#1, +, 2] and the value 3*4: after removal and
                                // inserting '(' at k = 0, the three tokens go in at k = 1, k moves
                                // to 4 where ')' goes, giving [(, 3, *, 4, ), +, 2]; the loop then
                                // resumes at k = 5, past the inserted tokens.
                                marks.RemoveAt(k);
                                Parenthesis aa = new Parenthesis();
                                aa.value = "(";
                                Parenthesis ab = new Parenthesis();
                                ab.value = ")";
                                marks.Insert(k, aa);
                                marks.InsertRange(++k, list);
                                // Advancing k by the token count keeps the loop from scanning the
                                // inserted tokens, so a value that mentions the same variable is
                                // not expanded again.
                                k = k + list.Count;
                                marks.Insert(k, ab);
                            }
                        }
                    }
                }
                else
                {
                    if (marks != null)
                    {
                        //循环要替代的标记，找到要替代的变量，用表达式替代
                        int k = -1;
                        while (++k < marks.Count)
                        {
                            if (marks[k].Type() == MarkType.ALGEBRA && marks[k].Value() == algebra)
                            {
                                hasChange = true;
                                marks.RemoveAt(k);
                                // A single token replaces the variable directly; k + 1 - 1 leaves
                                // k on it so the next increment moves on. [#1, >, #1] with the
                                // value 5 becomes [5, >, 5].
                                marks.InsertRange(k, list);
                                k = k + list.Count - 1;
                            }
                        }
                    }
                }
            }

            // hasChange is false when the value gave no tokens or the variable did not occur.
            return hasChange;
        }




        #endregion


        /// <summary>
        /// Evaluates the stored root against one data row, using dictionary to find each variable's
        /// column and type. A result that does not parse as a boolean, including null from an
        /// unknown variable, counts as false. root must have been set by Validate(marks, sbOut,
        /// algebras); it is read without a null check.
        /// </summary>
        internal bool Matching(System.Data.DataRow dr, Dictionary<string, IndexListRecord> dictionary)
        {
            //取得结果
            string type = "";
            // The out type from the evaluator is not needed; only the text result matters.
            string value = Calculate(this.root, dr, dictionary, out type);
            bool result = false;
            // bool.TryParse leaves result false on failure, so an unparsable result means no
            // match.
            bool.TryParse(value, out result);
            return result; 
        }


        /// <summary>
        /// 计算表达式
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private string Calculate(ExpTreeNode node, DataRow dr, Dictionary<string, IndexListRecord> dictionary,out string type)
        {
            // Runtime evaluation, bottom-up like the checker but with real row values and no
            // messages; each node returns text and reports its type through type.
            type = "";
            switch (node.value.Type())
            {
                case MarkType.OPER:
                    //分别获取左子树和右子树的值
                    string left = null;
                    string right = null;
                    string leftType = "";
                    string rightType = "";
                    if (node.left != null)
                    {
                        left = Calculate(node.left,dr,dictionary,out leftType);
                    }
                    if (node.right != null)
                    {
                        right = Calculate(node.right, dr, dictionary, out rightType);
                    }
                    // A minus without a left operand is evaluated as 0 minus the right operand.
                    if(node.value.Value() == "-" && left == null)
                    {
                        left = "0";
                    }
                    if (left != null && right != null)
                    {
                        // Type selection: equal types, else the typed side when the other is
                        // untyped, else DATETIME when either side is a date. Any other mix, such
                        // as STRING with DECIMAL, is false without evaluating.
                        if(leftType == rightType)
                        {
                            return this.Calculate(left, node.value.Value(), right, leftType,ref type);
                        }
                        else if (leftType != "" && rightType == "")
                        {
                            return this.Calculate(left, node.value.Value(), right, leftType, ref type);
                        }
                        else if (leftType == "" && rightType != "")
                        {
                            return this.Calculate(left, node.value.Value(), right, rightType, ref type);
                        }
                        else if(leftType == "DATETIME" || rightType == "DATETIME")
                        {
                            return this.Calculate(left, node.value.Value(), right, "DATETIME", ref type);
                        }
                        else
                        {
                            type = "BOOL";
                            return "false";
                        }
                        
                    }
                    // A missing operand leaves the node without a value, so it returns null.
                    break;
                case MarkType.NUM:
                    //解析结果中若有数字，则赋值计算类型为数学类型
                    type = "DECIMAL";
                    // Number literals are typed DECIMAL and returned as their mark text.
                    return node.value.Value();
                case MarkType.LRP:
                    //不进行任何操作
                    return null;
                case MarkType.ALGEBRA:
                    IndexListRecord record = null;
                    // The record's No selects the DataRow column, and the value is the column's
                    // ToString. A DBNull therefore reads as an empty string, which fails numeric
                    // and date parses and makes typed comparisons false.
                    if (dictionary.TryGetValue(node.value.Value(), out record))
                    {
                        switch (record.Indicator.IndDataType.ToUpper().Trim())
                        {
                            case "DATETIME":
                                type = "DATETIME";
                                break;
                            case "DECIMAL":
                            case "LONG":
                                type = "DECIMAL";
                                break;
                            case "":
                            case "STRING":
                                type = "STRING";
                                break;
                            default:
                                type = "";
                                break;
                        }

                        return dr[record.No].ToString();
                    }
                    else
                    {
                        // A variable missing from the dictionary yields null, which propagates up
                        // as no value.
                        return null;
                    }
                case MarkType.BOOL:
                    //布尔值不设置计算类型
                    return node.value.Value();
                case MarkType.STRING:
                    //解析结果中若有字符串，则赋值计算类型为字符串类型
                    type = "STRING";
                    // String literals are typed STRING.
                    return node.value.Value();
                default :
                    return null;
            }

            return null;
        }

        /// <summary>
        /// 静态计算化简
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public ExpTreeNode Simplify(ExpTreeNode node)
        {
            // Post-order rewrite: children are simplified first and written back, because a child
            // may be replaced by another node. A unary minus whose operand is a number becomes
            // that number node holding the negated value, so a minus over 5 becomes a node holding
            // -5; other nodes come back unchanged.
            if (node.left != null)
            {
                node.left = Simplify(node.left);
                
            }
            if (node.right != null)
            {
                node.right = Simplify(node.right);
            }

            switch (node.value.Type())
            {
                case MarkType.OPER:
                    if (node.value.Type() == MarkType.OPER && node.value.Value() == "-" && node.left == null
                                && node.right != null && node.right.value.Type() == MarkType.NUM)
                    {
                        //将计算后的数值，直接添加到右子树
                        Number negNumber = new Number();
                        // Calculate("0", "-", v) returns the difference as text, which
                        // double.Parse reads back into the new Number mark.
                        negNumber.value = double.Parse(this.Calculate("0", "-", node.right.value.Value()));
                        node.right.value = negNumber;
                        // Returning the child replaces the minus node in its parent.
                        node = node.right;
                    }
                    break;
                case MarkType.NUM:
                    break;
                case MarkType.LRP:                    
                    break;
                case MarkType.ALGEBRA:
                    break;
                case MarkType.BOOL:
                    break;
                case MarkType.STRING:
                    break;
                default:
                    break;
            }
            return node;
        }

        /// <summary>
        /// Plain evaluator used by Simplify. With exactly one side null it returns the other side.
        /// Arithmetic and AND/OR use Parse directly, so non-numeric or non-boolean text throws, and
        /// the exception is passed on.
        /// </summary>
        private string Calculate(string left, string p, string right)
        {
            if (left == null || right == null)
            {
                if (left != null)
                {
                    return left;
                }
                if (right != null)
                {
                    return right;
                }
            }

            try
            {
                bool cgNumber = false;
                // The && means the right side is parsed only when the left one is a number;
                // cgNumber chooses between numeric and text comparison.
                cgNumber = double.TryParse(left, out double leftNumber) && double.TryParse(right, out double rightNumber);
                string result = null;
                switch (p)
                {
                    case "+":

                        result = (double.Parse(left) + double.Parse(right)).ToString();
                        break;
                    case "-":
                        result = (double.Parse(left) - double.Parse(right)).ToString();
                        break;
                    case "*":
                        result = (double.Parse(left) * double.Parse(right)).ToString();
                        break;
                    case "/":
                        // Division follows double arithmetic, so a zero divisor produces infinity
                        // or NaN text instead of an exception.
                        result = (double.Parse(left) / double.Parse(right)).ToString();
                        break;
                    case "<":
                        if (cgNumber)
                        {
                            result = (double.Parse(left) < double.Parse(right)).ToString();
                        }
                        else
                        {
                            // Without two numbers, ordering falls back to the current culture's
                            // text comparison.
                            result = (left.CompareTo(right) == -1).ToString();
                        }
                        break;
                    case "<=":
                        if (cgNumber)
                        {
                            result = (double.Parse(left) <= double.Parse(right)).ToString();
                        }
                        else
                        {
                            result = (left.CompareTo(right) == -1 || left.CompareTo(right) == 0).ToString();
                        }
                        break;
                    case ">":
                        if (cgNumber)
                        {
                            result = (double.Parse(left) > double.Parse(right)).ToString();
                        }
                        else
                        {
                            result = (left.CompareTo(right) == 1).ToString();
                        }
                        break;
                    case ">=":
                        if (cgNumber)
                        {
                            result = (double.Parse(left) >= double.Parse(right)).ToString();
                        }
                        else
                        {
                            result = (left.CompareTo(right) == 0 || left.CompareTo(right) == 1).ToString();
                        }
                        break;
                    case "=":
                        if (cgNumber)
                        {
                            result = (double.Parse(left) == double.Parse(right)).ToString();
                        }
                        else
                        {
                            result = (left.CompareTo(right) == 0).ToString();
                        }
                        break;
                    case "<>":
                        if (cgNumber)
                        {
                            result = (!(double.Parse(left) == double.Parse(right))).ToString();
                        }
                        else
                        {
                            result = (!(left.CompareTo(right) == 0)).ToString();
                        }
                        break;
                    case "AND":
                        // bool.Parse throws on anything other than True or False, in any letter
                        // case.
                        result = (bool.Parse(left) ? bool.Parse(right) : false).ToString();
                        break;
                    case "OR":
                        result = (bool.Parse(left) ? true : bool.Parse(right)).ToString();
                        break;
                    case "CONTAIN":
                        // Ordinal substring test, as in the other evaluators.
                        result = (left.Contains(right)).ToString();
                        break;
                    case "NOTCONTAIN":
                        result = (!(left.Contains(right))).ToString();
                        break;
                    default:
                        result = null;
                        break;
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }


}
