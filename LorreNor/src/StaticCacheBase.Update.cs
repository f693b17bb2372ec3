using System.IO;

namespace LorreNor
{
	/// <summary>
	/// 由子类实现：把增量包合并进内存、把一条缓存写进文件。
	/// </summary>
	public partial class StaticCacheBase<V, E, P> where P : ResIncrementOrgDataPacket
	{
		/// <summary>把增量包合并进 Cache；基类不处理</summary>
		protected internal virtual bool TryUpdateMemeory(P packet)
		{
			return false;
		}

		/// <summary>写一条缓存（与 DeSerialize 同序）；基类不写</summary>
		protected internal virtual void Serialize(BinaryWriter bw, V value)
		{
		}
	}
}
