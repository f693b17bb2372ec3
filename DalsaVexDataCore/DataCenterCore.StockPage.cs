using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using DalsaVexDataIO;
using LorreNor;

namespace DalsaVexDataCore
{
    /// <summary>
    /// 个股页的配置（config/quote/ 下）：左侧功能页签、下方资讯页签、右侧信息面板（每个市场的布局、
    /// 各图的行列定义、面板上下页签）和顶部菜单。文件缺失时为空表（页面里对应部分不出现）
    /// </summary>
    public partial class DataCenterCore
    {
        private Dictionary<string, List<TabData>> _stockTabData;
        private Dictionary<string, List<TabData>> _infoTabData;
        private Dictionary<string, List<TabData>> _infoPanelTopTabData;
        private Dictionary<string, List<TabData>> _infoPanelBottomTabData;
        private Dictionary<MarketType, InfoPanelLayout> _infoPanelLayout;
        private Dictionary<string, Dictionary<string, InfoPanelChart>> _infoPanelCharts;
        private Dictionary<MarketType, List<TopBannerMenuItemPair>> _topBannerMenu;

        /// <summary>个股页左侧功能页签（分时、K线、成交明细……），键为市场组（SHLv1、SZLv1 ...）</summary>
        public Dictionary<string, List<TabData>> GetStockTabData()
        {
            lock (_sync) { return _stockTabData ?? (_stockTabData = LoadTabData("StockTab.xml")); }
        }

        /// <summary>个股页下方资讯页签（新闻、公告、研报……），键为市场组</summary>
        public Dictionary<string, List<TabData>> GetInfoTabData()
        {
            lock (_sync) { return _infoTabData ?? (_infoTabData = LoadTabData("InfoTab.xml")); }
        }

        /// <summary>信息面板上部页签</summary>
        public Dictionary<string, List<TabData>> GetInfoPanelTopTabData()
        {
            lock (_sync) { return _infoPanelTopTabData ?? (_infoPanelTopTabData = LoadTabData("InfoPanelTopTab.xml")); }
        }

        /// <summary>信息面板下部页签</summary>
        public Dictionary<string, List<TabData>> GetInfoPanelBottomTabData()
        {
            lock (_sync) { return _infoPanelBottomTabData ?? (_infoPanelBottomTabData = LoadTabData("InfoPanelBottomTab.xml")); }
        }

        /// <summary>每个市场的信息面板布局（InfoPanelLayout.xml；一个 Layout 可列多个市场，逗号分开）</summary>
        public Dictionary<MarketType, InfoPanelLayout> InfoPanelLayout
        {
            get
            {
                lock (_sync)
                {
                    if (_infoPanelLayout == null)
                    {
                        _infoPanelLayout = new Dictionary<MarketType, InfoPanelLayout>();
                        XmlDocument doc = LoadConfig("InfoPanelLayout.xml");
                        if (doc != null)
                        {
                            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Layout"))
                            {
                                InfoPanelLayout layout = new InfoPanelLayout();
                                layout.Columns = IntAttr(e, "Columns", 1);
                                layout.TopHalfHeight = FloatAttr(e, "TopHalfHeight");
                                foreach (XmlElement c in e.SelectNodes("Chart"))
                                {
                                    layout.Charts.Add(ReadLayoutChart(c, new InfoPanelLayoutChart(), InfoPanelLayoutChartLocation.Normal));
                                }
                                layout.TopTab = ReadLayoutTabs(e.SelectSingleNode("TopTab") as XmlElement, InfoPanelLayoutChartLocation.TopTabChart);
                                layout.BottomTab = ReadLayoutTabs(e.SelectSingleNode("BottomTab") as XmlElement, InfoPanelLayoutChartLocation.BottomTabChart);
                                foreach (string market in e.GetAttribute("Market").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    _infoPanelLayout[(MarketType)Enum.Parse(typeof(MarketType), market.Trim())] = layout;
                                }
                            }
                        }
                    }
                    return _infoPanelLayout;
                }
            }
        }

        /// <summary>信息面板各图的行列定义（InfoPanelChart.xml），先按市场组、再按图名</summary>
        public Dictionary<string, Dictionary<string, InfoPanelChart>> InfoPanelCharts
        {
            get
            {
                lock (_sync)
                {
                    if (_infoPanelCharts == null)
                    {
                        _infoPanelCharts = new Dictionary<string, Dictionary<string, InfoPanelChart>>();
                        XmlDocument doc = LoadConfig("InfoPanelChart.xml");
                        if (doc != null)
                        {
                            foreach (XmlElement g in doc.DocumentElement.SelectNodes("Group"))
                            {
                                Dictionary<string, InfoPanelChart> charts = new Dictionary<string, InfoPanelChart>();
                                foreach (XmlElement c in g.SelectNodes("Chart"))
                                {
                                    InfoPanelChart chart = new InfoPanelChart { Name = c.GetAttribute("Name") };
                                    foreach (XmlElement r in c.SelectNodes("Row"))
                                    {
                                        InfoPanelChartRow row = new InfoPanelChartRow
                                        {
                                            Repeat = r.GetAttribute("Repeat") == "true",
                                            TopLine = r.GetAttribute("TopLine") == "true",
                                            BottomLine = r.GetAttribute("BottomLine") == "true",
                                            MarginTop = IntAttr(r, "MarginTop", 0),
                                            MarginBottom = IntAttr(r, "MarginBottom", 0),
                                        };
                                        if (r.HasAttribute("LineColor"))
                                        {
                                            row.LineColor = (LineColor)Enum.Parse(typeof(LineColor), r.GetAttribute("LineColor"));
                                        }
                                        foreach (XmlElement col in r.SelectNodes("Col"))
                                        {
                                            InfoPanelChartColum colum = new InfoPanelChartColum
                                            {
                                                X = FloatAttr(col, "X"),
                                                Width = FloatAttr(col, "Width"),
                                                PaddingLeft = IntAttr(col, "PaddingLeft", 0),
                                                PaddingRight = IntAttr(col, "PaddingRight", 0),
                                                Caption = col.HasAttribute("Caption") ? col.GetAttribute("Caption") : null,
                                                ValueField = col.HasAttribute("ValueField") ? col.GetAttribute("ValueField") : null,
                                            };
                                            if (col.HasAttribute("CaptionAlign"))
                                            {
                                                colum.CaptionAlgin = (System.Drawing.StringAlignment)Enum.Parse(typeof(System.Drawing.StringAlignment), col.GetAttribute("CaptionAlign"));
                                            }
                                            if (col.HasAttribute("ValueAlign"))
                                            {
                                                colum.ValueAlign = (System.Drawing.StringAlignment)Enum.Parse(typeof(System.Drawing.StringAlignment), col.GetAttribute("ValueAlign"));
                                            }
                                            row.Colums.Add(colum);
                                        }
                                        chart.Rows.Add(row);
                                    }
                                    charts[chart.Name] = chart;
                                }
                                _infoPanelCharts[g.GetAttribute("Id")] = charts;
                            }
                        }
                    }
                    return _infoPanelCharts;
                }
            }
        }

        /// <summary>个股页顶部菜单：每个市场一组上下两行的菜单对（TopBannerMenu.xml）</summary>
        public Dictionary<MarketType, List<TopBannerMenuItemPair>> TopBannerMenu
        {
            get
            {
                lock (_sync)
                {
                    if (_topBannerMenu == null)
                    {
                        _topBannerMenu = new Dictionary<MarketType, List<TopBannerMenuItemPair>>();
                        XmlDocument doc = LoadConfig("TopBannerMenu.xml");
                        if (doc != null)
                        {
                            foreach (XmlElement m in doc.DocumentElement.SelectNodes("Menu"))
                            {
                                List<TopBannerMenuItemPair> pairs = new List<TopBannerMenuItemPair>();
                                foreach (XmlElement p in m.SelectNodes("Pair"))
                                {
                                    XmlNodeList items = p.SelectNodes("Item");
                                    TopBannerMenuItemPair pair = new TopBannerMenuItemPair();
                                    ReadMenuItem(items.Count > 0 ? (XmlElement)items[0] : null, pair.Item1);
                                    ReadMenuItem(items.Count > 1 ? (XmlElement)items[1] : null, pair.Item2);
                                    pairs.Add(pair);
                                }
                                foreach (string market in m.GetAttribute("Market").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    _topBannerMenu[(MarketType)Enum.Parse(typeof(MarketType), market.Trim())] = pairs;
                                }
                            }
                        }
                    }
                    return _topBannerMenu;
                }
            }
        }

        private Dictionary<string, string> _klineStates;

        /// <summary>K 线页的状态（键值对，如各页的周期、指标），离开个股页时由 KlineStateIO 存到用户目录</summary>
        public Dictionary<string, string> KlineStates
        {
            get
            {
                lock (_sync) { return _klineStates ?? (_klineStates = KlineStateIO.ReadDataXML()); }
            }
        }

        /// <summary>
        /// 代码所在的板块（已取到成分的板块里第一个含它的）和它在板块里的位置；都不含时为只有它自己的列表
        /// </summary>
        public void GetStockInBlock(int code, ref List<int> stocks, ref int index)
        {
            lock (_sync)
            {
                foreach (List<int> block in _blockStocks.Values)
                {
                    int i = block.IndexOf(code);
                    if (i >= 0)
                    {
                        stocks = new List<int>(block);
                        index = i;
                        return;
                    }
                }
            }
            stocks = new List<int> { code };
            index = 0;
        }

        private static void ReadMenuItem(XmlElement e, TopBannerMenuItem item)
        {
            if (e == null)
            {
                return;
            }
            item.Caption = e.GetAttribute("Caption");
            item.Url = e.GetAttribute("Url");
            item.UrlTitle = e.GetAttribute("UrlTitle");
        }

        private static InfoPanelLayoutChart ReadLayoutChart(XmlElement e, InfoPanelLayoutChart chart, InfoPanelLayoutChartLocation location)
        {
            chart.Name = e.GetAttribute("Name");
            chart.Height = FloatAttr(e, "Height");
            chart.RowIndex = IntAttr(e, "Row", 0);
            chart.ColIndex = IntAttr(e, "Col", 0);
            chart.IsSplitter = chart.Name == "LineSplitter";
            chart.Location = location;
            return chart;
        }

        private static InfoPanelLayoutTabs ReadLayoutTabs(XmlElement e, InfoPanelLayoutChartLocation location)
        {
            if (e == null)
            {
                return null;
            }
            InfoPanelLayoutTabs tabs = (InfoPanelLayoutTabs)ReadLayoutChart(e, new InfoPanelLayoutTabs(), InfoPanelLayoutChartLocation.Normal);
            foreach (XmlElement t in e.SelectNodes("Tab"))
            {
                InfoPanelLayoutTab tab = new InfoPanelLayoutTab { Name = t.GetAttribute("Name"), VLine = t.GetAttribute("VLine") == "true" };
                foreach (XmlElement c in t.SelectNodes("Chart"))
                {
                    tab.TabCharts.Add(ReadLayoutChart(c, new InfoPanelLayoutChart(), location));
                }
                tabs.Tabs.Add(tab);
            }
            return tabs;
        }

        private static XmlDocument LoadConfig(string fileName)
        {
            string path = Path.Combine(PathUtilities.CfgPath, fileName);
            if (!File.Exists(path))
            {
                LogUtilities.LogMessage("没有配置: " + path);
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        private static int IntAttr(XmlElement e, string name, int defaultValue)
        {
            return e.HasAttribute(name) ? int.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : defaultValue;
        }

        private static float FloatAttr(XmlElement e, string name)
        {
            return e.HasAttribute(name) ? float.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : 0f;
        }
    }
}
