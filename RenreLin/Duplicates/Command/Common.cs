/*
 * Shows a message on the Excel status bar; a non-empty message gets "...." appended, so Loading
 * shows Loading...., and an empty or null message clears the bar.
 */
using System;
using RenreLin.Utils;
using GalraNix.Helper;
using EmOfficeInterface.Command;

namespace RenreLin.Command
{
    public class Common : ICommand
    {
        /// <summary>
        /// 状态栏提示信息统一方法
        /// </summary>
        /// <param name="message"></param>
        public void UpdateStatusBar(string message)
        {
            try
            {
                ExcelGlobals.Application.StatusBar = string.Format("{0}{1}", message, string.IsNullOrEmpty(message) ? "" : "....");
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown.
                LogHelper.Error(ex);
            }
        }
    }
}
