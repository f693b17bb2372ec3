namespace LanraVel
{
    /// <summary>
    /// 空数组
    /// </summary>
    /// <typeparam name="T">数组类型</typeparam>
    public static class EmptyArray<T>
    {
        /// <summary>
        /// 空数组
        /// </summary>
        public static readonly T[] Instance = new T[0];
    }
}
