// Stand-in for CefSharp (not available here): the browser as handlers see it, and the keyboard handler a window
// sets to see the keys typed in the page.
namespace CefSharp
{
    /// <summary>A browser (the WebView control).</summary>
    public interface IWebBrowser
    {
    }

    /// <summary>Kind of key event.</summary>
    public enum KeyType
    {
        /// <summary>A key went down (before any character is produced).</summary>
        RawKeyDown
    }

    /// <summary>Sees the keys typed in a browser; returns true when it handled the key.</summary>
    public interface IKeyboardHandler
    {
        bool OnKeyEvent(IWebBrowser browser, KeyType type, int code, int modifiers, bool isSystemKey, bool isAfterJavaScript);
    }
}
