using System;

namespace IxreBex.Utils.Delegate
{
    /// <summary>
    /// 板块视图
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void PlateViewEventHandler(object sender, SectorStockEventArgs e);
}
