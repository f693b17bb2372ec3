/*
 * Checks a remote version number against a local one and downloads an incremental or a full zip
 * package, or fetches an XML document, over a direct connection, an HTTP proxy or a SOCKS5 proxy.
 * Initialize reads the proxy settings file into static fields, and IsNewVer calls it, so those
 * fields are only current after a version check has run; Download reaches it through GetVer, while
 * DownloadHttpString just reads whatever they hold. For SOCKS5 the nested Socket5Proxy class
 * performs the handshake and CONNECT itself, then writes a raw HTTP/1.1 request over the tunnelled
 * socket and reads until the server closes it. Failures are logged and turned into empty strings,
 * false or fixed version codes instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.IO;
using LanraVel;
using System.Diagnostics;
using CyriTo;

namespace DraviNix
{
	/// <summary>
	/// 小程序数据库下载
	/// </summary>
	public  class DownloadALLPageData
	{
		/// <summary>
		/// Transport chosen by Initialize; None means a direct request with no proxy, and it is
		/// also the fallback when the settings can't be read.
		/// </summary>
		public enum ProxyType
		{
			None=0,
			Http=1,
			Socket5=2,
		}
		/// <summary>
		/// Proxy settings shared by every method here; only Initialize writes them, and the
		/// download paths read them.
		/// </summary>
		private static string socket5ProxyHost;
		private static ushort socket5ProxyPort;

		private static string httpProxyHost;
		private static ushort httpProxyPort;

		private static ProxyType proxyType;

		/// <summary>
		/// Reads the proxy settings file named by PublicPath.Instance.ProxyAddress and fills the
		/// static fields for the matching proxy kind. Any exception, such as a missing file or a
		/// port that Convert.ToUInt16 rejects (70000 is above 65535), leaves proxyType as None so
		/// downloads fall back to direct requests.
		/// </summary>
		private static void Initialize() {
			try {
				NetModel proxy = new NetModel();
				proxy.ToClass(File.ReadAllText(PublicPath.Instance.ProxyAddress));
				switch(proxy.ProxyType) {
					case ServerVistorType.Http: {
                        proxyType = ProxyType.Http;
						httpProxyHost = proxy.ProxyIP;
						httpProxyPort = Convert.ToUInt16(proxy.ProxyPort);
						break;
					}
					case ServerVistorType.Socket5: {
						proxyType = ProxyType.Socket5;
						socket5ProxyHost = proxy.ProxyIP;
						socket5ProxyPort = Convert.ToUInt16(proxy.ProxyPort);
						break;
					}
					// Any other visitor type means no proxy; the host and port fields keep
					// whatever an earlier call stored.
					default: {
                        proxyType = ProxyType.None;
						break;
					}
				}
			} catch {
                proxyType = ProxyType.None;
			}
		}

		/// <returns>0 无需更新 1 更新copy 2 更新full</returns>
		public static int IsNewVer(out string text) {
			// Settings are reloaded on each version check, so a changed proxy file takes effect at
			// the next call.
			Initialize();
			text = "";
            try {
                switch (proxyType)
                {
                    case ProxyType.Socket5:
                        {
                            Uri uri = new Uri(PublicPath.Instance.UriVer);
                            Socket5Proxy proxy = new Socket5Proxy();
                            proxy.ProxyHost = socket5ProxyHost;
                            proxy.ProxyPort = socket5ProxyPort;
                            proxy.TargetHost = uri.Host;
                            proxy.TargetPort = Convert.ToUInt16(uri.Port);
                            Socket sc = proxy.GetSocket();
                            string returnSource = Socket5Proxy.Get(sc, uri.AbsoluteUri, Encoding.Default);
                            // The raw socket reply includes the status line and headers, so it is
                            // split into non-empty lines and the last one, the end of the body, is
                            // taken as the remote version.
                            string[] arr = returnSource.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            text = arr[arr.Length - 1];
                            break;
                        }
                    case ProxyType.Http:
                        {
                            WebProxy proxy = new WebProxy(httpProxyHost, httpProxyPort);
                            WebRequest req = WebRequest.Create(PublicPath.Instance.UriVer);
                            req.Proxy = proxy;
                            WebResponse res = req.GetResponse();
                            Stream stream = res.GetResponseStream();
                            using (StreamReader reader = new StreamReader(stream, Encoding.Default))
                            {
                                // Through WebRequest only the body is read, and its first line
                                // holds the version.
                                text = reader.ReadLine();
                            }
                            break;
                        }
                    case ProxyType.None:
                        {
                            WebRequest req = WebRequest.Create(PublicPath.Instance.UriVer);
                            WebResponse res = req.GetResponse();
                            Stream stream = res.GetResponseStream();
                            using (StreamReader reader = new StreamReader(stream, Encoding.Default))
                            {
                                text = reader.ReadLine();
                            }
                            break;
                        }
                }
            } catch (Exception err) {
                LogWriter.Write("数据进程", string.Format("获取HTTP版本号错误：{0}",err.ToString()), LogScope.Debug);
                // A network failure reports 0, the same as no update, so callers skip the
                // download.
                return 0;
            }
			try {
				int httpver=Convert.ToInt32(text.Trim());
				// Spaces are removed from the local version file before parsing; the remote text
				// is only trimmed.
				int locver=Convert.ToInt32(File.ReadAllText(PublicPath.Instance.DataVer).Replace(" ",""));
				// The difference decides the package: remote 12 against local 11 gives 1 and picks
				// the incremental copy package; 12 against 12 gives 0; any other gap, including a
				// negative one such as 10 against 12, falls to 2 and picks the full package.
				int ver=httpver-locver;
				LogWriter.Write("数据进程", string.Format("获取系统版本号：{0}",locver), LogScope.Debug);
				LogWriter.Write("数据进程", string.Format("获取HTTP版本号：{0}",httpver), LogScope.Debug);
				switch(ver) {
					case 0:{
						return 0;
					}
					case 1:{
						return 1;
					}
					default:{
						return 2;
					}
				}
			} catch {
				// Unparsable remote or local version text, or a missing local version file, also
				// selects a full update.
				return 2;
			}
		}
		/// <summary>
		/// Turns the IsNewVer result into a package URL under PublicPath.Instance.EmHttpAddress,
		/// appending the untrimmed remote version text as a folder; for version text 12 and result
		/// 1 the tail is 12/copy.zip. An empty string means no update, which Download treats as
		/// nothing to do.
		/// </summary>
		private static string GetVer() {
			string ver="";
			switch(IsNewVer(out ver)){
				case 0:{
					//无需更新
					return "";
				}
				case 1:{
					return string.Format("{0}{1}/copy.zip",PublicPath.Instance.EmHttpAddress,ver);
				}
				default:{
					return string.Format("{0}{1}/full.zip",PublicPath.Instance.EmHttpAddress,ver);
				}
			}
		}
		/// <summary>
		/// 下载Xml
		/// </summary>
		public static string DownloadHttpString(string httpPath) {
			// Routes by the proxyType left by the last Initialize, so IsNewVer (directly or
			// through Download) must have run first for the proxy settings to apply; before that
			// the field holds its default, None.
			try {
				Uri InputUri = new Uri(httpPath);
				// The body is saved to a uniquely named file in TempDir and then read back as
				// UTF-8, so concurrent calls don't overwrite each other's download.
				string outPutPath = PublicPath.Instance.TempDir + Guid.NewGuid().ToString()+".xml";
				switch(proxyType) {
					case ProxyType.Socket5: {
						Socket5Proxy proxy = new Socket5Proxy();
						proxy.ProxyHost = socket5ProxyHost;
						proxy.ProxyPort = socket5ProxyPort;
						proxy.TargetHost = InputUri.Host;
						proxy.TargetPort = Convert.ToUInt16(InputUri.Port);
						Socket sc = proxy.GetSocket();
						proxy.TargetHost=InputUri.Host;
						proxy.TargetPort=Convert.ToUInt16(InputUri.Port);
						sc=proxy.GetSocket();
						// Socket5Proxy.Get writes only the bytes after the header terminator to
						// the file and reports failure with false instead of throwing.
						if(!Socket5Proxy.Get(sc,InputUri.AbsoluteUri,outPutPath,Encoding.Default)) {
							return string.Empty;
						}
						break;
					}
					case ProxyType.Http: {
						HttpWebRequest req = (HttpWebRequest)WebRequest.Create(InputUri.AbsoluteUri);
						WebProxy proxy = new WebProxy(httpProxyHost, httpProxyPort);
						req.Proxy = proxy;
						WebResponse res = req.GetResponse();
						Stream stream = res.GetResponseStream();
						int byteread=0;
						FileStream localfile=new FileStream(outPutPath,FileMode.Create);
						byte[] nbytes=new byte[1024];
						long totalbyteread=0;
						// Copies the body in reads of at most 512 bytes; Read returning 0 marks
						// the end of the stream.
						byteread=stream.Read(nbytes,0,512);
						totalbyteread+=byteread;
						while(byteread>0) {
							localfile.Write(nbytes,0,byteread);
							byteread=stream.Read(nbytes,0,512);
							totalbyteread+=byteread;
						}
						localfile.Dispose();
						if(stream!=null) {
							stream.Dispose();
						}
						break;
					}
					case ProxyType.None: {
						HttpWebRequest req = (HttpWebRequest)WebRequest.Create(InputUri.AbsoluteUri);
						WebResponse res = req.GetResponse();
						Stream stream = res.GetResponseStream();
						int byteread=0;
						FileStream localfile=new FileStream(outPutPath,FileMode.Create);
						byte[] nbytes=new byte[1024];
						long totalbyteread=0;
						byteread=stream.Read(nbytes,0,512);
						totalbyteread+=byteread;
						while(byteread>0) {
							localfile.Write(nbytes,0,byteread);
							byteread=stream.Read(nbytes,0,512);
							totalbyteread+=byteread;
						}
						localfile.Dispose();
						if(stream!=null) {
							stream.Dispose();
						}
						break;
					}
					default:
						break;
				}
				// The file is absent if no branch wrote it, and then an empty string is returned
				// just as for an error.
				if(File.Exists(outPutPath)) {
					return File.ReadAllText(outPutPath,Encoding.UTF8);
				}
				return string.Empty;
			} catch(Exception err) {
				LogWriter.Write("数据进程", string.Format("下载文件异常。{0}",err.ToString()), LogScope.Debug);
				return string.Empty;
			}
		}
		/// <summary>
		/// 下载Zip并解压到目标地址
		/// </summary>
		public static bool Download(string outPutPath) {
			try {
			// GetVer calls IsNewVer, which also refreshes the proxy settings used by the switch
			// below.
			string ver=GetVer();
				// An empty address means the versions match or the check failed; false is returned
				// and no file is written.
				if(ver=="") {
					return false;
				}
				Uri InputUri = new Uri(ver);
				switch(proxyType) {
					case ProxyType.Socket5: {
						Socket5Proxy proxy = new Socket5Proxy();
						proxy.ProxyHost = socket5ProxyHost;
						proxy.ProxyPort = socket5ProxyPort;
						proxy.TargetHost = InputUri.Host;
						proxy.TargetPort = Convert.ToUInt16(InputUri.Port);
						Socket sc = proxy.GetSocket();
						proxy.TargetHost=InputUri.Host;
						proxy.TargetPort=Convert.ToUInt16(InputUri.Port);
						sc=proxy.GetSocket();
						if(!Socket5Proxy.Get(sc,InputUri.AbsoluteUri,outPutPath,Encoding.Default)) {
							return false;
						}
						break;
					}
					case ProxyType.Http: {
						HttpWebRequest req = (HttpWebRequest)WebRequest.Create(InputUri.AbsoluteUri);
						WebProxy proxy = new WebProxy(httpProxyHost, httpProxyPort);
						req.Proxy = proxy;
						WebResponse res = req.GetResponse();
						Stream stream = res.GetResponseStream();
						int byteread=0;
						// FileMode.Create creates or truncates the target, so each call starts the
						// package file from empty.
						FileStream localfile=new FileStream(outPutPath,FileMode.Create);
						byte[] nbytes=new byte[1024];
						long totalbyteread=0;
						byteread=stream.Read(nbytes,0,512);
						totalbyteread+=byteread;
						while(byteread>0) {
							localfile.Write(nbytes,0,byteread);
							byteread=stream.Read(nbytes,0,512);
							totalbyteread+=byteread;
						}
						localfile.Dispose();
						if(stream!=null) {
							stream.Dispose();
						}
						break;
					}
					case ProxyType.None: {
						HttpWebRequest req = (HttpWebRequest)WebRequest.Create(InputUri.AbsoluteUri);
						WebResponse res = req.GetResponse();
						Stream stream = res.GetResponseStream();
						int byteread=0;
						FileStream localfile=new FileStream(outPutPath,FileMode.Create);
						byte[] nbytes=new byte[1024];
						long totalbyteread=0;
						byteread=stream.Read(nbytes,0,512);
						totalbyteread+=byteread;
						while(byteread>0) {
							localfile.Write(nbytes,0,byteread);
							byteread=stream.Read(nbytes,0,512);
							totalbyteread+=byteread;
						}
						localfile.Dispose();
						if(stream!=null) {
							stream.Dispose();
						}
						break;
					}
					default:
						break;
				}
			} catch(Exception err) {
				LogWriter.Write("数据进程", string.Format("下载文件异常。{0}",err.ToString()), LogScope.Debug);
				return false;
			}
			// True means the package was written to outPutPath without an exception.
			return true;
		}

		/// <summary>
		/// Pieces of a URL as ParseURL splits it: Body holds the query string without the leading
		/// '?', and File the path before it.
		/// </summary>
		private struct UrlInfo {
			public string Host;
			public int Port;
			public string File;
			public string Body;
		}

		#region Socket5代理
		/// <summary>
		/// SOCKS5 client: GetSocket opens a TCP connection through the proxy to
		/// TargetHost:TargetPort, and the static Get and Post helpers send one HTTP/1.1 request
		/// over such a socket and close it when the reply ends.
		/// </summary>
		private class Socket5Proxy {
			public string TargetHost {
				get { return _targetHost; }
				set { _targetHost = value; }
			}
			public ushort TargetPort {
				get { return _targetPort; }
				set { _targetPort = value; }
			}
			public string ProxyHost {
				get { return _proxyHost; }
				set { _proxyHost = value; }
			}
			public ushort ProxyPort {
				get { return _proxyPort; }
				set { _proxyPort = value; }
			}
			public string ProxyUser {
				get { return _proxyUser; }
				set { _proxyUser = value; }
			}
			public string ProxyPassword {
				get { return _proxyPassword; }
				set { _proxyPassword = value; }
			}

			private string _targetHost;
			private ushort _targetPort;
			private string _proxyHost;
			private ushort _proxyPort;
			private string _proxyUser;
			private string _proxyPassword;

			/// <summary>
			/// Timeouts of _proxyTimeout milliseconds bound only the handshake; they are reset to
			/// 0, which means no timeout, so the HTTP transfer that follows is not cut off.
			/// </summary>
			public Socket GetSocket() {
				Socket sc = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				sc.SendTimeout = _proxyTimeout;
				sc.ReceiveTimeout = _proxyTimeout;
				connectToSocks5Proxy(sc, _proxyHost, _proxyPort, _proxyUser, _proxyPassword);
				socks5connectToTarget(sc, _targetHost, _targetPort);
				sc.SendTimeout = 0;
				sc.ReceiveTimeout = 0;
				return sc;
			}

			/// <summary>
			/// Indexed by the status byte of a CONNECT reply; codes 0 to 9 have entries here, and
			/// larger codes are reported from the raw reply bytes.
			/// </summary>
			private static readonly string[] socks5ErrorMessages = new string[] {
				"Operation completed successfully.",
				"General SOCKS server failure.",
				"Connection not allowed by ruleset.",
				"Network unreachable.",
				"Host unreachable.",
				"Connection refused.",
				"TTL expired.",
				"Command not supported.",
				"Address type not supported.",
				"Unknown error."
			};
			private int _proxyTimeout = 500;

			/// <summary>
			/// Sends the greeting offering two methods, no authentication (0x00) and
			/// username/password (0x02), then reads the two-byte choice whose byte 1 is the method
			/// picked. 0xff aborts, 0x02 triggers a login, and 0x00 continues straight to the
			/// CONNECT step.
			/// </summary>
			private static void connectToSocks5Proxy(Socket socket, string proxyHost, ushort port, string proxyuser, string proxypassword) {
				byte[] buffer = new byte[257];
				byte[] bufferIn = new byte[257];
				socket.Connect(proxyHost, port);
				ushort index = 0;
				buffer[index++] = 0x05;//VER：版本号，socks5的值为0x05
				buffer[index++] = 0x02;//NMETHODS: 支持认证的方法个数
				buffer[index++] = 0x00;//METHODS: 支持的认证方法无需验证
				buffer[index++] = 0x02;//用户/密码
				socket.Send(buffer, index, SocketFlags.None);
				int reclen = socket.Receive(bufferIn, 2, SocketFlags.None);
				if (reclen != 2) {
					throw new Exception("代理服务器应答错误");
				}
				switch (bufferIn[1]) {
					case 0xff: {
						throw new Exception("代理服务器没有可以使用的验证方式");
					}
					case 0x02: {
						loginToSocks5Proxy(socket, proxyuser, proxypassword);
						break;
					}
				}
			} 

			/// <summary>
			/// Sends the username and the password, each preceded by a one-byte length, and expects
			/// a two-byte reply whose second byte is 0 on success; any other value throws.
			/// </summary>
			private static void loginToSocks5Proxy(Socket socket,string proxyuser, string proxypassword) {
				byte[] buffer = new byte[257];
				byte[] bufferIn = new byte[257];
				ushort index=0;		
				buffer[index++]=0x05;
				buffer[index++]=(byte)proxyuser.Length;
				byte[] usernamebytes=Encoding.Default.GetBytes(proxyuser);
				usernamebytes.CopyTo(buffer,index);
				index+=(ushort)usernamebytes.Length;
				buffer[index++]=(byte)proxypassword.Length;
				byte[] passwordbytes=Encoding.Default.GetBytes(proxypassword);
				passwordbytes.CopyTo(buffer,index);
				index+=(ushort)passwordbytes.Length;
				socket.Send(buffer,index,SocketFlags.None);
				int reclen=socket.Receive(bufferIn,2,SocketFlags.None);
				if(reclen!=2) {
					throw new Exception("从 proxy server 返回错误的应答.");
				}	
				if(bufferIn[1]!=0x00) {
					throw new Exception("错误的 Usernaem/Password.");
				}
			}

			/// <summary>
			/// Builds the CONNECT request: version, command 1, a reserved zero byte, an address
			/// type with its address, and a two-byte port.
			/// </summary>
			private static void socks5connectToTarget(Socket socket,string targetIp,ushort targetPort) {
				byte[] buffer=new byte[257];
				byte[] bufferIn=new byte[257];
				ushort index=0;
				buffer[index++]=0x05;
				// 只支持CONNECT
				buffer[index++]=0x01;
				// 保留字段
				buffer[index++]=0x00;
				byte[] tmp;
				IPAddress targetAddress=null;
				// Host names are resolved locally first and the first address returned is used;
				// only when resolution fails is the name itself sent with type 3 for the proxy to
				// resolve.
				if(!IPAddress.TryParse(targetIp,out targetAddress)) {
					try {
						IPHostEntry host=Dns.GetHostEntry(targetIp);
						targetAddress=host.AddressList[0];
					} catch {
						;
					}
				}
				if(targetAddress != null) {
					// Type 1 carries a 4-byte IPv4 address and type 4 a 16-byte IPv6 address;
					// other families add no address bytes.
					switch(targetAddress.AddressFamily) {
						case AddressFamily.InterNetwork:{
							// IP address type
							buffer[index++]=0x01;
							tmp=targetAddress.GetAddressBytes();
							tmp.CopyTo(buffer,index);
							index+=(ushort)tmp.Length;
							break;
						}
						case AddressFamily.InterNetworkV6:{
							// IP address type
							buffer[index++]=0x04;
							tmp=targetAddress.GetAddressBytes();
							tmp.CopyTo(buffer,index);
							index+=(ushort)tmp.Length;
							break;
						}
						default:
							break;
					}
				}else{
					buffer[index++]=0x03; // hostname type
					// The length byte precedes the name bytes, as address type 3 requires.
					buffer[index++]=Convert.ToByte(targetIp.Length); // pack the hostname length
					tmp=Encoding.Default.GetBytes(targetIp);
					tmp.CopyTo(buffer,index);
					index+=(ushort)tmp.Length;
				}
				// SOCKS expects the port in network byte order; reversing BitConverter's bytes
				// gives that on a little-endian machine, where 8080 = 0x1F90 comes out as 0x90
				// 0x1F and is sent as 0x1F 0x90.
				tmp=BitConverter.GetBytes(targetPort);
				// Port
				for(int i=tmp.Length-1;i>=0;i--) {
					buffer[index++]=tmp[i];
				}
				socket.Send(buffer,index,SocketFlags.None);
				int reclen=socket.Receive(bufferIn);
				// Byte 1 of the reply is the status; 0 means the tunnel is open.
				if(bufferIn[1]!=0x00) {
					if(bufferIn[1]<socks5ErrorMessages.Length) {
						throw new Exception(socks5ErrorMessages[bufferIn[1]]);
					} else {
						string exMsg=Encoding.Default.GetString(bufferIn,0,reclen);
						throw new Exception(exMsg);
					}
				}
				// Byte 3 is the bound address type, the address runs from offset 4 up to the last
				// two bytes, and those two hold the port; a 10-byte IPv4 reply gives a 4-byte
				// address.
				byte bnd_addr_atype=bufferIn[3];
				int bnd_aadr_length=reclen-6;
				byte[] tmp2=new byte[bnd_aadr_length];
				Array.Copy(bufferIn,4,tmp2,0,bnd_aadr_length);
				string bnd_addr=Encoding.UTF8.GetString(tmp2);
				byte portH=bufferIn[reclen-2];
				byte portL=bufferIn[reclen-1];
			}

			private static UrlInfo ParseURL(string url) {
				UrlInfo info;
				string[] arrUrl = null;
				info.Host = "";
				info.Port = 80;
				info.File = "/";
				info.Body = "";
				int index = url.ToLower().IndexOf("http://");
				if (index != -1)
				{
					// Drops the first seven characters, which the check above expects to be the
					// scheme.
					url = url.Substring(7);
					index = url.IndexOf("/");
					if (index == -1)
					{
						// With no path the whole remainder is the host, and no port is split off.
						info.Host = url;
					}
					else
					{
						info.Host = url.Substring(0, index);
						url = url.Substring(index);
						index = info.Host.IndexOf(":");
						if (index != -1)
						{
							arrUrl = info.Host.Split(':');
							info.Host = arrUrl[0];
							// A port that doesn't parse sets Port to 0, since TryParse writes 0 on
							// failure.
							int.TryParse(arrUrl[1], out info.Port);
						}
						index = url.IndexOf("?");
						if (index == -1)
						{
							info.File = url;
						}
						else
						{
							arrUrl = url.Split('?');
							info.File = arrUrl[0];
							info.Body = arrUrl[1];
						}
					}
				}
				return info;
			}
			/// <summary>
			/// 用指定的套接字字节流socket获取应答流
			/// </summary>
			/// <param name="socket">套接字字节流</param>
			/// <param name="host">请求Host(域名或Ipv4)</param>
			/// <param name="port">端口号,http默认为:80</param>
			/// <param name="body">请求体的字符串</param>
			public static string GetResponse(Socket socket,string host,int port, string body, Encoding encode) {
				// Reads until Receive returns 0, which happens once the server closes the
				// connection as the Connection:Close header asks; the result holds the status line
				// and headers as well as the body.
				string html = string.Empty;
				byte[] request = Encoding.ASCII.GetBytes(body);
				byte[] bufferIn = new byte[1024];
				int reclen = 0;
				try {
					// A socket from GetSocket is already connected through the proxy; only an
					// unconnected socket is connected directly to host and port.
					if (!socket.Connected) {
						socket.Connect(host, port);
					}
					if (socket.Connected) {
						socket.Send(request, request.Length, SocketFlags.None);
						while ((reclen = socket.Receive(bufferIn, bufferIn.Length, SocketFlags.None)) > 0) {
							html += encode.GetString(bufferIn, 0, reclen);
						}
					}
				}
				catch (Exception err) {
					throw err;
				}
				finally {
					// The socket is closed whatever happens, so each socket serves exactly one
					// request.
					if (socket != null) {
						socket.Close();
					}
				}
				return html;
			}
			/// <summary>
			/// 用指定的套接字获取应答并写入文件
			/// </summary>
			public static void GetResponse(Socket socket,string host,int port,string body,string fileName,Encoding encode) {
				byte[] request=Encoding.ASCII.GetBytes(body);
				FileStream localfile=new FileStream(fileName,FileMode.Create);
				try {
					if (!socket.Connected) {
						socket.Connect(host, port);
					}
					// Send request to the server.
					if (socket.Connected) {
						socket.Send(request, request.Length,SocketFlags.None);
						byte[] bufferIn;
						int reclen;
						// match counts how many bytes of the CR LF CR LF header terminator have
						// been seen in a row, carried across chunks; once it reaches 4, the rest
						// of that chunk and every later chunk are body and go to the file.
						int match=0;
						do  {
							bufferIn=new byte[1024];
							reclen=socket.Receive(bufferIn,bufferIn.Length,SocketFlags.None);
							int start=0;
							while(match<4&&start<reclen) {
								byte b=bufferIn[start++];
								// An unexpected byte resets the count, except a CR, which can
								// start a new terminator and so counts as 1. A chunk ending CR LF
								// followed by one starting CR LF keeps match at 2 and reaches 4
								// two bytes into the second chunk, so writing starts at offset 2.
								if(b==(match%2==0?13:10)) match++; else match=(b==13)?1:0;
							}
							if(match==4) {
								localfile.Write(bufferIn,start,reclen-start);
							}
						}while(reclen !=0 );
					}
				}
				catch(Exception err) {
					throw err;
				}
				finally {
					// Both the file and the socket are closed on every path.
					if(localfile!=null) {
						localfile.Close();
					}
					if (socket != null) {
						socket.Close();
					}
				}
			}
			/// <summary>
			/// Http Get方式获取结果
			/// </summary>
			public static string Get(Socket sc,string url,Encoding encode) {
				UrlInfo info = ParseURL(url);
				// The query is appended after '?' even when it is empty, and the Host header
				// always carries the port.
				string http = string.Format("GET {0}?{1} HTTP/1.1\r\nHost:{2}:{3}\r\nConnection:Close\r\n\r\n", info.File, info.Body, info.Host, info.Port.ToString());
				return GetResponse(sc, info.Host, info.Port, http,encode); 
			}
			/// <summary>
			/// Http Get方式下载到文件
			/// </summary>
			public static bool Get(Socket sc,string url,string fileName,Encoding encode) {
				try {
					UrlInfo info=ParseURL(url);
					string http=string.Format("GET {0}?{1} HTTP/1.1\r\nHost:{2}:{3}\r\nConnection:Close\r\n\r\n",info.File,info.Body,info.Host,info.Port.ToString()); 
					GetResponse(sc,info.Host,info.Port,http,fileName,encode);
					return true;
				} catch {
					return false;
				}
			}
			/// <summary>
			/// Http Post方式获取结果
			/// </summary>
			public static string Post(Socket sc,string url,Encoding encode) {
				UrlInfo info=ParseURL(url);
				// Body goes out as a form-encoded payload; since the request is ASCII-encoded, its
				// character count matches Content-Length for ASCII text.
				string http=string.Format("POST {0} HTTP/1.1\r\nHost:{1}:{2}\r\nContent-Length:{3}\r\nContent-Type:application/x-www-form-urlencoded\r\nConnection:Close\r\n\r\n{4}",
					info.File,info.Host,info.Port.ToString(),info.Body.Length,info.Body);
				return GetResponse(sc,info.Host,info.Port,http,encode); 
			}
		}
		#endregion
	}
}
