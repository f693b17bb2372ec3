// Stand-in for CefSharp (not available here): browser settings, passed to WebView and kept; the stand-in has no
// setting to apply.
namespace CefSharp
{
    /// <summary>Settings of one browser.</summary>
    public class BrowserSettings
    {
    }
}
