/*
 * Builds initializers through reflection by formatting an InitializerType value into a class name
 * in this factory's namespace. It checks that name against this module and instantiates it with
 * its parameterless constructor; when the check fails, Create returns null.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using GaldaLix.Initialize;
using GalraNix.Entity;
using GalraNix.Globals;
using GalraNix.Helper;

namespace RenreLin.Initialize
{
    public class ExcelInitializerFactory : Singleton<ExcelInitializerFactory>
    {
        #region . Constructor .

        public ExcelInitializerFactory() {}

        #endregion

        /// <summary>
        /// 创建初始化器
        /// </summary>
        /// <param name="initializerType">初始化器类型</param>
        public InitializerBase Create(InitializerType initializerType)
        {
            // For example, the value Castle becomes RenreLin.Initialize.CastleInitializer.
            string complexType = string.Format(CELLPARSER_CLASS_PREFIX, initializerType);
            // The check is given this module's file name without its extension; the type is loaded
            // only when the check accepts complexType.
            if (RuntimeHelper.IsValidType(Path.GetFileNameWithoutExtension(
                typeof(ExcelInitializerFactory).Module.Name), complexType))
            {
                // throwOnError is true, so a name the check accepted but the runtime cannot
                // resolve throws rather than giving null. CreateInstance needs a public
                // parameterless constructor.
                Type type = System.Type.GetType(complexType, true);
                InitializerBase instance = (InitializerBase)
                    Activator.CreateInstance(type);
                return instance;
            }

            return null;
        }
       /// <summary>
       /// The factory's FullName up to its last dot, which is its namespace, followed by
       /// ".{0}Initializer".
       /// </summary>
       private readonly string CELLPARSER_CLASS_PREFIX = typeof(ExcelInitializerFactory).FullName.Substring(0, 
               typeof(ExcelInitializerFactory).FullName.LastIndexOf(".")) + ".{0}Initializer";
    }
}
