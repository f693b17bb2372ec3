/*
 * Exposes the add-in's services through a class derived from Singleton<ServiceGetter>, each held
 * in a backing field behind a property. DataQuery, App, UrlParser and SecurityHelper resolve their
 * service from ServiceHelper.GetService on first read and cache it. DataGetter and
 * SecurityAssistant only return what a caller assigned. Every property has a public setter, so a
 * caller can replace an instance; assigning null to a resolving property makes its next read
 * resolve again.
 */
using CyriTo;
using LanraVel;
using GalraNix.Entity;

namespace GalraNix.Service
{
    /// <summary>
    /// 服务提取器,依据配置决定从哪里提取什么样的服务
    /// </summary>
    public class ServiceGetter : Singleton<ServiceGetter>
    {
        /// <summary>
        /// 数据查询服务
        /// </summary>
        IDataQuery _dataQuery;
        public IDataQuery DataQuery
        {

            get
            {
                // A null field triggers resolution and a non-null result is kept; if GetService
                // yields null, the next read tries again.
                return _dataQuery ?? (_dataQuery = ServiceHelper.GetService<IDataQuery>());
            }
            set
            {
                _dataQuery = value;
            }
        }

        /// <summary>
        /// 数据提取服务
        /// </summary>
        object _dataGetter;
        public object DataGetter
        {
            get
            {
                // Nothing is resolved here: the read returns the last assigned value, or null
                // until the setter has run.
                return _dataGetter ?? (_dataGetter = null);
            }
            set
            {
                _dataGetter = value;
            }
        }

        /// <summary>
        /// 安全服务
        /// </summary>
        object _securityAssistant;
        public object SecurityAssistant
        {
            get
            {
                return _securityAssistant ?? (_securityAssistant = null);
            }
            set
            {
                _securityAssistant = value;
            }
        }

        /// <summary>
        /// 客户端全局接口
        /// </summary>
        object _app;
        public object App
        {
            get
            {
                // The field is typed object although an IApp is resolved, so callers must cast the
                // result.
                return _app ?? (_app = ServiceHelper.GetService<IApp>());
            }
            set
            {
                _app = value;
            }
        }

        /// <summary>
        /// URL解析服务接口
        /// </summary>
        IUrlParser _urlParser;
        public IUrlParser UrlParser
        {
            get
            {
                return _urlParser ?? (_urlParser = ServiceHelper.GetService<IUrlParser>());
            }
            set
            {
                _urlParser = value;
            }
        }

        /// <summary>
        /// 数据安全服务
        /// </summary>
        ISecurityHelper _securityHelper;
        public ISecurityHelper SecurityHelper
        {
            get
            {
                return _securityHelper ?? (_securityHelper = ServiceHelper.GetService<ISecurityHelper>());
            }
            set
            {
                _securityHelper = value;
            }
        }
    }
}
