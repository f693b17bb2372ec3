/*
 * Maps a module key to a view object: an entry already in the static modules dictionary is
 * returned as is, otherwise a new view is built for the key. Five macro keys share
 * MacroIndustryView, which is given the key itself; the stock filter key gets its own form; the
 * three browser keys share IndexBrowsersView, which is given the key as its modType parameter and
 * loaded at once.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace RenreLin.Cache
{
    public class ModulesContainer
    {
        public static Dictionary<string, object> modules;

        static ModulesContainer()
        {
            modules = new Dictionary<string, object>();
        }

        /// <summary>
        /// 会先取modules是否存在，存在则直接返回，否则重新加载
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static object CreateCommonModuleByKey(string key)
        {
            if (modules != null && modules.ContainsKey(key))
            {
                return modules[key];
            }
            else
            {
                object realObj;
                // Unknown keys reach default and give null, so callers must check the result.
                switch (key)
                {
                    case "China":
                    case "Global":
                    case "Industry":
                    case "FutureNew":
                    case "WorldBank":
                        realObj = new ZalroVo.MacroIndustryView(key);
                        break;
                    case "StockFilter":
                        realObj = new IxreBex.Form.SckStockFilter();
                        break;
                    case "StockBrowser":
                    case "BondBrowser":
                    case "FundBrowser":
                        // Parameters is filled before OnLoadIn is called, so the view is loaded
                        // with modType already set, e.g. BondBrowser.
                        realObj = new QuateMex.IndexBrowsersView();
                        (realObj as CyriTo.ControlBase).Parameters = new Hashtable();
                        (realObj as CyriTo.ControlBase).Parameters["modType"] = key;
                        (realObj as CyriTo.ControlBase).OnLoadIn(realObj, new EventArgs());
                        break;
                    default:
                        realObj = null;
                        break;
                }
                return realObj;
            }
        }
    }
}
