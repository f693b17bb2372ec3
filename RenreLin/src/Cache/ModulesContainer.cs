/*
 * Returns view modules by string key, first from a static dictionary shared across the process and
 * otherwise by building a new one. The five macro keys all build the same view type, constructed
 * with the key itself. The three browser keys build another view type, which is configured through
 * its Parameters table and then loaded. The filter key gets its own form, and any other key yields
 * null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalreRo;
using QuateMex;
using TorroVan;

namespace RenreLin.Cache
{
    public class ModulesContainer
    {
        /// <summary>
        /// Public and mutable, so outside code can replace it or set it to null, which is why the
        /// lookup below tests it before use.
        /// </summary>
        public static Dictionary<String, object> modules;

        static ModulesContainer()
        {
            modules = new Dictionary<string, object>();
        }

        public static Object CreateCommonModuleByKey(String key)
        {
            if (modules != null)
            {
                // When modules is set, a null key makes ContainsKey throw ArgumentNullException.
                if (modules.ContainsKey(key))
                {
                    return modules[key];
                }
            }

            Object module;
            switch (key)
            {
                case "China":
                case "Global":
                case "Industry":
                case "FutureNew":
                case "WorldBank":
                    // The key is passed into the view's constructor, so "China" and "WorldBank"
                    // produce two instances of the same type.
                    module = new ZalroVo.MacroIndustryView(key);
                    break;
                case "StockFilter":
                    module = new IxreBex.Form.SckStockFilter();
                    break;
                case "StockBrowser":
                    // Each browser case gives the view a fresh Hashtable whose modType entry
                    // repeats the case key, and only after that calls OnLoadIn with the view
                    // itself as sender.
                    module = new QuateMex.IndexBrowsersView();
                    (module as IndexBrowsersView).Parameters = new Hashtable();
                    (module as IndexBrowsersView).Parameters["modType"] = "StockBrowser";
                    (module as IndexBrowsersView).OnLoadIn(module, new EventArgs());
                    break;
                case "BondBrowser":
                    module = new QuateMex.IndexBrowsersView();
                    (module as IndexBrowsersView).Parameters = new Hashtable();
                    (module as IndexBrowsersView).Parameters["modType"] = "BondBrowser";
                    (module as IndexBrowsersView).OnLoadIn(module, new EventArgs());
                    break;
                case "FundBrowser":
                    module = new QuateMex.IndexBrowsersView();
                    (module as IndexBrowsersView).Parameters = new Hashtable();
                    (module as IndexBrowsersView).Parameters["modType"] = "FundBrowser";
                    (module as IndexBrowsersView).OnLoadIn(module, new EventArgs());
                    break;
                default:
                    // Any key not listed above reaches this branch, so callers must be ready for a
                    // null result.
                    module = null;
                    break;
            }
            return module;
        }
    }
}
