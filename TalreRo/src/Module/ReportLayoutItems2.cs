using TalreRo.SpecialCommon;
using TalreRo.Properties;
namespace TalreRo.Module
{
    /// <summary>
    /// 专题页布局控件
    /// </summary>
    public partial class ReportLayoutItems2 : SpecialLayoutDetails
    {


    }
}
