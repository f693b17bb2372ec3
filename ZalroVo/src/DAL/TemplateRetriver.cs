/*
 * Loads the template list for a module tree and writes it back as nested XML. GetTemplateData
 * picks the config and object paths for the system or user set, seeds a config file that does not
 * exist, and loads entries through INIClass.GetTempleteObj. When IsEdbFileChanged is true after
 * that load, it rewrites the user config through Serialize. Serialize turns the flat BindingType
 * list, linked by ID and ParentID, into Templates and Template elements, using the static _lastPid
 * cursor and Getposterity. GetSortNum and SortNum return the lowest free numeric ID.
 */
namespace ZalroVo.DAL
{
    using LanraVel;
    using ZalroVo.Model.Enum;
    using ZalroVo.Utility;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security;
    using System.Text;

    public class TemplateRetriver
    {
        /// <summary>
        /// Public and static, so every caller shares it; GetTemplateData clears it before the load
        /// and reads it right after.
        /// </summary>
        public static bool IsEdbFileChanged = false;
        private static object lockobj = new object();
        /// <summary>
        /// Parent ID of the generation being written; SerializeBindingTypes moves it down into a
        /// folder and back, and GetSameGeneration filters by it.
        /// </summary>
        private static string _lastPid = "0";

        public static List<BindingType> GetTemplateData(MacroDataType treeType, ETempleteType tempType)
        {
            // Runs before any CsmDefineFloder.TempletePath value below is read.
            CsmDefineFloder.GetConfigDir(treeType);
            List<BindingType> list = null;
            string configPath = null;
            string sourcePath = null;
            // Any other tempType, such as Default, leaves both paths null.
            switch (tempType)
            {
                case ETempleteType.System:
                    configPath = CsmDefineFloder.TempletePath.SysTempleteConfigPath;
                    sourcePath = CsmDefineFloder.TempletePath.SysTempleteObjPath;
                    break;

                case ETempleteType.User:
                    configPath = CsmDefineFloder.TempletePath.UserTempleteConfigPath;
                    sourcePath = CsmDefineFloder.TempletePath.UserTempleteObjPath;
                    break;
            }
            INIClass class2 = new INIClass(configPath);
            // A config file that does not exist is created and seeded with the XML of a single
            // default entry.
            if (!File.Exists(configPath))
            {
                FileStream stream2 = File.Create(configPath);
                stream2.Close();
                stream2.Dispose();
                BindingType type = new BindingType("1", "我的模板", "0", "0", null, "1");
                List<BindingType> bts = new List<BindingType> {
                    type
                };
                File.WriteAllText(configPath, Serialize(bts));
            }
            // Cleared just before the load, so a true value seen below was set during this call
            // and not an earlier one.
            IsEdbFileChanged = false;
            list = class2.GetTempleteObj(sourcePath);
            // The condition reads CsmDefineFloder.TempleteType, not the tempType argument, and the
            // write always targets the user config path.
            if (IsEdbFileChanged && (CsmDefineFloder.TempleteType == ETempleteType.User))
            {
                File.WriteAllText(CsmDefineFloder.TempletePath.UserTempleteConfigPath, Serialize(list));
            }
            return list;
        }

        /// <summary>
        /// Returns the lowest positive ID not in use, or else max+1. IDs 1,2,4 give "3", IDs 1,2,3
        /// give "4", and an empty list gives "1". int.Parse throws on a non-numeric ID.
        /// </summary>
        public static string GetSortNum(List<BindingType> bts)
        {
            List<int> list = new List<int>();
            foreach (BindingType type in bts)
            {
                list.Add(int.Parse(type.ID));
            }
            int num = 0;
            if (list.Count != 0)
            {
                num = list[0];
            }
            foreach (int num2 in list)
            {
                if (num < num2)
                {
                    num = num2;
                }
            }
            for (int i = 1; i <= num; i++)
            {
                if (!list.Contains(i))
                {
                    return i.ToString();
                }
            }
            return (num + 1).ToString();
        }

        /// <summary>
        /// Same search but starting at 0: {1,2} gives 0, {0,1,2} gives 3, and an empty list gives
        /// 0.
        /// </summary>
        public static int SortNum(List<int> ids)
        {
            int num = 0;
            if (ids.Count != 0)
            {
                num = ids[0];
            }
            foreach (int num2 in ids)
            {
                if (num < num2)
                {
                    num = num2;
                }
            }
            for (int i = 0; i <= num; i++)
            {
                if (!ids.Contains(i))
                {
                    return i;
                }
            }
            return (num + 1);
        }

        public static string Serialize(List<BindingType> bts)
        {
            // Resets the shared cursor so the top generation is every entry whose ParentID is "0".
            _lastPid = "0";
            StringBuilder builder = new StringBuilder();
            builder.Append("<Root>");
            builder.Append(SerializeBindingTypes(bts));
            builder.Append("</Root>");
            return builder.ToString();
        }

        /// <summary>
        /// Writes one generation and recurses into folders. Example: folder A (ID 1, parent 0, null
        /// Entity) holds B (ID 2, parent 1, Entity x\b.tpl), which gives &lt;Templates
        /// name="A"&gt;&lt;Template name="B" path="b.tpl"/&gt;&lt;/Templates&gt;.
        /// </summary>
        private static string SerializeBindingTypes(List<BindingType> bts)
        {
            StringBuilder builder = new StringBuilder();
            // The generation is fixed before the loop, so cursor changes inside the loop do not
            // change which siblings are visited.
            List<BindingType> sameGeneration = GetSameGeneration(bts);
            foreach (BindingType type in sameGeneration)
            {
                // A null Entity marks a folder. Moving the cursor to the folder's ID makes it
                // differ from the folder's ParentID and sends the folder to the else branch. A
                // leaf leaves the cursor equal to its ParentID.
                if (type.Entity == null)
                {
                    _lastPid = type.ID;
                }
                if (_lastPid == type.ParentID)
                {
                    string str = null;
                    str = ((type.Entity == null) ? "" : type.Entity.ToString());
                    // Keeps only the text after the last backslash or slash, so dir\a.tpl or dir/a.tpl
                    // becomes a.tpl. With neither LastIndexOfAny gives -1 and the whole string stays; a
                    // null Entity gives "".
                    int length = str.LastIndexOfAny(new[] { '\\', '/' }) + 1;
                    str = str.Substring(length);
                    builder.Append("<Template name=\"");
                    builder.Append(SecurityElement.Escape(type.Name) + "\"");
                    builder.Append(" path=\"");
                    builder.Append(str + "\"/>");
                }
                else
                {
                    builder.Append("<Templates name=\"");
                    builder.Append(SecurityElement.Escape(type.Name));
                    builder.Append("\">");
                    // The recursive call sees the cursor at this folder's ID, so its
                    // GetSameGeneration picks only the direct children from the descendants.
                    builder.Append(SerializeBindingTypes(Getposterity(type, bts)));
                    builder.Append("</Templates>");
                    // Restores the cursor to this generation's parent so the next sibling is
                    // tested against it.
                    _lastPid = type.ParentID;
                }
            }
            return builder.ToString();
        }

        private static List<BindingType> GetSameGeneration(List<BindingType> bts)
        {
            List<BindingType> list = new List<BindingType>();
            foreach (BindingType type in bts)
            {
                if (type.ParentID == _lastPid)
                {
                    list.Add(type);
                }
            }
            return list;
        }

        /// <summary>
        /// Depth-first list of the descendants of parent: each direct child, followed at once by
        /// the descendants of any child whose Entity is null.
        /// </summary>
        public static List<BindingType> Getposterity(BindingType parent, List<BindingType> bts)
        {
            List<BindingType> list = new List<BindingType>();
            foreach (BindingType type in bts)
            {
                if (type.ParentID != parent.ID)
                {
                    continue;
                }
                list.Add(type);
                if (type.Entity == null)
                {
                    list.AddRange(Getposterity(type, bts));
                }
            }
            return list;
        }
    }
}
