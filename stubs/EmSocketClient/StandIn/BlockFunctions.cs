// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// The block functions of the index service (TorroVan ServiceQueryHelper, group "Index"), kept per user under
// <data>/userdata/<userName>/blocks/:
//   fun name=AddBlockElements userName=u day=d blockCode=b elements=<gzip+base64>   members added (by code), reply true
//   fun name=UpdBlockElements userName=u day=d blockCode=b elements=<gzip+base64>   members replaced, reply true
//   fun name=DelBlockElements userName=u day=d blockCode=b                          block removed, reply true (false: none)
//   fun name=GetBlocksElementCds userName=u day=d blockCodes=b1,b2                  <gzip+base64> of "b1}member}...~b2}...~"
//   fun name=UpLoadUserBlock userName=u day=d content=c                             the user's block tree kept, reply true
// Members are "code$..." records ended by "}" (or codes joined by "~"); a member is known by its code.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using ZenraBex;

namespace EmSocketClient.StandIn
{
    internal static class BlockFunctions
    {
        private static readonly object Lock = new object();

        /// <summary>Answers a block function: its value type and values; false when name is no block function.</summary>
        public static bool TryAnswer(Dictionary<string, string> args, out DataType type, out List<object> values)
        {
            type = DataType.Bool;
            values = null;
            string name = args["name"];
            string user, block;
            switch (name.ToLowerInvariant())
            {
                case "addblockelements":
                case "updblockelements":
                    user = Arg(args, "userName");
                    block = Arg(args, "blockCode");
                    List<string> members = Members(Gunzip(Arg(args, "elements")));
                    lock (Lock)
                    {
                        if (name.Equals("addblockelements", StringComparison.OrdinalIgnoreCase))
                        {
                            List<string> stored = Members(Read(user, block));
                            members = stored.Concat(members.Where(m => !stored.Any(s => Code(s) == Code(m)))).ToList();
                        }
                        Write(user, block, string.Concat(members.Select(m => m + "}")));
                    }
                    values = new List<object> { true };
                    return true;
                case "delblockelements":
                    string file = BlockFile(Arg(args, "userName"), Arg(args, "blockCode"));
                    lock (Lock)
                    {
                        values = new List<object> { File.Exists(file) };
                        if (File.Exists(file))
                            File.Delete(file);
                    }
                    return true;
                case "getblockselementcds":
                    user = Arg(args, "userName");
                    StringBuilder sb = new StringBuilder();
                    lock (Lock)
                    {
                        foreach (string code in Arg(args, "blockCodes").Split(new[] { ',', '~', '$' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string stored = Read(user, code);
                            if (stored != null)
                                sb.Append(code).Append('}').Append(stored).Append('~');
                        }
                    }
                    type = DataType.String;
                    values = new List<object> { Gzip(sb.ToString()) };
                    return true;
                case "uploaduserblock":
                    user = Arg(args, "userName");
                    lock (Lock)
                    {
                        string path = Path.Combine(UserDir(user), "UserBlocks.txt");
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        File.WriteAllText(path, Arg(args, "content"), Encoding.UTF8);
                    }
                    values = new List<object> { true };
                    return true;
                default:
                    return false;
            }
        }

        private static string Arg(Dictionary<string, string> args, string key)
        {
            string value;
            if (!args.TryGetValue(key, out value) || string.IsNullOrEmpty(value))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "板块函数缺少参数: " + key);
            return value;
        }

        private static List<string> Members(string text)
        {
            return (text ?? string.Empty).Split(new[] { '}', '~' }, StringSplitOptions.RemoveEmptyEntries).Select(m => m.Trim()).Where(m => m.Length > 0).ToList();
        }

        private static string Code(string member)
        {
            int dollar = member.IndexOf('$');
            return dollar < 0 ? member : member.Substring(0, dollar);
        }

        private static string UserDir(string user)
        {
            return StubData.PathOf("userdata", Safe(user));
        }

        private static string BlockFile(string user, string block)
        {
            return Path.Combine(UserDir(user), "blocks", Safe(block) + ".txt");
        }

        private static string Read(string user, string block)
        {
            string file = BlockFile(user, block);
            return File.Exists(file) ? File.ReadAllText(file, Encoding.UTF8) : null;
        }

        private static void Write(string user, string block, string text)
        {
            string file = BlockFile(user, block);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text, Encoding.UTF8);
        }

        /// <summary>A name usable as one file name (no folders).</summary>
        private static string Safe(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name.Replace("..", "_");
        }

        private static string Gunzip(string base64)
        {
            byte[] data;
            try
            {
                data = Convert.FromBase64String(base64);
            }
            catch (FormatException)
            {
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "板块成分不是压缩的Base64文本");
            }
            using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (MemoryStream ms = new MemoryStream())
            {
                zip.CopyTo(ms);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private static string Gzip(string text)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    zip.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
