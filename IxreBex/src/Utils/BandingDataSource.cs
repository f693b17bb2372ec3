using System.Data;

namespace IxreBex.Utils
{
    /// <summary>
    /// 绑定数据源
    /// </summary>
    /// <param name="dtSource"></param>
    public delegate void BandingDataSource(DataTable dtSource);
}
