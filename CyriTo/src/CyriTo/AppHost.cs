using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 进程间通信的窗口名称：宿主(数据进程)和各客户端按窗口标题互相查找，所以每个进程的名称唯一
    /// </summary>
    public static class AppHost
    {
        private static readonly string pid = Process.GetCurrentProcess().Id.ToString();

        /// <summary>数据进程窗口名</summary>
        public static string HostName = "EmHost_" + pid;
        /// <summary>本客户端窗口名</summary>
        public static string ClientName = "EmStart_" + pid;
        /// <summary>同步消息窗口名</summary>
        public static string ClientSyncName = "EmStart_Sync_" + pid;
        /// <summary>Office模式下代为转发宿主消息的客户端窗口(EmStart "-h"：数据进程服务在EmStart进程内，其服务窗口用此名)</summary>
        public static string OfficeTargetClient = "EmStart";
        /// <summary>程序正在退出</summary>
        public static volatile bool IsExit = false;
        /// <summary>Office(Excel插件)模式</summary>
        public static bool IsOffice = false;

        /// <summary>
        /// Excel插件启动：换用插件的窗口名，宿主为另一进程(EmStart "-h")的服务窗口；登记不带主窗体的IApp
        /// </summary>
        public static void InitializeForOffice()
        {
            if (IsOffice)
            {
                return;
            }
            IsOffice = true;
            HostName = OfficeTargetClient;
            ClientName = "EmOffice_" + pid;
            ClientSyncName = "EmOffice_Sync_" + pid;
            if (ServiceHelper._pathHelper == null)
            {
                string dir = Path.GetDirectoryName(typeof(AppHost).Assembly.Location);
                // 插件放在<根目录>\bin\下
                if (string.Equals(Path.GetFileName(dir), "bin", StringComparison.OrdinalIgnoreCase))
                {
                    dir = Path.GetDirectoryName(dir);
                }
                PathHelper pathHelper = new PathHelper();
                pathHelper.AppDir = dir + Path.DirectorySeparatorChar;
                ServiceHelper.Register<IPathHelper>(pathHelper);
            }
            if (ServiceHelper.GetService<IApp>() == null)
            {
                ServiceHelper.Register<IApp>(new OfficeApp());
            }
        }

        /// <summary>Office模式的IApp：没有主窗体，网页在单独窗口打开</summary>
        private class OfficeApp : IApp
        {
            public string AppDir { get { return AppDirs.AppDir; } }
            public string BinDir { get { return AppDirs.BinDir; } }
            public string ConfigDir { get { return AppDirs.ConfigDir; } }
            public string DataDir { get { return AppDirs.DataDir; } }
            public string MdataDir { get { return AppDirs.MdataDir; } }
            public string SdataDir { get { return AppDirs.SdataDir; } }
            public string TempDir { get { return AppDirs.TempDir; } }
            public string ResourceDir { get { return AppDirs.AppDir; } }
            public string WebRootPath { get { return string.Empty; } }
            private DorsaTec.DataQuery dataQuery;
            public DorsaTec.DataQuery DataQuery { get { return dataQuery ?? (dataQuery = new DorsaTec.DataQuery()); } }
            public Form MainForm { get { return null; } }
            public IntPtr MainFormHandle { get { return IntPtr.Zero; } }
            public int TreeWidth { get { return 200; } }
            public Control SelectedModule { get { return null; } }
            public ResourceManager Resource { get { return AppDirs.Resource; } }
            public bool IsShowSecuAsst { get; set; }

            public DialogResult ShowMessageBox(string title, string text, MessageBoxButtonType buttonType, MessageBoxFormType formType)
            {
                return EMMessageBoxForm.Show(null, title, text, buttonType, formType);
            }

            public void OpenPage(string title, string url, bool newTab)
            {
                if (url != null && url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    EMBaseForm form = new WebViewService().GetWebViewForm(title, url);
                    form.Show();
                }
                else
                {
                    AppBaseLog.WriteAppBaseLog("Office模式不能打开模块页面:" + url);
                }
            }

            public void SetPageTitle(IntPtr handle, string title)
            {
            }
        }
    }

    /// <summary>IApp目录：由登记的IPathHelper得出</summary>
    internal static class AppDirs
    {
        private static string Dir(string dir)
        {
            return dir ?? string.Empty;
        }

        public static string AppDir { get { return ServiceHelper._pathHelper == null ? AppDomain.CurrentDomain.BaseDirectory : Dir(ServiceHelper._pathHelper.AppDir); } }
        public static string BinDir { get { PathHelper p = ServiceHelper._pathHelper as PathHelper; return p != null ? p.BinDir : Path.Combine(AppDir, "bin\\"); } }
        public static string ConfigDir { get { PathHelper p = ServiceHelper._pathHelper as PathHelper; return p != null ? p.ConfigDir : Path.Combine(AppDir, "config\\"); } }
        public static string DataDir { get { return ServiceHelper._pathHelper == null ? Path.Combine(AppDir, "data\\") : Dir(ServiceHelper._pathHelper.DataDir); } }
        public static string MdataDir { get { return Path.Combine(DataDir, "mdata\\"); } }
        public static string SdataDir { get { return Path.Combine(DataDir, "sdata\\"); } }
        public static string TempDir { get { return ServiceHelper._pathHelper == null ? Path.Combine(AppDir, "temp\\") : Dir(ServiceHelper._pathHelper.TempDir); } }

        private static ResourceManager resource;
        /// <summary>程序字符串资源(CyriTo.Properties.Resources)</summary>
        public static ResourceManager Resource
        {
            get
            {
                if (resource == null)
                {
                    resource = new ResourceManager("CyriTo.Properties.Resources", typeof(AppDirs).Assembly);
                }
                return resource;
            }
        }
    }
}
