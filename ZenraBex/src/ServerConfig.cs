/*
 * Loads the shared ServerSection once per application domain and exposes plain settable properties
 * for an address, domain, proxy settings, credentials and an update time. The section is read from
 * the application's own configuration first, then from config\Servers.config under the base
 * directory. An empty ServerSection is used when neither source has it.
 */
using System;
using System.Configuration;

namespace ZenraBex
{
    public class ServerConfig
    {
        /// <summary>
        /// Shared by all callers and assigned only by the static constructor. After a successful
        /// load it is never null, thanks to the empty-section fallback.
        /// </summary>
        public static ServerSection serverSection;

        /// <summary>
        /// Runs once, before ServerConfig is first used. Any failure is logged and rethrown, so the
        /// type initializer fails and later uses of ServerConfig in that domain throw
        /// TypeInitializationException.
        /// </summary>
        static ServerConfig()
        {
            try
            {
                serverSection = ConfigurationManager.GetSection(DataConst.ServerSection) as ServerSection;
                if (serverSection == null)
                {
                    ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                    map.ExeConfigFilename = AppDomain.CurrentDomain.BaseDirectory + @"config\Servers.config";
                    Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                    serverSection = config.GetSection(DataConst.ServerSection) as ServerSection;
                    if (serverSection == null)
                    {
                        serverSection = new ServerSection();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.Write(ex, "Bond");
                throw ex;
            }
        }

        private string _address;

        private string _domain;

        /// <summary>
        /// HasProxy, ProxyAddress and ProxyPort are stored independently. Nothing here requires an
        /// address or port when HasProxy is true, and the port stays an unparsed string.
        /// </summary>
        private bool _hasProxy;

        private bool _isAutoFindPort;

        private string _passWord;

        private string _proxyAddress;

        private string _proxyPort;

        private ProxyType _serverVistorType;

        private string _updateTime;

        private string _userName;

        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        public string Domain
        {
            get
            {
                return _domain;
            }
            set
            {
                _domain = value;
            }
        }

        public bool HasProxy
        {
            get
            {
                return _hasProxy;
            }
            set
            {
                _hasProxy = value;
            }
        }

        public bool IsAutoFindPort
        {
            get
            {
                return _isAutoFindPort;
            }
            set
            {
                _isAutoFindPort = value;
            }
        }

        public string PassWord
        {
            get
            {
                return _passWord;
            }
            set
            {
                _passWord = value;
            }
        }

        public string ProxyAddress
        {
            get
            {
                return _proxyAddress;
            }
            set
            {
                _proxyAddress = value;
            }
        }

        public string ProxyPort
        {
            get
            {
                return _proxyPort;
            }
            set
            {
                _proxyPort = value;
            }
        }

        public ProxyType ServerVistorType
        {
            get
            {
                return _serverVistorType;
            }
            set
            {
                _serverVistorType = value;
            }
        }

        public string UpdateTime
        {
            get
            {
                return _updateTime;
            }
            set
            {
                _updateTime = value;
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
            }
        }
    }

}
