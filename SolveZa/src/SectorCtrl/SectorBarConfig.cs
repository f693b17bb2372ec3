using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.SectorCtrl
{
    /// <summary>
    /// 板块栏类型（SectorBar.xml 的 Bar Type）。
    /// </summary>
    public static class SectorBarConstantDefines
    {
        public const string SB_Default = "Default";
        public const string SB_AStock = "AStock";
        public const string SB_HKStock = "HKStock";
        public const string SB_USAStock = "USAStock";
        public const string SB_Future = "Future";
        public const string SB_IndexFuture = "IndexFuture";
        public const string SB_Option = "Option";
        public const string SB_SH_HK_Circulation = "SH_HK_Circulation";
    }

    /// <summary>
    /// 板块下拉菜单的一项：显示名、板块代码、是否选中。
    /// </summary>
    public class MenuListItem
    {
        public string MenuText;
        public string MenuValue;
        public bool IsChecked;

        public MenuListItem DeepClone()
        {
            return new MenuListItem { MenuText = MenuText, MenuValue = MenuValue, IsChecked = IsChecked };
        }
    }

    /// <summary>
    /// 下拉菜单的一个分组：菜单项类型（ToolStripMenuItem 带子菜单，或 ToolStripMenuBoxItem 平铺）、标题、板块列表；
    /// RefSector 为从板块分类表（DataCenterCore.GetBlockData）取列表的分类名。
    /// </summary>
    public class SectorMenuBoxItem
    {
        public string Text;
        public Type MenuBoxItemType = typeof(ToolStripMenuBoxItem);
        public string RefSector;
        public List<MenuListItem> SectorList = new List<MenuListItem>();
    }

    public class SectorMenuBoxStripDescription
    {
        public string Name;
        public List<SectorMenuBoxItem> MenuBoxItemList = new List<SectorMenuBoxItem>();
    }

    /// <summary>
    /// 板块栏的一个按钮：名称、缺省板块与其下拉菜单。
    /// </summary>
    public class SectorBarButtonDescription
    {
        public string Name;
        public string SectorID;
        public string SectorName;
        public SectorMenuBoxStripDescription SectorMenuBoxStripDes;
    }

    /// <summary>
    /// 板块栏的下拉菜单。
    /// </summary>
    public class MenuBoxStrip : ContextMenuStrip
    {
        /// <summary>是否画左侧图像边距</summary>
        public bool ShowLeftMargin;
    }

    /// <summary>
    /// 板块栏配置（config/quote/SectorBar.xml）：Bar（Type）-> Button（Name、SectorID、SectorName）-> Menu 分组（Text、
    /// ItemType、RefSector）-> Sector（Text、Value）。
    /// </summary>
    public class SectorBarConfigManager : PersistableObject
    {
        private static readonly string _ConfigFile = PathUtilities.CfgPath + "SectorBar.xml";
        private static SectorBarConfigManager _Instance;
        private static readonly object _Locker = new object();

        /// <summary>板块栏类型 -> 按钮</summary>
        public Dictionary<string, List<SectorBarButtonDescription>> SectorBarDesps = new Dictionary<string, List<SectorBarButtonDescription>>();

        private SectorBarConfigManager()
        {
        }

        public static SectorBarConfigManager GetInstance()
        {
            lock (_Locker)
            {
                if (_Instance == null)
                {
                    _Instance = new SectorBarConfigManager();
                    new XmlFileSerializer(_ConfigFile).Deserialization(_Instance);
                }
                return _Instance;
            }
        }

        public override void SaveState(IMemento memento)
        {
        }

        public override void LoadState(IMemento memento)
        {
            SectorBarDesps.Clear();
            for (int i = 0; i < memento.ChildCount; i++)
            {
                IMemento bar = memento.GetChild(i);
                List<SectorBarButtonDescription> buttons = new List<SectorBarButtonDescription>();
                for (int j = 0; j < bar.ChildCount; j++)
                {
                    IMemento b = bar.GetChild(j);
                    SectorBarButtonDescription desp = new SectorBarButtonDescription
                    {
                        Name = b.GetString("Name"),
                        SectorID = b.GetString("SectorID"),
                        SectorName = b.GetString("SectorName"),
                    };
                    if (b.ChildCount > 0)
                    {
                        desp.SectorMenuBoxStripDes = new SectorMenuBoxStripDescription { Name = desp.Name };
                        for (int k = 0; k < b.ChildCount; k++)
                        {
                            IMemento m = b.GetChild(k);
                            SectorMenuBoxItem item = new SectorMenuBoxItem { Text = m.GetString("Text"), RefSector = m.GetString("RefSector") };
                            if (m.GetString("ItemType") == "Menu")
                            {
                                item.MenuBoxItemType = typeof(ToolStripMenuItem);
                            }
                            for (int n = 0; n < m.ChildCount; n++)
                            {
                                IMemento s = m.GetChild(n);
                                item.SectorList.Add(new MenuListItem { MenuText = s.GetString("Text"), MenuValue = s.GetString("Value") });
                            }
                            desp.SectorMenuBoxStripDes.MenuBoxItemList.Add(item);
                        }
                    }
                    buttons.Add(desp);
                }
                SectorBarDesps[bar.GetString("Type")] = buttons;
            }
        }
    }
}
