namespace BrisaTia.Entity
{
    /// <summary>
    /// 指标值(IndicatorDao.GetValue 的结果项)
    /// </summary>
    public class IndDataEntity
    {
    }
}
