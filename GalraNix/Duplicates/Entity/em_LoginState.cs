namespace GalraNix.Entity
{
    /// <summary>
    /// LoginOn is 0, and the rest follow in order as 1, 2 and 3.
    /// </summary>
    public enum em_LoginState : int
    {
        /// <summary>
        /// Login OK
        /// </summary>
        LoginOn = 0,

        /// <summary>
        /// Login ing
        /// </summary>
        Logining,

        /// <summary>
        /// Login out 
        /// </summary>
        LogingOut,

        /// <summary>
        /// Login on error
        /// </summary>
        LoginException    
    }    
}
