/*
 * Static helpers for locating the add-in on disk, reading the current property name from the call
 * stack, drawing random numbers and inspecting assemblies by reflection. CurrentApplicationPath
 * and RootPath are computed lazily from the executing assembly and cached in static fields, and
 * MapRootPath builds on RootPath. The random helpers share one lazily created Random. The assembly
 * checks load the named assembly and scan all of its types.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace GalraNix.Helper
{
    public sealed class RuntimeHelper
    {
        #region 手动定位应用程序目录路径

        private static string _currentApplicationPath;

        /// <summary>
        /// 手动定位应用程序目录路径
        /// </summary>
        public static string CurrentApplicationPath
        {
            get
            {
                // A null or empty value, including one assigned through the setter, makes the next
                // read recompute the directory of the executing assembly's file.
                if (String.IsNullOrEmpty(_currentApplicationPath))
                {
                    _currentApplicationPath = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
                }
                return _currentApplicationPath;
            }
            set
            {
                _currentApplicationPath = value;
            }
        }
        #endregion

        #region 获取当前应用程序根路径

        /// <summary>
        /// 获取当前应用程序根路径
        /// </summary>
        /// <returns></returns>
        public static string MapRootPath()
        {
            return RootPath;
        }

        /// <summary>
        /// 获取当前应用程序根路径下某目录或文件绝对路径
        /// </summary>
        /// <param name="partialPath"></param>
        /// <returns></returns>
        public static string MapRootPath(string partialPath)
        {
            // RootPath already ends with a separator, so Combine adds none; a rooted partialPath
            // such as C:\Data makes Combine return it unchanged.
            return Path.Combine(RootPath, partialPath);
        }

        private static string _RootPath;

        /// <summary>
        /// 当前应用程序根路径
        /// </summary>
        public static string RootPath
        {
            get
            {
                // Computed on first read only; there is no setter, so the value stays fixed for
                // the rest of the AppDomain.
                if (string.IsNullOrEmpty(_RootPath))
                {
                    // CodeBase is a URI, so it goes through Uri.LocalPath to become a file path
                    // before its directory is taken.
                    DirectoryInfo currentDir = new DirectoryInfo(Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath));
                    // As installed the add-in sits in <root>\bin\ (C:\App\bin gives C:\App\); elsewhere its own folder
                    // is the root (the build copies Config\ beside it), as for AppHost's AppDir.
                    _RootPath = (currentDir.Name.Equals("bin", StringComparison.OrdinalIgnoreCase) ? currentDir.Parent : currentDir).FullName + Path.DirectorySeparatorChar;
                }
                return _RootPath;
            }
        }
        #endregion 

        #region 获取当前访问属性名称

        /// <summary>
        /// 获取当前访问属性名称
        /// </summary>
        /// <returns></returns>
        public static string GetPropertyName()
        {
            // Step 2 skips the int overload (frame 0) and this method (frame 1), so it lands on
            // the method that called GetPropertyName(), such as a property accessor.
            return GetPropertyName(2);
        }

        /// <summary>
        /// 通过参数控制获取指定层级的当前属性名称
        /// </summary>
        /// <returns></returns>
        public static string GetPropertyName(int callStackStep)
        {
            StackTrace ss = new StackTrace();
            string methodName = ss.GetFrame(callStackStep).GetMethod().Name;
            // Drops the first four characters, so a getter named get_Price yields Price; a method
            // name shorter than four characters throws ArgumentOutOfRangeException.
            return methodName.Substring(4);
        }
        #endregion 

        #region 获取随机数

        private static Random _r;

        /// <summary>
        /// 获取随机数据实例
        /// </summary>
        private static Random R
        {
            // Created on first use and then reused, so successive calls draw from one sequence
            // rather than from a freshly seeded instance each time.
            get { return _r ?? (_r = new Random()); }
        }

        /// <summary>
        /// 返回一定范围内的随机数
        /// </summary>
        /// <param name="maxValue">最大值</param>
        /// <returns>随机数</returns>
        public static int Random(int maxValue)
        {
            // Returns 0 up to maxValue - 1; maxValue 0 returns 0, and a negative maxValue throws
            // ArgumentOutOfRangeException.
            return R.Next(maxValue);
        }

        /// <summary>
        /// 返回一定范围内的随机数
        /// </summary>
        /// <param name="minValue">最小值</param>
        /// <param name="maxValue">最大值</param>
        /// <returns></returns>
        public static int Random(int minValue, int maxValue)
        {
            // The upper bound is exclusive: Random(1, 7) gives 1 through 6. Equal bounds return
            // minValue, and minValue greater than maxValue throws.
            return R.Next(minValue, maxValue);
        }
        #endregion 

        #region 反射执行方法

        /// <summary>
        /// 反射执行方法
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        /// <param name="methodName">方法名称</param>
        /// <param name="parameters">执行方法参数</param>
        /// <returns>执行结果</returns>
        public static T InvokeMethod<T>(string methodName, params object[] parameters)
        {
            Assembly ds = Assembly.Load("");
            Type t = ds.GetType("");
            object o = ds.CreateInstance("");
            MethodInfo mi = t.GetMethod(methodName);
            return (T)mi.Invoke(o, parameters);
        }
        #endregion 

        #region 编程序集类型验证

        /// <summary>
        /// 判断类型是否满足指定类型
        /// </summary>
        /// <param name="assemblyString"></param>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public static bool IsValidType(string assemblyString, string typeName)
        {
            // Assembly.Load resolves an assembly name, not a file path, and throws if the assembly
            // cannot be found.
            Assembly ds = Assembly.Load(assemblyString);
            Type[] types = ds.GetTypes();
            foreach (Type item in types)
            {
                // Full names are compared ignoring case, so "galranix.helper.extension" matches
                // GalraNix.Helper.Extension; the first match returns true.
                if (string.Compare(item.FullName, typeName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion 

        #region 判断是否为指定类型子类

        /// <summary>
        /// 判断是否为指定类型子类
        /// </summary>
        /// <param name="assemblyString"></param>
        /// <param name="baseType"></param>
        /// <returns></returns>
        public static bool IsSubClassOf(string assemblyString, Type baseType)
        {
            Assembly ds = Assembly.Load(assemblyString);
            Type[] types = ds.GetTypes();
            foreach (Type item in types)
            {
                // Only the direct base type is compared, so a class that derives from a subclass
                // of baseType does not count.
                if (item.BaseType == baseType)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion 
    }
}
