// Stand-in for Excel's worksheet-function add-ins (automation add-ins and XLL libraries): the public methods of a
// registered class are worksheet functions, called by name (case-insensitive) with the cell arguments as they are, a
// one-cell reference as the cell's value (as Excel hands it to a function that takes values) and a larger one as its Range;
// an omitted or missing trailing argument comes as an ExcelMissing object, as the XLL bridge passes it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    /// <summary>An omitted worksheet-function argument (the add-in code checks the type's name).</summary>
    public sealed class ExcelMissing
    {
        public static readonly ExcelMissing Value = new ExcelMissing();
    }

    public sealed class UdfLibrary
    {
        readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        /// <summary>Loads the libraries of the registry; one that cannot be loaded is reported and skipped.</summary>
        public UdfLibrary(ComRegistry registry, Action<string> report)
        {
            foreach (var lib in registry.FunctionLibraries)
            {
                try
                {
                    Type t = Assembly.Load(lib.Value).GetType(lib.Key, true);
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if (!m.IsSpecialName && !methods.ContainsKey(m.Name)) methods[m.Name] = m;
                }
                catch (Exception ex) { report("函数库 " + lib.Key + " 未能加载: " + ex.Message); }
            }
        }

        public bool Has(string name) { return methods.ContainsKey(name); }

        public object Call(string name, object[] args)
        {
            MethodInfo m = methods[name];
            ParameterInfo[] ps = m.GetParameters();
            if (args.Length > ps.Length) return -2146826273; // #VALUE!: too many arguments
            var call = new object[ps.Length];
            for (int i = 0; i < args.Length; i++)
                if (args[i] is Range && ((Range)args[i]).Count == 1) args[i] = ((Range)args[i]).Value2;
            for (int i = 0; i < ps.Length; i++)
                call[i] = i < args.Length && args[i] != Type.Missing && args[i] != null ? args[i] : ExcelMissing.Value;
            object target = null;
            if (!m.IsStatic && !instances.TryGetValue(m.DeclaringType, out target))
                instances[m.DeclaringType] = target = Activator.CreateInstance(m.DeclaringType);
            object result = m.Invoke(target, call);
            return result is decimal ? Convert.ToDouble(result) : result;
        }
    }
}
