/*
 * Converts between a flat list of AnalysisModuleModel and an XML file that groups the modules by
 * indicator category. WriteXml splits the list with FilterAnalysisModules into six category lists
 * and writes each one as a container element of Module elements through AppendModules. GetFromXml
 * reads that layout back: LoadSubModules parses each container's children, and the caller then
 * sets each module's category from the container's name, because the Module elements carry no
 * category themselves. A module whose category is none of the six is dropped on write.
 * GetAnalysisModule looks up a module by Path, and GetNewPath makes a fresh file name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QuateMex.Util;
using PelveNor.BaseControl;

namespace PelveNor
{
    /// <summary>
    /// Holds only static helpers and keeps no state between calls.
    /// </summary>
    public class AnalysisModuleXmlHandle
    {

        /// <summary>
        /// 由模型记录集创建创建XML文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="list"></param>
        public static void WriteXml(string path, List<AnalysisModuleModel> list)
        {
            StringBuilder sb = new StringBuilder();
            // The declaration says utf-8, and File.WriteAllText without an encoding argument
            // writes UTF-8, so the two agree.
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n");
            sb.Append("<AnalysisModules>\r\n");
            // Each call makes a full pass over the list. A module has one IndicatorType, so it
            // lands in at most one group.
            List<AnalysisModuleModel> stockModules = FilterAnalysisModules(list, EnumIndicatorCategory.STOCK);
            List<AnalysisModuleModel> bondModules = FilterAnalysisModules(list, EnumIndicatorCategory.BOND);
            List<AnalysisModuleModel> fundModules = FilterAnalysisModules(list, EnumIndicatorCategory.FUND);
            List<AnalysisModuleModel> futureModules = FilterAnalysisModules(list, EnumIndicatorCategory.FUTURE);
            List<AnalysisModuleModel> blockModules = FilterAnalysisModules(list, EnumIndicatorCategory.BLOCK);
            List<AnalysisModuleModel> indexModules = FilterAnalysisModules(list, EnumIndicatorCategory.Index);
            // The group order here is the order of the file. An empty group still produces an
            // empty container element.
            AppendModules(sb, "StockModules", stockModules);
            AppendModules(sb, "BondModules", bondModules);
            AppendModules(sb, "FundModules", fundModules);
            AppendModules(sb, "FutureModules", futureModules);
            AppendModules(sb, "BlockModules", blockModules);
            AppendModules(sb, "IndexModules", indexModules);
            sb.Append("</AnalysisModules>");
            // The whole document is built in memory first, then written in one call that replaces
            // any existing file.
            System.IO.File.WriteAllText(path, sb.ToString());
        }

        /// <summary>
        /// 写入一组分析模型节点
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="tagName"></param>
        /// <param name="modules"></param>
        private static void AppendModules(StringBuilder sb, string tagName, List<AnalysisModuleModel> modules)
        {
            // tagName goes in unescaped, so it must be a valid element name; the callers here pass
            // fixed names.
            sb.Append("<" + tagName + ">\r\n");
            for (int i = 0; i < modules.Count; i++)
            {
                // Name, Path and DataPath are escaped for use as attribute values. A null value
                // becomes an empty attribute.
                sb.Append("<Module name=\"" + System.Security.SecurityElement.Escape(modules[i].Name)
                    + "\" path=\"" + System.Security.SecurityElement.Escape(modules[i].Path)
                    + "\" data=\"" + System.Security.SecurityElement.Escape(modules[i].DataPath)
                    + "\"/>\r\n");
            }
            sb.Append("</" + tagName + ">\r\n");
        }


        /// <summary>
        /// 指标文件名
        /// </summary>
        /// <param name="list"></param>
        /// <param name="indicatorType"></param>
        /// <returns></returns>
        public static string GetNewPath(List<AnalysisModuleModel> list, EnumIndicatorCategory indicatorType)
        {
            // Both parameters are ignored. The name is a new GUID in its default hyphenated form
            // plus ".im", so each call gives a different name, whatever the list holds.
            return System.Guid.NewGuid() + ".im";
        }

        /// <summary>
        /// 过滤分析模型
        /// </summary>
        /// <param name="list"></param>
        /// <param name="indicatorType"></param>
        /// <returns></returns>
        public static List<AnalysisModuleModel> FilterAnalysisModules(List<AnalysisModuleModel> list, EnumIndicatorCategory indicatorType)
        {
            // The result is a new list holding the same model objects, so changing a returned
            // model also changes it in the input list.
            List<AnalysisModuleModel> resultList = new List<AnalysisModuleModel>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IndicatorType == indicatorType)
                {
                    resultList.Add(list[i]);
                }
            }
            return resultList;
        }

        /// <summary>
        /// 获取分析模型
        /// </summary>
        /// <param name="path"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static AnalysisModuleModel GetAnalysisModule(string path, List<AnalysisModuleModel> list)
        {
            // This is a linear scan with ordinal, case-sensitive string comparison. With duplicate
            // paths, the first match in list order wins.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Path == path)
                {
                    return list[i];
                }
            }
            // Null means no module has exactly this Path.
            return null;
        }

        /// <summary>
        /// 用XML配置文件初始分析模型
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <returns></returns>
        public static List<AnalysisModuleModel> GetFromXml(string xmlPath)
        {
            // A list is always returned, never null. It is empty when the file is missing or
            // cannot be loaded.
            List<AnalysisModuleModel> allList = new List<AnalysisModuleModel>();
            // On any exception the error is logged and the modules already added are still
            // returned.
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                if (System.IO.File.Exists(xmlPath))
                {
                    doc.Load(xmlPath);
                    System.Xml.XmlNode root = doc.DocumentElement;
                    // Only direct children of the root element are read. Container names match
                    // case-insensitively, and any other element is ignored.
                    foreach (System.Xml.XmlNode node in root.ChildNodes)
                    {
                        switch (node.Name.ToUpper())
                        {
                            case "STOCKMODULES":
                                // If the file has two StockModules elements, both are read and
                                // both sets are added.
                                List<AnalysisModuleModel> stockModules = new List<AnalysisModuleModel>();
                                LoadSubModules(node, stockModules);
                                if (stockModules != null && stockModules.Count > 0)
                                {
                                    for (int i = 0; i < stockModules.Count; i++)
                                    {
                                        // The category comes from the container, because
                                        // LoadSubModules reads only name, path and data.
                                        stockModules[i].IndicatorType = EnumIndicatorCategory.STOCK;
                                    }
                                    allList.AddRange(stockModules);
                                }
                                break;
                            case "BONDMODULES":
                                List<AnalysisModuleModel> bondModules = new List<AnalysisModuleModel>();
                                LoadSubModules(node, bondModules);
                                if (bondModules != null && bondModules.Count > 0)
                                {
                                    for (int i = 0; i < bondModules.Count; i++)
                                    {
                                        bondModules[i].IndicatorType = EnumIndicatorCategory.BOND;
                                    }
                                    allList.AddRange(bondModules);
                                }
                                break;
                            case "FUNDMODULES":
                                List<AnalysisModuleModel> fundModules = new List<AnalysisModuleModel>();
                                LoadSubModules(node, fundModules);
                                if (fundModules != null && fundModules.Count > 0)
                                {
                                    for (int i = 0; i < fundModules.Count; i++)
                                    {
                                        fundModules[i].IndicatorType = EnumIndicatorCategory.FUND;
                                    }
                                    allList.AddRange(fundModules);
                                }
                                break;
                            case "FUTUREMODULES":
                                List<AnalysisModuleModel> futureModules = new List<AnalysisModuleModel>();
                                LoadSubModules(node, futureModules);
                                if (futureModules != null && futureModules.Count > 0)
                                {
                                    for (int i = 0; i < futureModules.Count; i++)
                                    {
                                        futureModules[i].IndicatorType = EnumIndicatorCategory.FUTURE;
                                    }
                                    allList.AddRange(futureModules);
                                }
                                break;
                            case "BLOCKMODULES":
                                List<AnalysisModuleModel> blockModules = new List<AnalysisModuleModel>();
                                LoadSubModules(node, blockModules);
                                if (blockModules != null && blockModules.Count > 0)
                                {
                                    for (int i = 0; i < blockModules.Count; i++)
                                    {
                                        blockModules[i].IndicatorType = EnumIndicatorCategory.BLOCK;
                                    }
                                    allList.AddRange(blockModules);
                                }
                                break;
                            case "INDEXMODULES":
                                List<AnalysisModuleModel> indexModules = new List<AnalysisModuleModel>();
                                LoadSubModules(node, indexModules);
                                if (indexModules != null && indexModules.Count > 0)
                                {
                                    for (int i = 0; i < indexModules.Count; i++)
                                    {
                                        indexModules[i].IndicatorType = EnumIndicatorCategory.Index;
                                    }
                                    allList.AddRange(indexModules);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Writes the message and stack trace to the log file under a fixed source name.
                LanraVel.LogWriter.Write("数据浏览器", ex.Message + Environment.NewLine + ex.StackTrace, LanraVel.LogScope.LogFile);
            }
            return allList;
        }

        /// <summary>
        /// Appends to the caller's list instead of returning a new one.
        /// </summary>
        private static void LoadSubModules(System.Xml.XmlNode parentNode, List<AnalysisModuleModel> modules)
        {
            AnalysisModuleModel module;
            foreach (System.Xml.XmlNode node in parentNode.ChildNodes)
            {
                // Every child node yields a module, even one with none of the known attributes;
                // such a module keeps its default field values.
                module = new AnalysisModuleModel();
                foreach (System.Xml.XmlAttribute attr in node.Attributes)
                {
                    // Attribute names match case-insensitively, and unknown attributes are
                    // skipped.
                    switch (attr.Name.ToUpper())
                    {
                        case "NAME":
                            module.Name = attr.Value;
                            break;
                        case "PATH":
                            module.Path = attr.Value;
                            break;
                        case "DATA":
                            module.DataPath = attr.Value;
                            break;
                    }
                }
                modules.Add(module);
            }
        }


    }
}
