namespace DraviNix
{
    /// <summary>
    /// 数据进程的定时任务服务(任务项见TaskScheduler)：由SeverCallBack.Start创建并经其TaskSchedulerService取用；
    /// 首版代码里没有登记任务的调用
    /// </summary>
    public class TaskSchedulerService
    {
        public TaskSchedulerService()
        {
        }
    }
}
