/*
 * Forces a garbage collection at intervals whenever the process working set exceeds a threshold.
 * StartAutoCollect sets up a Windows Forms Timer that calls CollectToMin on each tick; any
 * exception is logged and stops the timer. CollectTo instead caps the process's maximum working
 * set at a byte count.
 */
using System;
using System.Windows.Forms;

namespace LanraVel
{
    public class MemoryMng : IMemoryMng
    {
        private int _autoReleaseInterval = 10000;//ms
        /// <summary>
        /// 自动内存回收的时间间隔
        /// </summary>
        public int AutoReleaseInterval
        {
            get { return _autoReleaseInterval; }
            set { _autoReleaseInterval = value; }
        }

        private Timer _time = new Timer();

        private int _minWorkingSet = 20000000;//配置的最小workingSet

        /// <summary>
        /// 配置的最小内存工作集
        /// </summary>
        public int MinWorkingSet
        {
            get { return _minWorkingSet; }
            set { _minWorkingSet = value; }
        }

        /// <summary>
        /// 启动程序自动进行内存检测回收机制
        /// </summary>
        public void StartAutoCollect()
        {
            // The interval is read only here, so later changes to AutoReleaseInterval leave a
            // running timer unchanged; calling this twice attaches the handler twice.
            _time.Interval = AutoReleaseInterval;
            _time.Tick += new EventHandler(time_Tick);
            _time.Start();
        }

        private void time_Tick(object sender, EventArgs e)
        {
            try
            {
                CollectToMin();
            }
            catch (Exception ex)
            {
                LoggerHelper.Log.Error("MemoryMng Error:" + ex.Message);
                // Stopping the timer after the first failure keeps the same error from repeating
                // on every later tick.
                _time.Enabled = false;
            }
        }

        /// <summary>
        /// 回收到最少，执行GC.Collect
        /// </summary>
        public void CollectToMin()
        {
            System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();
            long curMemorySize = proc.WorkingSet64;
            // A 64-bit byte count is compared with the int threshold; with the default 20000000, a
            // 25000000-byte working set triggers a collection.
            if (curMemorySize > _minWorkingSet)
            {
                GC.SuppressFinalize(this);
                GC.Collect();
            }
        }

        /// <summary>
        /// 强制将内存回收到指定大小
        /// </summary>
        /// <param name="value">字节数</param>
        public void CollectTo(long value)
        {
            System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess();
            proc.MaxWorkingSet = new IntPtr(value);
        }

    }
}
