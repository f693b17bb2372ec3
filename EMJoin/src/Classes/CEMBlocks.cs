namespace EMJoin.Classes
{
    /// <summary>
    /// block management
    /// </summary>
    public class CEMBlocks
    {
        #region CONSTRUCTION

        /// <summary>
        /// construction
        /// </summary>
        public CEMBlocks()
        {
        }

        #endregion
    }
}
