using System;
using System.IO;

namespace ZenraBex
{
	public class FileResponse : DefaultResponse
	{
		public FileStream GetFileStream(string fileName)
		{
			FileStream fileStream = null;
			if (responseBytes != null && responseBytes.Length > 0)
			{
				fileStream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
				fileStream.Write(responseBytes, 4, responseBytes.Length - 4);
			}
			return fileStream;
		}

		public bool IsSuccess()
		{
			bool result = false;
			if (responseBytes != null && responseBytes.Length >= 1)
			{
				result = BitConverter.ToBoolean(responseBytes, 0);
			}
			return result;
		}
	}
}
