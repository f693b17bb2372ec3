/*
 * Evaluates an arithmetic expression held as text, such as "1-2*-3", by rewriting the string one
 * operator at a time until only a number is left. Each pass of the main loop first folds sign
 * pairs ("+-" and "--"). It then picks the next operator: * and / come before + and -, and each
 * pair is taken left to right. The text is cut at that operator, GetOne and GetTwo pull the
 * neighbouring operand from each side, treating a leading "-" as a sign, and the computed value is
 * written back in place of operand, operator and operand. No state is kept between calls; all work
 * happens on the local string.
 */
using System;

namespace QuateMex.CustomMath
{
    public class ArithmeticMath
    {
        #region 数学表达式解析算法
        /// <summary>
        /// 数学表达式解析算法
        /// </summary>
        /// <param name="strExpression"></param>
        /// <returns></returns>
        public static double CalculateArithmeticExpress(string strExpression)
        {
            string strTempA;
            string strTempB;
            string calculateOne = "";
            string calculateTwo = "";
            double calculateRe = 0;

            // Each pass evaluates at most one operator, and the loop stops when no operator
            // character remains or at the break for a lone negative number.
            while (
                   strExpression.IndexOf("+") != -1 ||
                   strExpression.IndexOf("-") != -1 ||
                   strExpression.IndexOf("*") != -1 ||
                   strExpression.IndexOf("/") != -1
                  )
            {
                //如果表达式当中存在加号和减号左右紧挨的情况则作如下处理
                if (strExpression.IndexOf("+-") != -1)
                {
                    // This turns an added negative number into a subtraction, so "5+-3" becomes
                    // "5-3".
                    strExpression = strExpression.Replace("+-", "-");
                }

                //如果表达式当中存在两个减号左右紧挨的情况则作如下处理
                else if (strExpression.IndexOf("--") != -1)
                {
                    // A negative result placed after a "-" produces this pair. "1-2*-3" becomes
                    // "1--6" after the multiplication, then "1+6", then 7.
                    strExpression = strExpression.Replace("--", "+");
                    // Folding "--" at the start leaves a leading "+", which is removed so the text
                    // begins with the number.
                    if (strExpression.IndexOf("+") == 0)   //如果处理后发现第0位出现了"+"情况则作如下处理
                    {
                        strExpression = strExpression.Substring(1, strExpression.Length - 1);
                    }
                }
                //如果算式中出现了乘法则首先计算乘法
                if (strExpression.IndexOf("*") != -1 && (strExpression.IndexOf("/") == -1 || strExpression.IndexOf("*") < strExpression.IndexOf("/")))
                {
                    // strTempA is the text right of the operator and strTempB the text left of it,
                    // and each operand search looks only at its own side. For "2+3*4",
                    // GetOne("2+3") gives "3", GetTwo("4") gives "4", and the text becomes "2+12".
                    strTempA = strExpression.Substring(strExpression.IndexOf("*") + 1, (strExpression.Length - (strExpression.IndexOf("*") + 1)));
                    strTempB = strExpression.Substring(0, strExpression.IndexOf("*"));
                    calculateOne = GetOne(strTempB);   //取出符号左边的一个数值
                    calculateTwo = GetTwo(strTempA);   //取出符号右边的一个数值
                    calculateRe = (Convert.ToDouble(calculateOne) * Convert.ToDouble(calculateTwo)); //得到该运算符号运算结果

                    // Only the operand-operator-operand text at this operator is substituted.
                    // The result goes back in its default ToString form, which later passes parse
                    // again.
                    strExpression = strExpression.Substring(0, strExpression.IndexOf("*") - calculateOne.Length) + calculateRe.ToString() + strExpression.Substring(strExpression.IndexOf("*") + 1 + calculateTwo.Length); //将计算后得到的Re替换到原始运算表达式相应的位置中
                }
                else if (strExpression.IndexOf("/") != -1)  //如果算式中出现了除法则首先计算除法
                {
                    // This branch is reached only when the first "/" comes before any "*", which
                    // keeps * and / in left-to-right order. For "6/4" the operands are "6" and "4"
                    // and the result is 1.5.
                    strTempA = strExpression.Substring(strExpression.IndexOf("/") + 1, (strExpression.Length - (strExpression.IndexOf("/") + 1)));
                    strTempB = strExpression.Substring(0, strExpression.IndexOf("/"));
                    calculateOne = GetOne(strTempB);  //取出符号左边的一个数值
                    calculateTwo = GetTwo(strTempA);  //取出符号右边的一个数值
                    calculateRe = (Convert.ToDouble(calculateOne) / Convert.ToDouble(calculateTwo));  //得到该运算符号运算结果

                    // The custom pattern "0." followed by 339 '#' writes the quotient in
                    // fixed-point form with up to 339 fractional digits and never in exponent
                    // form. Trailing zeros and the point are dropped for whole results, so 8/4
                    // gives "2".
                    strExpression = strExpression.Replace(calculateOne + "/" + calculateTwo, calculateRe.ToString("0." + new string('#', 339))); //将计算后得到的Re替换到原始运算表达式相应的位置中
                }
                else if (strExpression.IndexOf("+") != -1 && (strExpression.IndexOf("-", 1) == -1 || strExpression.IndexOf("+") < strExpression.IndexOf("-", 1)))  //如果算式中出现了加法则首先计算加法
                {
                    // The search for "-" starts at index 1, so a sign at position 0 does not count
                    // as an earlier subtraction. For "-2+3", GetOne returns "-2" and the text
                    // becomes "1".
                    strTempA = strExpression.Substring(strExpression.IndexOf("+") + 1, (strExpression.Length - (strExpression.IndexOf("+") + 1)));
                    strTempB = strExpression.Substring(0, strExpression.IndexOf("+"));
                    calculateOne = GetOne(strTempB);  //取出符号左边的一个数值
                    calculateTwo = GetTwo(strTempA);  //取出符号右边的一个数值
                    calculateRe = (Convert.ToDouble(calculateOne) + Convert.ToDouble(calculateTwo));  //得到该运算符号运算结果

                    strExpression = strExpression.Replace(calculateOne + "+" + calculateTwo, calculateRe.ToString()); //将计算后得到的Re替换到原始运算表达式相应的位置中
                }
                else if (strExpression.IndexOf("-") != -1)  //如果算式中出现了减法则首先计算减法
                {
                    // A lone leading "-" means what is left is one negative number. Without this
                    // break the loop would never end, since "-" is still present.
                    if (strExpression.IndexOf("-") == 0 && strExpression.LastIndexOf("-") == 0) //如果算式中只出现了一个减法运算符号且该符号在算式的首位
                    {
                        break;
                    }
                    // A leading "-" is a sign, so the operator is the second "-". For "-5-3",
                    // GetSecIndexOf gives 2, the operands are "-5" and "3", and the result is -8.
                    if (strExpression.IndexOf("-") == 0)  //如果算式中出现的减法运算符号在算式的首位
                    {
                        strTempA = strExpression.Substring(GetSecIndexOf(strExpression, "-") + 1, (strExpression.Length - (GetSecIndexOf(strExpression, "-") + 1)));
                        strTempB = strExpression.Substring(0, GetSecIndexOf(strExpression, "-"));
                        calculateOne = GetOne(strTempB);  //取出符号左边的一个数值
                        calculateTwo = GetTwo(strTempA);  //取出符号右边的一个数值
                        calculateRe = (Convert.ToDouble(calculateOne) - Convert.ToDouble(calculateTwo));  //得到该运算符号运算结果

                        strExpression = strExpression.Replace(calculateOne + "-" + calculateTwo, calculateRe.ToString()); //将计算后得到的Re替换到原始运算表达式相应的位置中
                    }
                    else
                    {
                        // The first "-" is the operator here, so "7-2" splits into "7" and "2" and
                        // becomes "5".
                        strTempA = strExpression.Substring(strExpression.IndexOf("-") + 1, (strExpression.Length - (strExpression.IndexOf("-") + 1)));
                        strTempB = strExpression.Substring(0, strExpression.IndexOf("-"));
                        calculateOne = GetOne(strTempB);  //取出符号左边的一个数值
                        calculateTwo = GetTwo(strTempA);  //取出符号右边的一个数值
                        calculateRe = (Convert.ToDouble(calculateOne) - Convert.ToDouble(calculateTwo));  //得到该运算符号运算结果

                        strExpression = strExpression.Replace(calculateOne + "-" + calculateTwo, calculateRe.ToString()); //将计算后得到的Re替换到原始运算表达式相应的位置中
                    }
                }
                
            }
            // Uses the current culture. Throws FormatException if the text left over is not a
            // number.
            return Convert.ToDouble(strExpression);
        }
        /// <summary>

        /// 取得之前的符号的位置，如果表达式不出现加减乘除则抛出异常
        /// </summary>
        /// <param name="strExpression">原始表达式</param>
        /// <returns></returns>
        private static int GetPreviousPos(string strExpression)
        {
            // Holds the last position of each operator, with -1 for any that is absent.
            int[] OptPos = new int[4];
            OptPos[0] = strExpression.LastIndexOf("+"); //获取表达式当中最后出现的加法运算符号的位置
            OptPos[1] = strExpression.LastIndexOf("-"); //获取表达式当中最后出现的减法运算符号的位置
            OptPos[2] = strExpression.LastIndexOf("*"); //获取表达式当中最后出现的乘法运算符号的位置
            OptPos[3] = strExpression.LastIndexOf("/"); //获取表达式当中最后出现的剩法运算符号的位置

            int temNum = -1;
            // Keeps the largest position that is not -1, which is the rightmost operator. With
            // none it returns -1, so a caller's Substring(pos + 1) starts at 0 and keeps the whole
            // text.
            for (int i = 1; i <= OptPos.Length; i++)
            {
                if ((temNum < OptPos[i - 1]) && (OptPos[i - 1] != -1))
                    temNum = OptPos[i - 1];
            }
            return temNum;
        }


        /// <summary>
        /// 获取表达式当中出现运算符号的个数
        /// </summary>
        /// <param name="strExpression"></param>
        /// <returns></returns>
        private static int GetExpressionCount(string strExpression)
        {
            // Split yields one more piece than there are operators. "-2" gives 2, counting the
            // empty piece before the sign, and "-2+3" gives 3.
            char[] cExp = { '+', '-', '*', '/' };
            string[] sExp = strExpression.Split(cExp);
            return sExp.Length;
        }

        /// <summary>
        /// 当前运算符号左边的一个数液位值
        /// </summary>
        /// <param name="strExpression">参当操作符号左边的表达式字符串</param>
        /// <returns></returns>
        private static string GetOne(string strTempB)
        {
            // A leading "-" followed by more operators: the operand is whatever follows the
            // rightmost operator, the same as for text without a sign.
            if (strTempB.IndexOf("-") == 0 && GetExpressionCount(strTempB) > 2)
            {
                return strTempB.Substring(GetPreviousPos(strTempB) + 1, (strTempB.Length - GetPreviousPos(strTempB) - 1));
            }
            else if (strTempB.IndexOf("-") == 0 && GetExpressionCount(strTempB) <= 2)
            {
                // Only the leading sign is present, so the whole text is one negative number, such
                // as "-2".
                return strTempB;
            }
            else
            {
                // For "1-2" the rightmost operator is at 1, so the operand is "2". A "-" in the
                // middle counts as an operator here.
                return strTempB.Substring(GetPreviousPos(strTempB) + 1, (strTempB.Length - GetPreviousPos(strTempB) - 1));
            }
        }



        /// <summary>
        /// 取得之后的符号的位置，如果表达式不出现加减乘除则抛出异常

        /// </summary>
        /// <param name="strExpression">原始表达式</param>
        /// <returns></returns>
        private static int GetNextPos(string strExpression)
        {
            int[] OptPos = new int[4];
            OptPos[0] = strExpression.IndexOf("+"); //获取表达式当中最先出现的加法运算符号的位置
            OptPos[1] = strExpression.IndexOf("-"); //获取表达式当中最先出现的减法运算符号的位置
            OptPos[2] = strExpression.IndexOf("*"); //获取表达式当中最先出现的乘法运算符号的位置
            OptPos[3] = strExpression.IndexOf("/"); //获取表达式当中最先出现的剩法运算符号的位置

            int temNum;
            // Starting at the text length means that with no operator the whole text is taken as
            // the operand.
            temNum = strExpression.Length;
            for (int i = 1; i <= OptPos.Length; i++)
            {
                if ((temNum > OptPos[i - 1]) && (OptPos[i - 1] != -1))
                    temNum = OptPos[i - 1];
            }
            return temNum;
        }

        /// <summary>
        /// 当前运算符号右边的一个数液位值
        /// </summary>
        /// <param name="strExpression">参当操作符号左边的表达式字符串</param>
        /// <returns></returns>
        private static string GetTwo(string strTemp)
        {
            string strReturn = "";
            if (strTemp.IndexOf("-") == 0 && GetExpressionCount(strTemp) > 2)
            {
                // The leading "-" is a sign. The search for the next operator skips it, and the
                // added 1 restores its offset, so "-3+1" gives "-3".
                strReturn = strTemp.Substring(0, (1 + (GetNextPos(strTemp.Substring(1, strTemp.Length - 1)))));
            }
            else if (strTemp.IndexOf("-") == 0 && GetExpressionCount(strTemp) <= 2)
            {
                // Only the sign is present, so a value such as "-3" is returned whole.
                strReturn = strTemp;
            }
            else
            {
                // Takes the text up to the first operator, so "4*5" gives "4".
                strReturn = strTemp.Substring(0, GetNextPos(strTemp));
            }
            return strReturn;
        }
        #endregion

        #region 文本处理方法

        /// <summary>
        /// 取得separator 首次出现的后面的字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        private static string SubstringAfter(String str, String separator)
        {
            // Null or empty input is returned unchanged. A null separator, or one not found,
            // yields an empty string.
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }
            if (separator == null)
            {
                return string.Empty;
            }
            int pos = str.IndexOf(separator);
            if (pos == -1)
            {
                return string.Empty;
            }
            // For "-5-3" with "-", this returns "5-3".
            return str.Substring(pos + separator.Length);
        }


        /// <summary>
        /// 取得separator 出现第二次首字符串的下标
        /// </summary>
        /// <param name="str"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        private static int GetSecIndexOf(string str, string separator)
        {
            int secindex = -1;
            string s = SubstringAfter(str, separator);

            // s begins separator.Length characters into str, so this is an index into str only
            // when the first separator sits at position 0, which is how the subtraction branch
            // calls it. With no second occurrence, IndexOf gives -1 and the result is
            // separator.Length - 1.
            secindex = separator.Length + s.IndexOf(separator);

            return secindex;
        }

        #endregion  
    }
}
