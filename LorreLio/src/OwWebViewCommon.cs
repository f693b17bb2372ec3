/*
 * Static helpers that create an EMWebView for a given URI and hand out an IWebViewExternalObject.
 * Each GetWebViewExternalObject call returns a new WebViewExternalObject.
 */
using System.Windows.Forms;
using System.Web;
using Newtonsoft.Json;

namespace LorreLio
{
    public class OwWebViewCommon
    {
        public static void RegisterJsObject(string name,object value)
        {
        }

        public static EMWebView CreateWebView(string uri)
        {
            EMWebView owView = new EMWebView(uri);
            
            return owView;
        }

        public static IWebViewExternalObject GetWebViewExternalObject()
        {
            return new WebViewExternalObject();
        }
    }
}
