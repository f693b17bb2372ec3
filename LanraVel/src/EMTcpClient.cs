/*
 * Maintains a TCP client connection, optionally through a ProxySocket, and splits the server's
 * byte stream into length-prefixed frames. Connect starts an asynchronous connect and blocks up to
 * five seconds on TimeoutObject, which CallBackConnectedMethod sets when the attempt ends. It then
 * reads one handshake reply and starts the receive loop only when that reply is "EMSuccess".
 * RecvEndCallBack appends each read to the shared MemoryStream, cuts out every complete frame,
 * hands each to OnReceiveData on a new thread, and re-arms the receive. Sending goes through
 * DoSendDataWork and SendEndCallBack, and failures while receiving or sending raise
 * OnConnectException.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Text;


namespace LanraVel
{
    public class EMTcpClient
    {
        /// <summary>
        /// Size of the single buffer that DoRecvDataWork allocates and RecvEndCallBack reuses for
        /// every read on one connection.
        /// </summary>
        private const int RevBufferSize = 4096;
        private Socket _Sockclient;
        /// <summary>
        /// Written by CallBackConnectedMethod on an I/O thread and read by Connect only after
        /// TimeoutObject has been signalled, so Connect sees the outcome of the current attempt.
        /// </summary>
        private bool _isConnectionSuccessful;
        private EventHandler<RecvDataEventArgs> _OnReceiveData;
        private EventHandler<ConnectEventArgs> _OnConnectServSuccess;
        private EventHandler<ConnectFailEventArgs> _OnConnectServFail;
        private EventHandler<ConnectEventArgs> _OnConnectException;
        private byte[] _buffer;
        private IpAddressPort _IpAddressPort;
        /// <summary>
        /// Handshake between Connect and CallBackConnectedMethod: reset before each BeginConnect,
        /// set in the callback's finally block whether the connect worked or failed.
        /// </summary>
        private ManualResetEvent TimeoutObject = new ManualResetEvent(false);

        /// <summary>
        /// True only after a successful connect and matching handshake; cleared by the failure
        /// paths and by Dispose, and DoSendDataWork refuses to send while it is false.
        /// </summary>
        private bool _HaveConnected;
        /// <summary>
        /// 服务端地址与端口
        /// </summary>
        public IpAddressPort IpAddressPort
        {
            get { return _IpAddressPort; }
            set { _IpAddressPort = value; }
        }

        /// <summary>
        /// 网络状态标识
        /// </summary>
        public bool HaveConnected
        {
            get { return _HaveConnected; }
            set { _HaveConnected = value; }
        }

        /// <summary>
        /// 收到数据事件
        /// </summary>
        public event EventHandler<RecvDataEventArgs> OnReceiveData
        {
            add { _OnReceiveData += value; }
            remove { _OnReceiveData -= value; }
        }
        /// <summary>
        /// 连接成功事件
        /// </summary>
        public event EventHandler<ConnectEventArgs> OnConnectServSuccess
        {
            add { _OnConnectServSuccess += value; }
            remove { _OnConnectServSuccess -= value; }
        }
        /// <summary>
        /// 连接不成功事件
        /// </summary>
        public event EventHandler<ConnectFailEventArgs> OnConnectServFail
        {
            add { _OnConnectServFail += value; }
            remove { _OnConnectServFail -= value; }
        }
        /// <summary>
        /// 连接异常事件
        /// </summary>
        public event EventHandler<ConnectEventArgs> OnConnectException
        {
            add { _OnConnectException += value; }
            remove { _OnConnectException -= value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectAddress">服务端IP地址与目标端口</param>
        public EMTcpClient(IpAddressPort connectAddress)
        {
            this.HaveConnected = false;
            this.IpAddressPort = connectAddress;
        }
        /// <summary>
        /// 接受数据临时存储缓冲区
        /// </summary>
        MemoryStream ms = new MemoryStream();
        /// <summary>
        /// 接受数据有效缓冲区域大小
        /// </summary>
        private int _bufferEndSite = 0;


        /// <summary>
        /// 建立到Internet主机端口的连接
        /// </summary>
        /// <param name="proxy"></param>
        public void Connect(ProxySocket proxy)
        {
            // Reuses the stored address, so IpAddressPort must have been given a value first; the
            // overload below writes the same values back into it.
            Connect(this.IpAddressPort.HostName, this.IpAddressPort.Port, proxy);
        }

        /// <summary>
        ///  建立到Internet主机端口的连接
        /// </summary>
        /// <param name="hostName">当前客户端服务器地址</param>
        /// <param name="port">当前客户端服务器端口</param>
        public void Connect(string hostName, int port, ProxySocket proxy)
        {
            // Clears the framing state so bytes left over from an earlier connection are not
            // parsed as the start of a new frame.
            this.IpAddressPort.HostName = hostName;
            this.IpAddressPort.Port = port;
            _isConnectionSuccessful = false;
            _bufferEndSite = 0;
            ms.SetLength(0);

            try
            {
                //获取或设置System.Net.Sockets.Socket使用的套接字代理对象。这应该只在需要时使用代理
                if (proxy != null)
                    _Sockclient = proxy;
                else
                    _Sockclient = new TcpClient().Client;

                // Without this reset, a signal left over from an earlier attempt would let WaitOne
                // return at once.
                TimeoutObject.Reset();

                // IPAddress.Parse accepts only a numeric address; a host name throws
                // FormatException, which the general catch below only logs, with no event raised.
                if (proxy != null)
                    proxy.BeginConnect(new IPEndPoint(IPAddress.Parse(hostName), port), new AsyncCallback(CallBackConnectedMethod), null);
                else
                    _Sockclient.BeginConnect(new IPEndPoint(IPAddress.Parse(hostName), port), new AsyncCallback(CallBackConnectedMethod), null);

                // Returns true as soon as the callback signals, so a refused or failed connect
                // does not wait the full 5000 ms.
                if (TimeoutObject.WaitOne(5000, false))
                {
                    if (_isConnectionSuccessful)
                    {
                        LoggerHelper.Log.Info(string.Format("成功登录{0}：{1}", hostName, port));

                        this.HaveConnected = true;

                        //认证码接受
                        byte[] rBuffer = new byte[512];
                        // Blocking read of the server's first reply, at most 512 bytes; the whole
                        // reply must arrive in this single read, because it is compared exactly
                        // after only trailing whitespace is trimmed.
                        int number = _Sockclient.Receive(rBuffer);
                        byte[] buffer = new byte[number];
                        Buffer.BlockCopy(rBuffer, 0, buffer, 0, number);
                        string strSucess = Encoding.Default.GetString(buffer).TrimEnd();

                        if (!strSucess.Equals("EMSuccess"))//验证失败
                        {
                            this.HaveConnected = false;
                            _Sockclient.Close();
                            if (_OnConnectServFail != null) _OnConnectServFail(this, new ConnectFailEventArgs(this, this.IpAddressPort, "服务器端验证不正确，取消连接！"));
                            return;
                        }

                        // The receive loop is started before the success event, so data the server
                        // sends right after the handshake is already being captured when handlers
                        // run.
                        DoRecvDataWork();

                        if (_OnConnectServSuccess != null) _OnConnectServSuccess(this, new ConnectEventArgs(this, this.IpAddressPort));
                    }
                    else
                    {
                        // The callback signalled but EndConnect threw, so _isConnectionSuccessful
                        // stayed false.
                        if (_OnConnectServFail != null) _OnConnectServFail(this, new ConnectFailEventArgs(this, this.IpAddressPort, "服务器暂时无法登录。"));
                    }
                }
                else
                {
                    // Timeout: closing the socket ends the still-pending connect, whose callback
                    // then fails in EndConnect and only logs.
                    _Sockclient.Close();

                    if (_OnConnectServFail != null) _OnConnectServFail(this, new ConnectFailEventArgs(this, this.IpAddressPort, "网络忙或服务器忙，请延长登录等待时间。"));
                }
            }
            catch (SocketException ex)
            {
                this.HaveConnected = false;

                // 10061 is the Winsock code for a refused connection; only that case raises
                // OnConnectException, and every other SocketException here is just logged.
                if (ex.ErrorCode == 10061)
                {
                    if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
                }
                LoggerHelper.Log.Error("SocketException" + ex.Message);
            }
            catch (Exception ex)
            {
                LoggerHelper.Log.Error("登录错误" + ex.Message);
            }
        }

        /// <summary>
        /// 客户端与服务端连接次数控制码生成
        /// </summary>
        /// <param name="seed">服务端的32位随机数</param>
        /// <returns>32位连接次数数值</returns>
        private static byte[] GenEncryptData(byte[] seed)
        {
            // Builds 32 bytes from a seed of at least 16 bytes plus the bytes copied below: num1
            // is the first 16 seed bytes, and num2 is the ASCII key followed by seed bytes from
            // offset 16.
            byte[] num1 = new byte[16];
            Buffer.BlockCopy(seed, 0, num1, 0, 16);

            byte[] num2 = new byte[16];
            byte[] strKey = Encoding.ASCII.GetBytes("SECRETKEY");
            Buffer.BlockCopy(strKey, 0, num2, 0, strKey.Length);
            // For a key longer than 8 bytes, this fills the rest of num2's 16 bytes from the seed;
            // otherwise it copies 8 bytes after the key. A key longer than 16 bytes would make the
            // copy throw.
            Buffer.BlockCopy(seed, 16, num2, strKey.Length, strKey.Length > 8 ? 16 - strKey.Length : 8);

            byte[] retval = new byte[32];
            MemoryStream retvalms = new MemoryStream(retval);
            for (int i = 0; i < num1.Length; i++)
            {
                // The product of two bytes is at most 255 × 255 = 65025, so it fits in two bytes,
                // written high byte first; for example, 0x10 × 0x20 = 0x0200 gives 0x02 then 0x00,
                // and 16 pairs fill all 32 bytes of retval.
                int y = (num1[i] & 0xFF) * (num2[i] & 0xFF);
                retvalms.WriteByte((byte)((y >> 8) & 0xFF));
                retvalms.WriteByte((byte)(y & 0xFF));
            }
            return retval;
        }

        /// <summary>
        /// 服务器端返回的状态处理
        /// </summary>
        /// <param name="asyncresult">连接状态值</param>
        private void CallBackConnectedMethod(IAsyncResult asyncresult)
        {
            try
            {
                // When the socket is a ProxySocket, the call goes through that type's own
                // EndConnect.
                if (_Sockclient is ProxySocket)
                    ((ProxySocket)_Sockclient).EndConnect(asyncresult);
                else
                    _Sockclient.EndConnect(asyncresult);
                // Reached only if EndConnect did not throw; any error leaves the flag false for
                // Connect to read.
                _isConnectionSuccessful = true;
            }
            catch (Exception ex)
            {
                LoggerHelper.Log.Error("Connect error : " + ex.Message);
            }
            finally
            {
                // Signalled on every path, so Connect never has to wait out the timeout because of
                // an exception here.
                TimeoutObject.Set();
            }
        }

        /// <summary>
        /// 关闭Connect连接
        /// </summary>
        public void CloseConnect()
        {
            // _Sockclient is assigned only in Connect, so this needs Connect to have run first.
            _Sockclient.Close();
        }

        #region 发送/接收数据

        /// <summary>
        /// 开始侦听服务端数据
        /// </summary>
        private void DoRecvDataWork()
        {
            try
            {
                var b = new byte[RevBufferSize];
                // The buffer is passed as the async state so RecvEndCallBack can read it and hand
                // it to the next BeginReceive.
                _Sockclient.BeginReceive(b, 0, RevBufferSize, SocketFlags.None, RecvEndCallBack, b);
            }
            catch (SocketException ex)
            {
                LoggerHelper.Log.Error("DoRecvDataWork1" + ex.Message);
                if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));

            }
            catch (Exception ex)
            {
                LoggerHelper.Log.Error("DoRecvDataWork2" + ex.Message);
                if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
            }
        }


        /// <summary>
        /// 数据接受结束处理
        /// </summary>
        /// <param name="ar"></param>
        private void RecvEndCallBack(IAsyncResult ar)
        {
            Socket iSocket = _Sockclient;

            try
            {
                // A socket that is already disconnected ends the loop without calling EndReceive
                // and without re-arming the receive.
                if (!iSocket.Connected)
                {
                    this.HaveConnected = false;
                    if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
                    return;
                }

                int readBytes = iSocket.EndReceive(ar);

                // Zero bytes means the peer closed the connection in an orderly way; the loop
                // stops here.
                if (readBytes == 0)
                {
                    this.HaveConnected = false;
                    if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
                    return;
                }

                // Each frame is a 4-byte big-endian length L followed by L + 1 more bytes, so it
                // spans L + 5 bytes and parsing needs more than 4 bytes buffered. Example: the
                // prefix 00 00 00 0A gives L = 10 and a 15-byte frame; with 20 bytes buffered, one
                // frame is dispatched and the remaining 5 bytes move to the front of ms.
                if (0 < readBytes)
                {
                    //将读入指定大小的缓冲区BUFFER中
                    ms.Write((byte[])ar.AsyncState, 0, readBytes);

                    //计算当前数据缓冲区的大小
                    _bufferEndSite += readBytes;

                    //处理当前的缓冲数据
                    while (4 < _bufferEndSite)
                    {
                        //得到当前完整的数据包
                        _buffer = ms.ToArray();

                        //计算当前的包大小
                        var packagelen = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(_buffer, 0)) + 5;

                        //判断当前的数据是否满足形成一个完整的数据包，如果满足的话，解析出数据到事件中。
                        if (_bufferEndSite >= packagelen)
                        {
                            try
                            {
                                // The handler receives the whole accumulated array plus the frame
                                // length, so bytes past packagelen may belong to the next frame.
                                // Each frame runs on its own thread, so handlers may run
                                // concurrently and out of order.
                                if (_buffer != null)
                                    new Thread(ProcessDataPacket).Start(new RecvDataEventArgs(this.IpAddressPort, _buffer, packagelen));


                                //处理剩余的缓冲数据
                                ms.Position = 0;
                                //情况内存流信息
                                ms.SetLength(0);

                                //写入剩余数据
                                ms.Write(_buffer, packagelen, _bufferEndSite - packagelen);

                                //重新设置当前可用的缓冲数据的起始
                                _bufferEndSite -= packagelen;
                            }
                            catch (Exception ex)
                            {
                                // Any failure drops everything buffered, including a partial
                                // frame, and parsing restarts with the next bytes received.
                                LoggerHelper.Log.Error("RecvEndCallBack" + ex.Message);

                                ms.Position = 0;
                                ms.SetLength(0);
                                _bufferEndSite = 0;
                            }
                        }
                        else
                        {
                            // An incomplete frame stays in ms until later reads bring enough
                            // bytes.
                            break;
                        }
                    }
                }
                //此异步操作挂起
                iSocket.BeginReceive((byte[])ar.AsyncState, 0, RevBufferSize, SocketFlags.None, RecvEndCallBack, ar.AsyncState);
            }
            catch (SocketException ex)
            {
                // Every SocketException marks the client disconnected and raises the event; the
                // receive is not re-armed, so reading stops.
                if (ex.ErrorCode == 10054)
                    this.HaveConnected = false;

                if (ex.ErrorCode == 10053)
                    this.HaveConnected = false;

                this.HaveConnected = false;
                if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
            }
            catch (Exception ex)
            {
                LoggerHelper.Log.Error("RecvEndCallBack" + ex.Message);
                if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
            }

        }

        /// <summary>
        /// 数据包解析
        /// </summary>
        /// <param name="args">当前数据包</param>
        private void ProcessDataPacket(object args)
        {
            // Runs on a thread started per frame, not on the socket's I/O thread.
            if (_OnReceiveData != null)
                _OnReceiveData(this, (RecvDataEventArgs)args);
        }

        /// <summary>
        /// 客户端数据发送
        /// </summary>
        /// <param name="datas">发送数据</param>
        public void DoSendDataWork(byte[] datas)
        {
            // Data is dropped silently while disconnected; no event is raised.
            if (!this.HaveConnected)
            {
                return;
            }
            try
            {
                // Only starts the send; errors that appear after this point are reported by
                // SendEndCallBack on an I/O thread.
                _Sockclient.BeginSend(datas, 0, datas.Length, SocketFlags.None, SendEndCallBack, null);
            }
            catch (SocketException se)
            {
                if (se.ErrorCode == 10054)
                {
                    this.HaveConnected = false;
                }
                if (se.ErrorCode == 10053)
                {
                    this.HaveConnected = false;
                }

                this.HaveConnected = false;
                if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
            }
            catch (Exception ex)
            {
                this.HaveConnected = false;
                LoggerHelper.Log.Error("BeginSend:" + ex.Message);
                if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
            }
        }

        /// <summary>
        /// 数据发出结束处理
        /// </summary>
        private void SendEndCallBack(IAsyncResult ar)
        {
            try
            {
                // Completes the asynchronous send; any failure here clears HaveConnected and
                // raises OnConnectException.
                _Sockclient.EndSend(ar);
            }
            catch (SocketException se)
            {
                if (se.ErrorCode == 10054)
                {
                    this.HaveConnected = false;
                }
                this.HaveConnected = false;
                if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
            }
            catch (Exception ex)
            {
                this.HaveConnected = false;
                LoggerHelper.Log.Error("SendEnd" + ex.Message);
                if (_OnConnectException != null) _OnConnectException(this, new ConnectEventArgs(this, this.IpAddressPort));
            }
        }
        #endregion

        /// <summary>
        /// 关闭Socket连接
        /// </summary>
        public void Dispose()
        {
            // Does nothing if Connect never assigned a socket.
            if (_Sockclient != null)
            {
                try
                {
                    // Shutdown stops both directions before Close releases the socket; exceptions
                    // such as shutting down an unconnected socket are logged, and HaveConnected is
                    // cleared in any case.
                    _Sockclient.Shutdown(SocketShutdown.Both);
                    _Sockclient.Close();
                }
                catch (SocketException ex)
                {
                    LoggerHelper.Log.Error("Dispose1" + ex.Message);
                }
                catch (Exception ex)
                {
                    LoggerHelper.Log.Error("Dispose " + ex.Message);
                }
                finally
                {
                    this.HaveConnected = false;
                }
            }
        }
    }
}
