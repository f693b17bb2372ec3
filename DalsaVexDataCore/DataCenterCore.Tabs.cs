using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DalsaVexDataIO;
using LorreNor;

namespace DalsaVexDataCore
{
    public partial class DataCenterCore
    {
        private Dictionary<string, List<TabData>> _trendTabData;

        /// <summary>
        /// 读页签配置（config/quote/ 下）：每个 Group 一组页签，按 Group 的 Id 取；文件缺失或有误时为空表
        /// </summary>
        private static Dictionary<string, List<TabData>> LoadTabData(string fileName)
        {
            Dictionary<string, List<TabData>> result = new Dictionary<string, List<TabData>>();
            string path = Path.Combine(PathUtilities.CfgPath, fileName);
            if (!File.Exists(path))
            {
                LogUtilities.LogMessage("没有页签配置: " + path);
                return result;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                foreach (XmlElement group in doc.DocumentElement.SelectNodes("Group"))
                {
                    List<TabData> tabs = new List<TabData>();
                    foreach (XmlElement tab in group.SelectNodes("Tab"))
                    {
                        tabs.Add(new TabData { Id = tab.GetAttribute("Id"), Name = tab.GetAttribute("Name"), Index = tabs.Count });
                    }
                    result[group.GetAttribute("Id")] = tabs;
                }
            }
            catch (XmlException ex)
            {
                LogUtilities.LogMessage("页签配置有误: " + path + " " + ex.Message);
                result.Clear();
            }
            return result;
        }

        private Dictionary<string, List<TabData>> TrendTabData
        {
            get
            {
                lock (_sync)
                {
                    if (_trendTabData == null)
                    {
                        _trendTabData = LoadTabData("TrendTab.xml");
                    }
                    return _trendTabData;
                }
            }
        }

        /// <summary>分时图主页签（键 MainTab）</summary>
        public Dictionary<string, List<TabData>> GetTrendMainTabData()
        {
            return TrendTabData;
        }

        /// <summary>分时图子页签（键为主页签 Id 加 Lev1/Lev2）</summary>
        public Dictionary<string, List<TabData>> GetTrendSubTabData()
        {
            return TrendTabData;
        }

        /// <summary>最近一天分时中集合竞价段最后一个有成交的点（没有为 -1）</summary>
        public short GetCallAuctionLastPoint(int code)
        {
            OneDayTrendDataRec data = GetTrendData(code);
            if (data == null || data.PreMintDatas == null)
            {
                return -1;
            }
            for (int i = data.PreMintDatas.Length - 1; i >= 0; i--)
            {
                if (data.PreMintDatas[i] != null && (data.PreMintDatas[i].Volume > 0 || !data.PreMintDatas[i].Price.Equals(0f)))
                {
                    return (short)i;
                }
            }
            return -1;
        }
    }
}

namespace DalsaVexDataCore
{
    public partial class DataCenterCore
    {
        private FormulaDict _formulaDict;
        private readonly Dictionary<string, FormulaDict.FormulaFunction> _formulaFunctions = new Dictionary<string, FormulaDict.FormulaFunction>();

        /// <summary>公式分类（公式类型、子类、画法）</summary>
        public FormulaDict FormulaDict
        {
            get
            {
                lock (_sync)
                {
                    if (_formulaDict == null)
                    {
                        _formulaDict = FormulaDict.Load(Path.Combine(PathUtilities.CfgPath, "FormulaDict.xml"), _formulaFunctions);
                    }
                    return _formulaDict;
                }
            }
        }

        /// <summary>公式函数的说明，键为大写函数名</summary>
        public Dictionary<string, FormulaDict.FormulaFunction> FormulaFunctionsDictionary
        {
            get
            {
                FormulaDict dict = FormulaDict;
                return _formulaFunctions;
            }
        }
    }
}
