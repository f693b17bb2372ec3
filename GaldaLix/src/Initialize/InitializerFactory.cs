/*
 * Creates an initializer from an InitializerType by naming convention. The value is formatted into
 * a class name in this factory's namespace, and RuntimeHelper.IsValidType checks that name against
 * this module's assembly. The type is then resolved and built through its parameterless
 * constructor. When the check fails, Create returns null.
 */
using System.IO;
using System;
using GalraNix.Globals;
using GalraNix.Entity;
using GalraNix.Helper;

namespace GaldaLix.Initialize
{
	/// <summary>
	/// 初始化工厂类
	/// </summary>
	public class InitializerFactory : Singleton<InitializerFactory>
	{
		/// <summary>
		/// 初始化对象协定前缀
		/// </summary>
		private readonly string CELLPARSER_CLASS_PREFIX = typeof(InitializerFactory).FullName.Substring(0, typeof(InitializerFactory).FullName.LastIndexOf(".")) + ".{0}Initializer";

    /// <summary>
    /// 实例化一个初始化对象
    /// </summary>
    /// <param name="initializerType"></param>
    /// <returns></returns>
		public InitializerBase Create(InitializerType initializerType)
		{
			InitializerBase initializer = null;
			// In namespace GaldaLix.Initialize, a value named Authenticate gives
			// "GaldaLix.Initialize.AuthenticateInitializer".
			string className = string.Format(CELLPARSER_CLASS_PREFIX, initializerType);
			string module = typeof(InitializerFactory).Module.Name;
			string assemblyName = Path.GetFileNameWithoutExtension(typeof(InitializerFactory).Module.Name);
			if (RuntimeHelper.IsValidType(Path.GetFileNameWithoutExtension(typeof(InitializerFactory).Module.Name), className))
			{
				// With throwOnError true, an unresolvable name throws here. The cast throws if the
				// type does not derive from InitializerBase.
				Type type = Type.GetType(className, true);
				initializer = (InitializerBase)Activator.CreateInstance(type);
			}
			return initializer;
		}
	}
}
