/*
 * Turns a function name into a cell parser by reflection. It builds a type name inside this
 * class's namespace, asks RuntimeHelper.IsValidType whether this module holds that type, and
 * creates an instance only then, returning null otherwise.
 */
using System;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;
using System.Reflection;
using System.IO;

namespace RenreLin.CellParser
{
    public class CellParserFactory : Singleton<CellParserFactory>
    {

        private readonly string CELLPARSER_CLASS_PREFIX = typeof(CellParserFactory).FullName.Substring(0, typeof(CellParserFactory).FullName.LastIndexOf("."))
                        + ".CellParser";


        public CellParserBase Create(string functionName)
        {
            // Example: Create("sum") looks for RenreLin.CellParser.CellParserSUM.
            string assemblyQualifiedName = CELLPARSER_CLASS_PREFIX + functionName.ToUpper();
            if (RuntimeHelper.IsValidType(Path.GetFileNameWithoutExtension(typeof(CellParserFactory).Module.Name), assemblyQualifiedName))
            {
                Type type = Type.GetType(assemblyQualifiedName, true);
                return (CellParserBase)Activator.CreateInstance(type);
            }
            return null;
        }
    }
}
