using System;
using System.Collections.Generic;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 服务定位：主程序启动时登记服务实例(按接口类型)，模块按类型取用
    /// </summary>
    public static class ServiceHelper
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>程序路径</summary>
        public static IPathHelper _pathHelper;

        public static void Register<T>(T service)
        {
            lock (services)
            {
                services[typeof(T)] = service;
            }
            if (service is IPathHelper)
            {
                _pathHelper = (IPathHelper)service;
            }
        }

        /// <summary>取服务；未登记时返回null</summary>
        public static T GetService<T>()
        {
            lock (services)
            {
                object service;
                if (services.TryGetValue(typeof(T), out service))
                {
                    return (T)service;
                }
            }
            return default(T);
        }

        /// <summary>模块用完服务后交还；登记的实例是共用的，只在它不再登记时才释放</summary>
        public static void Release(object service)
        {
            lock (services)
            {
                if (service == null || services.ContainsValue(service))
                {
                    return;
                }
            }
            IDisposable disposable = service as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
    }
}
