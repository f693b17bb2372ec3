// Stand-in for the product's data-server transport (EmSocketClient), which cannot be had here.
// User data kept by the server, under <data>/userdata/<user id>/: the five-field sync commands of
// DataQuery.QueryUserInfo and the objects of DataQuery.OperateUserData.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LanraVel;

namespace EmSocketClient.StandIn
{
    internal static class UserDataStore
    {
        private static readonly object Lock = new object();

        /// <summary>
        /// "RequestID\r\nUserID\r\nServiceName\r\nSyncType\r\nCommand". SyncType 1 stores Command (reply "true"),
        /// 2 returns the stored text (reply type 0 "false" when nothing is stored), 3 merges the client's
        /// lines into the stored ones and returns the result. Service UserDataUpdateRecordService returns
        /// the version tag of the data named by Command (a new tag after each store). Reply: same five fields.
        /// </summary>
        public static string Sync(string request)
        {
            string[] f = request.Split(new[] { "\r\n" }, 5, StringSplitOptions.None);
            if (f.Length < 5 || string.IsNullOrEmpty(f[1]) || string.IsNullOrEmpty(f[2]))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "用户数据请求格式错误");
            string requestId = f[0], userId = f[1], service = f[2], syncType = f[3], command = f[4];
            string replyType = syncType, replyText;
            lock (Lock)
            {
                if (service == "UserDataUpdateRecordService")
                {
                    replyText = Read(userId, command + ".ver") ?? string.Empty;
                }
                else
                {
                    string stored = Read(userId, service + ".txt");
                    switch (syncType)
                    {
                        case "1":
                            Write(userId, service, command);
                            replyText = "true";
                            break;
                        case "2":
                            if (stored == null) { replyType = "0"; replyText = "false"; }
                            else replyText = stored;
                            break;
                        case "3":
                            replyText = Merge(stored, command);
                            Write(userId, service, replyText);
                            break;
                        default:
                            throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "不支持的同步类型: " + syncType);
                    }
                }
            }
            return string.Join("\r\n", requestId, userId, service, replyType, replyText);
        }

        /// <summary>
        /// Stores UserDataObject under (UserId, ObjectType, Id) when it is given (reply body true), else
        /// returns what is stored there (null when nothing is).
        /// </summary>
        public static MessageEntity Operate(UserDataInfo info)
        {
            if (string.IsNullOrEmpty(info.UserId))
                throw new StandInException(EmErrorType.ENT_CONDITION_ERROR, "缺少用户ID");
            string file = Path.Combine(UserDir(info.UserId), "objects", Safe(info.ObjectType + "_" + (info.Id ?? "")) + ".bin");
            MessageEntity reply = new MessageEntity();
            reply.SysDateTime = DateTime.Now;
            lock (Lock)
            {
                if (info.UserDataObject != null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllBytes(file, Wire.Serialize(info.UserDataObject));
                    reply.MsgBody = true;
                }
                else
                {
                    reply.MsgBody = File.Exists(file) ? Wire.Deserialize(File.ReadAllBytes(file)) : null;
                }
            }
            return reply;
        }

        /// <summary>Stored lines followed by the client's lines that are not stored yet.</summary>
        private static string Merge(string stored, string incoming)
        {
            List<string> lines = (stored ?? string.Empty).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (string line in (incoming ?? string.Empty).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!lines.Contains(line))
                    lines.Add(line);
            }
            return string.Join("\r\n", lines);
        }

        private static void Write(string userId, string service, string text)
        {
            File.WriteAllText(Path.Combine(UserDir(userId), Safe(service) + ".txt"), text, Encoding.UTF8);
            File.WriteAllText(Path.Combine(UserDir(userId), Safe(service) + ".ver"), Guid.NewGuid().ToString("N"), Encoding.UTF8);
        }

        private static string Read(string userId, string file)
        {
            string path = Path.Combine(UserDir(userId), Safe(file));
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null;
        }

        private static string UserDir(string userId)
        {
            string dir = StubData.PathOf("userdata", Safe(userId));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A name usable as one file name (no folders).</summary>
        private static string Safe(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name.Replace("..", "_");
        }
    }
}
