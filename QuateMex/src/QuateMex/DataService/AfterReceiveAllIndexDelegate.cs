namespace QuateMex.DataService
{
    /// <summary>
    /// 获取所有指标数据后的回调
    /// </summary>
    public delegate void AfterReceiveAllIndexDelegate();
}
