using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CyriTo;

namespace DraviNix
{
    public delegate void NewModuleDelegate(string title, string url);

    public delegate void AppClosingEventHandle(object sender, EventArgs e);

    /// <summary>
    /// 界面服务：皮肤切图、网页窗口，以及指标/模块变化的通知
    /// </summary>
    public class ClientUIService
    {
        public delegate void ModIndicatorBycategorycodeHandler(bool isChange);
        public delegate void ModCateGoryAllHandler(bool isChange);
        public delegate void IndexHandler(bool isChange);
        public delegate void IndexsHandler(bool isChange);

        /// <summary>某分类下的指标改了</summary>
        public event ModIndicatorBycategorycodeHandler ModIndicatorBycategorycodeIsChange;
        /// <summary>指标分类全部改了</summary>
        public event ModCateGoryAllHandler ModCateGoryAllIsChange;
        /// <summary>指标树改了</summary>
        public event IndexHandler IndexTreeIsChange;
        /// <summary>指标改了</summary>
        public event IndexsHandler IndexsIsChange;
        /// <summary>要求打开新模块(标题, 地址)</summary>
        public event NewModuleDelegate NewModuleEvent;
        /// <summary>主程序正在关闭</summary>
        public event AppClosingEventHandle AppClosing;

        /// <summary>
        /// 从 mdata\Plugin\Images\ 下的图片切出一块；文件不存在时null
        /// </summary>
        public Image GetImage(string file, Point location, Size size)
        {
            IApp app = ServiceHelper.GetService<IApp>();
            string dir = app == null ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data\\mdata\\") : app.MdataDir;
            return FOwCommon.GetImage(Path.Combine(Path.Combine(dir, "Plugin\\Images\\"), file), location, size);
        }

        /// <summary>
        /// 在单独窗口打开网页
        /// </summary>
        public EMBaseForm OpenWebWindow(Point location, Size size, bool maximizeBox, bool minimizeBox, bool sizable, bool showInTaskbar, string title, string url, bool topMost)
        {
            EMBaseForm form = new WebViewService().GetWebViewForm(title, url);
            form.StartPosition = FormStartPosition.Manual;
            form.Location = location;
            form.Size = size;
            form.MaximizeBox = maximizeBox;
            form.MinimizeBox = minimizeBox;
            if (!sizable)
            {
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
            }
            form.ShowInTaskbar = showInTaskbar;
            form.TopMost = topMost;
            IApp app = ServiceHelper.GetService<IApp>();
            if (app != null && app.MainForm != null)
            {
                form.Show(app.MainForm);
            }
            else
            {
                form.Show();
            }
            return form;
        }

        /// <summary>指标有改动：通知指标树和指标列表刷新</summary>
        public void ReFlashIndex()
        {
            IndexHandler tree = IndexTreeIsChange;
            if (tree != null)
            {
                tree(true);
            }
            IndexsHandler indexs = IndexsIsChange;
            if (indexs != null)
            {
                indexs(true);
            }
        }

        /// <summary>主程序关闭前调用</summary>
        public void OnAppClosing()
        {
            AppClosingEventHandle handler = AppClosing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        internal bool Receive(ProcessMessage message)
        {
            bool isChange = !string.Equals(message.RequestString, bool.FalseString, StringComparison.OrdinalIgnoreCase);
            switch (message.RequestType.ToUpper())
            {
                case "MODINDICATORBYCATEGORYCODE":
                    if (ModIndicatorBycategorycodeIsChange != null)
                    {
                        ModIndicatorBycategorycodeIsChange(isChange);
                    }
                    return true;
                case "MODCATEGORYALL":
                    if (ModCateGoryAllIsChange != null)
                    {
                        ModCateGoryAllIsChange(isChange);
                    }
                    return true;
                case "REFLASHINDEX":
                    ReFlashIndex();
                    return true;
                case "NEWMODULE":
                    // 内容 "标题|地址"
                    string[] parts = message.RequestString.Split(new char[] { '|' }, 2);
                    if (NewModuleEvent != null)
                    {
                        NewModuleEvent(parts[0], parts.Length > 1 ? parts[1] : string.Empty);
                    }
                    return true;
                case "APPCLOSING":
                    OnAppClosing();
                    return true;
                default:
                    return false;
            }
        }
    }
}
