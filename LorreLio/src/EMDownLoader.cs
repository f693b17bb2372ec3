/*
 * Downloads one file over HTTP in a small dialog, then either opens it with the shell or leaves it
 * where the user chose to save it. The Open and Save buttons both set isOpen and savePath and then
 * call SaveFile, which builds a progress bar and starts StartDownLoad on a background thread. That
 * thread reads the response in chunks into savePath and checks canDownLoad between chunks. It
 * posts progress, Complete or Error back to the UI thread through BeginInvoke. Cancel, Dispose and
 * the loop share canDownLoad, downLoadThread and request, so stopping clears the flag and aborts
 * both the thread and the pending request.
 */
using System;
using System.Net;
using CyriTo;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using DevExpress.XtraEditors;
using System.Runtime.InteropServices;

namespace LorreLio
{
    public partial class EMDownLoader : EMBaseForm
    {

        /// <summary>
        /// These delegate types wrap UI methods so the download thread can pass them to BeginInvoke
        /// and have them run on the form's thread.
        /// </summary>
        private delegate void CompleteDelegate();
        private delegate void ErrorDelegate(string errorMsg);
        private delegate void SetProgressDelegate(int value);
        public delegate void SaveFileEventHandle();

        #region 成员属性

        /// <summary>
        /// Read by the download loop before each chunk and cleared from the UI thread by Cancel and
        /// Dispose; once it is false, the loop stops and the download ends through the error path.
        /// </summary>
        private bool canDownLoad = true;
        /// <summary>
        /// Set by SaveFile each time a download starts; Cancel and Dispose abort whatever thread it
        /// holds.
        /// </summary>
        private System.Threading.Thread downLoadThread;
        private EMProgressBar progressBar;
        /// <summary>
        /// Assigned on the worker thread inside StartDownLoad, so Cancel or Dispose can abort a
        /// request that is still waiting for its response.
        /// </summary>
        private HttpWebRequest request;

        /// <summary>
        /// 是打开还是保存，true是打开，false是保存
        /// </summary>
        private bool isOpen = true;


        /// <summary>
        /// Imports the user32 function that brings the window with the given handle to the
        /// foreground.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        #endregion

        /// <summary>
        /// Address of the file; it must be set before either button is clicked, because both
        /// GetHttpLength and StartDownLoad build their requests from it.
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// Target path of the download; Open overwrites it with a temp-directory path, and Save
        /// uses its current value to choose the dialog filter and default name.
        /// </summary>
        public string SavePath
        {
            get { return savePath; }
            set { savePath = value; }
        }
        /// <summary>
        /// Name combined with the application's temp directory when the file is opened rather than
        /// saved.
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        #region 成员方法
        /// <summary>
        /// Stops any download before releasing components: the thread and the request are aborted
        /// with their errors ignored, the flag is cleared, and anything else thrown here is logged
        /// rather than rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (downLoadThread != null)
                {
                    try
                    {
                        downLoadThread.Abort();
                    }
                    catch (Exception) { };//ignore error
                }
                if (request != null)
                {
                    try
                    {
                        request.Abort();
                    }
                    catch (Exception) { };
                }

                canDownLoad = false;
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("高级搜索EMDownLoader", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.BusinessLogic);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public EMDownLoader()
        {
            InitializeComponent();
        }
        #region 事件
        /// <summary>
        /// Open path: the file goes to the temp directory under FileName, and Complete later
        /// launches it because isOpen is true.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            isOpen = true;
            IApp app = ServiceHelper.GetService<IApp>();
            SavePath = System.IO.Path.Combine(app.TempDir, fileName);
            SaveFile();
        }
        /// <summary>
        /// Runs OpenSave through Invoke on the form's thread.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            this.Invoke(new SaveFileEventHandle(OpenSave));
        }
        /// <summary>
        /// Asks the user where to save and then downloads there; if the dialog is cancelled,
        /// nothing is downloaded and the buttons stay enabled.
        /// </summary>
        private void OpenSave()
        {
            isOpen = false;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Filter = "(*.*)|*.*";
            // The first of the three extensions found anywhere in the path picks the filter, so
            // "report.docx" matches ".doc" and gets the Word filter; a path with none of them
            // keeps the all-files filter.
            if (savePath.IndexOf(".pdf") != -1)
            {
                saveFileDialog1.DefaultExt = "pdf";
                saveFileDialog1.Filter = "PDF文件|*.pdf";
            }
            else if (savePath.IndexOf(".txt") != -1)
            {
                saveFileDialog1.DefaultExt = "txt";
                saveFileDialog1.Filter = "TXT文件|*.txt";
            }
            else if (savePath.IndexOf(".doc") != -1)
            {
                saveFileDialog1.DefaultExt = "doc";
                saveFileDialog1.Filter = "WORD文件|*.doc";
            }
            saveFileDialog1.FileName = savePath;
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                savePath = saveFileDialog1.FileName;
                SaveFile();
            }
        }
        /// <summary>
        /// Clears the flag first so that a loop still running exits at its next check, then aborts
        /// the thread and the request before closing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            canDownLoad = false;
            if (downLoadThread != null)
            {
                try
                {
                    downLoadThread.Abort();
                }
                catch (Exception) { };//ignore error
            }
            if (request != null)
            {
                try
                {
                    request.Abort();
                }
                catch (Exception) { };
            }
            this.Close();
        }
        #endregion
        /// <summary>
        /// Disables both buttons so a second download cannot start, replaces the message label with
        /// a progress bar cut from two image files, then starts the worker thread.
        /// </summary>
        private void SaveFile()
        {
            lblMsg.Visible = false;
            btnOpen.Enabled = false;
            btnSave.Enabled = false;
            IApp app = ServiceHelper.GetService<IApp>();
            string imgPath = System.IO.Path.Combine(app.MdataDir, @"Plugin\Images\Shell\");
            progressBar = new EMProgressBar();
            this.Controls.Add(progressBar);
            progressBar.BackImage = GetImage(imgPath + "loading_bg.png", new Point(0, 0), new Size(10, 7));
            progressBar.BarImage = GetImage(imgPath + "loading.png", new Point(10, 0), new Size(10, 6));
            progressBar.Width = this.Width - 45;
            progressBar.Height = 6;
            progressBar.Visible = true;
            progressBar.Location = new Point(20, 15);
            progressBar.BackColor = Color.Black;
            this.Controls.Add(progressBar);
            progressBar.BringToFront();

            downLoadThread = new Thread(StartDownLoad);
            // A background thread does not keep the process alive if the application exits during
            // a download.
            downLoadThread.IsBackground = true;
            downLoadThread.Start();
        }

        private WebProxy GetWebProxy()
        {
            try
            {
                IApp app = ServiceHelper.GetService<IApp>();
                string filecontent = System.IO.File.ReadAllText(System.IO.Path.Combine(app.TempDir, "ServerTest.txt")).Replace(" ", "");
                string[] ArryVhinoMotorSys = filecontent.Split(new char[] { ',' });
                string datasource = ArryVhinoMotorSys[2];
                string _host = ArryVhinoMotorSys[3];
                string _port = ArryVhinoMotorSys[4];
                if (datasource != "" && _host != "" && _port != "")
                {
                    WebProxy wp = null;
                    if (datasource == "HttpProxy")
                    {
                        wp = new WebProxy(_host + ":" + _port, false);
                    }
                    return wp;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a HEAD request with a five-second timeout and returns Content-Length only for a
        /// 200 response; any other status, or a WebException, returns 0.
        /// </summary>
        public long GetHttpLength(string url)
        {
            long length = 0;
            try
            {
                WebRequest myReq = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
                WebProxy p = GetWebProxy();
                myReq.Proxy = p;
                myReq.Method = "HEAD";
                myReq.Timeout = 5000;
                HttpWebResponse myResp = (HttpWebResponse)(myReq.GetResponse());
                if (myResp.StatusCode == HttpStatusCode.OK) length = myResp.ContentLength;
                myResp.Close();
                return length;
            }
            catch (WebException)
            {
                return 0;
            }
        }
        /// <summary>
        /// Runs on the UI thread through BeginInvoke; the value uses the 0 to 200 scale computed in
        /// StartDownLoad.
        /// </summary>
        public void SetProgress(int value)
        {
            progressBar.Value = value;
            progressBar.draw();
        }
        /// <summary>
        /// Body of the worker thread. The total size comes from a separate HEAD request, then a GET
        /// streams the body into savePath 512 bytes at a time until the stream ends or canDownLoad
        /// is cleared.
        /// </summary>
        private void StartDownLoad()
        {
            WebResponse response = null;
            FileStream fs = null;
            System.IO.Stream stream = null;
            try
            {
                long size = GetHttpLength(url);
                stream = null;
                request = (HttpWebRequest)HttpWebRequest.Create(url);
                WebProxy p = GetWebProxy();
                request.Proxy = p;
                request.Timeout = 100000;
                response = request.GetResponse();
                stream = response.GetResponseStream();
                int i = 0;
                // FileMode.Create replaces any existing file at the path.
                fs = new FileStream(this.savePath, FileMode.Create);
                byte[] bytes = new byte[1024];
                long nowSize = 0;
                i = stream.Read(bytes, 0, 512);
                nowSize += i;
                int temp = 0;
                while (i > 0 && canDownLoad)
                {

                    fs.Write(bytes, 0, i);
                    i = stream.Read(bytes, 0, 512);
                    // Progress is the bytes counted so far over the HEAD size, scaled to 200: with
                    // a size of 10240 and 5120 bytes counted, 0.5 * 200 gives 100.
                    double value = (double)nowSize / (double)size;
                    int percent = (int)(value * 200);
                    // A value is posted only when the integer percent changes, so the UI gets at
                    // most one update per step rather than one per chunk.
                    if (temp != percent)
                    {
                        // BeginInvoke on a form whose handle is gone throws, so updates are
                        // dropped once the dialog has closed.
                        if (this.IsHandleCreated && this.IsDisposed == false)
                            this.BeginInvoke(new SetProgressDelegate(SetProgress), percent);
                        temp = percent;
                    }
                    nowSize += i;
                }
                // A cancelled download is sent through the catch block, so Complete never runs for
                // it.
                if (!canDownLoad) throw new Exception("");
                if (this.IsHandleCreated && this.IsDisposed == false)
                {
                    // Forces the bar to full before Complete hides the dialog.
                    this.BeginInvoke(new SetProgressDelegate(SetProgress), 200);
                    this.BeginInvoke(new CompleteDelegate(Complete));
                }
            }
            catch (Exception ex)
            {
                if (this.IsHandleCreated && this.IsDisposed == false)
                    this.BeginInvoke(new ErrorDelegate(Error), ex.Message);
            }
            finally
            {
                // Each resource is closed however the download ended, and errors while closing are
                // ignored.
                try
                {
                    if (fs != null) fs.Dispose();
                    if (stream != null) stream.Dispose();
                    if (response != null) response.Close();
                }
                catch (Exception) { };
            }
        }

        /// <summary>
        /// Replaces the progress bar with a fixed error message.
        /// </summary>
        private void Error(string errorMsg)
        {
            this.progressBar.Visible = false;
            lblMsg.Visible = true;
            this.lblMsg.Text = "下载文件发生错误";
        }
        /// <summary>
        /// Hides the dialog, then launches the file in Open mode or sets the success message in
        /// Save mode; in both cases the form closes afterwards.
        /// </summary>
        private void Complete()
        {
            this.Visible = false;
            this.progressBar.Visible = false;
            if (isOpen)
            {
                try
                {
                    //如果是Excel文件,这里要用Excel打开
                    if (isExcelFile(savePath))
                    {
                        // Takes the extension from the last dot: for "C:\t\a.xls" the suffix is
                        // ".xls", which contains "x", so Excel is started with the quoted path,
                        // while a ".doc" file with the same header goes to the shell instead.
                        string suffix = savePath.Substring(savePath.LastIndexOf("."), savePath.Length - savePath.LastIndexOf("."));
                        if (suffix.Contains("x"))
                        {
                            System.Diagnostics.Process excel = new System.Diagnostics.Process();
                            excel.StartInfo.FileName = "Excel";
                            excel.StartInfo.Arguments = "\"" + savePath + "\"";
                            excel.Start();
                        }
                        else
                            System.Diagnostics.Process.Start(savePath);
                    }
                    else
                        System.Diagnostics.Process.Start(savePath);
                }
                catch (Exception)
                {
                    // If launching fails, for example when no program is registered for the
                    // extension, the Windows "Open with" dialog is shown for the file.
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = "rundll32.exe";
                    p.StartInfo.Arguments = "shell32,OpenAs_RunDLL  " + savePath;
                    p.EnableRaisingEvents = false;
                    p.Start();
                }
            }
            else
            {
                lblMsg.Visible = true;
                this.lblMsg.Text = "保存成功";

            }
            this.Close();
        }
        #endregion

        #region 私有方法


        /// <summary>
        /// 判断是否Excel文件
        /// </summary>
        private bool isExcelFile(string filePath)
        {

            // Reads up to the first four bytes and appends each one as hex without zero padding,
            // then compares the result with "D0CF11E0"; an empty file leaves the string empty and
            // returns false.
            FileStream fileData = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            byte[] char2 = new byte[4];
            string fileClass = "";

            if (Convert.ToInt32(fileData.Length) > 0)
            {
                fileData.Read(char2, 0, 4);
                for (int i = 0; i < char2.Length; i++)
                {
                    fileClass += Convert.ToString(char2[i], 16);
                }
            }
            fileData.Close();
            if (fileClass.ToUpper() == "D0CF11E0")
                return true;
            else
                return false;


        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Cuts a rectangle of the given size, starting at startPos, out of an image file: (10,0)
        /// with 10x6 takes the 10x6 pixels that begin ten pixels from the left. Returns null if the
        /// file is missing or cannot be loaded.
        /// </summary>
        public static System.Drawing.Image GetImage(string path, Point startPos, Size size)
        {
            if (System.IO.File.Exists(path))
            {
                try
                {
                    System.Drawing.Image logoImg = Image.FromFile(path);
                    if (logoImg != null)
                    {
                        System.Drawing.Image image = new Bitmap(size.Width, size.Height);
                        System.Drawing.Graphics graphics = Graphics.FromImage(image);
                        graphics.DrawImage(logoImg, new System.Drawing.Rectangle(0, 0, size.Width, size.Height), new Rectangle(startPos.X, startPos.Y, size.Width, size.Height), GraphicsUnit.Pixel);
                        graphics.Dispose();
                        logoImg.Dispose();
                        return image;
                    }
                }
                catch (Exception)
                {
                }
            }
            return null;
        }
        #endregion


    }
    #region UI set
    partial class EMDownLoader
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Shows the instruction text before a download and the error or success message after it.
        /// </summary>
        private System.Windows.Forms.Label lblMsg;
        private SimpleButton btnOpen;
        private SimpleButton btnSave;
        private SimpleButton btnCancel;
        /// <summary>
        /// Backing fields for the Url, SavePath and FileName properties.
        /// </summary>
        private string url;
        private string savePath;
        private string fileName;


        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnOpen = new SimpleButton();
            this.btnSave = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(70, 40);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(70, 25);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular);
            this.btnOpen.Text = "打开";
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            //
            //btnSave 
            this.btnSave.Location = new System.Drawing.Point(150, 40);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(70, 25);
            this.btnSave.TabIndex = 2;
            this.btnSave.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(230, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(20, 15);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(140, 14);
            this.lblMsg.TabIndex = 1;
            this.lblMsg.AutoSize = true;
            this.lblMsg.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular);
            this.lblMsg.Text = "点击\"打开\"直接打开文件，或者点击\"保存\"选择路径存放文件";
            // 
            // EMDownLoader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 70);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.BackColor = EMColor.ControlBackColor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EMDownLoader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "下载文件";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }

    #endregion


}
