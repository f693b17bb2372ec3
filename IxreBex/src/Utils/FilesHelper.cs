/*
 * Keeps case templates on disk under the per-user folder from Authentication.UserInfoDir. Each
 * CaseDefineObj is serialized to JSON in its own "<Id>.im" file, and TemplateNames.xml indexes
 * these files as <Module name path> entries, grouped under one wrapper element per
 * EnumIndicatorCategory inside an <IxreBex> root. Every lookup starts from GetAllNames, which
 * parses the index fresh from disk into a category-to-list dictionary; loaders then join each
 * entry's file name with the folder. Every change edits that dictionary and passes it to
 * SaveAllNames, which rewrites the whole index, while template bodies are written or deleted
 * separately through LocalJsonHelper and File.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TorroVan.Utils;
using LanraVel;
using System.IO;
using QuateMex.Entity;
using QuateMex.Util;
using IxreBex.Domain;
using System.Xml;
using QuateMex.Util;
using CyriTo;

namespace IxreBex.Utils
{
    /// <summary>
    /// Index entry for one template: its display name, its file name inside the folder, and the
    /// category it was filed under.
    /// </summary>
    public class TemplateName
    {
        public string name;
        public string fileName;
        public EnumIndicatorCategory moduleType;
        public string GetID() 
        {
            // Drops the last three characters, which undoes CreateFileName's ".im": "abc.im" gives
            // "abc". Names of three characters or fewer come back unchanged, and a null fileName
            // throws.
            if (this.fileName.Length > 3)
            {
                return this.fileName.Remove(this.fileName.Length - 3, 3);
            }
            else
            {
                return this.fileName;
            }
        }
    }
    internal class FilesHelper
    {
        /// <summary>
        /// Folder for the index and all template files; Path.Combine keeps the trailing separator.
        /// </summary>
        public static string directory = Path.Combine(Authentication.UserInfoDir, @"IxreBex\");
        /// <summary>
        /// Index file, kept in the same folder as the templates.
        /// </summary>
        public static string xmlPath = Path.Combine(Authentication.UserInfoDir, @"IxreBex\TemplateNames.xml");

        public static Dictionary<string, string> GetAllTemplates()
        {
            AvoidFileException();
            Dictionary<string, string> templates = new Dictionary<string, string>();
            Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>> allName = GetAllNames();
            // Entries from every category are loaded, keyed by file name with its extension, so a
            // file name listed under two categories makes Dictionary.Add throw.
            foreach (List<TemplateName> templateNames in allName.Values)
            {
                foreach (TemplateName name in templateNames)
                {
                    string modulePath = Path.Combine(directory, name.fileName);
                    // Index entries whose file no longer exists are skipped without error.
                    if (File.Exists(modulePath))
                    {
                        string JsonStr = LocalJsonHelper.Instance.LoadLocalFileToJson(modulePath);
                        templates.Add(name.fileName, JsonStr);
                    }
                }
            }
            return templates;
        }

        public static List<CaseDefineObj> GetAllTemplatesByModule(EnumIndicatorCategory module)
        {
            AvoidFileException();
            List<CaseDefineObj> templates = new List<CaseDefineObj>();
            Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>> allName = GetAllNames();
            List<TemplateName> moduleTemplateNames = null;
            // A category absent from the index yields an empty list.
            if (allName.TryGetValue(module, out moduleTemplateNames))
            {
                foreach (TemplateName name in moduleTemplateNames)
                {
                    string modulePath = Path.Combine(directory, name.fileName);
                    if (File.Exists(modulePath))
                    {
                        string JsonStr = LocalJsonHelper.Instance.LoadLocalFileToJson(modulePath);
                        // Templates are deserialized and returned in index order.
                        var template = JSONHelper.DeserializeObject<CaseDefineObj>(JsonStr);
                        templates.Add(template);
                    }
                }
            }
            return templates;
        }

        public static void AvoidFileException()
        {
            // The folder is created first, since the index file lives inside it and File.Create in
            // a missing folder would fail.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            if (!File.Exists(xmlPath))
            {
                CreateNamesFile();
            }
        }

        internal static void SaveTemplate(Dictionary<string, string> templates, string templatePath)
        {
            // Bundles every template text into one JSON array file at templatePath instead of the
            // per-template .im files; the dictionary keys are not written.
            List<CaseDefineObj> records = new List<CaseDefineObj>();
            foreach (string id in templates.Keys)
            {
                object tempNames = LanraVel.JSONHelper.DeserializeObject(typeof(CaseDefineObj),templates[id]);
                // Because of the as cast, a value that doesn't come back as a CaseDefineObj is
                // added to the list as null.
                CaseDefineObj tempName = tempNames as CaseDefineObj;
                records.Add(tempName);
            }
            string JsonRecords = LanraVel.JSONHelper.SerializeObject(records);
            LocalJsonHelper.Instance.SaveJsonToLocal(JsonRecords, templatePath);
        }

        internal static void SaveTemplate(CaseDefineObj template, EnumIndicatorCategory module)
        {
            // The file name is Id plus ".im", the same name CreateFileName gives the index entry,
            // so GetID on that entry returns the Id again.
            string modulePath = Path.Combine(directory, template.Id + ".im");
            string streamModule = JSONHelper.SerializeObject(template);

            // The body is written before the index, so a failure while rewriting the index leaves
            // the file on disk with no entry.
            LocalJsonHelper.Instance.SaveJsonToLocal(streamModule, modulePath);

            Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>> allName = GetAllNames();
            
            List<TemplateName> moduleTemplateNames = new List<TemplateName>();
            TemplateName tempTemplateName = new TemplateName();
            tempTemplateName.name = template.CaseName;
            tempTemplateName.fileName = CreateFileName(template.Id);
            tempTemplateName.moduleType = module;
            // The entry is appended with no check for an existing one with the same name or file,
            // so saving an Id twice overwrites the file but leaves two index entries.
            // IsDuplicateName and DeleteTemplate can check or clear an existing entry beforehand.
            if (allName.TryGetValue(module, out moduleTemplateNames))
            {
                moduleTemplateNames.Add(tempTemplateName);
            }
            else
            {
                moduleTemplateNames = new List<TemplateName>();
                moduleTemplateNames.Add(tempTemplateName);
                allName.Add(module, moduleTemplateNames);
            }
            SaveAllNames(allName);
        }

        /// <summary>
        /// Inverse of TemplateName.GetID: "abc" becomes "abc.im".
        /// </summary>
        private static string CreateFileName(string p)
        {
            return p + ".im";
        }

        public static void CreateNamesFile()
        {
            // Replaces any existing index with one holding only an empty root element; the callers
            // here invoke it only when the file is missing.
            File.Create(xmlPath).Close();
            StringBuilder namesStr = new StringBuilder();
            namesStr.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n");
            namesStr.Append("<IxreBex>\r\n");
            namesStr.Append("</IxreBex>");
            File.WriteAllText(xmlPath, namesStr.ToString());
        }

        /// <summary>
        /// Rewrites the whole index from the dictionary. 综合 maps to AllModules, and categories with
        /// no case get entries with no wrapping element.
        /// </summary>
        private static void SaveAllNames(Dictionary<EnumIndicatorCategory, List<TemplateName>> dicNames)
        {
            if (!File.Exists(xmlPath))
            {
                File.Create(xmlPath).Close();
            }
            // WriteAllText below replaces the file content wholesale, so any entry not in dicNames
            // is gone from the index afterwards.
            StringBuilder namesStr = new StringBuilder();
            namesStr.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n");
            namesStr.Append("<IxreBex>\r\n");
            // Categories are written in the dictionary's enumeration order, each as an open tag,
            // its Module entries and a close tag, so an empty list still produces an empty wrapper
            // element.
            foreach (EnumIndicatorCategory key in dicNames.Keys)
            {
                switch (key)
                {
                    case EnumIndicatorCategory.All:
                        namesStr.Append("<AllModules>\r\n");
                        break;
                    case EnumIndicatorCategory.BLOCK:
                        namesStr.Append("<BlockModules>\r\n");
                        break;
                    case EnumIndicatorCategory.BOND:
                        namesStr.Append("<BondModules>\r\n");
                        break;
                    case EnumIndicatorCategory.FUND:
                        namesStr.Append("<FundModules>\r\n");
                        break;
                    case EnumIndicatorCategory.FUTURE:
                        namesStr.Append("<FutureModules>\r\n");
                        break;
                    case EnumIndicatorCategory.STOCK:
                        namesStr.Append("<StockModules>\r\n");
                        break;
                    default:
                        break;
                }
                foreach (TemplateName name in dicNames[key])
                {
                    // Escape turns characters such as & and " into entities, so a name like A&B is
                    // stored as A&amp;B and reads back as A&B through XmlDocument.
                    namesStr.Append("<Module name=\"" + System.Security.SecurityElement.Escape(name.name) + "\" path=\"" + System.Security.SecurityElement.Escape(name.fileName) + "\"/>" + "\r\n");
                }
                switch (key)
                {
                    case EnumIndicatorCategory.All:
                        namesStr.Append("</AllModules>\r\n");
                        break;
                    case EnumIndicatorCategory.BLOCK:
                        namesStr.Append("</BlockModules>\r\n");
                        break;
                    case EnumIndicatorCategory.BOND:
                        namesStr.Append("</BondModules>\r\n");
                        break;
                    case EnumIndicatorCategory.FUND:
                        namesStr.Append("</FundModules>\r\n");
                        break;
                    case EnumIndicatorCategory.FUTURE:
                        namesStr.Append("</FutureModules>\r\n");
                        break;
                    case EnumIndicatorCategory.STOCK:
                        namesStr.Append("</StockModules>\r\n");
                        break;
                    default:
                        break;
                }
            }

            
            namesStr.Append("</IxreBex>");
            File.WriteAllText(xmlPath, namesStr.ToString());
        }

        internal static bool containsName(string name, EnumIndicatorCategory enumIndicatorCategory)
        {
           Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>> allName =  GetAllNames();
           return true;
        }

        public static Dictionary<EnumIndicatorCategory, List<TemplateName>> GetAllNames()
        {
            Dictionary<EnumIndicatorCategory, List<TemplateName>> dicNames = new Dictionary<EnumIndicatorCategory, List<TemplateName>>();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the index are not fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            
            // A missing index is created empty and an empty dictionary is returned, so callers get
            // no missing-file error from here.
            if (!File.Exists(xmlPath))
            {
                CreateNamesFile();
                return dicNames;
            }
            else
            {
                xmlDoc.Load(xmlPath);
                XmlNode root = xmlDoc.DocumentElement;
                foreach (XmlNode node in root.ChildNodes)
                {
                    EnumIndicatorCategory module;
                    // Element names are compared without regard to case. Unknown elements are read
                    // back as 股票.
                    switch (node.Name.ToUpper())
                    {
                        case "ALLMODULES":
                            module = EnumIndicatorCategory.All;
                            break;
                        case "STOCKMODULES":
                            module = EnumIndicatorCategory.STOCK;
                            break;
                        case "BONDMODULES":
                            module = EnumIndicatorCategory.BOND;
                            break;
                        case "FUNDMODULES":
                            module = EnumIndicatorCategory.FUND;
                            break;
                        case "FUTUREMODULES":
                            module = EnumIndicatorCategory.FUTURE;
                            break;
                        case "BLOCKMODULES":
                            module = EnumIndicatorCategory.BLOCK;
                            break;
                        default:
                            module = EnumIndicatorCategory.STOCK;
                            break;
                    }
                    // Each wrapper element's children become entries tagged with the category
                    // chosen above.
                    List<TemplateName> templateNames = GetAllNames(node, module);
                    if (dicNames.ContainsKey(module))
                    {
                        dicNames[EnumIndicatorCategory.STOCK].AddRange(templateNames.ToArray());
                    }
                    else
                    {
                        dicNames.Add(module, templateNames);
                    }
                }
                return dicNames;
            }
        }

        /// <summary>
        /// Each child element becomes one TemplateName. Attribute names match without regard to
        /// case, other attributes are ignored, and a missing name or path leaves that field null.
        /// </summary>
        private static List<TemplateName> GetAllNames(XmlNode parentNode, EnumIndicatorCategory module)
        {
            List<TemplateName> names = new List<TemplateName>();
            foreach (XmlNode node in parentNode.ChildNodes)
            {
                TemplateName tempName = new TemplateName();
                tempName.moduleType = module;
                foreach (XmlAttribute att in node.Attributes)
                {
                    switch (att.Name.ToUpper())
                    {
                        case "NAME":
                            tempName.name = att.Value;
                            break;
                        case "PATH":
                            tempName.fileName = att.Value;
                            break;
                        default:
                            break;
                    }
                }
                names.Add(tempName);
            }
            return names;
        }

        internal static void DeleteTemplate(CaseDefineObj sameNameTemplate, EnumIndicatorCategory module)
        {
            // Works on a freshly read index, so changes made by other calls since the last read
            // are kept.
            Dictionary<EnumIndicatorCategory, List<TemplateName>> dicNames = GetAllNames();
            List<TemplateName> templateNames = null;
            if (dicNames.TryGetValue(module, out templateNames))
            {
                string fileName = string.Empty;
                for (int i = 0; i < templateNames.Count; i++)
                {
                    // Matches by display name, case-sensitively and within this category only;
                    // only the first match is removed.
                    if (sameNameTemplate.CaseName == templateNames[i].name)
                    {
                        fileName = templateNames[i].fileName;
                        templateNames.RemoveAt(i);
                        break;
                    }
                }
                // With no match, or no such category, neither the file nor the index changes.
                if (fileName != string.Empty)
                {
                    string str = Path.Combine(directory, fileName);
                    // File.Delete does not throw when the file is already gone, so a stale entry
                    // can still be removed.
                    File.Delete(str);
                    SaveAllNames(dicNames);
                }
            }
        }

        internal static bool DeleteTemplateByID(string templateID, EnumIndicatorCategory module, out List<ProgramObj> lstParam)
        {
            // Set before the try, so even on failure the caller gets a list, possibly partly
            // filled.
            lstParam = new List<ProgramObj>();
            try
            {
                Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>> dicNames = GetAllNames();
                List<TemplateName> templateNames = null;
                if (dicNames.TryGetValue(module, out templateNames))
                {
                    string fileName = string.Empty;
                    for (int i = 0; i < templateNames.Count; i++)
                    {
                        // Compares against the file name minus its last three characters, so
                        // templateID must be the Id without ".im".
                        if (templateID == templateNames[i].GetID())
                        {
                            fileName = templateNames[i].fileName;
                            templateNames.RemoveAt(i);
                            break;
                        }
                    }
                    ProgramObj program = null;
                    // The remaining entries of the category are returned for display, whether or
                    // not anything was removed.
                    foreach (TemplateName value in templateNames)
                    {
                        program = new ProgramObj();
                        program.ProgramCode = value.GetID();
                        program.ProgramName = value.name;
                        lstParam.Add(program);
                    }
                    if (fileName != string.Empty)
                    {
                        string str = Path.Combine(directory, fileName);
                        File.Delete(str);
                        SaveAllNames(dicNames);
                    }
                }
                // True means no exception occurred, not that a template was found.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static List<ProgramObj> ConvertTemplatesToShow(List<CaseDefineObj> templates)
        {
            List<ProgramObj> lstProgram = new List<ProgramObj>();
            foreach (var template in templates)
            {
                ProgramObj obj = new ProgramObj();
                obj.ProgramCode = template.Id;
                obj.ProgramName = template.CaseName;
                lstProgram.Add(obj);
            }
            return lstProgram;
        }

        internal static bool IsDuplicateName(string templicateName, EnumIndicatorCategory module)
        {
            Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>> dicNames = GetAllNames();
            List<TemplateName> templateNames = null;
            if (dicNames.TryGetValue(module, out templateNames))
            {
                for (int i = 0; i < templateNames.Count; i++)
                {
                    // Exact, case-sensitive match against names in this one category; the same
                    // name under another category is not a duplicate.
                    if (templicateName == templateNames[i].name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        internal static void ModifyTemplateNameByID(string templateID, string newName, EnumIndicatorCategory module, out List<CaseDefineObj> templates)
        {
            Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>> dicNames = GetAllNames();
            List<TemplateName> templateNames = null;
            string fileName = string.Empty;
            if (dicNames.TryGetValue(module, out templateNames))
            {
                for (int i = 0; i < templateNames.Count; i++)
                {
                    // Looks up by the file name rebuilt from the Id, whereas DeleteTemplateByID
                    // strips the extension from each entry's name instead.
                    if (CreateFileName(templateID) == templateNames[i].fileName)
                    {
                        templateNames[i].name = newName;
                        fileName = templateNames[i].fileName;
                        break;
                    }
                }
            }
            // The index is rewritten even when no entry matched, in which case its content is
            // unchanged.
            SaveAllNames(dicNames);
            if (fileName != string.Empty)
            {
                string str = Path.Combine(directory, fileName);
                string JsonStr = LocalJsonHelper.Instance.LoadLocalFileToJson(str);
                var template = JSONHelper.DeserializeObject<CaseDefineObj>(JsonStr);
                // The stored template's own CaseName is updated too, so the index name and the
                // file content agree.
                template.CaseName = newName;
                string streamModule = JSONHelper.SerializeObject(template);
                LocalJsonHelper.Instance.SaveJsonToLocal(streamModule, str);
            }
            // Returns the category's templates reloaded from disk after the change.
            templates = GetAllTemplatesByModule(module);
        }

        internal static bool GetAllTemplateByID(string templateID, EnumIndicatorCategory enumIndicatorCategory, out CaseDefineObj caseTypeListnew)
        {
            caseTypeListnew = new CaseDefineObj();
            // Reads the file directly by Id without consulting the index; a missing file makes
            // ReadAllText throw FileNotFoundException rather than return false.
            string str = Path.Combine(directory, templateID + ".im");
            string JsonStr = File.ReadAllText(str);
            caseTypeListnew = JSONHelper.DeserializeObject<CaseDefineObj>(JsonStr);
            return true;
        }

        /// <summary>
        /// Same as GetAllTemplates() but over the given entries only, and without first ensuring
        /// the folder exists; keys are file names.
        /// </summary>
        internal static Dictionary<string, string> GetAllTemplates(List<TemplateName> templateNames)
        {
            Dictionary<string, string> templates = new Dictionary<string, string>();

            foreach (TemplateName name in templateNames)
            {
                string modulePath = Path.Combine(directory, name.fileName);
                if (File.Exists(modulePath))
                {
                    string JsonStr = LocalJsonHelper.Instance.LoadLocalFileToJson(modulePath);
                    templates.Add(name.fileName, JsonStr);
                }
            }
            return templates;
        }

        /// <summary>
        /// Flattens every category into one list; each entry keeps its moduleType, which
        /// SaveTemplateNames uses to regroup them.
        /// </summary>
        internal static List<TemplateName> GetAllNamesToList()
        {
            Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>> dicAllNames = GetAllNames();
            List<TemplateName> allNames = new List<TemplateName>();
            foreach (List<TemplateName> names in dicAllNames.Values)
            {
                allNames.AddRange(names);
            }
            return allNames;
        }

        internal static bool SaveTemplateNames(List<TemplateName> templateNames)
        {
            try
            {
                // Builds the index from scratch, so any category or entry not in templateNames is
                // dropped from TemplateNames.xml, while the template files themselves are not
                // touched.
                Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>> saveDic = new Dictionary<QuateMex.Util.EnumIndicatorCategory, List<TemplateName>>();
                List<TemplateName> lstSaveDic = null;
                foreach (TemplateName name in templateNames)
                {
                    if (saveDic.TryGetValue(name.moduleType, out lstSaveDic))
                    {
                        lstSaveDic.Add(name);
                    }
                    else
                    {
                        lstSaveDic = new List<TemplateName>();
                        lstSaveDic.Add(name);
                        saveDic.Add(name.moduleType, lstSaveDic);
                    }
                }
                SaveAllNames(saveDic);
                return true;
            }
            catch (Exception)
            {
                // Any failure, such as an I/O error while writing, is reported only as false.
                return false;
            }
        }

        internal static void SaveAllTemplates(Dictionary<string, string> allTemplates)
        {
            // Keys are treated as file names in the template folder, the form GetAllTemplates
            // produces, and each value is written there, replacing any existing file.
            foreach (var template in allTemplates)
            {
                string str = Path.Combine(directory, template.Key);
                LocalJsonHelper.Instance.SaveJsonToLocal(template.Value, str);
            }
        }

    }
}
