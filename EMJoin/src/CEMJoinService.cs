namespace EMJoin
{
    using EMJoin.Classes;
    using System.Windows.Forms;

    /// <summary>
    /// EM join service provider
    /// </summary>
    public static class CEMJoinService
    {
        /// <summary>
        /// The call
        /// </summary>
        public static int Call( string cmd )
        {
            // Modal dialog, so Call does not return until the user closes it.
            MessageBox.Show( cmd );
            // Always zero, whatever the command text or how the dialog was closed.
            return 0;
        }

        // the keys
        public static CEMKeys g_EMKeys = new CEMKeys();

        // blocks
        public static CEMBlocks g_EMBlocks = new CEMBlocks();

        // users info
        public static CEMUserInfos g_EMUserInfos = new CEMUserInfos();
    }
}
