using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace CyriTo
{
    /// <summary>
    /// 任务计时：StartProgress取得任务号并开始计时，CloseProgress结束，ShowWaste把用时写到任务用时窗口
    /// (窗口未打开时先存入RestoreWastes，窗口打开时取出)
    /// </summary>
    public static class TaskHelper
    {
        /// <summary>窗口打开前记下的用时 {标题, 毫秒}</summary>
        public static List<string[]> RestoreWastes = new List<string[]>();

        private static readonly Dictionary<int, Stopwatch> tasks = new Dictionary<int, Stopwatch>();
        private static int lastID;
        private static WasteForm wasteForm;

        /// <summary>进行中的任务数变化</summary>
        public static event EventHandler ProgressChanged;

        /// <summary>进行中的任务数</summary>
        public static int RunningCount
        {
            get
            {
                lock (tasks)
                {
                    int count = 0;
                    foreach (Stopwatch watch in tasks.Values)
                    {
                        if (watch.IsRunning)
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }
        }

        public static void StartProgress(ref int pid)
        {
            lock (tasks)
            {
                pid = ++lastID;
                tasks[pid] = Stopwatch.StartNew();
            }
            OnProgressChanged();
        }

        public static void CloseProgress(int pid)
        {
            lock (tasks)
            {
                Stopwatch watch;
                if (!tasks.TryGetValue(pid, out watch))
                {
                    return;
                }
                watch.Stop();
            }
            OnProgressChanged();
        }

        /// <summary>记录任务用时并移除该任务；不认识的任务号不记录</summary>
        public static void ShowWaste(string title, int pid)
        {
            Stopwatch watch;
            lock (tasks)
            {
                if (!tasks.TryGetValue(pid, out watch))
                {
                    return;
                }
                tasks.Remove(pid);
            }
            string millisecond = watch.ElapsedMilliseconds.ToString();
            WasteForm form = wasteForm;
            if (form != null && form.IsHandleCreated && !form.IsDisposed)
            {
                form.BeginInvoke(new ShowWasteDelegate(form.ShowWaste), title, millisecond);
                return;
            }
            lock (RestoreWastes)
            {
                RestoreWastes.Add(new string[] { title, millisecond });
            }
        }

        /// <summary>显示任务用时窗口(只有一个，关闭只是隐藏)</summary>
        public static WasteForm ShowWasteForm()
        {
            if (wasteForm == null || wasteForm.IsDisposed)
            {
                wasteForm = new WasteForm();
            }
            wasteForm.Show();
            return wasteForm;
        }

        private static void OnProgressChanged()
        {
            EventHandler handler = ProgressChanged;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }
    }

    public delegate void ShowWasteDelegate(string title, string millisecond);
}
