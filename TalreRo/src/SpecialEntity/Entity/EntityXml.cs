using System;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// 布局XML到实体: fills the simple properties of an entity (string, number, bool, enum, date) from the node's
    /// attributes and from child elements of the same name; the entities' Deserialize(XmlNode) rest on it.
    /// </summary>
    internal static class EntityXml
    {
        public static void Fill(object target, XmlNode node)
        {
            if (target == null || node == null) return;
            if (node.Attributes != null)
                foreach (XmlAttribute a in node.Attributes) Set(target, a.Name, a.Value);
            foreach (XmlNode child in node.ChildNodes)
                if (child.NodeType == XmlNodeType.Element && (!child.HasChildNodes || (child.ChildNodes.Count == 1 && child.FirstChild.NodeType == XmlNodeType.Text)))
                    Set(target, child.Name, child.InnerText);
        }

        public static bool Set(object target, string name, string text)
        {
            PropertyInfo p = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            FieldInfo f = p == null ? target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance) : null;
            Type t = p != null ? p.PropertyType : f != null ? f.FieldType : null;
            if (t == null || (p != null && !p.CanWrite)) return false;
            object v = Convert(text, t);
            // Only simple members take text; an element standing for a nested object leaves the member as it is.
            if (v == null && (t.IsValueType || (t != typeof(string) && t != typeof(object)))) return false;
            if (p != null) p.SetValue(target, v, null); else f.SetValue(target, v);
            return true;
        }

        public static object Convert(string text, Type t)
        {
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            if (u == typeof(string) || u == typeof(object)) return text;
            if (string.IsNullOrEmpty(text)) return null;
            if (u.IsEnum) return Enum.IsDefined(u, text) || char.IsDigit(text[0]) ? Enum.Parse(u, text, true) : null;
            if (u == typeof(bool)) return text.Trim().ToLowerInvariant() == "true" || text.Trim() == "1";
            if (u == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture);
            if (u.IsPrimitive || u == typeof(decimal)) return System.Convert.ChangeType(text, u, CultureInfo.InvariantCulture);
            return null;
        }
    }
}
