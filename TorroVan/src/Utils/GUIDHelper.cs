using System;

namespace TorroVan.Utils
{
    /// <summary>
    /// 生成请求号、板块ID用的GUID(共用一个实例)
    /// </summary>
    public class GUIDHelper
    {
        private static volatile GUIDHelper _guidHelper;
        private static readonly object obj = new object();

        public static GUIDHelper Instance
        {
            get
            {
                if (_guidHelper == null)
                {
                    lock (obj)
                    {
                        if (_guidHelper == null)
                        {
                            _guidHelper = new GUIDHelper();
                        }
                    }
                }
                return _guidHelper;
            }
            set { _guidHelper = value; }
        }

        public Guid GetGuid()
        {
            return Guid.NewGuid();
        }
    }
}
