namespace LanraVel
{
    /// <summary>
    /// 数据查询服务：主程序按此接口登记DorsaTec.DataQuery，模块用ServiceHelper.GetService&lt;IDataQuery&gt;()取用
    /// </summary>
    public interface IDataQuery
    {
        /// <summary>
        /// 实体列表(与实体类同名的数据表的全部行)
        /// </summary>
        System.Collections.Generic.IList<T> List<T>() where T : new();
    }
}
