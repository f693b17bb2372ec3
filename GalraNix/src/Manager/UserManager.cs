/*
 * Drives the Excel add-in's login session against an external EmStart process and the DraviNix
 * login service. LoginOn marks the state Logining and queues DraviNixStart through
 * ExcelGlobal.SendActionBackToExcel. It then either launches EmStart (RunEmStart) or, if EmStart
 * already runs, only waits for login (CheckLogin). Both poll Logined on a worker thread and attach
 * the service's success, failure and shutdown callbacks once per session. The first success
 * callback finishes setup and raises UserLoggedIn, and static flags shared by these threads keep
 * setup from repeating until OnUserLoggedOff resets them. LoadAutoUpdate separately swaps in and
 * runs an updater assembly.
 */
using System;
using GalraNix.Entity;
using GalraNix.Helper;
using System.Windows.Forms;
using System.Threading;
using DraviNix;
using GalraNix.Globals;
using CyriTo;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using AutoLoad;
using Excel = Microsoft.Office.Interop.Excel;

namespace GalraNix.Manager
{
    /// <summary>
    /// UserManager
    /// </summary>
    public static class UserManager
    {
        /// <summary>
        /// A new context is created on each LoginOn call; UserManager_CloseClientEvent sends the
        /// forced-logoff message box through it.
        /// </summary>
        static SynchronizationContext ExcelContext;

        /// <summary>
        /// 用户登入事件
        /// </summary>
        public static event EventHandler<EventArgs> UserLoggedIn;
        /// <summary>
        /// 用户登出事件
        /// </summary>
        public static event EventHandler<EventArgs> UserLoggedOff;

        /// <summary>
        /// Holds the watcher thread that RunEmStart starts to wait for EmStart to exit; the
        /// reference is cleared on the first successful login and when the watcher finishes.
        /// </summary>
        static Thread checkLoginoutThread;
        /// <summary>
        /// 当前登录的用户
        /// </summary>
        public static OfficeUserInfo CurrentUser;

        /// <summary>
        /// EXCEL客户端的登录状态
        /// </summary>
        public static LoginStatues UserState
        {
            get
            {
                return s_UserState;
            }
            set
            {
                s_UserState = value;
            }
        }

        /// <summary>
        /// 是否登入系统
        /// </summary>
        public static bool IsLogined
        {
            get
            {
                // Only AlreadyLogined counts; while the state is Logining this returns false.
                return UserState == LoginStatues.AlreadyLogined;
            }
        }

        /// <summary>
        /// 登入系统
        /// </summary>
        public static void LoginOn()
        {
            // While a login is in progress or done, a repeated call does nothing, so it starts no
            // second polling thread.
            if (UserState != LoginStatues.Logining && UserState != LoginStatues.AlreadyLogined)
            {
                UserState = LoginStatues.Logining;
                var application = AppGlobal.App;

                ExcelContext = new SynchronizationContext();
                // The add-in's message windows (ClientCallBack) are made on Excel's thread, which pumps their messages.
                User32StandIn.WindowMessages.Enable();
                ExcelGlobal.SendActionBackToExcel(delegate { Singleton<AppGlobal>.Instance.DraviNixStart(); });

                // If EmStart is not running, it is launched and then polled on a foreground
                // thread; otherwise the existing process is only polled, on a background thread.
                if (!CheckEmStartProcess())
                {
                    Thread thread = new Thread(new ThreadStart(RunEmStart));
                    thread.Start();
                }
                else
                {
                    Thread thread = new Thread(new ThreadStart(CheckLogin)) { IsBackground = true };
                    thread.Start();
                }
            }
        }

        static void RunEmStart()
        {
            try
            {
                var application = AppGlobal.App;
                var handleId = ExcelGlobal.Application.Hwnd;

                // Passes Excel's window handle as "-h <hwnd>", for example "-h 132456";
                // backslashes in the bin path are mapped to the platform separator.
                System.Diagnostics.Process.Start(Path.Combine(application.BinDir.Replace('\\', Path.DirectorySeparatorChar), "EmStart.exe"), "-h " + handleId);

                // This is started before polling, so an EmStart exit during or after login still
                // ends in NotLogined and a logoff.
                checkLoginoutThread = new Thread(new ThreadStart(CheckLoginout));
                checkLoginoutThread.IsBackground = true;
                checkLoginoutThread.Start();

                // The first check runs at once, then Logined is re-queried every 500 ms until it
                // succeeds or EmStart disappears; if EmStart exits first, nothing below runs and
                // the watcher thread sets NotLogined.
                bool sucess = DraviNix.ClientCallBack.GetInstance().LoginService.Logined();
                while (!sucess && CheckEmStartProcess())
                {
                    sucess = DraviNix.ClientCallBack.GetInstance().LoginService.Logined();
                    Thread.Sleep(500);
                }
                if (sucess && CheckEmStartProcess())
                {
                    hasLoginout = false;
                    // isFirstLogin keeps the three handlers from being attached twice;
                    // OnUserLoggedOff detaches them and sets the flag back to true.
                    if (isFirstLogin)
                    {
                        isFirstLogin = false;
                        DraviNix.ClientCallBack.GetInstance().LoginService.LoginSuccessCallBack += LoginService_LoginSuccessCallBack;
                        DraviNix.ClientCallBack.GetInstance().LoginService.LoginFaileCallBack += LoginService_LoginFaileCallBack;
                        DraviNix.ClientCallBack.GetInstance().LoginService.Shutdown += LoginService_Shutdown;
                    }
                    DraviNix.ClientCallBack.GetInstance().LoginService.GetLoginInfo();
                }
            }
            catch (Exception ex)
            {
                // Any failure while launching EmStart or starting the watcher leaves the add-in
                // logged out.
                LogHelper.Error(ex);
                UserState = LoginStatues.NotLogined;
            }
           
        }

        static void LoginService_Shutdown(object sender, EventArgs e)
        {
            // hasLoginout makes the logoff run once per session, because both the service's
            // Shutdown event and CheckLoginout call this handler.
            if (!hasLoginout)
            {
                hasLoginout = true;
                isFirstLogin = true;
                OnUserLoggedOff();
                UserState = LoginStatues.NotLogined;
            }
        }

        static void LoginService_LoginFaileCallBack(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Uses the same polling as RunEmStart for an EmStart that is already running, but starts
        /// no watcher thread; if EmStart vanishes before login succeeds, or anything throws, the
        /// state returns to NotLogined.
        /// </summary>
        static void CheckLogin()
        {
            try
            {
                bool sucess = DraviNix.ClientCallBack.GetInstance().LoginService.Logined();
                while (!sucess && CheckEmStartProcess())
                {
                    sucess = DraviNix.ClientCallBack.GetInstance().LoginService.Logined();
                    Thread.Sleep(500);
                }
                if (sucess && CheckEmStartProcess())
                {
                    hasLoginout = false;
                    if (isFirstLogin)
                    {
                        isFirstLogin = false;
                        DraviNix.ClientCallBack.GetInstance().LoginService.LoginSuccessCallBack += LoginService_LoginSuccessCallBack;
                        DraviNix.ClientCallBack.GetInstance().LoginService.LoginFaileCallBack += LoginService_LoginFaileCallBack;
                        DraviNix.ClientCallBack.GetInstance().LoginService.Shutdown += LoginService_Shutdown;
                    }
                    DraviNix.ClientCallBack.GetInstance().LoginService.GetLoginInfo();
                }
                else
                {
                    UserState = LoginStatues.NotLogined;
                }
            }
            catch (Exception)
            {
                UserState = LoginStatues.NotLogined;
            }
        }

        static void LoginService_LoginSuccessCallBack(object sender, EventArgs e)
        {
            // Only the first success after a login does the setup; later success callbacks just
            // set AlreadyLogined again. The flag is cleared before the calls below, so a failure
            // in them is not retried, and the next callback only sets AlreadyLogined.
            if (isFirstCallBack)
            {
                try
                {
                    isFirstCallBack = false;

                    DraviNix.SeverCallBack.GetInstance().LoginService.SetDefaultProxy();
                    DraviNix.ClientCallBack.GetInstance().LoginService.RegisterOfficeLogin();
                    bool res = ExcelGlobal.LoadUDFs(Singleton<PathHelper>.Instance.FenmeVanPath);

                    // The state is set before UserLoggedIn is raised, so handlers see IsLogined as
                    // true.
                    UserState = LoginStatues.AlreadyLogined;
                    if (UserLoggedIn != null)
                    {
                        UserLoggedIn(sender, e);
                    }

                    // This drops only the reference; the watcher thread keeps running until
                    // EmStart exits.
                    checkLoginoutThread = null;
                }
                catch (Exception ex)
                {
                    UserState = LoginStatues.NotLogined;
                    LogHelper.Error(ex);
                }
            }
            else
            {
                UserState = LoginStatues.AlreadyLogined;
            }
        }

       
        /// <summary>
        /// Scans every running process, compares the name from WindowMessages.ProcessName with
        /// "EmStart" exactly (case-sensitive) and returns at the first match.
        /// </summary>
        static bool CheckEmStartProcess()
        {
            Process[] arrayProcess = Process.GetProcesses();
            for (int i = 0; i < arrayProcess.Length; i++)
            {

                if (User32StandIn.WindowMessages.ProcessName(arrayProcess[i]) == "EmStart")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Polls every 500 ms until no EmStart process remains, then forces NotLogined and runs the
        /// shutdown handler, which logs off only if the service's Shutdown has not already done so.
        /// </summary>
        static void CheckLoginout()
        {
            bool f = CheckEmStartProcess();
            while (f)
            {
                Thread.Sleep(500);
                f = CheckEmStartProcess();
            }

            UserState = LoginStatues.NotLogined;
            LoginService_Shutdown(null, null);

            checkLoginoutThread = null;
            isFirstLogin = true;
        }

        /// <summary>
        /// 登出系统
        /// </summary>
        public static bool LoginOut()
        {
            // Logs off only after the user confirms with OK; Cancel returns false and changes
            // nothing.
            if (MessageBox.Show("确认要登出吗？", "提示", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                OnUserLoggedOff();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Raises UserLoggedIn with a null sender; the success callback instead raises the event
        /// directly with its own sender and args.
        /// </summary>
        static void OnUserLoggedIn()
        {
            if (UserLoggedIn != null)
                UserLoggedIn(null, EventArgs.Empty);
        }

        static void OnUserLoggedOff()
        {

            // Resets the session flags so the next login attaches the handlers again and repeats
            // the first-success setup; the handlers are detached below to match.
            UserState = LoginStatues.NotLogined;
            isFirstLogin = true;
            isFirstCallBack = true;
            DraviNix.ClientCallBack.GetInstance().LoginService.RegisterOfficeLoginOut();
            DraviNix.ClientCallBack.GetInstance().LoginService.LoginSuccessCallBack -= LoginService_LoginSuccessCallBack;
            DraviNix.ClientCallBack.GetInstance().LoginService.LoginFaileCallBack -= LoginService_LoginFaileCallBack;
            DraviNix.ClientCallBack.GetInstance().LoginService.Shutdown -= LoginService_Shutdown;

            if (UserLoggedOff != null)
                UserLoggedOff(null, EventArgs.Empty);
        }

        /// <summary>
        /// Order matters: the logoff state and event run before the message box, and dismissing the
        /// box quits Excel.
        /// </summary>
        static void UserManager_CloseClientEvent(object sender, EventArgs e)
        {
            UserState = LoginStatues.NotLogined;
            OnUserLoggedOff();
            // The Send of a plain SynchronizationContext runs the callback synchronously on the
            // calling thread.
            ExcelContext.Send(ShowMessageBox, null);
            
        }

        static void ShowMessageBox(object obj)
        {
            IApp App = ServiceHelper.GetService<IApp>();
            App.ShowMessageBox("Choice提示", "连接超过最大数\r\n您已被强制下线！", MessageBoxButtonType.OK, MessageBoxFormType.Warning);

            ExcelGlobal.Application.Quit();
        }

        /// <summary>
        /// Returns 1 when the updater ran or when any step of loading or invoking it threw, 2 when
        /// CheckUpdate2 reports 2, and 0 for any other result.
        /// </summary>
        public static int LoadAutoUpdate(string path)
        {
            var ralrato_path = Path.Combine(path, ConfigFilesClass.RalraToName);
            try
            {
                // A pending "<name>.up" file replaces the current updater before it is loaded;
                // errors in the swap are logged, and whatever file remains is loaded.
                var ralrato_path_temp = Path.Combine(path, ConfigFilesClass.RalraToName + ".up");
                if (File.Exists(ralrato_path_temp))
                {
                    try
                    {
                        File.Delete(ralrato_path);
                        File.Move(ralrato_path_temp, ralrato_path);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            try
            {
                // Calls the static RalraTo.Program.CheckUpdate2 with no arguments through
                // reflection; a missing type or method, or a non-int result, throws into the
                // catch, which returns 1.
                Assembly hebingassem = Assembly.LoadFile(ralrato_path);

                var updaterFunc = hebingassem.GetType("RalraTo.Program");
                int res = (int)updaterFunc.GetMethod("CheckUpdate2").Invoke(null, null);

                if (res == 1)
                {
                    // For result 1, runs the updater as a process with "-officestart" and blocks
                    // this thread until it exits.
                    Process process = new Process();
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardInput = false;
                    process.StartInfo.RedirectStandardOutput = false;
                    process.StartInfo.RedirectStandardError = false;
                    process.StartInfo.FileName = ralrato_path;
                    process.StartInfo.Arguments = "-officestart";
                    try
                    {
                        process.Start();
                    }
                    catch (Exception ex)
                    {
                        // If the direct start fails, it retries through the shell; a second
                        // failure goes to the outer catch, which returns 1.
                        LogHelper.Error(ex);
                        process.StartInfo.UseShellExecute = true;
                        process.Start();
                    }
                    process.WaitForExit();
                    process.Dispose();
                    process = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    return 1;
                }
                else if (res == 2)
                {
                    return 2;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// 加载相关数据
        /// </summary>
        public static void LoadData()
        {

        }


        /// <summary>
        /// Stays true until the login callbacks are attached, and is reset on logoff so they are
        /// attached again next time.
        /// </summary>
        static bool isFirstLogin = true;

        /// <summary>
        /// Stays true until the first success callback has done its setup for the current session.
        /// </summary>
        static bool isFirstCallBack = true;

        /// <summary>
        /// Set once a logoff has run for the session, so the shutdown handler does not repeat it;
        /// cleared when a login is detected.
        /// </summary>
        static bool hasLoginout = false;

        static LoginStatues s_UserState = LoginStatues.NotLogined;

        public static int loginStatus = 0;
    }
}
