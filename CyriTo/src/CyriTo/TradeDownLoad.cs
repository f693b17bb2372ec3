using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 交易设置：下载券商交易端安装包到temp\TradeSetup\并运行，完成后进入手动添加路径
    /// </summary>
    public class TradeDownLoad : UserControl
    {
        private readonly Label label1 = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();
        private WebClient client;
        private string fileName;
        private IApp app = ServiceHelper.GetService<IApp>();

        public TradeDownLoad()
        {
            this.Size = new Size(611, 191);
            label1.AutoSize = true;
            label1.Location = new Point(62, 40);
            progressBar.Location = new Point(64, 70);
            progressBar.Size = new Size(480, 20);
            this.Controls.Add(progressBar);
            this.Controls.Add(label1);
        }

        /// <summary>安装包地址</summary>
        public string Url { get; set; }
        /// <summary>券商名称</summary>
        public string DealerName { get; set; }
        /// <summary>交易端类型</summary>
        public string Type { get; set; }
        /// <summary>交易程序路径</summary>
        public string FullName { get; set; }

        /// <summary>状态文字</summary>
        public string Message
        {
            get { return label1.Text; }
        }

        /// <summary>开始下载(异步)</summary>
        public void DownLoad()
        {
            string dir = Path.Combine(app.TempDir, "TradeSetup").Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(dir);
            fileName = Path.Combine(dir, Path.GetFileName(new Uri(Url).LocalPath));
            label1.Text = "正在下载" + DealerName + "交易端...";
            client = new WebClient();
            client.DownloadProgressChanged += delegate (object sender, DownloadProgressChangedEventArgs e) { progressBar.Value = e.ProgressPercentage; };
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            client.DownloadFileAsync(new Uri(Url), fileName);
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            client.Dispose();
            if (e.Error != null || e.Cancelled)
            {
                label1.Text = "下载失败，请检查网络后重试，或选择手动添加交易端";
                LogWriter.Write("交易", "下载交易端失败:" + Url + "\r\n" + (e.Error == null ? "取消" : e.Error.Message), LogScope.Error);
                return;
            }
            label1.Text = "下载完成，请按安装程序提示安装，然后指定交易程序";
            try
            {
                Process.Start(fileName);
            }
            catch (Exception ex)
            {
                LogWriter.Write("交易", "运行安装程序失败:" + fileName + "\r\n" + ex.Message, LogScope.Error);
            }
            EMBaseForm baseForm = this.Parent as EMBaseForm;
            if (baseForm != null)
            {
                SetTradeDataClass dataClass = new SetTradeDataClass();
                dataClass.Name = DealerName;
                dataClass.Type = Type;
                dataClass.FullName = FullName;
                dataClass.DownLoadName = Path.GetFileName(fileName);
                baseForm.Controls.Remove(this);
                TradeUserInstall tui = new TradeUserInstall(false, null);
                tui.Dock = DockStyle.Fill;
                tui.Tag = dataClass;
                baseForm.Controls.Add(tui);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && client != null)
            {
                client.CancelAsync();
                client.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
