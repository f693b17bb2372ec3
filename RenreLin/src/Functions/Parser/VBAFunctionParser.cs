/*
 * Parses a VBA declaration "Function Name(params) As Type" into an FFMappingFunction. It reuses
 * the registered function or creates one with an empty parameter list, then fills in each
 * parameter's name and C# type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using RenreLin.OfficeData;

namespace RenreLin.Functions.Parser
{
    /// <summary>
    /// VBA函数解析器
    /// </summary>
    public class VBAFunctionParser : ParserBase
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

            // The text needs "Function " at the start and "As <type>" at the end, and names need
            // at least two characters.
            const string PARSER_PATTERN = @"^Function (?<name>[a-zA-Z_]\S+)\((?<paramstring>.*)\) As (?<type>[a-zA-Z_]\S+)$";
            Match regex = Regex.Match(functionString, PARSER_PATTERN, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (regex.Success)
            {
                currentFunction = FFMappingOperator.GetInstance(category).GetFunction(regex.Groups["name"].Value, category)
                    ?? new FFMappingFunction(new FFMappingFunctionParameter[0], new FFMappingFunctionTargetFunction(), regex.Groups["name"].Value, category);
                List<string> paramList = ParseParametersToList(regex.Groups["paramstring"].Value);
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
                    // "Optional" is removed anywhere in the text, and the rest is split on "As"
                    // case-sensitively. So "Optional ByVal n As Integer = 5" gives "ByVal n" and
                    // "Integer = 5".
                    string[] parts = paramList[i].Replace("Optional", string.Empty).Trim().Split(new string[] { "As" }, StringSplitOptions.None);
                    // Text without "As", or with "As" appearing more than once, leaves that
                    // parameter's name and type unset.
                    if (parts.Length == 2)
                    {
                        // A leading ByVal or ByRef is dropped, giving "n", and "Integer = 5" maps
                        // to int.
                        currentFunction.Parameters[i].Name = Regex.Replace(parts[0].Trim(), @"^(ByVal|ByRef)\s+", string.Empty, RegexOptions.IgnoreCase);
                        currentFunction.Parameters[i].Type = ConvertToBasicType(parts[1].Trim());
                    }
                }
            }
            return currentFunction;
        }

        /// <summary>
        /// 将VBA类型转换为CSharp类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string ConvertToBasicType(string type)
        {
            // Checks run in order and match substrings, so the first match wins. Variant, Range
            // and every unlisted type, such as Long, become object.
            if (type.IndexOf("Variant", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "object";
            }
            else if (type.IndexOf("Integer", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "int";
            }
            else if (type.IndexOf("Double", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "double";
            }
            else if (type.IndexOf("String", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "string";
            }
            else if (type.IndexOf("Range", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                type = "object";
            }
            else
            {
                type = "object";
            }
            return type;
        }


    }
}
