namespace DraviNix
{
    /// <summary>
    /// 数据进程的导出服务：由SeverCallBack.Start创建并经其ExportService取用；
    /// 导出本身在客户端(ClientExportService)完成，首版代码里没有发给它的请求
    /// </summary>
    public class ServerExportService
    {
        public ServerExportService()
        {
        }
    }
}
