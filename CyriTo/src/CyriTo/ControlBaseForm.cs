using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 主窗体：菜单、左侧树区、模块标签页、状态栏；实现IApp供模块使用。
    /// 模块表 config\ModuleTable.xml：&lt;Module key="quoteloader" type="AlnoRa.QuoteViewLoader, AlnoRa"/&gt;
    /// </summary>
    public class ControlBaseForm : Form, IApp, IUrlParser
    {
        private const string ModuleTableFile = "ModuleTable.xml";

        private readonly MenuStrip mainMenu = new MenuStrip();
        private readonly Panel leftPanel = new Panel();
        private readonly Splitter splitter = new Splitter();
        private readonly EMTabControl moduleTabs = new EMTabControl();
        private readonly StatusStrip statusStrip = new StatusStrip();
        private readonly ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
        private readonly Dictionary<EMTabPage, string> pageKeys = new Dictionary<EMTabPage, string>();
        private Dictionary<string, string> moduleTable;
        private IntPtr mainFormHandle = IntPtr.Zero;
        private bool isShowSecuAsst = true;

        public ControlBaseForm()
        {
            this.Text = "EM";
            this.Size = new Size(1024, 700);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.KeyPreview = true;

            moduleTabs.Dock = DockStyle.Fill;
            moduleTabs.AlwaysShowClose = true;
            moduleTabs.ShowBorder = false;
            moduleTabs.TabPageSelectionChanged += ModuleTabs_TabPageSelectionChanged;
            moduleTabs.TabPageCloseButtonClick += ModuleTabs_TabPageCloseButtonClick;
            leftPanel.Dock = DockStyle.Left;
            leftPanel.Width = 200;
            leftPanel.Visible = false;
            splitter.Dock = DockStyle.Left;
            splitter.Visible = false;
            statusStrip.Items.Add(statusLabel);

            this.Controls.Add(moduleTabs);
            this.Controls.Add(splitter);
            this.Controls.Add(leftPanel);
            this.Controls.Add(statusStrip);
            this.Controls.Add(mainMenu);
            this.MainMenuStrip = mainMenu;

            this.HandleCreated += delegate { mainFormHandle = this.Handle; };
            TaskHelper.ProgressChanged += TaskHelper_ProgressChanged;

            ServiceHelper.Register<IApp>(this);
            ServiceHelper.Register<IUrlParser>(this);
            MainFormFactory.MainForm = this;
        }

        #region IApp 目录
        public string AppDir { get { return AppDirs.AppDir; } }
        public string BinDir { get { return AppDirs.BinDir; } }
        public string ConfigDir { get { return AppDirs.ConfigDir; } }
        public string DataDir { get { return AppDirs.DataDir; } }
        public string MdataDir { get { return AppDirs.MdataDir; } }
        public string SdataDir { get { return AppDirs.SdataDir; } }
        public string TempDir { get { return AppDirs.TempDir; } }
        public string ResourceDir { get { return AppDirs.AppDir; } }
        public string WebRootPath { get { return string.Empty; } }
        public ResourceManager Resource { get { return AppDirs.Resource; } }
        #endregion

        /// <summary>主菜单(由外壳按登录返回的菜单填写)</summary>
        public MenuStrip MainMenu
        {
            get { return mainMenu; }
        }

        /// <summary>左侧树区</summary>
        public Panel LeftPanel
        {
            get { return leftPanel; }
        }

        /// <summary>模块标签页</summary>
        public EMTabControl ModuleTabs
        {
            get { return moduleTabs; }
        }

        private DorsaTec.DataQuery dataQuery;

        public DorsaTec.DataQuery DataQuery
        {
            get { return dataQuery ?? (dataQuery = new DorsaTec.DataQuery()); }
        }

        public Form MainForm
        {
            get { return this; }
        }

        public IntPtr MainFormHandle
        {
            get { return mainFormHandle; }
        }

        public int TreeWidth
        {
            get { return leftPanel.Width; }
        }

        public bool IsShowSecuAsst
        {
            get { return isShowSecuAsst; }
            set { isShowSecuAsst = value; }
        }

        /// <summary>当前页的模块</summary>
        public Control SelectedModule
        {
            get
            {
                EMTabPage page = moduleTabs.SelectedTabPage;
                return page == null || page.Controls.Count == 0 ? null : page.Controls[0];
            }
        }

        public DialogResult ShowMessageBox(string title, string text, MessageBoxButtonType buttonType, MessageBoxFormType formType)
        {
            if (this.InvokeRequired)
            {
                return (DialogResult)this.Invoke(new Func<DialogResult>(() => ShowMessageBox(title, text, buttonType, formType)));
            }
            return EMMessageBoxForm.Show(this.Visible ? this : null, title, text, buttonType, formType);
        }

        /// <summary>按模块句柄改标签标题</summary>
        public void SetPageTitle(IntPtr handle, string title)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<IntPtr, string>(SetPageTitle), handle, title);
                return;
            }
            foreach (EMTabPage page in moduleTabs.TabPages)
            {
                if (page.Controls.Count > 0 && page.Controls[0].IsHandleCreated && page.Controls[0].Handle == handle)
                {
                    page.Text = title;
                    page.Title = title;
                }
            }
        }

        /// <summary>
        /// 打开页面：http(s):// 开网页窗口；EM://模块?k=v 按模块表建模块(不开新页时复用同模块同 modType 的页)，填参数，切入
        /// </summary>
        public void OpenPage(string title, string url, bool newTab)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<string, string, bool>(OpenPage), title, url, newTab);
                return;
            }
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                EMBaseForm form = new WebViewService().GetWebViewForm(title, url);
                form.Show(this);
                return;
            }
            Hashtable parameters = new Hashtable();
            string key = Parse(url, parameters);
            if (key == null)
            {
                ShowMessageBox("提示", "无法打开页面:" + url, MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return;
            }
            // 同一模块的不同 modType(条件选股/基金筛选/债券筛选、专题报表/收藏夹)各是一页：模块只在首次载入时读 modType
            string pageKey = key + "?modType=" + parameters["modType"];
            EMTabPage page = null;
            if (!newTab)
            {
                foreach (KeyValuePair<EMTabPage, string> pair in pageKeys)
                {
                    if (string.Equals(pair.Value, pageKey, StringComparison.OrdinalIgnoreCase))
                    {
                        page = pair.Key;
                        break;
                    }
                }
            }
            if (page != null)
            {
                ControlBase module = page.Controls[0] as ControlBase;
                if (!string.IsNullOrEmpty(title))
                {
                    page.Text = title;
                }
                if (module != null)
                {
                    module.Parameters = parameters;
                    if (moduleTabs.SelectedTabPage == page)
                    {
                        // 已显示的页换参数：先 LoadOut 再 LoadIn，与切换标签页时一样成对
                        module.OnLoadOut(module, EventArgs.Empty);
                        module.OnLoadIn(module, EventArgs.Empty);
                    }
                }
                moduleTabs.SelectedTabPage = page;
                return;
            }
            object instance = CreateModule(key);
            if (instance == null)
            {
                ShowMessageBox("提示", "模块不存在:" + key, MessageBoxButtonType.OK, MessageBoxFormType.Warning);
                return;
            }
            Form dialog = instance as Form;
            if (dialog != null)
            {
                // 对话框式的模块(如板块管理)不进标签页，模态显示(同第一版的调用处)
                dialog.ShowDialog(this);
                dialog.Dispose();
                return;
            }
            Control control = (Control)instance;
            ControlBase newModule = control as ControlBase;
            if (newModule != null)
            {
                newModule.Parameters = parameters;
            }
            control.Dock = DockStyle.Fill;
            page = new EMTabPage(string.IsNullOrEmpty(title) ? key : title);
            page.Controls.Add(control);
            pageKeys[page] = pageKey;
            moduleTabs.TabPages.Add(page);
            moduleTabs.SelectedTabPage = page;
            if (newModule != null)
            {
                StartInitAsyncData(newModule);
            }
        }

        /// <summary>EM://key?k=v&amp;k2=v2：返回key(不是EM://地址时null)，参数(已解码)放入parameters</summary>
        public string Parse(string url, Hashtable parameters)
        {
            const string scheme = "EM://";
            if (url == null || !url.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            string rest = url.Substring(scheme.Length);
            int q = rest.IndexOf('?');
            string key = (q < 0 ? rest : rest.Substring(0, q)).Trim('/');
            if (q >= 0)
            {
                foreach (string pair in rest.Substring(q + 1).Split('&'))
                {
                    if (pair.Length == 0)
                    {
                        continue;
                    }
                    int eq = pair.IndexOf('=');
                    string name = HttpUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                    parameters[name] = eq < 0 ? string.Empty : HttpUtility.UrlDecode(pair.Substring(eq + 1));
                }
            }
            return key.Length == 0 ? null : key;
        }

        /// <summary>按模块表建模块；表中没有或建不出时null</summary>
        private object CreateModule(string key)
        {
            if (moduleTable == null)
            {
                moduleTable = LoadModuleTable(Path.Combine(ConfigDir, ModuleTableFile));
            }
            string typeName;
            if (!moduleTable.TryGetValue(key, out typeName))
            {
                return null;
            }
            try
            {
                Type type = Type.GetType(typeName, true);
                return Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                LogWriter.Write("EmStart", "创建模块" + key + "(" + typeName + ")失败:" + ex, LogScope.Error);
                return null;
            }
        }

        private static Dictionary<string, string> LoadModuleTable(string file)
        {
            Dictionary<string, string> table = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            file = file.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(file))
            {
                LogWriter.Write("EmStart", "模块表不存在:" + file, LogScope.Error);
                return table;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement module in doc.SelectNodes("//Module"))
            {
                table[module.GetAttribute("key")] = module.GetAttribute("type");
            }
            return table;
        }

        private void StartInitAsyncData(ControlBase module)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    module.InitAsyncData();
                    if (!module.IsDisposed && module.IsHandleCreated)
                    {
                        module.BeginInvoke(new Action(module.InitAsyncDataEnd));
                    }
                }
                catch (Exception ex)
                {
                    LogWriter.Write("EmStart", "模块初始化数据失败:" + ex, LogScope.Error);
                }
            });
        }

        private void ModuleTabs_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            if (e.PrevPage != null && e.PrevPage.Controls.Count > 0)
            {
                ControlBase old = e.PrevPage.Controls[0] as ControlBase;
                if (old != null)
                {
                    old.OnLoadOut(old, EventArgs.Empty);
                }
            }
            if (e.TabPage != null && e.TabPage.Controls.Count > 0)
            {
                ControlBase module = e.TabPage.Controls[0] as ControlBase;
                if (module != null)
                {
                    module.OnLoadIn(module, EventArgs.Empty);
                }
            }
        }

        /// <summary>关闭标签：模块先切出再释放</summary>
        private void ModuleTabs_TabPageCloseButtonClick(EMTabPageChangedEventArgs e)
        {
            EMTabPage page = e.TabPage;
            if (page == moduleTabs.SelectedTabPage && page.Controls.Count > 0)
            {
                ControlBase module = page.Controls[0] as ControlBase;
                if (module != null)
                {
                    module.OnLoadOut(module, EventArgs.Empty);
                }
            }
            pageKeys.Remove(page);
            moduleTabs.TabPages.Remove(page);
            page.Dispose();
        }

        private void TaskHelper_ProgressChanged(object sender, EventArgs e)
        {
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            this.BeginInvoke(new Action(delegate
            {
                int running = TaskHelper.RunningCount;
                statusLabel.Text = running > 0 ? "正在处理(" + running + ")..." : string.Empty;
            }));
        }

        /// <summary>全局快捷键先交给当前模块(输入框里的按键留给输入框)</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            ControlBase module = SelectedModule as ControlBase;
            if (module != null && !(Control.FromHandle(msg.HWnd) is TextBoxBase) && module.ProcessGlobeCmdKey(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>按键弹起也交给当前模块的OnKeyUp：弹起落在模块里的子控件时把WM_KEYUP转给模块(模块自己有焦点时它自己收到；输入框里的按键留给输入框)</summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            Control module = SelectedModule;
            Control target = Control.FromHandle(m.HWnd);
            if (m.Msg == 0x101 && module != null && target != module && module.Contains(target) && !(target is TextBoxBase))
            {
                Message keyUp = Message.Create(module.Handle, m.Msg, m.WParam, m.LParam);
                module.WindowTarget.OnMessage(ref keyUp);
            }
            return base.ProcessKeyPreview(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                TaskHelper.ProgressChanged -= TaskHelper_ProgressChanged;
            }
            base.Dispose(disposing);
        }
    }
}
