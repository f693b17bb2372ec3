/*
 * Runs the update in the main window. Load starts a background thread that, depending on
 * UpdateMode, downloads patches (1), runs a repair (2), runs a repair and then downloads patches
 * (3), or decompresses an offline package (4). Progress from the HTTP client and the zip component
 * arrives on worker threads. BeginInvoke passes it to SetProgress on the UI thread, which drives a
 * bar on a 0–200 scale. When the work finishes, the code posts StartSetup, which clears running
 * programs through AlertForm prompts and runs the updates on another thread, or Complete, which
 * launches the target application and ends the process. While the close confirmation is open,
 * isAlert makes the workers wait before posting their next step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;

namespace RalraTo
{
    partial class MainForm
    {
        public const int WM_SYSCOMMAND = 274;
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;

        /// <summary>
        /// Chooses the branch in StartUpdate and the progress mapping in Zip_ZipProgress. It must
        /// be set before Load starts the worker thread. Any value other than 1–4 makes StartUpdate
        /// do nothing.
        /// </summary>
        private int updateMode;
        private Repair repair;
        private OffLineUpdate offlineUpdate;
        private OwFormRateItem blockRate;
        private int tick;
        /// <summary>
        /// Written only on the UI thread around the close confirmation, and polled by the worker
        /// code before it posts the next step.
        /// </summary>
        private bool isAlert;
        private OwFormItem pText;
        /// <summary>
        /// tmrIcon_Tick compares NowCanvas with the first entry to decide whether to animate the
        /// tray icon.
        /// </summary>
        private List<OwFormCanvas> canvasList = new List<OwFormCanvas>();

        /// <summary>
        /// These delegates let BeginInvoke run SetProgress, StartSetup and Complete on the UI
        /// thread from worker threads.
        /// </summary>
        private delegate void SetProgressDelegate(int progress);
        private delegate void SetupDelegate();

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public MainForm()
        {
            InitializeComponent();
            Size = new Size(420, 250);
            // Must run before the next line, because canvasList is empty until step1 fills it.
            step1();
            NowCanvas = canvasList[0];
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            Size workingArea = Screen.GetWorkingArea(this).Size;
            // Centres the form using the working area's size. For example, a 1920x1040 area and a
            // 420x250 form give a position of (750, 395).
            Location = new Point(workingArea.Width / 2 - this.Width / 2, workingArea.Height / 2 - this.Height / 2);
            notifyIcon.Icon = Properties.Resources.update;
            this.MouseDown += new MouseEventHandler(MainForm_MouseDown);
            // Starts topmost so the window appears above other windows. MainForm_Shown turns this
            // off once it is shown.
            TopMost = true;
            Shown += new EventHandler(MainForm_Shown);
            Load += new EventHandler(MainForm_Load);
        }

        public int UpdateMode
        {
            get { return updateMode; }
            set { updateMode = value; }
        }

        /// <summary>
        /// Subscribes the progress handler when the value is assigned, so it must be set before the
        /// update thread starts in modes 2 and 3. A null value throws, and setting it twice
        /// subscribes twice.
        /// </summary>
        public Repair Repair
        {
            get { return repair; }
            set
            {
                repair = value;
                repair.Zip.ZipProgress += new ZipProgressEventHandle(Zip_ZipProgress);
            }
        }

        /// <summary>
        /// Works like the Repair setter and is needed before mode 4 runs.
        /// </summary>
        public OffLineUpdate OfflineUpdate
        {
            get { return offlineUpdate; }
            set
            {
                offlineUpdate = value;
                offlineUpdate.Zip.ZipProgress += new ZipProgressEventHandle(Zip_ZipProgress);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            Thread updateThread = new Thread(new ThreadStart(StartUpdate));
            // Running in the background keeps this thread from holding the process open after the
            // window is gone.
            updateThread.IsBackground = true;
            updateThread.Start();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            TopMost = false;
            this.BringToFront();
        }

        /// <summary>
        /// A press anywhere on the form starts a window drag. AlertForm limits this to its title
        /// strip.
        /// </summary>
        private void MainForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }
            catch (EntryPointNotFoundException)
            {
                // user32 is missing under mono: the window is not dragged.
            }
        }

        /// <summary>
        /// Ignores values outside 0–200 and calls made before the bar exists. The text shows half
        /// the value as a percentage, so 150 reads "75%".
        /// </summary>
        private void SetProgress(int progress)
        {
            if (blockRate != null && progress >= 0 && progress <= 200)
            {
                blockRate.Value = progress;
                pText.Text = "正在下载更新包，进度" + (progress / 2) + "%...";
                NowCanvas.draw();
            }
        }

        /// <summary>
        /// Shows the quit prompt modally and keeps isAlert set only while it is open. Confirming
        /// ends the process inside AlertForm.ExitClick. Any other way out leaves a non-OK result,
        /// which cancels the close.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            AlertForm alert = new AlertForm();
            alert.MainForm = this;
            alert.alert1();
            alert.StartPosition = FormStartPosition.Manual;
            alert.Location = new Point(Location.X + this.Width / 2 - alert.Width / 2, Location.Y + this.Height / 2 - alert.Height / 2);
            isAlert = true;
            alert.ShowDialog();
            isAlert = false;
            if (alert.DialogResult != DialogResult.OK)
            {
                e.Cancel = true;
                return;
            }
            notifyIcon.Visible = false;
        }

        /// <summary>
        /// Maps zip progress onto the 0–200 bar. Mode 3 puts it in the upper half of the first half
        /// (value 40 gives 50 + 20 = 70). Mode 2 puts it in the second half (40 gives 140). Mode 4
        /// doubles it (40 gives 80). Results above 200 are dropped by SetProgress.
        /// </summary>
        private void Zip_ZipProgress(int value)
        {
            if (!this.IsHandleCreated)
            {
                return;
            }
            if (updateMode == 3)
            {
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    this.BeginInvoke(new SetProgressDelegate(SetProgress), 50 + value / 2);
                }
            }
            else if (updateMode == 2)
            {
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    this.BeginInvoke(new SetProgressDelegate(SetProgress), 100 + value);
                }
            }
            else if (updateMode == 4 && this.IsHandleCreated && !this.IsDisposed)
            {
                this.BeginInvoke(new SetProgressDelegate(SetProgress), value * 2);
            }
        }

        /// <summary>
        /// Passes the HTTP value through unchanged, so it only shows when it is already within
        /// 0–200.
        /// </summary>
        private void httpClient_HttpProgressEvent(int progress)
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                this.BeginInvoke(new SetProgressDelegate(SetProgress), progress);
            }
        }

        private void step1()
        {
            Size = new Size(420, 250);
            OwFormCanvas canvas = new OwFormCanvas();
            canvas.OwForm = this;
            canvas.Size = Size;
            canvas.BackgroundImage = OwFormCommon.GetImage(Properties.Resources.bg, new Point(0, 0), Size);
            NowCanvas = canvas;
            canvasList.Add(canvas);
            // Keeps the rate item so SetProgress can update it directly.
            blockRate = AddBlockRate(canvas) as OwFormRateItem;
            canvasList.Add(canvas);
            OwFormItem hideItem = AddText("隐藏到托盘", 325, 200, canvas);
            hideItem.Font = new Font("SimSun", 9f, FontStyle.Underline);
            hideItem.ForeColor = Color.White;
            hideItem.Enabled = true;
            hideItem.Visible = true;
            hideItem.HoverForeColor = Color.FromArgb(200, 200, 200);
            hideItem.ClickForeColor = Color.FromArgb(200, 200, 200);
            hideItem.MouseDown += new FormItemClick(hideItem_MouseDown);
            // Created at the same point as the hide link and then moved to x 32, y 180, just below
            // the bar at y 166.
            pText = AddText("正在下载更新包，进度0%...", 325, 200, canvas);
            pText.Enabled = false;
            pText.ForeColor = Color.White;
            pText.RelativeX = 32;
            pText.RelativeY = 180;
        }

        /// <summary>
        /// Hides the window from the taskbar as well as minimizing it, so only the tray icon
        /// remains.
        /// </summary>
        private void hideItem_MouseDown(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                ShowInTaskbar = false;
                WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Spans x 33 to 387 on the 420-wide form.
        /// </summary>
        private OwFormItem AddBlockRate(OwFormCanvas canvas)
        {
            OwFormRateItem rateItem = new OwFormRateItem();
            canvas.AddItem(rateItem);
            rateItem.RelativeX = 33;
            rateItem.RelativeY = 166;
            rateItem.Size = new Size(354, 12);
            rateItem.Style = FormItemStyle.Rate;
            rateItem.RateStyle = FormRateItemStyle.Block;
            rateItem.BarImage = Properties.Resources.loading;
            rateItem.BarBackImage = Properties.Resources.loading_bg;
            return rateItem;
        }

        /// <summary>
        /// Called every 200 ms. While the progress canvas is shown it cycles four frames (tick 5
        /// gives 5 % 4 = 1, which is update2). Otherwise it restores the static icon.
        /// </summary>
        private void tmrIcon_Tick(object sender, EventArgs e)
        {
            if (NowCanvas == canvasList[0])
            {
                switch (tick % 4)
                {
                    case 0:
                        notifyIcon.Icon = Properties.Resources.update1;
                        break;
                    case 1:
                        notifyIcon.Icon = Properties.Resources.update2;
                        break;
                    case 2:
                        notifyIcon.Icon = Properties.Resources.update3;
                        break;
                    case 3:
                        notifyIcon.Icon = Properties.Resources.update4;
                        break;
                }
                tick++;
                return;
            }
            if (notifyIcon.Icon != Properties.Resources.update)
            {
                notifyIcon.Icon = Properties.Resources.update;
            }
        }

        private OwFormItem AddText(string text, int x, int y, OwFormCanvas canvas)
        {
            OwFormItem item = canvas.AddItem(text);
            item.RelativeX = x;
            item.RelativeY = y;
            return item;
        }

        /// <summary>
        /// Runs on the background thread started in Load. In modes 1 and 4 it performs the whole
        /// step synchronously before posting the next one. Modes 2 and 3 continue in
        /// repair_RepairCompleted.
        /// </summary>
        private void StartUpdate()
        {
            if (UpdateHandle.httpClient != null)
            {
                UpdateHandle.httpClient.HttpProgressEvent += new HttpClient.HttpProgressEventHandle(httpClient_HttpProgressEvent);
            }
            if (updateMode == 1)
            {
                long totalSize = UpdateHandle.DownLoadAllFileSize();
                UpdateHandle.AddTotalSize(totalSize);
                UpdateHandle.DownLoadPatchs();
                // Waits out an open close confirmation so setup is not posted while that modal
                // prompt is showing.
                while (isAlert)
                {
                    Thread.Sleep(100);
                }
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    this.BeginInvoke(new SetupDelegate(StartSetup));
                }
            }
            else if (updateMode == 2 || updateMode == 3)
            {
                if (updateMode == 2)
                {
                    // The repair package's HTTP length is counted twice in the total size.
                    long repairSize = UpdateHandle.httpClient.GetHttpLength(repair.Url) * 2L;
                    UpdateHandle.AddTotalSize(repairSize);
                }
                else if (updateMode == 3)
                {
                    long repairSize = UpdateHandle.httpClient.GetHttpLength(repair.Url) * 2L;
                    // Mode 3 counts all the patch files plus the doubled repair length.
                    UpdateHandle.AddTotalSize(UpdateHandle.DownLoadAllFileSize());
                    UpdateHandle.AddTotalSize(repairSize);
                }
                repair.RepairAllFiles();
                repair.RepairCompleted += new RepairCompletedEventHandle(repair_RepairCompleted);
            }
            else if (updateMode == 4)
            {
                // Decompresses the offline package into the application path on this thread, then
                // waits for any open prompt and posts Complete.
                offlineUpdate.Zip.DeCompress(offlineUpdate.ZipPath, UpdateHandle.AppPath, "", false);
                while (isAlert)
                {
                    Thread.Sleep(100);
                }
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    this.BeginInvoke(new SetupDelegate(Complete));
                }
            }
        }

        /// <summary>
        /// Waits for any open close prompt. Mode 2 then finishes through Complete. Mode 3 moves the
        /// bar to 100 (50%) and doubles the client's byte counter. It then downloads the patches
        /// and posts StartSetup.
        /// </summary>
        private void repair_RepairCompleted()
        {
            while (isAlert)
            {
                Thread.Sleep(100);
            }
            if (updateMode == 2)
            {
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    this.BeginInvoke(new SetupDelegate(Complete));
                }
            }
            else if (updateMode == 3)
            {
                SetProgress(100);
                UpdateHandle.httpClient.NowByte *= 2L;
                UpdateHandle.DownLoadPatchs();
                while (isAlert)
                {
                    Thread.Sleep(100);
                }
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    this.BeginInvoke(new SetupDelegate(StartSetup));
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread and fills the bar before setup. Each AlertForm prompt either kills
        /// the running programs or ends the process, so the loop only exits once HasKillApp is
        /// false.
        /// </summary>
        private void StartSetup()
        {
            SetProgress(200);
            NowCanvas.draw();
            while (UpdateHandle.HasKillApp)
            {
                AlertForm alert = new AlertForm();
                alert.MainForm = this;
                alert.alert2();
                alert.StartPosition = FormStartPosition.Manual;
                alert.Location = new Point(Location.X + this.Width / 2 - alert.Width / 2, Location.Y + this.Height / 2 - alert.Height / 2);
                alert.ShowDialog();
                Thread.Sleep(10);
            }
            // The updates run off the UI thread so the window keeps repainting.
            Thread setupThread = new Thread(new ThreadStart(RunSetup));
            setupThread.IsBackground = true;
            setupThread.Start();
            tmrCheck.Start();
        }

        /// <summary>
        /// If the updates succeed, it posts Complete. On failure it only writes the error and its
        /// stack trace to the log, so Complete is not called and the process is not ended here.
        /// </summary>
        private void RunSetup()
        {
            try
            {
                UpdateHandle.RunUpdates();
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    this.BeginInvoke(new SetupDelegate(Complete));
                }
            }
            catch (Exception ex)
            {
                FileHelper.WriteLog("发生错误", ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Detaches the HTTP progress handler and, unless IsOffice is set, reloads the settings and
        /// starts StartApp from the application path. Any exception, including one from a null
        /// httpClient, skips the launch. The finally block still runs.
        /// </summary>
        private void Complete()
        {
            SetProgress(200);
            try
            {
                UpdateHandle.httpClient.HttpProgressEvent -= new HttpClient.HttpProgressEventHandle(httpClient_HttpProgressEvent);
                if (!UpdateHandle.IsOffice)
                {
                    UpdateHandle.UpdateSettings.LoadFromXml();
                    string startPath = Path.Combine(UpdateHandle.AppPath, UpdateHandle.UpdateSettings.StartApp);
                    Process process = new Process();
                    process.StartInfo.FileName = startPath;
                    // Starts the launched application with the "-afterupdate" argument.
                    process.StartInfo.Arguments = "-afterupdate";
                    process.StartInfo.CreateNoWindow = false;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    process.Start();
                }
            }
            catch
            {
            }
            finally
            {
                // Hides the tray icon first, because killing the current process ends it
                // immediately afterward.
                notifyIcon.Visible = false;
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Restores the window and puts it back in the taskbar, undoing hideItem_MouseDown.
        /// </summary>
        private void showupdate_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                ShowInTaskbar = true;
                WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Minimizes the window but leaves the taskbar setting as it is.
        /// </summary>
        private void hideupdate_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Goes through MainForm_FormClosing, so the quit confirmation is still shown.
        /// </summary>
        private void closeupdate_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Toggles between minimized and normal. It always re-enables the taskbar button, even
        /// after hiding to the tray.
        /// </summary>
        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Minimized;
            }
            else if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            ShowInTaskbar = true;
        }
    }
}
