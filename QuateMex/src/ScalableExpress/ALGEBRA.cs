/*
 * Turns a brace-delimited run of tokens into an algebra mark. GetAlgebra checks the token at the
 * shared cursor, joins tokens up to the first closing brace, moves the cursor to that brace and
 * appends the mark to the caller's list. Two private helpers classify single-character strings as
 * identifier starts or parts.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ScalableExpress
{
    /// <summary>
    /// 代数标记，由花括号括起的多个字符组成
    /// </summary>
    
    public class ALGEBRA : Mark
    {
        public ALGEBRA()
        {
            this.type = MarkType.ALGEBRA;
        }
        /// <summary>
        /// 读取以“{”开始、以“}”结束的代数标记
        /// </summary>
        /// <param name="characters">代写字串</param> 
        /// <param name="i">位置索引</param>
        /// <param name="marks">标记集合</param>
        /// <returns>是否获得标记</returns>
        public static bool GetAlgebra(ref string[] characters, ref int i, ref List<Mark> marks)
        {
            if (characters[i] == "{")
            {
                StringBuilder build = new StringBuilder();
                build.Append(characters[i]);
                int j = i;
                // Pre-increment skips the opening brace; e.g. tokens "{","x","}" at i=0 build
                // "{x}" and stop with j=2.
                while ((j = j + 1) < characters.Length)
                {
                    build.Append(characters[j]);
                    if (characters[j] == "}") break;
                }
                // The cursor ends on the closing brace, or at characters.Length when none exists.
                i = j;
                // With no closing brace before the end, the text lacks one and an exception names
                // it.
                if (!build.ToString().EndsWith("}"))
                {
                    throw new Exception(build.ToString() + " 是非法字符");
                }
                ALGEBRA new_mark = new ALGEBRA();
                new_mark.value = build.ToString();
                marks.Add(new_mark);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断字符是否可作为变量的组成部分
        /// </summary>
        private bool IsAlgebraContain(string p)
        {
            if ((p.CompareTo("A") >= 0 && p.CompareTo("Z") <= 0) || (p.CompareTo("a") >= 0 && p.CompareTo("z") <= 0) || (p.CompareTo("0") >= 0 && p.CompareTo("9") <= 0) || p == "_")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断字符是否可作为变量的首字符
        /// </summary>
        private bool IsAlgebraStartWith(string p)
        {
            // Unlike the part check, digits are excluded here.
            if (p == "_" || (p.CompareTo("a") >= 0 && p.CompareTo("z") <= 0) || (p.CompareTo("A") >= 0 && p.CompareTo("Z") <= 0))
            {
                return true;
            }
            return false;
        }
    }
}
