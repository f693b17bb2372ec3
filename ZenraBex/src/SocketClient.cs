/*
 * Wraps one TCP socket and a single reusable SocketAsyncEventArgs that carries the connect, send
 * and receive operations in turn. Async connect calls start the operation and then block on the
 * AutoResetEvent until AsynCompleted signals it. A successful async send reuses the same event
 * args to post a receive into a fresh buffer, whose data goes to ReceiveData. Connect results and
 * failures are reported as text through ConnectHandler. Because the event args are shared, only
 * one async operation can be outstanding at a time.
 */
using ZenraBex.Communication;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ZenraBex
{
	public class SocketClient : IDisposable
	{
		public Socket socket;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event Action<string> ConnectHandler;

		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event AsyncReceiveEventHandler ReceiveData;

		private AutoResetEvent autoResetEvent;

		private SocketAsyncEventArgs asyncSocketEventArgs;

		internal IPEndPoint hostEndPoint;

		internal bool IsPoolSocket;

		internal bool IsPoolLongConn;

		/// <summary>
		/// Set to Initial by Renew and to Used when a pooled instance is disposed.
		/// </summary>
		internal SocketState state;

		private bool disposed;

		public bool IsConnected => this.socket.Connected;

		public SocketClient() : this("203.0.113.10", 8999, false)
		{
		}

		public SocketClient(IPEndPoint hostEndPoint) : this(hostEndPoint.Address.ToString(), hostEndPoint.Port, false)
		{
		}

		/// <summary>
		/// The host must be an IP literal, because hostEndPoint is built from it; a name such as a
		/// DNS host throws ArgumentException before any socket is created.
		/// </summary>
		public SocketClient(string host, int port, bool tryConnect)
		{
			if (!IPAddress.TryParse(host, out IPAddress address))
			{
				throw new ArgumentException("host参数非ip地址");
			}
			this.hostEndPoint = new IPEndPoint(address, port);
			this.socket = SocketManager.CreateSocket(host, port, tryConnect);
			this.asyncSocketEventArgs = new SocketAsyncEventArgs();
			this.asyncSocketEventArgs.RemoteEndPoint = this.hostEndPoint;
			this.asyncSocketEventArgs.Completed += this.AsynCompleted;
			this.autoResetEvent = new AutoResetEvent(initialState: false);
		}

		public void ConnectAsync(string host, int port)
		{
			if (host == null || !IPAddress.TryParse(host, out IPAddress address))
			{
				throw new ArgumentException("host参数非ip地址");
			}
			IPEndPoint remotedEP = new IPEndPoint(address, port);
			this.ConnectAsync(remotedEP);
		}

		public void ConnectAsync(IPEndPoint remotedEP)
		{
			this.asyncSocketEventArgs.RemoteEndPoint = remotedEP;
			// A false return means the connect finished synchronously and Completed will not fire,
			// so AsynCompleted is called directly; otherwise the WaitOne below would block
			// forever.
			if (!this.socket.ConnectAsync(this.asyncSocketEventArgs))
			{
				this.AsynCompleted(null, this.asyncSocketEventArgs);
			}
			this.autoResetEvent.WaitOne();
			SocketError socketError = this.asyncSocketEventArgs.SocketError;
			// SocketError.Success is 0, so any other outcome is rethrown as a SocketException
			// carrying that error code.
			if (socketError != 0)
			{
				throw new SocketException((int)socketError);
			}
		}

		public bool Connect(string host, int port)
		{
			try
			{
				this.socket.Connect(host, port);
				return this.socket.Connected;
			}
			catch (Exception ex)
			{
				Console.WriteLine("同步连接出现错误：{0}", ex.StackTrace);
				return this.socket.Connected;
			}
		}

		public bool Connect(IPEndPoint remotedEP)
		{
			this.socket.Connect(remotedEP);
			return this.socket.Connected;
		}

		public bool Connect()
		{
			try
			{
				this.socket.Connect(this.hostEndPoint);
				return this.socket.Connected;
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		public bool ConnectWait(string host, int port, TimeSpan timeout)
		{
			if (host == null || !IPAddress.TryParse(host, out IPAddress address))
			{
				throw new ArgumentException("host参数非ip地址");
			}
			this.asyncSocketEventArgs.RemoteEndPoint = new IPEndPoint(address, port);
			if (!this.socket.ConnectAsync(this.asyncSocketEventArgs))
			{
				this.AsynCompleted(null, this.asyncSocketEventArgs);
			}
			// If the timeout elapses first, no exception is thrown and the result is simply
			// whatever Socket.Connected reports at that moment.
			if (this.autoResetEvent.WaitOne(timeout) && this.asyncSocketEventArgs.SocketError != 0)
			{
				throw new SocketException((int)this.asyncSocketEventArgs.SocketError);
			}
			return this.socket.Connected;
		}

		public void Disconnect()
		{
			this.socket.Disconnect(reuseSocket: false);
		}

		public bool DisconnectAsync()
		{
			return this.socket.DisconnectAsync(this.asyncSocketEventArgs);
		}

		public void Renew()
		{
			try
			{
                // Renew reconnects to the stored hostEndPoint, not to any endpoint later given to
                // ConnectAsync or ConnectWait.
                if (this.socket.Connected)
                {
                    this.socket.Shutdown(SocketShutdown.Both);
                    this.socket.Close();
                }
				this.state = SocketState.Initial;
				this.socket = SocketManager.CreateSocket(ServerConfig.serverSection.cmdTimeOut);
				this.socket.Connect(this.hostEndPoint);
			}
			catch (Exception ex)
			{
				Console.WriteLine("同步连接出现错误：{0}", ex.StackTrace);
				throw;
			}
		}

		public void SendAsync(AsyncUserToken userToken)
		{
			// When the socket is not connected the send is silently skipped and nothing is
			// reported.
			if (this.socket.Connected)
			{
				this.asyncSocketEventArgs.SetBuffer(userToken.data, 0, userToken.data.Length);
				this.asyncSocketEventArgs.UserToken = userToken;
				if (!this.socket.SendAsync(this.asyncSocketEventArgs))
				{
					this.AsynCompleted(null, this.asyncSocketEventArgs);
				}
			}
		}

		public void SendAsync(byte[] data)
		{
			AsyncUserToken asyncUserToken = new AsyncUserToken();
			asyncUserToken.data = data;
			this.SendAsync(asyncUserToken);
		}

		public int Send(byte[] data)
		{
			// -1 tells the caller the socket was not connected; CheckConnected throws instead if
			// the socket is null.
			int result = -1;
			if (this.CheckConnected())
			{
				result = this.socket.Send(data);
			}
			return result;
		}

		private void AsynCompleted(object sender, SocketAsyncEventArgs e)
		{
			switch (e.LastOperation)
			{
			case SocketAsyncOperation.Receive:
				// Zero bytes transferred means the peer closed the connection, so it is reported
				// as a disconnect just like an error.
				if (e.SocketError == SocketError.Success && e.BytesTransferred > 0)
				{
					if (this.ReceiveData != null)
					{
						this.ReceiveData(e);
					}
				}
				else if (this.ConnectHandler != null)
				{
					this.ConnectHandler("与服务器断开连接");
				}
				break;
			case SocketAsyncOperation.Connect:
				if (e.SocketError == SocketError.Success)
				{
					// The event is set in both branches, so a waiting ConnectAsync or ConnectWait
					// wakes on failure too and then inspects SocketError.
					this.autoResetEvent.Set();
					if (this.ConnectHandler != null)
					{
						this.ConnectHandler("连接成功");
					}
				}
				else
				{
					this.autoResetEvent.Set();
					if (this.ConnectHandler != null)
					{
						this.ConnectHandler("连接失败");
					}
				}
				break;
			case SocketAsyncOperation.Send:
			{
				if (e.SocketError == SocketError.Success)
				{
					// The sent buffer is swapped for a new DataConst.ReceiveBufferSize array, so
					// the receive that follows never overwrites the caller's data.
					e.SetBuffer(null, 0, 0);
					byte[] array = new byte[DataConst.ReceiveBufferSize];
					e.SetBuffer(array, 0, array.Length);
					(e.UserToken as AsyncUserToken).data = null;
					// A synchronous receive completion is handed back to AsynCompleted, which then
					// runs the Receive case on the same event args.
					if (!this.socket.ReceiveAsync(e))
					{
						this.AsynCompleted(null, e);
					}
				}
				else if (this.ConnectHandler != null)
				{
					this.ConnectHandler("与服务器断开连接");
				}
				break;
			}
			}
		}

		private bool CheckConnected()
		{
			if (this.socket == null)
			{
				throw new ObjectDisposedException("ClientSocket");
			}
			return this.socket.Connected;
		}

		~SocketClient()
		{
			this.Dispose(handDisposing: false);
		}

		public void Dispose()
		{
			// Pooled sockets stay open and only have their state marked, so the pool can hand them
			// out again.
			if (!this.IsPoolSocket)
			{
				if (this.socket != null && this.socket.Connected)
				{
					this.socket.Shutdown(SocketShutdown.Both);
					this.socket.Close();
				}
				this.Dispose(handDisposing: true);
				GC.SuppressFinalize(this);
			}
			else
			{
				this.state = SocketState.Used;
			}
		}

		public virtual void Dispose(bool handDisposing)
		{
			// The disposed flag makes repeated calls no-ops. The event and event args are released
			// only when called with true, never from the finalizer.
			if (!this.disposed)
			{
				if (handDisposing)
				{
					if (this.autoResetEvent != null)
					{
						this.autoResetEvent.Close();
					}
					if (this.asyncSocketEventArgs != null)
					{
						this.asyncSocketEventArgs.Dispose();
					}
				}
				this.disposed = true;
			}
		}

		/// <summary>
		/// Close does not suppress finalization, but the later finalizer call does nothing because
		/// disposed is already true.
		/// </summary>
		public void Close()
		{
			if (this.socket != null)
			{
				this.socket.Close();
			}
			this.Dispose(handDisposing: true);
		}
	}
}
