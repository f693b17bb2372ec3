/*
 * Collects process-wide helpers: the folder of the executing assembly, a root folder derived from
 * the assembly's code base, the name of the calling property taken from the stack trace, a shared
 * random-number source, and reflection checks over a loaded assembly's types. Both path properties
 * compute their value on first read and cache it in a static field.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;

namespace GalraNix.Helper
{
    public sealed class RuntimeHelper
    {
        private static string _currentApplicationPath;

        public static string CurrentApplicationPath
        {
            get
            {
                // Null or empty means not yet computed, so assigning an empty string through the
                // setter makes the next read recompute it.
                if (string.IsNullOrEmpty(_currentApplicationPath))
                    _currentApplicationPath = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
                return _currentApplicationPath;
            }
            set { _currentApplicationPath = value; }
        }

        /// <summary>
        /// 返回站点根路径
        /// </summary>
        /// <returns></returns>
        public static string MapRootPath()
        {
            return RootPath;
        }
        /// <summary>
        /// 返回web站点file路径
        /// </summary>
        /// <param name="partialPath"></param>
        /// <returns></returns>
        public static string MapRootPath(string partialPath)
        {
            // Path.Combine returns partialPath unchanged when it is rooted, so an absolute
            // argument bypasses RootPath.
            return Path.Combine(RootPath, partialPath);
        }

        private static string _RootPath;
        /// <summary>
        /// 返回根路径
        /// </summary>
        public static string RootPath
        {
            get
            {
                //实例化一个指向当前运行进程所在文件夹的DirectoryInfo对象，传入的参数由和reflector得到的程序集的code base属性构成。
                if (string.IsNullOrEmpty(_RootPath))
                {
                    DirectoryInfo IN = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase.Substring(8)));
                    //获取"bin"文件夹的路径节点位置
                    string fullName = IN.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    // For C:\app\bin\Debug the separator-terminated text is "C:\app\bin\Debug\",
                    // pos is 6 and the root becomes "C:\app\".
                    int pos = fullName.IndexOf(Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
                    // Everything before the first "bin" folder is kept; if the path contains no "bin"
                    // folder, the whole directory path is used.
                    _RootPath = pos < 0 ? fullName : fullName.Substring(0, pos + 1);
                }
                return _RootPath;
            }
        }

        /// <summary>
        /// 你的属性函数以"get_"开头  
        /// 利用该函数通过反射直接获取属性值时，不再需要硬编码获取属性的名称，
        /// 同时因为属性名称的不能随意更改，
        /// 所以即使通过反射和"get_"属性名称的方式获取时仍然不存在触发属性名称变更的问题
        /// </summary>
        public static string GetPropertyName()
        {
            // Frame 0 is GetPropertyName(int), frame 1 this overload and frame 2 its caller; when
            // that caller is a property getter such as get_Name, the result is "Name".
            return GetPropertyName(2);
        }

        public static string GetPropertyName(int callStackStep)
        {
            // Substring(4) drops the four-character "get_" prefix without checking it, so any
            // method name shorter than four characters throws.
            return new StackTrace().GetFrame(callStackStep).GetMethod().Name.Substring(4);
        }

        public static int Random(int maxValue)
        {
            // maxValue is exclusive, so Random(10) returns 0 to 9; the two-argument form includes
            // minValue and excludes maxValue.
            return R.Next(maxValue);
        }

        public static int Random(int minValue, int maxValue)
        {
            return R.Next(minValue, maxValue);
        }

        /// <summary>
        /// 通过反射获取方法，并指定其参数
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="methodName">方法名 如“Clone”</param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static T InvokeMethod<T>(string methodName, params object[] parameters)
        {
            Assembly assembly = Assembly.Load("");
            Type type = assembly.GetType("");
            object instance = assembly.CreateInstance("");
            MethodInfo method = type.GetMethod(methodName);

            return (T)method.Invoke(instance, parameters);
        }

        /// <summary>
        /// 判断是否是有效类型
        /// </summary>
        /// <param name="assemblyString">程序集</param>
        /// <param name="typeName">类型名称</param>
        /// <returns></returns>
        public static bool IsValidType(string assemblyString, string typeName)
        {
            // Loads every type of the assembly and compares full names case-insensitively;
            // GetTypes throws ReflectionTypeLoadException when some type cannot be loaded.
            Type[] types = Assembly.Load(assemblyString).GetTypes();

            foreach (Type type in types)
            {
                if (string.Compare(type.FullName, typeName, true) == 0)
                    return true;
            }

            return false;
        }

        public static bool IsSubClassOf(string assemblyString, Type baseType)
        {
            Type[] types = Assembly.Load(assemblyString).GetTypes();

            foreach (Type type in types)
            {
                // Only the direct base type is compared, so a type two levels below baseType does
                // not count; the result is true if any single type in the assembly qualifies.
                if (type.BaseType == baseType)
                    return true;
            }

            return false;
        }

        private static Random R
        {
            // One Random instance is created lazily and shared by both Random overloads.
            get { return _r ?? (_r = new Random()); }
        }

        private static Random _r;
    }
}
