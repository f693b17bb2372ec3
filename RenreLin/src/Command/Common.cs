/*
 * Writes a progress message to the Excel status bar and logs, rather than rethrows, any failure to
 * do so.
 */
using System;
using EmOfficeInterface.Command;

using System.Windows.Forms;
using GalraNix;
using GalraNix.Helper;

namespace RenreLin.Command
{
    public class Common : ICommand
    {
        public void UpdateStatusBar(string message)
        {
            // A non-empty message gets four dots appended; null or empty clears the bar with no
            // suffix.
            try
            {
                (Utils.ExcelGlobals.Application as Microsoft.Office.Interop.Excel._Application).StatusBar = message + (string.IsNullOrEmpty(message) ? "" : "....");
            }
            catch (Exception ex)
            {

                LogHelper.Error(ex);
            }
        }
    }
}
