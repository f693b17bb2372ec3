/*
 * Pairs a ribbon id with an Excel window, so each custom task pane can be tied to one window. Two
 * bundles are equal only when both the ribbon id and the window match, while the hash uses the
 * window alone.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace RenreLin.Utils
{
    /// <summary>
    ///  为了保证附加的CUSTOM TASK PANEL和EXCEL--BOOK(WINDOW)的一一对应关系
    ///  也为了保证ICUSTOMTASKPANE的任务窗体和RIBBON中的正常关系
    /// </summary>
    public class WindowCTPBundle : IEquatable<WindowCTPBundle>
    {
        string _ribbonId;
        Window _window;
        string _innerName;

        public string RibbonId
        {
            get { return _ribbonId; }
        }

        public Window AssociatedWindow
        {
            get { return _window; }
        }

        public WindowCTPBundle(string ribbonId, Window window)
        {
            _ribbonId = ribbonId;
            _window = window;
        }

        public override bool Equals(object obj)
        {
            if (obj is WindowCTPBundle)
            {
                return Equals((WindowCTPBundle)obj);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashing only the window is consistent with Equals, because equal bundles always
            // share a window. Bundles for one window with different ribbon ids share a hash.
            return _window.GetHashCode();
        }


        public override string ToString()
        {
            return string.Format("Window caption: {0}, RibbonID: {1}", _window.Caption, _ribbonId);
        }


        public bool Equals(WindowCTPBundle other)
        {
            // The Window values are compared with ==, which on this interface type compares
            // references.
            return this._ribbonId == other._ribbonId && this._window == other._window;
        }
    }
}
