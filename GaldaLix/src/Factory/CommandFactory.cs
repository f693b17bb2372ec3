using System.Reflection;
using GalraNix.Globals;
using GalraNix.Entity;
using EmOfficeInterface;

namespace GaldaLix.Factory
{
    public class CommandFactory : Singleton<CommandFactory>
    {
        /// <summary>
        /// 业务类程序集
        /// </summary>
        private const string ICOMMAND_ASSEMBLY = "RenreLin";
        /// <summary>
        /// 业务类程序集前缀
        /// </summary>
        private const string ICOMMAND_PREFIX = "RenreLin.Command.{1}";

        /// <summary>
        /// Builds the type name from the command value's text; for command Y it loads assembly
        /// "RenreLin" (the add-in's business assembly) and type "RenreLin.Command.Y".
        /// </summary>
        public T Create<T>(OfficeProduct product, BLLCommandType commandtype) 
        {
            string typeName = string.Format(ICOMMAND_PREFIX, product, commandtype);
            string assemblyString = string.Format(ICOMMAND_ASSEMBLY, product);
            // CreateInstance returns null for an unknown type name, and the cast then yields null
            // for reference T; a missing assembly throws from Assembly.Load.
            object obj = Assembly.Load(assemblyString).CreateInstance(typeName);
            return (T)obj;
        }
    }
}
