namespace EMJoin.Classes
{
    /// <summary>
    /// user info manager
    /// </summary>
    public class CEMUserInfos
    {
        #region CONSTRUCTION

        /// <summary>
        /// constructor
        /// </summary>
        public CEMUserInfos()
        {
        }

        #endregion
    }
}
