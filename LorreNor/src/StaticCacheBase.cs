/*
 * Keeps an int-keyed in-memory cache of V values along with a data version, loads it from a binary
 * file, and updates it from incoming packets through TryUpdateMemeory. TryDeSerializeFromFile
 * reads a version, an entry count, and then key/value pairs, decoding each value through the
 * overridable DeSerialize. TryUpdateCache accepts a packet only when its version exceeds the local
 * version and TryUpdateMemeory succeeds; it then rewrites the file in the same layout on a new
 * thread. Derived types set Flag, which prefixes every log line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using LanraVel;

namespace LorreNor
{
	/// <summary>
	/// 静态数据缓存基类
	/// </summary>
	public partial class StaticCacheBase<V, E, P> where P : ResIncrementOrgDataPacket
	{
		public Dictionary<int, V> Cache = new Dictionary<int, V>();

		/// <summary>
		/// DEBUG日志字符串
		/// </summary>
		public const string ALERT_MSG = "Load {0} Error : {1}";

		// 数据缓存在Local的版本
		private int _LocalVersion = -1;

		//历史数据静态数据的目录
		public string DirectionPath
		{
			get
			{
				string szPath = Path.Combine(PathUtilities.MDataPath, "quote\\");
				if (!Directory.Exists(szPath))
				{
					Directory.CreateDirectory(szPath);
				}

				return szPath;
			}
		}

		protected string Flag
		{
			get;
			set;
		}

		///<summary>
		///静态数据文件保存路径
		///</summary>
		public string FilePath { get; set; }

		///<summary>
		///本地数据版本
		///</summary>
		protected int LocalVersion
		{
			get { return _LocalVersion; }
			set { _LocalVersion = value; }
		}

		/// <summary>
		/// A negative version means nothing has been loaded yet (the initial value is -1). In that
		/// case version is set to 0 and the method returns false.
		/// </summary>
		public bool TryGetLocalVersion(out int version)
		{
			if (_LocalVersion < 0)
			{
				version = 0;
				return false;
			}

			version = _LocalVersion;
			return true;
		}

		public bool TryUpdateCache(P packet)
		{
			if (packet == null)
			{
				return false;
			}

			// With the initial -1, any packet of version 0 or higher passes this check. After
			// loading a file with version 5, a packet of version 5 is rejected and only version 6
			// or higher gets through.
			if (packet.Version <= LocalVersion)
			{
				LogUtilities.LogMessage(string.Format("{0}-不更新文件：返回包版本号[{1}]不大于文件版本[{2}],不更新!",Flag,packet.Version,LocalVersion));
				return false;
			}

			if (TryUpdateMemeory(packet))
			{
				ThreadStart ts = null;
				if (ts == null)
				{
					ts = delegate
					{
						try
						{
							this.SerializeToFile();//序列化->序列化数据到本地文件
						}
						catch (Exception)
						{
							// SerializeToFile has already logged the error.
						}
					};
				}
				// Returns true as soon as the writer thread starts, before the file is written.
				// The delegate swallows the rethrown exception so a write failure does not escape
				// on the worker thread.
				Thread th = new Thread(ts);
				th.Start();
				return true;
			}
			return false;
		}

		/// <summary>
		/// An override must read exactly the bytes that the matching Serialize wrote for one value;
		/// otherwise every following key is read from the wrong offset.
		/// </summary>
		protected internal virtual V DeSerialize(BinaryReader br)
		{
			return default(V);
		}

		/// <summary>
		/// 序列化成文件(公共方法)
		/// </summary>
		/// <returns></returns>
		private Boolean SerializeToFile()
		{
			bool flagNew = false;
			try
			{
				// Writes nothing and returns false when the cache is empty or FilePath is null.
				// FileMode.Create truncates any existing file.
				if (Cache != null && Cache.Count > 0 && FilePath != null)
				{
					System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
					sw.Start();
					using (FileStream fs = new FileStream(FilePath, FileMode.Create, FileAccess.Write))
					{
						using (BinaryWriter bw = new BinaryWriter(fs, System.Text.Encoding.Default))
						{
							//写版本号
							bw.Write(this.LocalVersion);
							bw.Write(this.Cache.Count);

							foreach (KeyValuePair<int, V> keyValue in Cache)
							{
								bw.Write(keyValue.Key);

								//序列化指定的类
								this.Serialize(bw, keyValue.Value);
							}
						}
					}
					sw.Stop();
					LogUtilities.LogMessage(string.Format("{0}-内存写入文件[{1}], 耗时：{2}s, 写入股票数: {3}", Flag, FilePath, (sw.ElapsedMilliseconds / 1000d).ToString(), Cache.Count));
					flagNew = true;
				}
			}
			catch (Exception ex)
			{
				LogUtilities.LogMessage(ex.Message);
				throw;
			}
			return flagNew;
		}

		/// <summary>
		/// 从文件加载
		/// </summary>
		/// <returns></returns>
		protected internal bool TryDeSerializeFromFile()
		{
			bool result = false;
			try
			{
				System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
				sw.Start();
				if (FilePath != null && File.Exists(FilePath))
				{
					using (FileStream fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
					{
						using (BinaryReader br = new BinaryReader(fs, Encoding.Default))
						{
							// Entries are merged into Cache by key: matching keys are overwritten
							// and other keys are kept. If reading fails midway, the version and
							// the entries read so far stay in place while the method returns
							// false.
							LocalVersion = br.ReadInt32();
							var stockCount = br.ReadInt32();
							for (var i = 0; i < stockCount; i++)
							{
								var marketCode = br.ReadInt32();
								var data = this.DeSerialize(br);
								this.Cache[marketCode] = data;
							}
						}
					}
					result = true;
					sw.Stop();
					LogUtilities.LogMessage(string.Format("{0}-文件{1}加载到内存, 耗时：{2}s, 加载股票数: {3}", Flag, FilePath, (sw.ElapsedMilliseconds / 1000d).ToString(), Cache.Count));
				}
			}
			catch (Exception ex)
			{
				result = false;
				LogUtilities.LogMessage(ex.Message);
			}
			return result;
		}

        // 直接全部缓存的特性，单独的股票 股票板块更新相同的代码
		public virtual void DirectUpdateStorge()
		{
			
		}
	}
}
