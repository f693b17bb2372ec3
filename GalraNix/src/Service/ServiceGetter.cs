/*
 * Singleton holding lazily resolved service references: each getter returns its cached field and,
 * when that is null, resolves the service from the host's service locator and caches it. Setters
 * let callers supply their own object, or clear the cache by setting null so the next get resolves
 * again. A lookup that returns null is not remembered, so later reads try again. DataGetter and
 * SecurityAssistant are never resolved and stay null until set. Nothing is locked, so two threads
 * reading first at once may each do the lookup, and the last write wins.
 */
using LanraVel;
using CyriTo;
using GalraNix.Entity;

namespace GalraNix.Service
{
    public class ServiceGetter:Singleton<ServiceGetter>
    {
        /// <summary>
        /// Each field caches the property of the same name; null means not yet resolved or cleared.
        /// </summary>
        private IDataQuery _dataQuery = null;
        private object _dataGetter = null;
        private object _securityAssistant = null;
        private object _app = null;
        private CyriTo.IUrlParser _urlParser = null;
        private ISecurityHelper _securityHelper = null;

        #region attribute
        public IDataQuery DataQuery
        {
            get
            {
                IDataQuery dataQuery;
                if (_dataQuery != null)
                {
                    dataQuery = _dataQuery;
                }
                else
                {
                    dataQuery = CyriTo.ServiceHelper.GetService<IDataQuery>();
                    _dataQuery = dataQuery;
                }
                return dataQuery;
            }
            set
            {
                _dataQuery = value;
            }
        }
        public object DataGetter
        {
            get
            {
                object dataGetter;
                if (_dataGetter != null)
                {
                    dataGetter = _dataGetter;
                }
                else
                {
                    // No lookup happens here: this branch stores and returns null, so only the
                    // setter can give DataGetter a value.
                    dataGetter = null;
                    _dataGetter = dataGetter;
                }
                return dataGetter;
            }
            set
            {
                _dataGetter = value;
            }
        }

        public object SecurityAssistant
        {
            get
            {
                object securityAssistant;
                if (_securityAssistant != null)
                {
                    securityAssistant = _securityAssistant;
                }
                else
                {
                    securityAssistant = null;
                    _securityAssistant = securityAssistant;
                }
                return securityAssistant;
            }
            set
            {
                _securityAssistant = value;
            }
        }

        public object App
        {
            get
            {
                object app;
                if (_app != null)
                {
                    app = _app;
                }
                else
                {
                    // Typed as object although the lookup asks for IApp, so callers must cast it.
                    app = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                    _app = app;
                }
                return app;
            }
            set
            {
                _app = value;
            }
        }

        public CyriTo.IUrlParser UrlParser
        {
            get
            {
                CyriTo.IUrlParser urlParser;
                if (_urlParser != null)
                {
                    urlParser = _urlParser;
                }
                else
                {
                    urlParser = CyriTo.ServiceHelper.GetService<CyriTo.IUrlParser>();
                    _urlParser = urlParser;
                }
                return urlParser;
            }
            set
            {
                _urlParser = value;
            }
        }

        public ISecurityHelper SecurityHelper
        {
            get
            {
                ISecurityHelper securityHelper;
                if (_securityHelper != null)
                {
                    securityHelper = _securityHelper;
                }
                else
                {
                    securityHelper = CyriTo.ServiceHelper.GetService<ISecurityHelper>();
                    _securityHelper = securityHelper;
                }
                return securityHelper;
            }
            set
            {
                _securityHelper = value;
            }
        }
        #endregion attribute
    }
}
