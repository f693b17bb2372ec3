using System;
using System.Globalization;
using System.Reflection;
using LanraVel;

namespace LordeRex
{
    /// <summary>
    /// 工具方法取值：参数默认值为 "命名空间.类名.方法名" 或 "命名空间.类名.方法名(参数,...)" 时调用该静态方法取值
    /// </summary>
    public class GetMethodInfo
    {
        /// <summary>
        /// 调用默认值所指的工具方法并返回其结果；不是工具方法（如具体日期、数值、找不到的类或方法）时原样返回
        /// </summary>
        /// <param name="methodFullName">如 LordeRex.TimeParameter.GetLastYear 或 LordeRex.TimeParameter.GetLastTradingDateBeforeEnd(0)</param>
        public static string GetToolsMethodValue(string methodFullName)
        {
            if (string.IsNullOrEmpty(methodFullName))
            {
                return methodFullName;
            }
            string name = methodFullName.Trim();
            string[] args = new string[0];
            int open = name.IndexOf('(');
            if (open > 0)
            {
                if (!name.EndsWith(")"))
                {
                    return methodFullName;
                }
                string argText = name.Substring(open + 1, name.Length - open - 2).Trim();
                args = argText.Length == 0 ? new string[0] : argText.Split(',');
                name = name.Substring(0, open).Trim();
            }
            int dot = name.LastIndexOf('.');
            if (dot <= 0)
            {
                return methodFullName;
            }
            Type type = FindType(name.Substring(0, dot));
            if (type == null)
            {
                return methodFullName;
            }
            string methodName = name.Substring(dot + 1);
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                ParameterInfo[] ps = method.GetParameters();
                if (method.Name != methodName || ps.Length != args.Length)
                {
                    continue;
                }
                try
                {
                    object[] values = new object[ps.Length];
                    for (int i = 0; i < ps.Length; i++)
                    {
                        values[i] = Convert.ChangeType(args[i].Trim().Trim('"', '\''), ps[i].ParameterType, CultureInfo.InvariantCulture);
                    }
                    object result = method.Invoke(null, values);
                    return result == null ? null : Convert.ToString(result, CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    LogWriter.Write("工具方法取值失败：" + methodFullName, ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
                    return methodFullName;
                }
            }
            return methodFullName;
        }

        private static Type FindType(string typeName)
        {
            Type type = typeof(GetMethodInfo).Assembly.GetType(typeName);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
