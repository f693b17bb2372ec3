using System.IO;

namespace ZenraBex
{
	public sealed class ReportHeader : IndicatorHeader
	{
		public int columnCount;

		public byte[] reserveBytes;

		public ReportHeader()
		{
			version = 1;
			reserveBytes = DataConst.ReserverByteArray;
		}

		public ReportHeader(BinaryReader br)
			: this()
		{
			version = br.ReadByte();
			recCount = br.ReadInt32();
		}

		public void ReadStreamEx(BinaryReader br)
		{
			version = br.ReadByte();
			recCount = br.ReadInt32();
			columnCount = br.ReadInt32();
			br.ReadBytes(DataConst.ReserveBytes);
		}

		public void WriteStream2(BinaryWriter bw)
		{
			bw.Write(columnCount);
			bw.Write(reserveBytes);
		}

		public void WriteStreamEx(BinaryWriter bw)
		{
			bw.Write(version);
			bw.Write(recCount);
			bw.Write(columnCount);
			bw.Write(reserveBytes);
		}
	}
}
