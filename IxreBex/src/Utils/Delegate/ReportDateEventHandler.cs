/*
 * Declares an event-handler delegate that takes a sender and a ReportDateEventArgs.
 */
using System;
    namespace IxreBex.Utils.Delegate
    {
        public delegate void ReportDateEventHandler(object sender, ReportDateEventArgs e);
    }
