namespace CyriTo
{
    /// <summary>
    /// 模块的导出助手(指数分析主界面持有一个实例；表格与图形的导出各自进行)
    /// </summary>
    public class ExportHelper
    {
    }
}
