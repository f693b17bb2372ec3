/*
 * Helpers that scan formula text. Analyticalexpression picks the next free numbered name for a
 * given base name by finding the highest suffix already used in the expression.
 * AnalyexpressStringArray splits a formula into its non-empty operands.
 */
using System;
using System.Collections.Generic;

namespace QuateMex.Util
{
    public class StringContainsKey
    {
        public static string Analyticalexpression(string showtextname, string expression)
        {
            // If the text has no "name_" at all, the method skips the scan and returns "name_1".
            if(expression.Contains(showtextname + "_"))
            {
                // Braces become spaces, so "{MA_1}+{MA_3}" splits into tokens such as "MA", "1",
                // "MA", "3" with empty tokens between them.
                string[] strArry = expression.Replace('{', ' ').Replace('}', ' ').Split(new char[] { '+', '-', '*', '/', '(', ')', ' ', '_' });
                List<int> indexList = new List<int>();
                for (int i = 0; i < strArry.Length; i++)
                {

                    // A number counts only when the token just before it equals the base name
                    // exactly, so "XMA_2" is ignored when the base is "MA".
                    if (i > 0 && strArry[i - 1].Equals(showtextname) && !(string.IsNullOrEmpty(strArry[i])) && LanraVel.StringUtils.IsNumeric(strArry[i].ToString()))
                    {
                        indexList.Add(int.Parse(strArry[i]));
                    }

                }

                int maxIndex = 0;
                foreach (int index in indexList)
                {
                    maxIndex = maxIndex > index ? maxIndex : index;
                }
                // With suffixes 1 and 3 found the result is "MA_4", and with none found maxIndex
                // stays 0, giving "MA_1".
                showtextname = showtextname + "_" + (maxIndex + 1);
            }
            else
            {
                showtextname = showtextname + "_" + 1;
            }

            return showtextname;
        }
        public static System.Collections.ArrayList AnalyexpressStringArray(string expression)
        {
            // Braces and underscores are kept, so "(A+B)*2" gives A, B and 2, while "{MA_1}" stays
            // one token.
            string[] strArry = expression.Split(new char[] { '+', '-', '*', '/', '(', ')', ' ' });

            System.Collections.ArrayList arry = new System.Collections.ArrayList();
            for (int i = 0; i < strArry.Length; i++)
            {
                if (!(string.IsNullOrEmpty(strArry[i])))
                {
                    arry.Add(strArry[i]);
                }

            }
            return arry;

        }
    }
}
