namespace DraviNix
{
    /// <summary>
    /// 数据进程的树服务：由SeverCallBack.Start创建并经其TreeService取用；
    /// 板块树由ServerBlockService应答(GETBLOCKTREE)，首版代码里没有发给本服务的请求
    /// </summary>
    public class ServerTreeService
    {
        public ServerTreeService()
        {
        }
    }
}
