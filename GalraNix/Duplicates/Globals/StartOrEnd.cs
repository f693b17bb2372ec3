namespace GalraNix.Globals
{
    /// <summary>
    /// Start is 0 and End is 1.
    /// </summary>
    public enum StartOrEnd
    {
        /// <summary>
        /// 起
        /// </summary>
        Start,
        /// <summary>
        /// 止
        /// </summary>
        End,
        
    }
}
