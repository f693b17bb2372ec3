/*
 * Builds, once per process in the static constructor, a lookup from each MenuEnum member name to
 * its Description attribute text, using the member name when no description is present. The helper
 * finds a value's description by scanning the enum's public fields for the one named like the
 * value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace TalvaTix.CommandBars
{
    /// <summary>
    ///  菜单相关
    /// </summary>
    public  class Menus
    {
        /// <summary>
        /// Keyed by enum member name and filled before any use by the static constructor.
        /// </summary>
        public static Dictionary<string, string> menus;

        static Menus()
        {
            menus = new Dictionary<string, string>();

            string[] list = Enum.GetNames(typeof(MenuEnum));
            foreach (string name in list)
            {
                MenuEnum menu = (MenuEnum)Enum.Parse(typeof(MenuEnum),name);
                menus.Add(name, GetEnumDescription(menu));
            }

        }
        /// <summary>

        /// 获取枚举类子项描述信息

        /// </summary>

        /// <param name="e">枚举类子项</param>

        /// <returns></returns>

        private static string GetEnumDescription(object e)
        {
            FieldInfo[] fieldinfos = e.GetType().GetFields();
            Type type = e.GetType();
            foreach (FieldInfo field in fieldinfos)
            {
                // A value that prints as several names, such as a combined flags value, matches no
                // field and falls through to the name fallback.
                if (field.Name == e.ToString())
                {
                    object[] objs = field.GetCustomAttributes(true);
                    foreach (Attribute attr in objs)
                    {
                        DescriptionAttribute descAttr = attr as DescriptionAttribute;
                        if (descAttr != null)
                            return descAttr.Description;
                    }
                }
            }
            return e.ToString();
        }
        
        
    }
}
