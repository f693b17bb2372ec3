/*
 * Builds text commands for a remote block service, sends them through Requestor with "Index", and
 * converts the replies. Each command is "fun name=..." followed by space-separated key=value
 * pairs, and every command carries the user ID and today's date. Element lists sent out are UTF-8
 * encoded, GZip-compressed and Base64-encoded, and block queries undo the same steps on the reply.
 * Request failures are logged under one category and turned into false or an empty string, while
 * the compression helpers rethrow.
 */
namespace TorroVan.Comm
{
    using CyriTo;
    using LanraVel;
    using ZenraBex;
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Text;

    public class ServiceQueryHelper
    {
        /// <summary>
        /// The compression runs while the command is being built, before ExecFun's handler, so an
        /// encoding failure such as a null stockCds reaches the caller.
        /// </summary>
        private static bool AddBlockElements(string blockCode, string stockCds)
        {
            StringBuilder builder1 = new StringBuilder();
            builder1.AppendFormat("fun name=AddBlockElements", new object[0]);
            builder1.AppendFormat(" userName={0}", GetUserID());
            builder1.AppendFormat(" day={0}", GetCurrentDay());
            builder1.AppendFormat(" blockCode={0}", blockCode);
            // Base64 output has no spaces, so the compressed list cannot split the space-separated
            // key=value format.
            builder1.AppendFormat(" elements={0}", CompressString(stockCds));
            return ExecFun(builder1.ToString());
        }

        /// <summary>
        /// Follows the same GZip-then-Base64 pipeline as CompressString but skips the UTF-8 step,
        /// so DecompressStringToBytes reverses it.
        /// </summary>
        public static string CompressBytesToString(byte[] data)
        {
            string text1 = Convert.ToBase64String(Compress(data));
            data = null;
            return text1;
        }

        public static string CompressString(string str)
        {
            // UTF-8 must match the decoding in DecompressString, or non-ASCII text would come back
            // garbled. For example, "AB" becomes bytes 41 42, then a GZip stream, then Base64
            // text.
            byte[] buffer1 = Encoding.GetEncoding("UTF-8").GetBytes(str);
            return Convert.ToBase64String(Compress(buffer1));
        }

        private static byte[] Compress(byte[] data)
        {
            byte[] buffer1;
            try
            {
                MemoryStream stream1 = new MemoryStream();
                // leaveOpen is true, so closing the GZip stream leaves stream1 readable
                // afterwards.
                GZipStream stream2 = new GZipStream(stream1, CompressionMode.Compress, true);
                stream2.Write(data, 0, data.Length);
                // Closing writes the final compressed block and the GZip trailer, so
                // stream1.Length is only complete after this call.
                stream2.Close();
                byte[] buffer2 = new byte[stream1.Length];
                // Writing left the position at the end, so it is rewound before Read copies all
                // stream1.Length bytes.
                stream1.Position = 0L;
                stream1.Read(buffer2, 0, buffer2.Length);
                stream1.Close();
                data = null;
                buffer1 = buffer2;
            }
            catch (Exception exception)
            {
                // The error is rethrown as a plain Exception that carries only the original
                // message.
                throw new Exception(exception.Message);
            }
            return buffer1;
        }

        private static byte[] Decompress(byte[] data)
        {
            byte[] buffer1;
            try
            {
                MemoryStream stream1 = new MemoryStream(data);
                GZipStream stream2 = new GZipStream(stream1, CompressionMode.Decompress, true);
                MemoryStream stream3 = new MemoryStream();
                // The decompressed size is not known in advance, so the data is read in 4096-byte
                // chunks until Read returns 0.
                byte[] buffer2 = new byte[0x1000];
                while (true)
                {
                    int num1 = stream2.Read(buffer2, 0, buffer2.Length);
                    if (num1 <= 0)
                    {
                        break;
                    }
                    stream3.Write(buffer2, 0, num1);
                }
                stream2.Close();
                stream1.Close();
                stream3.Position = 0L;
                buffer1 = stream3.ToArray();
                stream3.Close();
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
            return buffer1;
        }

        /// <summary>
        /// Reverses CompressString by decoding Base64, then GZip, then UTF-8. Invalid Base64 throws
        /// here, since this method has no handler.
        /// </summary>
        public static string DecompressString(string str)
        {
            byte[] buffer1 = Convert.FromBase64String(str);
            byte[] buffer2 = Decompress(buffer1);
            return Encoding.GetEncoding("UTF-8").GetString(buffer2);
        }

        public static byte[] DecompressStringToBytes(string str)
        {
            byte[] buffer1 = Convert.FromBase64String(str);
            return Decompress(buffer1);
        }

        /// <summary>
        /// Identifies the block by its code alone and sends no element list.
        /// </summary>
        public static bool DelBlockElements(string blockCode)
        {
            StringBuilder builder1 = new StringBuilder();
            builder1.AppendFormat("fun name=DelBlockElements", new object[0]);
            builder1.AppendFormat(" userName={0}", GetUserID());
            builder1.AppendFormat(" day={0}", GetCurrentDay());
            builder1.AppendFormat(" blockCode={0}", blockCode);
            return ExecFun(builder1.ToString());
        }

        /// <summary>
        /// Sends every command whose reply is a boolean. An exception is logged as two entries, the
        /// message and then the stack trace, and reported as false, so a failure looks the same as
        /// the service answering false.
        /// </summary>
        private static bool ExecFun(string cmd)
        {
            try
            {
                return Requestor.GetObject<bool>(cmd, "Index");
            }
            catch (Exception exception)
            {
                LogWriter.Write("板块管理", exception.Message, LogScope.log);
                LogWriter.Write("板块管理", exception.StackTrace, LogScope.log);
                return false;
            }
        }

        /// <summary>
        /// The reply is expected to be compressed. If the request or its decoding fails, an empty
        /// string is returned, so an empty result can mean either no data or a failure.
        /// </summary>
        public static string GetBlocksElementCds(string blockCodes)
        {
            StringBuilder builder1 = new StringBuilder();
            builder1.AppendFormat("fun name=GetBlocksElementCds", new object[0]);
            builder1.AppendFormat(" userName={0}", GetUserID());
            builder1.AppendFormat(" day={0}", GetCurrentDay());
            builder1.AppendFormat(" blockCodes={0}", blockCodes);
            try
            {
                return DecompressString(Requestor.GetObject<string>(builder1.ToString(), "Index"));
            }
            catch (Exception exception)
            {
                LogWriter.Write("板块管理", exception.Message, LogScope.log);
                LogWriter.Write("板块管理", exception.StackTrace, LogScope.log);
                return "";
            }
        }

        /// <summary>
        /// Uses the same request and decoding pattern as GetBlocksElementCds under a different
        /// function name.
        /// </summary>
        private static string GetBlocksInfo(string blockCodes)
        {
            StringBuilder builder1 = new StringBuilder();
            builder1.AppendFormat("fun name=GetBlocksInfo", new object[0]);
            builder1.AppendFormat(" userName={0}", GetUserID());
            builder1.AppendFormat(" day={0}", GetCurrentDay());
            builder1.AppendFormat(" blockCodes={0}", blockCodes);
            try
            {
                return DecompressString(Requestor.GetObject<string>(builder1.ToString(), "Index"));
            }
            catch (Exception exception)
            {
                LogWriter.Write("板块管理", exception.Message, LogScope.log);
                LogWriter.Write("板块管理", exception.StackTrace, LogScope.log);
                return "";
            }
        }

        public static string GetCurrentDay()
        {
            // Uses the local clock, with the month and day zero-padded.
            return DateTime.Now.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Unlike the block queries, this returns the reply exactly as received, without
        /// decompression.
        /// </summary>
        private static string GetUserBlock()
        {
            StringBuilder builder1 = new StringBuilder();
            builder1.AppendFormat("fun name=GetUserBlock", new object[0]);
            builder1.AppendFormat(" userName={0}", GetUserID());
            builder1.AppendFormat(" day={0}", GetCurrentDay());
            try
            {
                return Requestor.GetObject<string>(builder1.ToString(), "Index");
            }
            catch (Exception exception)
            {
                LogWriter.Write("板块管理", exception.Message, LogScope.log);
                LogWriter.Write("板块管理", exception.StackTrace, LogScope.log);
                return "";
            }
        }

        public static string GetUserID()
        {
            return Authentication.UserID;
        }

        /// <summary>
        /// Like GetUserBlock, this passes the reply through undecoded.
        /// </summary>
        private static string GetSystemBlock()
        {
            StringBuilder builder1 = new StringBuilder();
            builder1.AppendFormat("fun name=GetSystemBlock", new object[0]);
            builder1.AppendFormat(" userName={0}", GetUserID());
            builder1.AppendFormat(" day={0}", GetCurrentDay());
            try
            {
                return Requestor.GetObject<string>(builder1.ToString(), "Index");
            }
            catch (Exception exception)
            {
                LogWriter.Write("板块管理", exception.Message, LogScope.log);
                LogWriter.Write("板块管理", exception.StackTrace, LogScope.log);
                return "";
            }
        }

        /// <summary>
        /// Builds the same message as AddBlockElements under a different function name, and
        /// encoding failures reach the caller in the same way.
        /// </summary>
        public static bool UpdBlockElements(string blockCode, string stockCds)
        {
            StringBuilder builder1 = new StringBuilder();
            builder1.AppendFormat("fun name=UpdBlockElements", new object[0]);
            builder1.AppendFormat(" userName={0}", GetUserID());
            builder1.AppendFormat(" day={0}", GetCurrentDay());
            builder1.AppendFormat(" blockCode={0}", blockCode);
            builder1.AppendFormat(" elements={0}", CompressString(stockCds));
            return ExecFun(builder1.ToString());
        }

        /// <summary>
        /// Repeats ExecFun's handling inline, so a failure is still logged and returned as false.
        /// </summary>
        public static bool UpLoadUserBlock(string content)
        {
            StringBuilder builder1 = new StringBuilder();
            builder1.AppendFormat("fun name=UpLoadUserBlock", new object[0]);
            builder1.AppendFormat(" userName={0}", GetUserID());
            builder1.AppendFormat(" day={0}", GetCurrentDay());
            // The content is inserted exactly as given, without the compression used for element
            // lists, so it is sent unchanged.
            builder1.AppendFormat(" content={0}", content);
            try
            {
                return Requestor.GetObject<bool>(builder1.ToString(), "Index");
            }
            catch (Exception exception)
            {
                LogWriter.Write("板块管理", exception.Message, LogScope.log);
                LogWriter.Write("板块管理", exception.StackTrace, LogScope.log);
                return false;
            }
        }
    }
}
