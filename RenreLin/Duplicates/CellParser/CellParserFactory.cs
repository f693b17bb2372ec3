/*
 * Creates a CellParserBase subclass by function name through reflection, after checking that the
 * type exists in this assembly's module; returns null when it does not.
 */
using System;
using System.IO;
using GalraNix.Entity;
using GalraNix.Helper;

namespace RenreLin.CellParser
{
    public class CellParserFactory : Singleton<CellParserFactory>
    {
        /// <summary>
        /// Prefix is this class's namespace plus "CellParser"; for example, function sws resolves
        /// to RenreLin.CellParser.CellParserSWS.
        /// </summary>
        readonly string CELLPARSER_CLASS_PREFIX = typeof(CellParserFactory).FullName.Substring(0, typeof(CellParserFactory).FullName.LastIndexOf(".")) + ".CellParser";

        public CellParserBase Create(string functionName)
        {
            Type type;
            // The name is upper-cased, so sws and SWS both map to CellParserSWS.
            string typename = CELLPARSER_CLASS_PREFIX + functionName.ToUpper();
            if (RuntimeHelper.IsValidType(Path.GetFileNameWithoutExtension(typeof(CellParserFactory).Module.Name), typename))
            {
                // GetType is told to throw, so a name that passed the check but cannot be loaded
                // raises an exception.
                type = Type.GetType(typename, true);
                CellParserBase instance = (CellParserBase)Activator.CreateInstance(type);
                return instance;
            }
            return null;
        }
    }
}
