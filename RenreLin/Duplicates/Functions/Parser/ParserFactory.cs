/*
 * Singleton factory that creates a function parser from a type keyword by reflection.
 */
using System;
using GalraNix.Entity;
using GalraNix.Helper;
using RenreLin.Functions.Parser;

namespace RenreLin.Functions.Parser
{
    /// <summary>
    /// 函数解析器工厂
    /// 根据不同的类型产生各种解析器
    /// </summary>
    public class ParserFactory : Singleton<ParserFactory>
    {
        /// <summary>
        /// Resolves to ParserFactory's own namespace plus "{0}FunctionParser", so "Excel" maps to
        /// RenreLin.Functions.Parser.ExcelFunctionParser.
        /// </summary>
        private readonly string PARSER_CLASS_PREFIX = typeof(ParserFactory).FullName.Substring(0, typeof(ParserFactory).FullName.LastIndexOf(".")) + ".{0}FunctionParser";

        /// <summary>
        /// 创建函数解析器
        /// </summary>
        /// <param name="functionType">函数类型</param>
        /// <returns></returns>
        public ParserBase Create(string functionType)
        {
            ParserBase parserBase = null;
            try
            {
                // Without an assembly name, Type.GetType searches only the calling assembly and
                // the core library; throwOnError makes an unknown keyword raise.
                Type t = Type.GetType(string.Format(PARSER_CLASS_PREFIX, functionType), true);
                parserBase = (ParserBase)Activator.CreateInstance(t);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                // The failure is logged and rethrown as a plain Exception carrying the original
                // exception's text.
                throw new Exception(ex.ToString());
            }
            return parserBase;
        }
    }
}
