namespace SolveZa.SectorCtrl
{
    /// <summary>
    /// 板块选中事件
    /// </summary>
    /// <param name="sender">事件源</param>
    /// <param name="sectorSelected">选中板块参数</param>
    public delegate void SectorSelectedHandler(object sender, SectorSelectedEventArgs sectorSelected);
}
