/*
 * Shows prompt-style message boxes through an IApp service that is fetched once and cached.
 */
using CyriTo;
using System.Windows.Forms;

namespace PriviVio.Model
{
    public class ShellCom
    {
        private static IApp _app;

        public static void ShowMessageBox(string msg)
        {
              AttentionMessageBoxShow(msg);
        }
        public static IApp APP
        {
            get
            {
                // Fetched on first use; a null result is requested again on the next access.
                if (_app == null)
                {
                    _app = ServiceHelper.GetService<IApp>();
                }
                return _app;
            }
        }
        public static void AttentionMessageBoxShow(string message)
        {
            // Uses a fixed title and a single Yes button.
            APP.ShowMessageBox("提示", message, MessageBoxButtonType.Yes, MessageBoxFormType.None);
        }
      
    }
}
