using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace ZenraBex
{
	public class ReportResponse : DefaultResponse
	{
		public string columnNames;

		public List<IRecordSerialize> recList;

		public ReportHeader reportHeader;

		public List<DataType> listDataType;

		public byte[] recordBytes;

		public void AddRecord(IRecordSerialize record)
		{
			if (recList == null)
			{
				recList = new List<IRecordSerialize>();
			}
			recList.Add(record);
		}

		public override void DeSerialize(byte[] data)
		{
			using MemoryStream input = new MemoryStream(data);
			using BinaryReader binaryReader = new BinaryReader(input);
			dataHeader = new DataHeader();
			dataHeader.ReadFromResponseStream(binaryReader);
			if (dataHeader.format == DataFormat.Report)
			{
				if (dataHeader.compressType != 0)
				{
					responseBytes = binaryReader.ReadBytes(dataHeader.size);
					MemoryStream memoryStream = null;
					BinaryReader binaryReader2 = null;
					try
					{
						memoryStream = CompressionHelper.DeCompress2Stream(dataHeader.compressType, responseBytes);
						binaryReader2 = new BinaryReader(memoryStream, SerializeHelper.encoding);
						memoryStream.Position = 0L;
						ParseReportFromStream(binaryReader2);
						return;
					}
					catch
					{
						throw new Exception("Decompress error,invalid response format!");
					}
					finally
					{
						if (memoryStream != null)
						{
							memoryStream.Close();
						}
						if (binaryReader2 != null)
						{
							binaryReader2.Close();
						}
					}
				}
				ParseReportFromStream(binaryReader);
			}
		}

		public List<T> GetRecordList<T>() where T : IRecordSerialize
		{
			return null;
		}

		public DataTable GetDataTable(string columnNames, string ifMaxAssignDefaultValue, string fromat)
		{
			bool fillFullString = ifMaxAssignDefaultValue != null;
			DataTable dataTable = CreateDataTable(columnNames, fillFullString);
			if (dataTable.Columns.Count == listDataType.Count)
			{
				DataRow dataRow = null;
				using (MemoryStream input = new MemoryStream(recordBytes, writable: false))
				{
					using BinaryReader br = new BinaryReader(input);
					for (int i = 0; i < reportHeader.recCount; i++)
					{
						dataRow = dataTable.NewRow();
						if (fillFullString)
						{
							DataTypeHelper.DeSerilizeFullStringDataRow(dataRow, listDataType, br, ifMaxAssignDefaultValue, fromat);
						}
						else
						{
							DataTypeHelper.DeSerilizeDataRow(dataRow, listDataType, br);
						}
						dataTable.Rows.Add(dataRow);
					}
				}
			}
			return dataTable;
		}

		private DataTable CreateDataTable(string columnNames, bool fullStringColumn)
		{
			DataTable dataTable = null;
			if ((recordBytes == null || listDataType == null) && responseBytes != null)
			{
				using MemoryStream input = new MemoryStream(responseBytes, writable: false);
				using BinaryReader reader = new BinaryReader(input, SerializeHelper.encoding);
				ParseReportFromStream(reader);
			}
			if (columnNames == null || columnNames.Length == 0)
			{
				columnNames = this.columnNames;
				if (columnNames == null)
				{
					StringBuilder stringBuilder = new StringBuilder(64);
					for (int i = 0; i < listDataType.Count; i++)
					{
						stringBuilder.AppendFormat("Column{0},", i.ToString());
					}
					columnNames = stringBuilder.ToString();
				}
			}
			if (fullStringColumn)
			{
				dataTable = new DataTable();
				string[] array = columnNames.Split(DataConst.SplitComma, StringSplitOptions.RemoveEmptyEntries);
				if (array != null && listDataType != null && array.Length == listDataType.Count)
				{
					Type typeFromHandle = typeof(string);
					DataColumn column = null;
					string[] array2 = array;
					foreach (string columnName in array2)
					{
						column = new DataColumn(columnName, typeFromHandle);
						dataTable.Columns.Add(column);
					}
				}
			}
			else
			{
				dataTable = DataSetHelper.CreateDataTable(columnNames, listDataType);
			}
			return dataTable;
		}

		public void ParseReportFromStream(BinaryReader reader)
		{
			if (reader.BaseStream.Length < DataConst.ResponseReortHeaderMinSize)
			{
				throw new Exception("非法报表响应格式");
			}
			reportHeader = new ReportHeader(reader);
			if (reportHeader.recCount != 0)
			{
				if (reportHeader.version == 1)
				{
					BuildFromStreamV1(reader);
				}
				else if (reportHeader.version == 2)
				{
					BuildFromStreamV2(reader);
				}
			}
		}

		private void BuildFromStreamV1(BinaryReader reader)
		{
			if (reportHeader.recCount != 0)
			{
				listDataType = new List<DataType>();
				for (DataType dataType = (DataType)reader.ReadByte(); dataType != DataType.Stop && reader.BaseStream.Position < reader.BaseStream.Length; dataType = (DataType)reader.ReadByte())
				{
					listDataType.Add(dataType);
				}
				recordBytes = reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position + 1));
			}
		}

		private void BuildFromStreamV2(BinaryReader reader)
		{
			if (reportHeader.recCount != 0)
			{
				reportHeader.columnCount = reader.ReadInt32();
				reader.ReadBytes(DataConst.ReserveBytes);
				listDataType = new List<DataType>();
				for (DataType dataType = (DataType)reader.ReadSByte(); dataType != DataType.Stop && reader.BaseStream.Position < reader.BaseStream.Length; dataType = (DataType)reader.ReadSByte())
				{
					listDataType.Add(dataType);
				}
				recordBytes = reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position + 1));
			}
		}

		public override byte[] Serialize()
		{
			byte[] result = null;
			using MemoryStream output = new MemoryStream();
			using BinaryWriter binaryWriter = new BinaryWriter(output);
			try
			{
				if (reportHeader.version == 1)
				{
					reportHeader.WriteStream(binaryWriter);
				}
				else
				{
					reportHeader.WriteStreamEx(binaryWriter);
				}
				if (recList == null || recList.Count == 0)
				{
					binaryWriter.Write(0);
				}
				else
				{
					recList[0].SerializeSchema(binaryWriter);
					binaryWriter.Write(DataConst.StopDataType);
					binaryWriter.Write(recList.Count);
					foreach (IRecordSerialize rec in recList)
					{
						rec.SerializeBinary(binaryWriter);
					}
				}
				result = output.ToArray();
			}
			catch (Exception ex)
			{
				messge = ex.Message;
			}
			return result;
		}
	}
}
