/*
 * Implements the object that web-page script calls into. It holds window options parsed from
 * window.open-style strings and forwards page opening, downloads and key events to the main form's
 * UI thread through BeginInvoke. Exports and security lookups are passed to the
 * DraviNix.ClientCallBack services. It also builds a hidden "recent pages" HTML list from a
 * per-user JSON file, merging entries into the pageDatas list that RecentSerializeObject updates.
 * A keyed string cache lets script store a string under a number and read it back once. The
 * constructor fills the F-key table, sets the window defaults and subscribes to the UI service's
 * new-module and app-closing events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevExpress.XtraEditors;
using LanraVel;
using System.Diagnostics;

namespace LorreLio
{
    public partial class WebViewExternalObject : IWebViewExternalObject
    {
        #region 参数设置相关

        /// <summary>
        /// Window options exposed through the properties below; ResetWindow sets their defaults and
        /// SetWindow overwrites them from a parsed option string.
        /// </summary>
        private bool showMax, showMin, resizable, isDialog;
        private int width, height;

        public bool ShowMax
        {
            get { return showMax; }
            set { showMax = value; }
        }
        public bool ShowMin
        {
            get { return showMin; }
            set { showMin = value; }
        }
        public bool Resizable
        {
            get { return resizable; }
            set { resizable = value; }
        }
        public bool IsDialog
        {
            get { return isDialog; }
            set { isDialog = value; }
        }
        public int Width
        {
            get { return width; }
            set { width = value; }
        }
        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        private bool isUseWebBrowser;
        public bool IsUseWebBrowser
        {
            get { return isUseWebBrowser; }
            set { isUseWebBrowser = value; }
        }

        /// <summary>
        /// 打开新窗口时传回来的标题
        /// </summary>
        private string openTitle;
        public string OpenTitle
        {
            get { return openTitle; }
            set { openTitle = value; }
        }

        /// <summary>
        /// Sets the same field as the OpenTitle setter.
        /// </summary>
        public void SetOpenTitle(string title)
        {
            openTitle = title;
        }

        /// <summary>
        /// 参数重置
        /// </summary>
        public void ResetWindow()
        {
            // Defaults: minimize button on, maximize off, 820 by 460, fixed size, not a dialog,
            // isUseWebBrowser false.
            showMax = false;
            showMin = true;
            width = 820;
            height = 460;
            resizable = false;
            isDialog = false;
            isUseWebBrowser = false;
        }

        /// <summary>
        /// window.open参数设置
        /// </summary>
        public void SetWindow(string str)
        {
            // Every call starts from the defaults, so an option missing from str keeps its
            // ResetWindow value, not the value from an earlier call. Example:
            // "width=900,MAX=yes,foo" resets, skips "foo" (no '='), sets showMax to true (YES
            // becomes "true") and width to 900, and leaves height at 460.
            ResetWindow();
            string[] Objarray = str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            if (Objarray != null && Objarray.Length > 0)
            {
                for (int i = 0; i < Objarray.Length; i++)
                {
                    var str1 = Objarray[i];
                    if (str1.IndexOf("=") != -1)
                    {
                        // Empty pieces are dropped, so "=5" yields one piece and is skipped.
                        // "a==b" reads as key a with value B, and text after a second separate '='
                        // is ignored.
                        var setting = str1.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                        if (setting != null && setting.Length >= 2)
                        {
                            var strKey = setting[0];
                            // Values are upper-cased so yes/no match in any case; bool.TryParse
                            // also accepts TRUE and FALSE in any case.
                            var strValue = setting[1].ToUpper();
                            if (strValue == "YES")
                                strValue = "true";
                            else if (strValue == "NO")
                                strValue = "false";
                            // Keys match in any case, and unknown keys are ignored. A failed
                            // TryParse writes the type's default into the field, so "width=abc"
                            // sets width to 0 and "max=maybe" sets showMax to false, replacing the
                            // reset values.
                            switch (strKey.ToUpper())
                            {
                                case "MAX":
                                    bool.TryParse(strValue, out showMax);
                                    break;
                                case "MIN":
                                    bool.TryParse(strValue, out showMin);
                                    break;
                                case "WIDTH":
                                    int.TryParse(strValue, out width);
                                    break;
                                case "HEIGHT":
                                    int.TryParse(strValue, out height);
                                    break;
                                case "RESIZABLE":
                                    bool.TryParse(strValue, out resizable);
                                    break;
                                case "ISDIALOG":
                                    bool.TryParse(strValue, out isDialog);
                                    break;
                                case "WEBBROWSER":
                                    bool.TryParse(strValue, out isUseWebBrowser);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region 内部控制变量

        private string fileContent = string.Empty;
        /// <summary>
        /// pageDatas holds the recent-page entries that GetIndexPageHtml merges from disk and
        /// RecentSerializeObject updates; pageCommonDatas is replaced from the common-page file.
        /// </summary>
        private List<MainPageHTMLDataClass> pageDatas = new List<MainPageHTMLDataClass>();
        private List<MainPageHTMLDataClass> pageData = new List<MainPageHTMLDataClass>();
        private List<MainPageHTMLDataClass> pageCommonDatas = new List<MainPageHTMLDataClass>();
        private List<MainPageHTMLDataClass> pageCommonData = new List<MainPageHTMLDataClass>();
        /// <summary>
        /// File paths, set again on each GetIndexPageHtml call.
        /// </summary>
        private string RecentPage = string.Empty;
        private string CommonPage = string.Empty;
        private string systemurl = string.Empty;

        #endregion
        #region 构造函数

        public WebViewExternalObject()
        {
            // The dictionary is created by its field initializer, which runs before this body.
            // Keys 112 to 123 are the Windows virtual-key codes for F1 to F12.
            fKeys.Add(112, "F1");
            fKeys.Add(113, "F2");
            fKeys.Add(114, "F3");
            fKeys.Add(115, "F4");
            fKeys.Add(116, "F5");
            fKeys.Add(117, "F6");
            fKeys.Add(118, "F7");
            fKeys.Add(119, "F8");
            fKeys.Add(120, "F9");
            fKeys.Add(121, "F10");
            fKeys.Add(122, "F11");
            fKeys.Add(123, "F12");
            ResetWindow();

            // On app closing, the handler tells the web-view service to close the client for its
            // mainPageText.
            DraviNix.ClientCallBack.GetInstance().UIService.NewModuleEvent += new DraviNix.NewModuleDelegate(UIService_NewModuleEvent);
            DraviNix.ClientCallBack.GetInstance().UIService.AppClosing += new DraviNix.AppClosingEventHandle(UIService_AppClosing);
        }

        #endregion

        #region IWebViewExternalObject 成员

        private delegate void OpenPageInMainThreadDelegate(string title, string uri);

        public void OpenPageInMainThread(string title, string uri)
        {
            try
            {
                CyriTo.IApp ieApp = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                // Runs on the UI thread when posted by OpenPage; errors while opening the page are
                // logged at debug level and swallowed.
                ieApp.OpenPage(title, uri, false);
            }
            catch (Exception ex)
            {
                LanraVel.LoggerHelper.Log.Debug(ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        public void InvokeOnKeyDown(char code, string type)
        {
        }
        public delegate void OnKeyDownEventHandle(char code, string type);
        public void OnKeyDown(char code, string type)
        {
            CyriTo.IApp ieApp = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
            // BeginInvoke needs a created, undisposed window handle. Key events that arrive before
            // the form has a handle or after it is disposed are therefore dropped instead of
            // throwing.
            if (ieApp.MainForm.IsHandleCreated && !ieApp.MainForm.IsDisposed)
            {
                ieApp.MainForm.BeginInvoke(new OnKeyDownEventHandle(this.InvokeOnKeyDown), new object[] { code, type });
            }
        }

        /// <summary>
        /// 打开窗口 uri可以为本地的html文件路径(前缀为file:///),打开页面动作通过发送消息给主窗口来处理
        /// </summary>
        /// <param name="title"></param>
        /// <param name="uri"></param>
        public void OpenPage(string title, string uri)
        {
            try
            {
                CyriTo.IApp ieApp = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                // Posting the call instead of calling directly returns control to the page script
                // at once; the page opens later on the UI thread.
                ieApp.MainForm.BeginInvoke(new OpenPageInMainThreadDelegate(this.OpenPageInMainThread), new object[] { title, uri });
            }
            catch (Exception ex)
            {
                LanraVel.LoggerHelper.Log.Debug(ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        /// <summary>
        /// 导出Html格式的表格到Excel文件
        /// </summary>
        /// <param name="fileName">Excel文件名</param>
        /// <param name="html">Html格式的表格,一般为网页的ParentNode</param>
        public void ExportHtmlTableToExcel(string fileName, string html)
        {
            // The export methods pass their arguments straight to the client's ExportService, with
            // no checks here.
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportHtmlTableToExcel(fileName, html);
        }
        /// <summary>
        /// 导出Html页面到word文件
        /// </summary>
        /// <param name="fileName">Word文件名</param>
        /// <param name="html">Html内容</param>
        public void ExportHtmlToWord(string fileName, string html)
        {
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportHtmlToWord(fileName, html);
        }
        /// <summary>
        /// 导出Html页面正文内容为txt文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="html">html内容</param>
        public void ExportHtmlToTxt(string fileName, string html)
        {
            DraviNix.ClientCallBack.GetInstance().ExportService.ExportHtmlToTxt(fileName, html);
        }
        /// <summary>
        /// 调用系统关联的浏览器打开一个网址
        /// </summary>
        /// <param name="url"></param>
        public void OpenExternalWebBrowser(string url)
        {
            // The URL is wrapped in double quotes and any inner quote becomes %22, so it stays one
            // command-line argument; a null url stays null.
            string argUrl = url == null ? null : "\"" + url.Replace("\"", "%22") + "\"";
            try
            {
                // Reads the default value of HKEY_CLASSES_ROOT\http\shell\open\command and drops
                // its last five characters to get the program to start. Any failure, such as a
                // missing key or value or an error starting the process, falls back to starting
                // IExplore.exe with the same argument.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command\");
                string str = key.GetValue("").ToString();
                Process.Start(str.Substring(0, str.Length - 5), argUrl);
            }
            catch
            {
                ProcessStartInfo info2 = new ProcessStartInfo("IExplore.exe");
                info2.Arguments = argUrl;
                new Process { StartInfo = info2 }.Start();
            }
        }
        /// <summary>
        /// 提供一种比DownFile更友好的方式IE打开下载
        /// </summary>
        /// <param name="url">下载地址</param>
        public void OpenInIE(string url)
        {
            string filename = "";
            try
            {
                // Takes the last path segment and cuts off any query. Example:
                // ".../files/report.pdf?id=7" gives "report.pdf". A URL with no '/' is used whole,
                // and a null URL leaves the name empty because the exception is swallowed.
                filename = url.Substring(url.LastIndexOf("/") + 1);
                if (filename.IndexOf("?") != -1)
                    filename = filename.Substring(0, filename.IndexOf("?"));
            }
            catch { }
            DownLoad(url, filename);
        }
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url">下载地址</param>
        /// <param name="fileName">保存路径</param>
        public void DownLoad(string url, string fileName)
        {
            CyriTo.IApp ieApp = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
            // Posted to the UI thread because the downloader is a window shown from there. Unlike
            // OpenPage, this call has no exception handling around it.
            ieApp.MainForm.BeginInvoke(new BeginDownLoadDelegate(this.BeginDownLoad), new object[] { url, fileName });
        }

        private delegate void BeginDownLoadDelegate(string uri, string fileName);

        private void BeginDownLoad(string url, string fileName)
        {
            // The same fileName value is used as both the save path and the file name.
            EMDownLoader f = new EMDownLoader();
            f.Url = url;
            f.SavePath = fileName;
            f.FileName = fileName;
            f.Show();
        }

        /// <summary>
        /// 获取用户信息，以json格式返回
        /// </summary>
        public string GetUserInfo()
        {
            // UserName is filled from UserID, Telephone and Email are fixed literals, and
            // IsDebtMember is sent as its ToString text.
            return JSONHelper.SerializeObject(new WebUserInfo() { 
                UserID = CyriTo.Authentication.UserID, 
                UserName = CyriTo.Authentication.UserID, 
                RoleID = CyriTo.Authentication.RoleID,
                Telephone = "13888888888",
                Email = "test@mailbox.example",
                IsDebtMember = CyriTo.Authentication.IsDebtMember.ToString()
            });
        }
        /// <summary>
        /// 获取首页页面
        /// </summary>
        /// <returns></returns>
        public string GetIndexPageHtml()
        {
            try
            {
                CyriTo.IApp ieApp = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                // Paths are built by plain concatenation, so UserInfoDir must already end with a
                // directory separator.
                string path = CyriTo.Authentication.UserInfoDir + "RecentUse\\";
                RecentPage = path + "PageRecentData.txt";
                CommonPage = path + "PageCommonData.txt";
                systemurl = ieApp.ConfigDir + "PageCommonData.txt";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // Missing files are created holding a single line break, so the later reads find a
                // file.
                if (!File.Exists(RecentPage))
                {
                    lock (this)
                    {
                        FileStream aFile = new FileStream(RecentPage, FileMode.Create, FileAccess.Write);
                        StreamWriter sw = new StreamWriter(aFile);
                        sw.WriteLine("");
                        sw.Close();
                        aFile.Close();
                    }
                }
                if (!File.Exists(CommonPage))
                {
                    lock (this)
                    {
                        FileStream aFile = new FileStream(CommonPage, FileMode.Create, FileAccess.Write);
                        StreamWriter sw = new StreamWriter(aFile);
                        sw.WriteLine("");
                        sw.Close();
                        aFile.Close();
                    }
                }
                if (File.Exists(RecentPage))
                {
                    // Entries are merged into pageDatas, skipping empty titles and titles already
                    // present, so repeated calls do not duplicate entries. A null or empty list
                    // adds nothing.
                    List<MainPageHTMLDataClass> list = JSONHelper.DeserializeObject<List<MainPageHTMLDataClass>>(File.ReadAllText(RecentPage));
                    if (list != null && list.Count > 0)
                    {
                        foreach (MainPageHTMLDataClass dataclass in list)
                        {
                            if (!String.IsNullOrEmpty(dataclass.Title) && !pageDatas.Exists(x => x.Title.Equals(dataclass.Title)))
                            {
                                pageDatas.Add(dataclass);
                            }
                        }
                    }
                }
                if (File.Exists(CommonPage))
                {
                    // Unlike the recent list, the common list is replaced outright, not merged.
                    pageCommonDatas = JSONHelper.DeserializeObject<List<MainPageHTMLDataClass>>(File.ReadAllText(CommonPage));
                }
                // Any exception anywhere in this method yields an empty string instead of an
                // error.
                if (File.Exists(RecentPage))
                {
                    return ReturnRecntHtml();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        private string CommonUse()
        {
            return "";
        }
        /// <summary>
        /// 返回最近使用的HTML格式
        /// </summary>
        /// <returns></returns>
        private string ReturnRecntHtml()
        {
            try
            {
                StringBuilder str = new StringBuilder("<ul class=\"menu-recent\" style=\"display:none\">");
                if (pageDatas != null)
                {
                    // Sorts newest first by comparing Clicktime strings. The yyyy-MM-dd HH:mm:ss
                    // format written in RecentSerializeObject sorts in time order as plain text.
                    pageDatas.Sort(delegate(MainPageHTMLDataClass x, MainPageHTMLDataClass y)
                    {
                        return -x.Clicktime.CompareTo(y.Clicktime);
                    }
                    );
                    // Keeps only the 30 newest entries and replaces pageDatas itself, so the
                    // trimmed entries are also lost from memory. Example: 35 entries leave the
                    // newest 30.
                    if (pageDatas.Count > 30)
                    {
                        pageDatas = pageDatas.GetRange(0, 30);
                    }
                    foreach (MainPageHTMLDataClass dataclass in pageDatas)
                    {
                        string strmonely = dataclass.Title;

                        str.Append(StringCast(strmonely, dataclass.Moduleid, ""));
                    }
                }
                str.Append("</ul>");
                // CommonUse output goes before the ul; it returns an empty string.
                str.Insert(0, CommonUse());
                return str.ToString();
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        private void UIService_NewModuleEvent(string title, string url)
        {
        }

        void UIService_AppClosing(object sender, EventArgs e)
        {
            DraviNix.ClientCallBack.GetInstance().WebViewService.CloseClient(DraviNix.ClientCallBack.GetInstance().WebViewService.mainPageText);
        }

        /// <summary>
        /// 每次点击生成js并用json对象做序列化
        /// <param name="mainmenu">一级菜单ID</param>
        /// <param name="moduleid">一级菜单子类ID</param>
        /// <para name="title">标题：xml中是Path即二级菜单</para>
        /// <param name="url">url</param>
        /// </summary>
        private void RecentSerializeObject(string mainmenu, string moduleid, string title, string url,string vkey)
        {
            try
            {
                // Finds the first entry with the same menu and title. count works as a found flag,
                // because the loop stops at the first match.
                if (pageDatas != null)
                {
                    int count = 0;
                    foreach (MainPageHTMLDataClass dataclass in pageDatas)
                    {
                        if (dataclass.Headtitle == mainmenu && dataclass.Title == title)
                        {
                            count++;
                            // A matching entry gets a new click time, in a text format that sorts
                            // by time, and its Count goes up by one.
                            dataclass.Clicktime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            dataclass.Count = dataclass.Count + 1;
                            break;
                        }
                    }
                    if (count == 0)
                    {
                        // A new entry starts with Count 1; no Clicktime is assigned here.
                        MainPageHTMLDataClass modelclass = new MainPageHTMLDataClass();
                        modelclass.Title = title;
                        modelclass.Headtitle = mainmenu;
                        modelclass.Moduleid = moduleid;
                        modelclass.Count = 1;
                        modelclass.Vkey = vkey;
                        pageDatas.Add(modelclass);
                    }
                }
                else
                {
                    pageDatas = new List<MainPageHTMLDataClass>();
                    MainPageHTMLDataClass modelclass = new MainPageHTMLDataClass();
                    modelclass.Title = title;
                    modelclass.Headtitle = mainmenu;
                    modelclass.Moduleid = moduleid;
                    modelclass.Count = 1;
                    modelclass.Vkey = vkey;
                    pageDatas.Add(modelclass);
                }
            }
            catch (Exception ex)
            {

            }
        }

        private string StringCast(string title, string moduleid, string count)
        {
            StringBuilder str = new StringBuilder();
            // Example: title "X" and moduleid "12" give <li moduleid="12" modulename='X'><a
            // href="javascript:void(0)">X </a> </li>. Both values are inserted exactly as given.
            str.Append("<li moduleid=\"" + moduleid + "\" modulename='" + title + "'>");
            str.Append("<a href=\"javascript:void(0)\">");
            str.Append(title);
            str.Append(" </a> </li>");
            return str.ToString();
        }

        /// <summary>
        /// 代码转换成相应的innercode
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public string GetInnerCode(string code)
        {
            string innercode = string.Empty;
            // Looks up the security by code synchronously. The result is the record's UserDefine
            // value, or an empty string when nothing is found.
            LanraVel.Security info = DraviNix.ClientCallBack.GetInstance().SecuAsstService.SearchOneSecuInfoSync(code);
            if (info != null) innercode = info.UserDefine;
            return innercode;
        }

        Dictionary<int, string> fKeys = new Dictionary<int, string>();
        string keyWords = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Keys are only ever incremented from here, so the first saved string gets 10001.
        /// </summary>
        int memoryKey = 10000;
        Dictionary<int, string> memoryStrings = new Dictionary<int, string>();
        /// <summary>
        /// 保存约为32K内的字符串并返回一个key
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public int SaveString(string str)
        {
            // SaveString and GetString lock the same dictionary, so issued keys stay unique and
            // each read-and-remove happens as one step across threads.
            lock (memoryStrings)
            {
                memoryKey++;
                memoryStrings[memoryKey] = str;
                return memoryKey;
            }

        }
        /// <summary>
        /// 获取缓存的string
        /// </summary>
        /// <param name="memoryKey"></param>
        /// <returns></returns>
        public string GetString(string memoryKey)
        {
            lock (memoryStrings)
            {
                int key = 0;
                // A null, empty or non-numeric key leaves key at 0, which lies below the keys
                // issued from 10001 upward, so the result is an empty string.
                if (memoryKey != null && memoryKey.Length > 0)
                {
                    int.TryParse(memoryKey, out key);
                }
                if (memoryStrings.ContainsKey(key))
                {
                    string retstr = memoryStrings[key];
                    // Each stored string can be read only once: a successful read removes it, so a
                    // second GetString with the same key returns empty.
                    memoryStrings.Remove(key);
                    return retstr;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// 打开我的设置对话框
        /// </summary>
        public void ShowMySetting()
        {
            // ShowDialog blocks the caller until the settings form closes; the form does not
            // appear in the taskbar.
            CyriTo.TerminalSettingForm form = new CyriTo.TerminalSettingForm("CommonFunc");
            form.ShowInTaskbar = false;
            form.ShowDialog();
        }
        /// <summary>
        /// 获得软件版本号
        /// </summary>
        /// <returns></returns>
        public string GetSoftwareVersion()
        {
            return string.Empty;
        }

        /// <summary>
        /// 获取软件名称
        /// </summary>
        /// <returns></returns>
        public string GetSoftwareName()
        {
            return "东方财富通专业版";
        }
        #endregion
    }

    /// <summary>
    /// 劳动者效果查询保存参数
    /// </summary>
    public class SaveLawsQueryClass
    {
        /// <summary>
        /// Plain data holder. columnType is backed by a field set to an empty string, so it reads
        /// as empty until set, while types and terms start as null.
        /// </summary>
        public string[] types { get; set; }
        public string terms { get; set; }
        public string columnType
        {
            get { return _columnType; }
            set { _columnType = value; }
        }
        string _columnType = string.Empty;
    }
}
