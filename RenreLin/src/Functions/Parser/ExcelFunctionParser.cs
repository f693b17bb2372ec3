/*
 * Parses an Excel formula call such as "=GetData(A1, 2)". Only for functions already registered
 * under the category, it stores the split arguments as parameter values; unknown names and empty
 * input give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RenreLin.OfficeData;

namespace RenreLin.Functions.Parser
{
    /// <summary>
    /// Excel函数解析器
    /// </summary>
    public class ExcelFunctionParser : ParserBase
    {
        /// <summary>
        /// 解析函数
        /// </summary>
        /// <param name="functionString">函数语句</param>
        /// <param name="category">类别</param>
        /// <returns></returns>
        public override FFMappingFunction Parse(string functionString, string category)
        {
            if (string.IsNullOrEmpty(functionString)) return null;

            FFMappingFunction currentFunction = null;
            // The leading '=' is optional, and the name needs at least two characters and ends at
            // whitespace or '('. "=GetData(A1,\"x,y\")" gives name GetData and the arguments A1
            // and "x,y", with its quotes kept.
            const string PARSER_PATTERN = @"^=?(?<name>[a-zA-Z_][^\s(]+)\((?<paramstring>.*)\)$";
            Match regex = Regex.Match(functionString, PARSER_PATTERN, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.Success)
            {
                currentFunction = FFMappingOperator.GetInstance(category).GetFunction(regex.Groups["name"].Value, category);
                if (currentFunction != null)
                {
                    // A null Parameters array is replaced first so the Length check below cannot
                    // fail.
                    currentFunction.Parameters = currentFunction.Parameters ?? new FFMappingFunctionParameter[0];
                    List<string> paramList = ParseParametersToList(regex.Groups["paramstring"].Value);
                    if (currentFunction.Parameters.Length != paramList.Count)
                    {
                        // When the counts differ, a new array replaces the old one, dropping the
                        // existing parameter objects.
                        currentFunction.Parameters = new FFMappingFunctionParameter[paramList.Count];
                    }
                    for (int i = 0; i < paramList.Count; i++)
                    {
                        if (currentFunction.Parameters[i] == null)
                        {
                            currentFunction.Parameters[i] = new FFMappingFunctionParameter();
                        }
                        // Sets Value, while the C# and VBA parsers set Name.
                        currentFunction.Parameters[i].Value = paramList[i];
                    }
                }
            }
            return currentFunction;
        }
    }
}
