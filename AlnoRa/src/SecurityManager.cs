/*
 * Opens a page for a chosen security: entries whose type matches the literal open their own Url
 * unless EmCode is "08", and all others register basic stock fields and open a trend quote view
 * keyed by UserDefine.
 */
using CyriTo;
using LanraVel;
using LorreNor;
using System;

namespace AlnoRa
{
    public class SecurityManager
    {
        public static void ProcessSecurityChanged(Security security)
        {
            IApp app = ServiceHelper.GetService<IApp>();
            string url = string.Empty;

            if (security.Type == "功能")
            {
                if (security.EmCode == "08")
                    return;
                url = security.Url;
            }
            else
            {
                // Convert.ToInt32 throws FormatException if UserDefine is not numeric, so no page
                // opens.
                DllImportHelper.SetStockBasicField(Convert.ToInt32(security.UserDefine), security.EmCode, security.StrTypeCode, security.Chinese);
                url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", security.UserDefine);
            }

            app.OpenPage(security.Chinese, url, false);
        }
    }

}
