/*
 * Gives lazily created, cached access to three initializers made by the shared InitializerFactory,
 * one per InitializerType. It also exposes the platform App object taken from the shared
 * ServiceGetter.
 */
using System;
namespace GaldaLix.OfficeInstance
{
    public static class BLLOfficeInstance
    {
        private static Initialize.InitializerBase _AuthenticateInitializer, _CastleInitializer, _DataInitializer;
        private static CyriTo.IApp _App;

        /// <summary>
        /// 权限验证初始化器
        /// </summary>
        public static Initialize.InitializerBase AuthenticateInitializer
        {
            // The ?? stores the first created instance in the static field; later reads return it
            // without calling the factory again.
            get { return _AuthenticateInitializer ?? (_AuthenticateInitializer = GalraNix.Entity.Singleton<Initialize.InitializerFactory>.Instance.Create(GalraNix.Globals.InitializerType.Authenticate)); }
        }
        /// <summary>
        /// IOC组装器
        /// </summary>
        public static Initialize.InitializerBase CastleInitializer
        {
            get { return _CastleInitializer ?? (_CastleInitializer = GalraNix.Entity.Singleton<Initialize.InitializerFactory>.Instance.Create(GalraNix.Globals.InitializerType.Castle)); }
        }
        /// <summary>
        /// 加载数据初始化器
        /// </summary>
        public static Initialize.InitializerBase DataInitializer
        {
            get { return _DataInitializer ?? (_DataInitializer = GalraNix.Entity.Singleton<Initialize.InitializerFactory>.Instance.Create(GalraNix.Globals.InitializerType.Data)); }
        }

        /// <summary>
        /// 平台对象
        /// </summary>
        public static CyriTo.IApp App
        {
            get
            {
                try
                {
                    // The 'as' cast yields null when App is not a CyriTo.IApp; null is not cached,
                    // so each later read asks ServiceGetter again. Any exception is logged and
                    // also gives null.
                    return _App ?? (_App = GalraNix.Entity.Singleton<GalraNix.Service.ServiceGetter>.Instance.App as CyriTo.IApp);
                }
                catch (Exception ex)
                {
                    GalraNix.Helper.LogHelper.Error(ex);
                }
                return null;
            }
        }

    }
}
