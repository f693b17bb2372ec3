/*
 * Parses a formula string of the form name(args) into an FFMappingFunction, reusing the function
 * already registered for the category when one exists and otherwise creating a new one, then fills
 * its parameter names from the argument text.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using GalraNix.Globals;
using RenreLin.OfficeData;

namespace RenreLin.Functions.Parser
{
    /// <summary>
    /// 解析记算类函数
    /// </summary>
    public class CSharpFunctionParser : ParserBase
    {
        /// <summary>
        /// 解析函数
        /// 计算，返回函数描述
        /// </summary>
        /// <param name="functionString"></param>
        public override RenreLin.OfficeData.FFMappingFunction Parse(string functionString, string category)
        {
            RenreLin.OfficeData.FFMappingFunction func = null;
            // The name must start with a letter or underscore and the whole string must end in
            // ')'; Singleline lets the argument text span line breaks, so "SUM(a,b)" gives name
            // "SUM" and paramstring "a,b".
            Match match = Regex.Match(functionString, @"^(?<name>[a-zA-Z_][^\s(]+)\((?<paramstring>.*)\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (match.Success)
            {
                func = FFMappingOperator.GetInstance(category).GetFunction(match.Groups["name"].Value, category)
                        ?? new RenreLin.OfficeData.FFMappingFunction(match.Groups["name"].Value, category);

                List<string> ParamsArray = ParserBase.ParseParametersToList(match.Groups["paramstring"].Value);
                // The array is replaced only when its length differs, so a reused registered
                // function keeps its existing parameter objects when the count matches and only
                // their names are overwritten.
                if (func.Parameters.Length != ParamsArray.Count)
                {
                    func.Parameters = new RenreLin.OfficeData.FFMappingFunctionParameter[ParamsArray.Count];
                }

                for (int i = 0; i < ParamsArray.Count; i++)
                {
                    // Slots in a newly allocated array start null and need an object before the
                    // name can be set.
                    if (func.Parameters[i] == null)
                        func.Parameters[i] = new RenreLin.OfficeData.FFMappingFunctionParameter();
                    func.Parameters[i].Name = ParamsArray[i];
                }
            }
            return func;
        }
    }
}
