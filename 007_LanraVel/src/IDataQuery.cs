namespace LanraVel
{
    /// <summary>
    /// 数据查询服务：主程序按此接口登记DorsaTec.DataQuery，模块用ServiceHelper.GetService&lt;IDataQuery&gt;()取用
    /// </summary>
    public interface IDataQuery
    {
    }
}
