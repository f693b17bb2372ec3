namespace GalraNix.Globals
{
    /// <summary>
    /// 方向取值
    /// </summary>
    public enum Direct
    {
        /// <summary>
        /// 向上
        /// </summary>
        Up,
        /// <summary>
        /// 向下
        /// </summary>
        Down,
        /// <summary>
        /// 向左
        /// </summary>
        Left,
        /// <summary>
        /// 向右
        /// </summary>
        Right
    }
}
