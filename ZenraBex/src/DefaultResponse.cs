/*
 * Holds a response as a header plus a raw byte body, and converts it to and from bytes. Serialize
 * writes the header, with its size taken from the body, and then the body. DeSerialize reads the
 * header and then, depending on status and format, either a text message into messge or a
 * size-checked body, which it decompresses when the header names a compression type. Error text
 * ends up in messge, which derived responses such as ReportsResponse also fill.
 */
using System;
using System.IO;

namespace ZenraBex
{
    public class DefaultResponse:IResponse
    {
        /// <summary>
        /// Holds an error or text message, written by DeSerialize and BuildErrorResponse.
        /// </summary>
        public string messge = null;
        protected DataHeader dataHeader = null;

        protected byte[] responseBytes = null;

        public DataHeader DataHeader
        {
            get { return dataHeader; }
            set { dataHeader = value; }
        }

        public byte[] ResponseBytes
        {
            get { return responseBytes; }
            set { responseBytes = value; }
        }

        public void BuildErrorResponse(string error)
        {
            // dataHeader must already be set. The status is marked Error and the text is kept in
            // messge.
            this.dataHeader.statusCode = StatusCode.Error;
            this.messge = error;
        }

        public bool CheckHeadSize(Stream stream)
        {
            bool isValidate = true;
            // The header's size must equal the bytes after the fixed-size header. On a mismatch
            // the message is set and false is returned, without throwing.
            if (dataHeader.size != stream.Length - DataConst.ResponseDataHeaderSize)
            {
                messge = "读取响应头部时出错";
                isValidate = false;
            }
            return isValidate;
        }

        /// <summary>
        /// Header followed by the body as held in ResponseBytes.
        /// </summary>
        public virtual byte[] Serialize()
        {
            using (MemoryStream wStream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(wStream))
            {
                // A null body is written as zero bytes, and a null header is replaced by a new
                // DataHeader.
                byte[] body = responseBytes ?? new byte[0];
                DataHeader header = dataHeader ?? new DataHeader();
                // The size field is taken from the body, overwriting any value held in dataHeader.
                header.size = body.Length;
                header.WriteToRequestStream(writer);
                writer.Write(body);
                return wStream.ToArray();
            }
        }

        public virtual void DeSerialize(byte[] bytes)
        {
            using (MemoryStream rStream = new MemoryStream(bytes))
            using (BinaryReader reader = new BinaryReader(rStream))
            {
                try
                {
                    if (rStream.Length < DataConst.ResponseDataHeaderSize)
                    {
                        throw new Exception(string.Format("响应长度不能低于{0}字节", DataConst.ResponseDataHeaderSize));//response最少32字节
                    }
                    dataHeader = new DataHeader(reader, true);
                    // Error status or Text format means the body is a variable-length string, read
                    // into messge instead of responseBytes.
                    if (dataHeader.statusCode == StatusCode.Error || dataHeader.format == DataFormat.Text)
                    {
                        messge = SerializeHelper.ReadVariableString(reader, false);
                    }
                    else
                    {
                        this.CheckHeadSize(rStream);
                        // The declared size is checked against the bytes left after the header, so
                        // a header claiming 50 bytes when 40 remain throws instead of reading
                        // short.
                        if (dataHeader.size < 0 || dataHeader.size > rStream.Length - rStream.Position)
                        {
                            throw new InvalidDataException("响应体长度无效");
                        }
                        this.responseBytes = reader.ReadBytes(dataHeader.size);
                        if (dataHeader.compressType != CompressType.None)
                        {
                            // The body is decompressed only when the header names a compression
                            // type, and responseBytes then holds the expanded data.
                            responseBytes = CompressionHelper.DeCompress(dataHeader.compressType, responseBytes);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The message is kept in messge and the exception is rethrown, so callers see
                    // both.
                    messge = ex.Message;
                    throw;
                }
            }
        }
    }
}
