/*
 * Converts between enum values, member names and Description texts, backed by a per-type cache
 * that maps each value to its name and description. GetCachedDictionary builds each map once.
 * GetDescription, GetNameOrDescription and GetEnumValue search that map. Enum2String, Int2Enum and
 * Object2Enum call System.Enum directly and fall back to null or to a default value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace ZenraBex
{
    public static class EnumHelper
    {
        // 缓存存放
        private static readonly Dictionary<Type, Dictionary<int, KeyValuePair<string, string>>> dict = new Dictionary<Type, Dictionary<int, KeyValuePair<string, string>>>();

        /// <summary>
        /// 该字典的KeyValuePair.Key为enum名称，KeyValuePair.Value为Description 描述
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Dictionary<int, KeyValuePair<string, string>> GetCachedDictionary(Type type)
        {
            Dictionary<int, KeyValuePair<string, string>> res;
            // Only enum types are built and cached. A non-enum type returns null.
            if (!dict.TryGetValue(type, out res) && type.IsEnum)
            {
                // An enum's members are its public static fields, so this yields one field per
                // member name.
                FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
                res = new Dictionary<int, KeyValuePair<string, string>>();
                string des = string.Empty;
                object[] attrs = null;
                DescriptionAttribute attr = null;
                foreach (FieldInfo field in fields)
                {
                    attrs = field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (attrs != null && attrs.Length > 0)
                    {
                        attr = (DescriptionAttribute)attrs[0];
                        des = attr.Description;
                    }
                    else
                    {
                        // Without a Description attribute, the member name serves as the
                        // description.
                        des = field.Name;
                    }
                    // Keys are the member values as int, so two names sharing one value make Add
                    // throw.
                    res.Add((int)Enum.Parse(type, field.Name), new KeyValuePair<string, string>(field.Name, des));
                }
                dict[type] = res;
            }
            return res;
        }

        public static string GetDescription(Type type, string fieldName)
        {
            // The name itself is returned when no member matches. type must be an enum, because a
            // null map cannot be enumerated.
            string res = fieldName;
            Dictionary<int, KeyValuePair<string, string>> map = GetCachedDictionary(type);

            foreach (KeyValuePair<string, string> kvp in map.Values)
            {
                // Names are compared without regard to case.
                if (string.Equals(kvp.Key, fieldName, StringComparison.CurrentCultureIgnoreCase))
                {
                    res = kvp.Value;
                    break;
                }
            }
            return res;
        }

        public static string GetNameOrDescription(object enumValue, bool isDesc)
        {
            string res = null;
            Type type = enumValue.GetType();
            Dictionary<int, KeyValuePair<string, string>> map = GetCachedDictionary(type);
            KeyValuePair<string, string> value;
            // Unboxing to int requires an enum whose underlying type is int. A value with no
            // defined member gives null.
            int v = (int)enumValue;
            if (map != null && map.TryGetValue(v, out value))
            {
                if (isDesc)
                {
                    res = value.Value;
                }
                else
                {
                    res = value.Key;
                }
            }
            return res;
        }

        public static T GetEnumValue<T>(string fieldName) where T : struct
        {
            // default(T) is the enum's zero value, and it is returned when no name matches.
            T res = default(T);
            Type type = typeof(T);
            Dictionary<int, KeyValuePair<string, string>> map = GetCachedDictionary(type);
            if (map != null)
            {
                KeyValuePair<string, string> kvp;
                foreach (int v in map.Keys)
                {
                    kvp = map[v];
                    // Names are compared without regard to case.
                    if (string.Equals(kvp.Key, fieldName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        res = (T)Enum.ToObject(type, v);
                        break;
                    }
                }
            }
            return res;
        }

        public static string Enum2String<T>(T value) where T : struct
        {
            // Enum.GetName returns null for a value that has no member.
            return Enum.GetName(typeof(T), value);
        }

        public static T Int2Enum<T>(int value) where T : struct
        {
            Type egType = typeof(T);
            // An undefined number such as 99 gives default(T), the zero value, instead of an
            // out-of-range enum.
            if (Enum.IsDefined(egType, value))
            {
                return (T)Enum.ToObject(egType, value);
            }
            return default(T);
        }

        public static T Object2Enum<T>(object value, T defaultValue) where T : struct
        {
            T res = defaultValue;
            if (value != null)
            {
                try
                {
                    Type egType = typeof(T);
                    // Enum.Parse accepts a member name, case-sensitively, or a numeric string, and
                    // a numeric string gives that value even without a defined member. An unknown
                    // name or a parse error falls back to defaultValue, as does a null value.
                    res = (T)Enum.Parse(egType, value.ToString());
                }
                catch
                {
                    res = defaultValue;
                }
            }

            return res;
        }
    }
}
