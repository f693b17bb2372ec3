namespace GalraNix.Globals
{
    /// <summary>
    /// 控制状态
    /// </summary>
    public enum ContractionState
    {
        /// <summary>
        /// 合拢
        /// </summary>
        Collapsed,
        /// <summary>
        /// 展开
        /// </summary>
        Expansion
    }

    /// <summary>
    /// Signature for collapse and expand notifications.
    /// </summary>
    public delegate void CollapsingHandler(CollapsingEventArgs collArgs);
}
