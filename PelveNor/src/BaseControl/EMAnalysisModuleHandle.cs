/*
 * Loads the built-in analysis modules once, from EMAnalysisModules.xml under the platform's data
 * directory, and exposes them as a dictionary keyed by indicator category. The static constructor
 * fills the dictionary before the first use of EmModules, and each entry is the filtered result of
 * a single GetFromXml read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuateMex.Util;

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 分析模型列表
    /// </summary>
    public class EMAnalysisModuleHandle
    {
        /// <summary>
        /// 软件内原有的分析器模型
        /// </summary>
        private static Dictionary<EnumIndicatorCategory, List<AnalysisModuleModel>> emModules;

        /// <summary>
        /// Runs once, before the class is first used, so EmModules is filled on first access.
        /// </summary>
        static EMAnalysisModuleHandle()
        {
            LoadEMModule();
        }

        /// <summary>
        /// 软件内原有的分析器模型
        /// </summary>
        public static Dictionary<EnumIndicatorCategory, List<AnalysisModuleModel>> EmModules
        {
            get { return EMAnalysisModuleHandle.emModules; }
            // The setter replaces the whole dictionary, including anything loaded at startup.
            set { EMAnalysisModuleHandle.emModules = value; }
        }

        /// <summary>
        /// 加载原有的分析器模型
        /// </summary>
        private static void LoadEMModule()
        {
            try
            {
                // The dictionary is created before anything that can fail, so EmModules is not
                // null even if a later step throws; it may then hold only some categories.
                emModules = new Dictionary<EnumIndicatorCategory, List<AnalysisModuleModel>>();
                CyriTo.IApp app = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                // The strings are joined directly, so MdataDir must already end with a directory
                // separator.
                string path = app.MdataDir + @"AnalysisModule\EMAnalysisModules.xml";

                // A missing file gives an empty list, so each category is then mapped to an empty
                // list.
                List<AnalysisModuleModel> allModels = AnalysisModuleXmlHandle.GetFromXml(path);
                emModules.Add(EnumIndicatorCategory.STOCK, AnalysisModuleXmlHandle.FilterAnalysisModules(allModels, EnumIndicatorCategory.STOCK));
                emModules.Add(EnumIndicatorCategory.BOND, AnalysisModuleXmlHandle.FilterAnalysisModules(allModels, EnumIndicatorCategory.BOND));
                emModules.Add(EnumIndicatorCategory.FUND, AnalysisModuleXmlHandle.FilterAnalysisModules(allModels, EnumIndicatorCategory.FUND));
                emModules.Add(EnumIndicatorCategory.FUTURE, AnalysisModuleXmlHandle.FilterAnalysisModules(allModels, EnumIndicatorCategory.FUTURE));
                // Block is not added, so looking up EnumIndicatorCategory.BLOCK in EmModules
                // throws KeyNotFoundException.
                emModules.Add(EnumIndicatorCategory.Index, AnalysisModuleXmlHandle.FilterAnalysisModules(allModels, EnumIndicatorCategory.Index));
            }
            catch (Exception)
            {
            }
        }
    }
}
