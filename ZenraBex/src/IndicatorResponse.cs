using System;
using System.IO;

namespace ZenraBex
{
	public class IndicatorResponse : DefaultResponse
	{
		public IndicatorHeader indicatorHeader;

		private byte[] dataBytes;

		private DataType dataType = DataType.Stop;

		public T[] GetArray<T>() where T : IConvertible
		{
			T[] array = null;
			if (responseBytes != null)
			{
				if (dataBytes == null || dataType == DataType.Stop)
				{
					using (MemoryStream input = new MemoryStream(responseBytes, writable: false))
					{
						using BinaryReader reader = new BinaryReader(input, SerializeHelper.encoding);
						ParseIndicatorFromStream(reader);
					}
				}
				if (dataBytes == null)
				{
					return new T[0];
				}
				using MemoryStream input2 = new MemoryStream(dataBytes, writable: false);
				using BinaryReader binaryReader = new BinaryReader(input2, SerializeHelper.encoding);
				int num = indicatorHeader.recCount;
				array = new T[num];
				object obj = null;
				for (int i = 0; i < num; i++)
				{
					try
					{
						obj = DataTypeHelper.ReadObject(dataType, binaryReader);
						array[i] = (T)obj;
					}
					catch
					{
						obj = DataTypeHelper.GetDefaultValue(dataType);
					}
				}
			}
			return array;
		}

		public T GetValue<T>() where T : IConvertible
		{
			T[] array = GetArray<T>();
			if (array != null && array.Length > 0)
			{
				return array[0];
			}
			return default(T);
		}

		public object GetObject()
		{
			object result = null;
			if (responseBytes != null)
			{
				if (dataBytes == null || dataType == DataType.Stop)
				{
					using (MemoryStream input = new MemoryStream(responseBytes, writable: false))
					{
						using BinaryReader reader = new BinaryReader(input, SerializeHelper.encoding);
						ParseIndicatorFromStream(reader);
					}
				}
				if (dataBytes == null)
				{
					return result;
				}
				using MemoryStream input2 = new MemoryStream(dataBytes, writable: false);
				using BinaryReader binaryReader = new BinaryReader(input2, SerializeHelper.encoding);
				if (dataType == DataType.ByteArray)
				{
					result = SerializeHelper.ReadObject(binaryReader);
				}
			}
			return result;
		}

		public object[] GetObjectArray()
		{
			object[] obj = null;
			if (responseBytes != null)
			{
				if (dataBytes == null || dataType == DataType.Stop)
				{
					using (MemoryStream input = new MemoryStream(responseBytes, writable: false))
					{
						using BinaryReader reader = new BinaryReader(input, SerializeHelper.encoding);
						ParseIndicatorFromStream(reader);
					}
				}
				if (dataBytes == null)
				{
					return new object[0];
				}
				using MemoryStream input2 = new MemoryStream(dataBytes, writable: false);
				using BinaryReader binaryReader = new BinaryReader(input2, SerializeHelper.encoding);
				object obj2 = null;
				obj = new object[indicatorHeader.recCount];
				if (indicatorHeader.recCount == 1)
				{
					if (dataType != DataType.ByteArray)
					{
						obj2 = DataTypeHelper.ReadObject(dataType, binaryReader);
					}
					else
					{
						obj2 = SerializeHelper.ReadObject(binaryReader);
					}
					obj[0] = obj2;
				}
				else
				{
					for (int i = 0; i < indicatorHeader.recCount; i++)
					{
						obj[i] = DataTypeHelper.ReadObject(dataType, binaryReader);
					}
				}
			}
			return obj;
		}

		public void ParseIndicatorFromStream(BinaryReader reader)
		{
			if (reader.BaseStream.Length < DataConst.ResponseIndicatorHeaderMinSize)
			{
				throw new Exception("非法的指标响应格式");
			}
			indicatorHeader = new IndicatorHeader(reader);
			if (indicatorHeader.version > 4 || indicatorHeader.version <= 0 || indicatorHeader.recCount < 0)
			{
				throw new Exception("读取响应头部时出错");
			}
			if (indicatorHeader.version == 1 && indicatorHeader.recCount != 0)
			{
				dataType = (DataType)reader.ReadByte();
				reader.ReadByte();
				dataBytes = reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position + 1));
			}
		}
	}
}
