/*
 * Parses a C#-style call such as "Sum(a, b)" into an FFMappingFunction. It reuses the function
 * registered under the category, creates a new one otherwise, and names the parameters from the
 * split argument list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RenreLin.OfficeData;

namespace RenreLin.Functions.Parser
{
    /// <summary>
    /// C#函数解析器
    /// </summary>
    public class CSharpFunctionParser : ParserBase
    {
        /// <summary>
        /// 解析函数
        /// </summary>
        /// <param name="functionString">函数语句</param>
        /// <param name="category">类别</param>
        /// <returns></returns>
        public override FFMappingFunction Parse(string functionString, string category)
        {
            FFMappingFunction currentFunction = null;

            // The name must start with a letter or underscore and have at least two characters,
            // and the text must end in ')'. Singleline lets the argument list span lines. "Sum(a,
            // b)" gives name Sum and arguments "a, b".
            const string PARSER_PATTERN = @"^(?<name>[a-zA-Z_]\S+)\((?<paramstring>.*)\)$";
            Match regex = Regex.Match(functionString, PARSER_PATTERN, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.Success)
            {
                currentFunction = FFMappingOperator.GetInstance(category).GetFunction(regex.Groups["name"].Value, category)
                    ?? new FFMappingFunction(regex.Groups["name"].Value, category);
                List<string> paramList = ParseParametersToList(regex.Groups["paramstring"].Value);
                // When the counts differ, a new array replaces the old one, so the existing
                // parameter objects and their other settings are dropped.
                if (currentFunction.Parameters.Length != paramList.Count)
                {
                    currentFunction.Parameters = new FFMappingFunctionParameter[paramList.Count];
                }
                for (int i = 0; i < paramList.Count; i++)
                {
                    if (currentFunction.Parameters[i] == null)
                    {
                        currentFunction.Parameters[i] = new FFMappingFunctionParameter();
                    }
                    currentFunction.Parameters[i].Name = paramList[i];
                }
            }
            // Null when the text does not match the pattern.
            return currentFunction;
        }
    }
}
