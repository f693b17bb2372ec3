using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using TalreRo.BaseControls.Items.InvestmentMarket;
using TalreRo.Controls.Items.Favorites;
using TalreRo.CustomControls;
using TalreRo.Entity;
using TalreRo.Form;
using TalreRo.SpecialEntity.Entity;
using TalreRo.Utrol;

namespace TalreRo.SpecialCommon
{
    /// <summary>
    /// 专题公共状态: what one special-topic panel (SpecialManager) and the layouts it builds share - the current
    /// page and topic, the maps read from the configuration topics, caches, query ids and the shared windows
    /// (transpose, favourites); the windows, the server date and the component type map are shared by all panels.
    /// </summary>
    public class CommonContant
    {
        #region 全局 (all panels)

        /// <summary>
        /// Component and attribute types of the layouts by class name (CommonService.ControlTypes).
        /// </summary>
        public Dictionary<string, Type> Types
        {
            get { return _types ?? (_types = new Dictionary<string, Type>(CommonService.ControlTypes)); }
            set { _types = value; }
        }

        private Dictionary<string, Type> _types;

        /// <summary>
        /// 服务器日期 (the data server's date; the local clock until the server answers).
        /// </summary>
        public static DateTime ServerDateTime
        {
            get { return DorsaTec.DataQuery.ServerSysTime; }
            set { DorsaTec.DataQuery.ServerSysTime = value; }
        }

        /// <summary>
        /// 主程序
        /// </summary>
        public static IApp App
        {
            get { return ServiceHelper.GetService<IApp>(); }
        }

        /// <summary>
        /// The control on whose thread the drop-down data is refreshed.
        /// </summary>
        public static Control Control;

        public static bool BlnUpdateComboxData;

        public static string FavoritesDir;

        public static FavoritesBussiness FavoritesBussiness = new FavoritesBussiness();

        public static CollectionReport CollectionReports;

        public static CreateNewFolder NewFolder;

        public static FavoritsManager FavoritsManage;

        public static LineTransposeForm LineTranspose;

        public static Icon Icon;

        public static Icon ICON_A;

        public static Icon ICON_A1;

        public static Dictionary<SpecialManager, string> SpecialManagers;

        public static readonly object LockMacChartControl = new object();

        #endregion

        /// <summary>
        /// 当前专题页
        /// </summary>
        public SpeicalPageInfo CurSpeicalPageInfo = new SpeicalPageInfo();

        /// <summary>
        /// 当前(待打开的)专题
        /// </summary>
        public ModSpecialtopic Mod;

        public string TreeCode;
        public string SecCode;
        public string WebKeyId;

        /// <summary>
        /// 提取数据 menu caption (remote data)
        /// </summary>
        public string RemoteData = "提取数据";

        public bool BlnFirst = true;
        public bool BlnManageComp;
        public bool BlnNewThreeBlock;
        public bool BlnReadyMacGridChartPannel;
        public bool BlnNeedRefreshLineTranspose;

        /// <summary>
        /// Serial number of the data objects (grids) of the current page.
        /// </summary>
        public int ObjDataIndex;

        public Dictionary<string, Image> ImageCaches = new Dictionary<string, Image>();

        public List<string> ChartTitles;

        /// <summary>
        /// Topics that show another topic's layout (CurCode -> SourceCode), from topic 100000000026833.
        /// </summary>
        public Dictionary<string, string> SameSpecialCodes = new Dictionary<string, string>();

        public Dictionary<string, ModSpecialtopic> SameSpecials = new Dictionary<string, ModSpecialtopic>();

        /// <summary>
        /// Topics shown as web pages (code -> URL), from topic 100000000026835.
        /// </summary>
        public Dictionary<string, string> SpecialCodeToWebMap = new Dictionary<string, string>();

        /// <summary>
        /// Topics that show a block tree, with the block category.
        /// </summary>
        public Dictionary<string, EBlockCategory> SpecialBlockForSpecialTopicCodes = new Dictionary<string, EBlockCategory>();

        public SpecialBlockTreeList SpecialBlockTreeList;

        /// <summary>
        /// Ids of the data requests still running (cancelled when the page closes).
        /// </summary>
        public List<string> QueryThreadIds = new List<string>();

        public List<BindingType> FavFlags = new List<BindingType>();

        public ZedNewMacGridChartPannel NewZedMacGridChartPannel;

        public EMChartControlsPanel NewEmChartControlsPanel;

        public string BlockCode;
        public object BlockDetails;
        public object BlockCodeDetails;
    }
}
