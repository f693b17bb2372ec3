// Stand-in for Excel's use of the Windows COM registry: finds the class registered under a ProgId (from ComRegistry.xml
// beside the exe, as regasm would have registered it) and creates it, as Excel does for COM add-ins, task-pane controls
// and RTD servers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace ExcelHost
{
    public sealed class ComRegistry
    {
        readonly List<KeyValuePair<string, string>> classes = new List<KeyValuePair<string, string>>();

        /// <summary>The COM add-ins to load at start (ProgIds).</summary>
        public readonly List<string> AddIns = new List<string>();

        /// <summary>Worksheet-function libraries (automation / XLL add-ins): classes whose public methods are worksheet functions.</summary>
        public readonly List<KeyValuePair<string, string>> FunctionLibraries = new List<KeyValuePair<string, string>>();

        public ComRegistry(string file)
        {
            if (!File.Exists(file)) return;
            XDocument doc = XDocument.Load(file);
            foreach (XElement e in doc.Root.Elements("Class"))
                classes.Add(new KeyValuePair<string, string>((string)e.Attribute("progId"), (string)e.Attribute("assembly")));
            foreach (XElement e in doc.Root.Elements("AddIn"))
                AddIns.Add((string)e.Attribute("progId"));
            foreach (XElement e in doc.Root.Elements("Functions"))
                FunctionLibraries.Add(new KeyValuePair<string, string>((string)e.Attribute("type"), (string)e.Attribute("assembly")));
        }

        public static ComRegistry Default()
        {
            return new ComRegistry(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ComRegistry.xml"));
        }

        /// <summary>The class registered under progId; throws COMException (REGDB_E_CLASSNOTREG) when there is none.</summary>
        public Type Find(string progId)
        {
            foreach (var row in classes)
            {
                bool match = row.Key.EndsWith("*") ? progId.StartsWith(row.Key.TrimEnd('*'), StringComparison.OrdinalIgnoreCase)
                    : string.Equals(row.Key, progId, StringComparison.OrdinalIgnoreCase);
                if (!match) continue;
                Assembly asm;
                try { asm = Assembly.Load(row.Value); }
                catch (Exception ex) { throw new COMException("Class not registered: " + progId + " (" + ex.Message + ")", unchecked((int)0x80040154)); }
                Type t = FindIn(asm, progId);
                if (t != null) return t;
            }
            throw new COMException("Class not registered: " + progId, unchecked((int)0x80040154));
        }

        static Type FindIn(Assembly asm, string progId)
        {
            Type[] types;
            try { types = asm.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
            foreach (Type t in types)
            {
                var attr = t.GetCustomAttributes(typeof(ProgIdAttribute), false).OfType<ProgIdAttribute>().FirstOrDefault();
                if (attr != null ? string.Equals(attr.Value, progId, StringComparison.OrdinalIgnoreCase)
                    : string.Equals(t.FullName, progId, StringComparison.OrdinalIgnoreCase))
                    return t;
            }
            return null;
        }

        /// <summary>CoCreateInstance by ProgId.</summary>
        public object Create(string progId)
        {
            return Activator.CreateInstance(Find(progId));
        }
    }
}
