using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RenreLin.UI.Forms
{
    /// <summary>
    /// Shares its names with the enum in RenreLin.Functions.IndicatorCls, but it is a separate
    /// type, so the two do not convert to each other.
    /// </summary>
    public enum em_PS_YCFS
    {
        EPS一致性预期,
        EPS历史值,
        EPS自定义值,
        BPS综合值 ,
        BPS历史值,
        BPS自定义值
    }
    public enum em_SecuType
    {
        General,
        Stock,
        Fund,
        Band,
        Index
    }
        
    public enum em_Type
    {
        PEBands,
        PBBands
    }
}
