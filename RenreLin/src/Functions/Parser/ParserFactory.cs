/*
 * Creates a ParserBase by reflection from a name placed into this namespace's {0}FunctionParser
 * pattern, so "Sum" maps to RenreLin.Functions.Parser.SumFunctionParser.
 */
using System;
using GalraNix.Entity;
using GalraNix.Helper;

namespace RenreLin.Functions.Parser
{
    public class ParserFactory : Singleton<ParserFactory>
    {
        private readonly string PARSER_CLASS_PREFIX = typeof(ParserFactory).FullName.Substring(0, typeof(ParserFactory).FullName.LastIndexOf("."))
                        + ".{0}FunctionParser";

        public ParserBase Create(string functionType)
        {
            ParserBase result = null;
            try
            {
                Type type;
                type = Type.GetType(string.Format(PARSER_CLASS_PREFIX, functionType), true);
                result = (ParserBase)Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                // Any lookup or construction failure is logged, then rethrown as a plain Exception
                // whose message is the original's full text, so the original exception type is
                // lost.
                LogHelper.Error(ex);
                throw new Exception(ex.ToString());
            }
            return result;
        }
    }
}
