namespace EMJoin.Classes
{
    /// <summary>
    /// Key management system
    /// </summary>
    public class CEMKeys
    {
        #region CONSTRUCTION

        /// <summary>
        /// construction
        /// </summary>
        public CEMKeys()
        {
        }

        #endregion
    }
}
