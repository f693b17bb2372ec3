/*
 * Bundles a payload, a response callback, a retry flag and a socket client so they travel together
 * as one object.
 */
using System;
using System.Net.Sockets;
using System.Xml.Serialization;

namespace ZenraBex.Communication
{
    public class AsyncUserToken
    {
        public bool isRetry;//是否重试
        public byte[] data;
        public Action<IResponse> callBack;
        public SocketClient socketClient;
    }
}
