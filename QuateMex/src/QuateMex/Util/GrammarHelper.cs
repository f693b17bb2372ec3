/*
 * Checks whether an expression is valid script. CheckYF first vets the braces, each {…}
 * placeholder is replaced by the literal 1, and the result is evaluated as JavaScript through the
 * MSScriptControl COM object. An exception, a null result or a reported script error makes
 * IsCorrect return false.
 */
using System;

namespace QuateMex.Util
{
    public static class GrammarHelper
    {
        public static bool IsCorrect(string expStr)
        {
            try
            {
                if (expStr.Contains("{"))
                    expStr = ChangeChar(expStr);
                // Each pass replaces one placeholder text, so the loop runs until no '{' remains.
                while(expStr.Contains("{"))
                {
                    expStr = ChangeChar(expStr);
                }
                MSScriptControl.ScriptControlClass sc = new MSScriptControl.ScriptControlClass();
                sc.UseSafeSubset = true;
                sc.Language = "JavaScript";
                //Eval运行字符串
                sc.Eval(expStr);
                object retResult = sc.Eval(expStr);
                string result = retResult.ToString();
                if (sc.Error.Number > 0)
                    return false;
                else
                    return true;
            }
            catch
            {
                return false;
            }
        }
        private static string ChangeChar(string expStr)
        {
            char[] charArray = expStr.ToCharArray();
            int removeLength = 0;
            int startIndex = 0;
            if (CheckYF(charArray))
            {
                for (startIndex = 0; startIndex < charArray.Length; startIndex++)
                {
                    if (charArray[startIndex] == '{')
                    {
                        // removeLength counts up to and including the closing '}'. For "{a}+2",
                        // startIndex is 0 and the loop reads '{', 'a' and '}', ending with
                        // removeLength 3, so "{a}" is cut out.
                        char lastChar = charArray[startIndex + removeLength];
                        while (lastChar != '}')
                        {
                            lastChar = charArray[startIndex + removeLength];
                            removeLength++;
                        }
                        break;
                    }
                }
            }
            // Replace changes every occurrence of that placeholder at once, turning the example
            // above into "1+2". When CheckYF fails, the substring is empty and string.Replace
            // throws ArgumentException, which IsCorrect turns into false.
            return expStr.Replace(expStr.Substring(startIndex, removeLength), "1");
        }
        /// <summary>
        /// 验证大括号的使用是否正确
        /// </summary>
        /// <param name="charArray"></param>
        /// <returns></returns>
        public static bool CheckYF(char [] charArray)
        {
            System.Collections.ArrayList arryList=new System.Collections.ArrayList();
            for (int i = 0; i < charArray.Length; i++)
            {
                // Whitespace is dropped first so the rules compare neighbours regardless of
                // spacing; "{a} {b}" is checked as "{a}{b}".
                if (!string.IsNullOrEmpty(charArray[i].ToString().Trim()))
                {
                    arryList.Add(charArray[i]);
                }
            }
            // The stripped characters must pass three rules. An empty "{}" fails. A '}' that is
            // not last must be followed by one of + - * / ) < > = & | !, so "{a}{b}" fails. A '{'
            // may not directly follow a '}'.
            for (int i = 0; i < arryList.Count; i++)
            {
                //验证{}是否为空 为空提示错误
                if (arryList[i].ToString() == "{" && arryList[i+1].ToString() == "}")
                {
                    return false;
                }
                //验证}后面是否为符号 非符号提示错误
                if (i!=arryList.Count-1&&arryList[i].ToString() == "}" && 
                    !arryList[i+1].ToString().Contains("+")
                    && !arryList[i + 1].ToString().Contains("-")
                    && !arryList[i + 1].ToString().Contains("*")
                    && !arryList[i + 1].ToString().Contains("/")
                    && !arryList[i + 1].ToString().Contains(")")
                    && !arryList[i + 1].ToString().Contains("<")
                    && !arryList[i + 1].ToString().Contains(">")
                    && !arryList[i + 1].ToString().Contains("=")
                    && !arryList[i + 1].ToString().Contains("&")
                    && !arryList[i + 1].ToString().Contains("|")
                    && !arryList[i + 1].ToString().Contains("!"))
                  {
                      return false;
                  }
                //验证{前面是否紧跟} 是则提示错误
                  if (i >= 1 && arryList[i].ToString() == "{" && arryList[i - 1].ToString() =="}")
                  {
                      return false;
                  }
            }
            return true;
        }
    }
}
