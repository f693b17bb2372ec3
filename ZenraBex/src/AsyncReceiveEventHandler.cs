using System.Net.Sockets;


    namespace ZenraBex
    {

        /// <summary>
        /// 异步接收操作
        /// </summary>
        /// <param name="e">SocketAsyncEventArgs</param>
        public delegate void AsyncReceiveEventHandler(SocketAsyncEventArgs e);

    }
