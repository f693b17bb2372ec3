using System;

namespace IxreBex.Utils.Delegate
{
    /// <summary>
    /// 指标菜单结点双击事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    public delegate void IndexesRecordsHandler(object sender, MultipleIndexRecordEventArgs args);
}
