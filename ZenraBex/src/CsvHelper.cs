using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZenraBex
{
	public class CsvHelper
	{
		private DataTable _dataSource;

		private string[] _titles;

		private string[] _fields;

		public static char[] chSplit = new char[1]
		{
			','
		};

		public byte[] Keys = new byte[8]
		{
			0,
			0,
			0,
			0,
			0,
			0,
			0,
			0
		};

		public CsvHelper()
		{
		}

		public CsvHelper(string[] titles, string[] fields, DataTable dataSource)
			: this(titles, dataSource)
		{
			if (fields == null || fields.Length == 0)
			{
				throw new ArgumentNullException("fields");
			}
			if (titles.Length != fields.Length)
			{
				throw new ArgumentException("titles.Length != fields.Length", "fields");
			}
			_fields = fields;
		}

		public CsvHelper(string[] titles, DataTable dataSource)
			: this(dataSource)
		{
			if (titles == null || titles.Length == 0)
			{
				throw new ArgumentNullException("titles");
			}
			_titles = titles;
		}

		public CsvHelper(DataTable dataSource)
		{
			if (dataSource == null)
			{
				throw new ArgumentNullException("dataSource");
			}
			_dataSource = dataSource;
		}

		public void DataToCSV(string fileName)
		{
			if (fileName == null || fileName == string.Empty || !fileName.ToLower().EndsWith(".csv"))
			{
				fileName = GetRandomFileName();
			}
			File.WriteAllText(fileName, ExportCSV(), Encoding.UTF8);
		}

		public DataTable GetCsvData(string filePath, string fileName)
		{
			string path = Path.Combine(filePath, fileName + ".csv");
			string connectionString = $"Driver={{Microsoft Text Driver (*.txt; *.csv)}};Dbq={filePath};Extensions=asc,csv,tab,txt;";
			DataTable dataTable = null;
			try
			{
				using (OdbcConnection odbcConnection = new OdbcConnection(connectionString))
				{
					odbcConnection.Open();
					OdbcCommand selectCommand = new OdbcCommand
					{
						Connection = odbcConnection,
						CommandText = "select * from [" + fileName.Replace("]", string.Empty) + "#csv]"
					};
					OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter(selectCommand);
					dataTable = new DataTable(fileName);
					odbcDataAdapter.Fill(dataTable);
				}
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				return dataTable;
			}
			catch (Exception ex)
			{
				if (File.Exists(path))
				{
					File.Delete(path);
				}
				throw ex;
			}
		}

		private string ExportCSV()
		{
			StringBuilder stringBuilder = new StringBuilder(1024);
			int num;
			if (_titles == null)
			{
				foreach (DataColumn column in _dataSource.Columns)
				{
					stringBuilder.AppendFormat("{0},", column.ColumnName);
				}
				stringBuilder.AppendLine();
				foreach (DataRow row in _dataSource.Rows)
				{
					for (num = 0; num < _dataSource.Columns.Count; num++)
					{
						stringBuilder.AppendFormat("{0},", row[num].ToString());
					}
					stringBuilder.Append("\n");
				}
				return stringBuilder.ToString();
			}
			foreach (string text in _titles)
			{
				stringBuilder.AppendFormat("{0},", text);
			}
			stringBuilder.Append("\n");
			if (_fields == null)
			{
				foreach (DataRow row2 in _dataSource.Rows)
				{
					for (num = 0; num < _dataSource.Columns.Count; num++)
					{
						stringBuilder.Append(row2[num].ToString() + ",");
					}
					stringBuilder.Append("\n");
				}
				return stringBuilder.ToString();
			}
			foreach (DataRow row3 in _dataSource.Rows)
			{
				int num2;
				for (num2 = 0; num2 < _fields.Length; num2++)
				{
					stringBuilder.Append(row3[_fields[num2]].ToString() + ",");
				}
				stringBuilder.Append("\n");
			}
			return stringBuilder.ToString();
		}

		private string GetRandomFileName()
		{
			Random random = new Random((int)DateTime.Now.Ticks);
			string text = random.Next(2147483647).ToString();
			return string.Format("{0}_{1}.csv", DateTime.Now.ToString("yyyyMMdd"), text);
		}

		public static DataTable CsvToDataTable(string path, params char[] separator)
		{
			int num = 0;
			DataTable dataTable = new DataTable("CsvTable");
			try
			{
				if (separator.Length == 0)
				{
					separator = chSplit;
				}
				StreamReader streamReader = new StreamReader(path, Encoding.UTF8);
				try
				{
					string strLine;
					while ((strLine = streamReader.ReadLine()) != null)
					{
						string[] array = strLine.Split(separator);
						if (dataTable.Columns.Count == 0)
						{
							num = array.Length;
							for (int num2 = 0; num2 < array.Length; num2++)
							{
								DataColumn column = new DataColumn(array[num2]);
								dataTable.Columns.Add(column);
							}
						}
						else
						{
							DataRow dataRow = dataTable.NewRow();
							for (int num3 = 0; num3 < num; num3++)
							{
								dataRow[num3] = array[num3];
							}
							dataTable.Rows.Add(dataRow);
						}
					}
				}
				finally
				{
					if (streamReader != null)
					{
						((IDisposable)streamReader).Dispose();
					}
				}
				return dataTable;
			}
			catch
			{
				return null;
			}
		}

		public void DataTableToCSVFile(DataTable dt, string BackupPath, string strSplitChar, ref string err)
		{
			try
			{
				int count = dt.Columns.Count;
				string[] array = new string[count];
				for (int i = 0; i < count; i++)
				{
					array[i] = dt.Columns[i].ColumnName;
				}
				using FileStream stream = File.Create(BackupPath);
				using StreamWriter streamWriter = new StreamWriter(stream);
				string text = string.Join(strSplitChar, array);
				streamWriter.WriteLine(text);
				StringBuilder stringBuilder = new StringBuilder(text.Length);
				foreach (DataRow row in dt.Rows)
				{
					stringBuilder.Length = 0;
					for (int j = 0; j < count; j++)
					{
						if (row.IsNull(j))
						{
							stringBuilder.Append(string.Empty);
						}
						else
						{
							string text2 = row[j].ToString();
							if (text2.Contains(strSplitChar))
							{
								text2 = text2.Replace(strSplitChar, string.Empty);
							}
							stringBuilder.Append(text2);
						}
						if (j != count - 1)
						{
							stringBuilder.Append(strSplitChar);
						}
					}
					streamWriter.WriteLine(stringBuilder.ToString());
				}
			}
			catch (Exception ex)
			{
				err = ex.ToString();
			}
		}

		public string EncryptDES(string encryptString, string encryptKey)
		{
			try
			{
				byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
				byte[] rgbIV = Keys;
				byte[] bytes = Encoding.UTF8.GetBytes(encryptString);
				DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
				MemoryStream memoryStream = new MemoryStream();
				CryptoStream cryptoStream = new CryptoStream(memoryStream, dESCryptoServiceProvider.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
				cryptoStream.Write(bytes, 0, bytes.Length);
				cryptoStream.FlushFinalBlock();
				return Convert.ToBase64String(memoryStream.ToArray());
			}
			catch
			{
				return encryptString;
			}
		}
	}
}
