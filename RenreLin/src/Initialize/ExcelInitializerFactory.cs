/*
 * Creates initializers by reflection. The InitializerType value is formatted into a type name in
 * the factory's own namespace, and RuntimeHelper.IsValidType checks it against the module name
 * without its extension. If the check passes, the type is instantiated through its parameterless
 * constructor; otherwise Create returns null instead of throwing.
 */
using System;
using System.Reflection;
using System.IO;

using GalraNix.Helper;
using GalraNix.Globals;
using GaldaLix.Initialize;
using GalraNix.Entity;


namespace RenreLin.Initialize
{
    public class ExcelInitializerFactory : Singleton<ExcelInitializerFactory>
    {
        /// <summary>
        /// Expands to the factory's own namespace plus "{0}Initializer", so enum value X maps to
        /// RenreLin.Initialize.XInitializer.
        /// </summary>
        private readonly string CELLPARSER_CLASS_PREFIX = typeof(ExcelInitializerFactory).FullName.Substring(0, typeof(ExcelInitializerFactory).FullName.LastIndexOf("."))
             + ".{0}Initializer";
        public InitializerBase Create(InitializerType initializerType)
        {
            string typeName = string.Format(CELLPARSER_CLASS_PREFIX, initializerType);
            if (RuntimeHelper.IsValidType(System.IO.Path.GetFileNameWithoutExtension(typeof(ExcelInitializerFactory).Module.Name), typeName))
            {
                // The name has no assembly qualifier, so Type.GetType searches only the calling
                // assembly and mscorlib, and with throwOnError true it throws if the type is not
                // found there. The cast throws InvalidCastException for a type not derived from
                // InitializerBase.
                Type type = Type.GetType(typeName, true);
                return (InitializerBase)Activator.CreateInstance(type);
            }
            return null;
        }
    }
}
