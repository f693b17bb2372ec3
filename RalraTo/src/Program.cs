/*
 * Entry point of the updater. Main acts only for "-startupdate", "-officestart" (which also sets
 * UpdateHandle.IsOffice) or no arguments. With no arguments it exits if another process with the
 * same name is running. It then loads the update settings, checks whether a full repair is needed
 * and whether its download exists, and, if patches or a repair are pending, stops related
 * processes. After that it shows ResetForm when any patch is expired, or otherwise MainForm in
 * mode 1, 2 or 3. CheckUpdate and CheckUpdate2 run the same detection without any window, and
 * OfflineUpdate runs MainForm in mode 4 from a local archive.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
namespace RalraTo
{
    public static class Program
    {
        /// <summary>
        /// 检查更新
        /// </summary>
        public static bool CheckUpdate()
        {
            // Init runs before UpSettings and httpClient are read, the same order used on every
            // path in this class.
            UpdateHandle.Init();
            var repair = new Repair();
            var isRepair= PublicPath.Instance.CheckNecessaryFileAndPath();
            if (isRepair)
            {
                repair.Init();
                // Repair.Init resolves the download URL first. A length of 0 is taken as "no
                // package available", so the repair is dropped.
                long fileLength = UpdateHandle.httpClient.GetHttpLength(repair.Url);
                if (fileLength == 0)
                    isRepair = false;
            }
            // Returns true when there is at least one patch entry or a repair is still wanted.
            if ((UpdateHandle.UpSettings != null && UpdateHandle.UpSettings.Count > 0) || isRepair)
            {
              return true;
           }
            else
                return false;
        }
        /// <summary>
        /// 0-没有更新
        /// 1-正常补丁
        /// 2-大版本重置
        /// </summary>
        /// <returns></returns>
         public static int CheckUpdate2()
        {
            UpdateHandle.Init();
            var repair = new Repair();
            var isRepair = PublicPath.Instance.CheckNecessaryFileAndPath();
            if (isRepair)
            {
                repair.Init();
                long fileLength = UpdateHandle.httpClient.GetHttpLength(repair.Url);
                if (fileLength == 0)
                    isRepair = false;
            }
            // Same detection as CheckUpdate, but it returns a code instead of a bool.
            if ((UpdateHandle.UpSettings != null && UpdateHandle.UpSettings.Count > 0) || isRepair)
            {

                try
                {
                    if (UpdateHandle.UpSettings != null)
                    {
                        for (int i = 0; i < UpdateHandle.UpSettings.Count; i++)
                        {
                            // Any expired entry returns 2 at once, even when other entries are
                            // normal patches.
                            if (UpdateHandle.UpSettings[i].Expire)
                            {
                                return 2;
                            }
                        }
                    }
                }
                catch
                {
 
                }
                
                // Reached when no entry is expired, or when reading the entries threw and the
                // exception was dropped.
                return 1;
            }
            else
                return 0;
        }
        /// <summary>
        /// 离线更新
        /// </summary>
        /// <param name="updatePath"></param>
        public static void OfflineUpdate(string updatePath)
        {
            try
            {
                // The target, host and EvraTix processes are terminated before the updater window
                // opens.
                KillProcs();
                UpdateHandle.AppPath = updatePath;
                 UpdateHandle.Init();
                 MainForm mf = new MainForm();
                 mf.OfflineUpdate = new OffLineUpdate();
                 // Example: updatePath "D:\App" gives
                 // "D:\App\temp\package\PelrivexFMPatch_Full.zip". Path.Combine inserts the
                 // separator when updatePath has no trailing one.
                 mf.OfflineUpdate.ZipPath = System.IO.Path.Combine(updatePath, "temp\\package\\PelrivexFMPatch_Full.zip");
                 // Mode 4 sets this offline run apart from modes 1 to 3 chosen in Main.
                 mf.UpdateMode = 4;
                 Application.Run(mf);
             }
             catch (Exception)
             {
                 // Any failure ends the process at once, without the logging that Main does.
                 Process.GetCurrentProcess().Kill();
             }
        }
        static void KillProcs()
        {
            // GetProcessesByName takes names without ".exe" and returns an empty array when
            // nothing matches. An exception from Kill is not caught here and ends in the caller's
            // catch block.
            Process[] progs = Process.GetProcessesByName(UpdateHandle.UpdateSettings.StartAppName);
            if (progs != null && progs.Length > 0)
            {
                foreach (var pro in progs)
                {
                    pro.Kill();
                }
            }
            progs = Process.GetProcessesByName(UpdateHandle.UpdateSettings.HostName);
            if (progs != null && progs.Length > 0)
            {
                foreach (var pro in progs)
                {
                    pro.Kill();
                }
            }
            progs = Process.GetProcessesByName("EvraTix");
            if (progs != null && progs.Length > 0)
            {
                foreach (var pro in progs)
                {
                    pro.Kill();
                }
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            // SetCompatibleTextRenderingDefault must run before any window is created. All the
            // repeated calls in Main come before a window exists, so none of them throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                bool needUpdate = false;
                bool isStart=false;
                // Only the first argument is checked. Any other first argument leaves needUpdate
                // false, and Main returns without doing anything.
                if (args != null && args.Length > 0)
                {
                    if (args[0] == "-startupdate" || args[0]=="-officestart")
                    {
                        if (args[0] == "-officestart")
                        {
                            UpdateHandle.IsOffice = true;
                        }
                        isStart = true;
                        needUpdate = true;
                    }
                }
                else if (args == null || args.Length == 0)
                {
                    needUpdate = true;
                }
                if (needUpdate)
                {
                    if (!isStart)
                    {
                        // The count includes this process, so a value above 1 means another
                        // instance is already running. This check is skipped when started with
                        // "-startupdate" or "-officestart".
                        Process[] progs = Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
                        if (progs.Length > 1)
                        {
                            return;
                        }
                    }
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    UpdateHandle.Init();

                    var repair = new Repair();
                    var isRepair = PublicPath.Instance.CheckNecessaryFileAndPath();
                    if (isRepair)
                    {
                        repair.Init();
                        long fileLength = UpdateHandle.httpClient.GetHttpLength(repair.Url);
                        if (fileLength == 0)
                            isRepair = false;
                    }
                    // From here on the detection is the same as in CheckUpdate: patch entries, or
                    // a repair with a non-empty download.
                    if ((UpdateHandle.UpSettings != null && UpdateHandle.UpSettings.Count > 0) || isRepair)
                    {
                        KillProcs();
                        if (UpdateHandle.UpSettings != null && UpdateHandle.UpSettings.Count > 0)
                        {
                            for (int i = 0; i < UpdateHandle.UpSettings.Count; i++)
                            {
                                // An expired entry shows ResetForm instead of MainForm. Main
                                // returns once that form closes.
                                if (UpdateHandle.UpSettings[i].Expire)
                                {
                                    ResetForm resets = new ResetForm();
                                    Application.Run(resets);
                                    return;
                                }
                            }
                        }
                        MainForm mf = new MainForm();
                        mf.Repair = repair;
                        // Example: patches and repair gives mode 3, repair only gives mode 2, and
                        // patches only gives mode 1.
                        if (UpdateHandle.UpSettings != null && UpdateHandle.UpSettings.Count > 0 && isRepair != false)
                        {
                            mf.UpdateMode = 3;
                        }
                        else if (isRepair)
                        {
                            mf.UpdateMode = 2;
                        }
                        else
                        {
                            mf.UpdateMode = 1;
                        }
                        Application.Run(mf);
                    }
                }
            }
            catch (Exception e)
            {
                // Logs the message and stack trace, then Kill ends the process immediately, with
                // no normal shutdown.
                FileHelper.WriteLog("发生错误", e.Message + "\r\n" + e.StackTrace);
                Process.GetCurrentProcess().Kill();
            }
        }
    }

}
