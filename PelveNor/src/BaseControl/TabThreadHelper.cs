namespace PelveNor.BaseControl
{
    /// <summary>
    /// 标签页线程辅助(每个表格控件一份；调用方没有用到它的成员)
    /// </summary>
    public class TabThreadHelper
    {
    }
}
