using System.Collections.Generic;

namespace DraviNix
{
    /// <summary>权限菜单的应答(GETMODULES)</summary>
    public class UserModuleReceiveEventArgs
    {
        public UserModuleReceiveEventArgs(string userModule)
        {
            UserModule = userModule;
        }

        /// <summary>权限菜单XML；取不到时为"false"</summary>
        public string UserModule { get; set; }
    }

    /// <summary>加载用户板块的应答(LOADBLOCKDATA)</summary>
    public class LoadBlockResultReceiveEventArgs
    {
        public LoadBlockResultReceiveEventArgs(string result)
        {
            Result = result;
        }

        /// <summary>加载结果的说明</summary>
        public string Result { get; set; }
    }

    /// <summary>全局数据请求的应答(GLOBALFILE)</summary>
    public class RemoteFileReceiveEventArgs
    {
        public RemoteFileReceiveEventArgs(string requestString, bool isSuccess)
        {
            RequestString = requestString;
            IsSuccess = isSuccess;
        }

        /// <summary>所应答的请求(如DATA_REQUEST)</summary>
        public string RequestString { get; set; }
        public bool IsSuccess { get; set; }
    }

    /// <summary>键盘精灵数据加载状态的应答(LOADSECUDATA)</summary>
    public class LoadSecuAsstReceiveEventArgs
    {
        public LoadSecuAsstReceiveEventArgs(string loadMessage)
        {
            LoadMessage = loadMessage;
        }

        /// <summary>最近一次加载的状态说明</summary>
        public string LoadMessage { get; set; }
    }

    /// <summary>按关键字查证券的应答(FINDONESECUASST)：每条 "代码$简称$自定义$类别代码"</summary>
    public class FindSecuAsstReceiveEventArgs
    {
        public FindSecuAsstReceiveEventArgs(string filterCode, List<string> matchedLstSecuAsstData)
        {
            FilterCode = filterCode;
            MatchedLstSecuAsstData = matchedLstSecuAsstData;
        }

        /// <summary>请求带来的关键字(原样带回)</summary>
        public string FilterCode { get; set; }
        public List<string> MatchedLstSecuAsstData { get; set; }
    }
}
