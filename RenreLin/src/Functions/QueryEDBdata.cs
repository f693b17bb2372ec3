namespace RenreLin.Functions
{
    /// <summary>
    /// EDB数据查询对象（Excel插件的 FunctionUtility.QueryEDBDATA 持有一个实例；取数本身由 IxtaLio.SpecialQuery.QueryEDBData 完成）
    /// </summary>
    public class QueryEDBdata
    {
    }
}
