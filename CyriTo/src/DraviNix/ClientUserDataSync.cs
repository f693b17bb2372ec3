using System;
using System.Collections.Generic;

namespace DraviNix
{
    /// <summary>
    /// 用户数据同步：USERDATAOPTIONS "类型\r\n同步方式\r\n内容"(同步方式 0合并 1上传 2下载)，应答以UserDataSyncCompleted返回
    /// </summary>
    public class ClientUserDataSync
    {
        public delegate void UserDataSyncCompletedHandler(string response);

        private const string Separater = "\r\n";
        private bool isUpdateResult;
        private readonly Dictionary<string, object> commands = new Dictionary<string, object>();

        /// <summary>同步完成，参数为应答内容</summary>
        public event UserDataSyncCompletedHandler UserDataSyncCompleted;

        /// <summary>本地用户数据有改动：设为true时请数据进程上传改动(USERDATAOPTIONS2)</summary>
        public bool IsUpdateResult
        {
            get { return isUpdateResult; }
            set
            {
                isUpdateResult = value;
                if (value)
                {
                    ProcessMessage message = new ProcessMessage();
                    message.RequestType = "USERDATAOPTIONS2";
                    ClientCallBack.GetInstance().Send(message);
                    foreach (string typeId in Registered())
                    {
                        // 本地还没有可上传内容的类型(其GetCommand失败)不上传，其余照常上传
                        try { Sync(typeId, "1", string.Empty); }
                        catch (System.Reflection.TargetInvocationException) { }
                    }
                }
            }
        }

        /// <summary>
        /// 登记一类用户数据的同步类(有 string GetCommand() 与 bool SetCommand(string))：上传时内容取自GetCommand，
        /// 下载/合并的应答内容交给SetCommand写回本地，完成事件的参数即为类型名
        /// </summary>
        public void Register(string typeId, object command)
        {
            lock (commands)
            {
                commands[typeId] = command;
            }
        }

        private string[] Registered()
        {
            lock (commands)
            {
                return new List<string>(commands.Keys).ToArray();
            }
        }

        private object Command(string typeId)
        {
            object command;
            lock (commands)
            {
                return commands.TryGetValue(typeId, out command) ? command : null;
            }
        }

        /// <summary>请求同步一类用户数据</summary>
        public void Sync(string typeId, string syncType, string content)
        {
            object command = Command(typeId);
            if (command != null && syncType != "2" && string.IsNullOrEmpty(content))
            {
                content = (string)command.GetType().GetMethod("GetCommand").Invoke(command, null);
            }
            ProcessMessage message = new ProcessMessage();
            message.RequestType = "USERDATAOPTIONS";
            message.RequestString = typeId + Separater + syncType + Separater + content;
            ClientCallBack.GetInstance().Send(message);
        }

        internal bool Receive(ProcessMessage message)
        {
            if (message.RequestType.ToUpper() != "USERDATAOPTIONS")
            {
                return false;
            }
            isUpdateResult = false;
            string response = message.RequestString;
            string[] parts = response.Split(new string[] { Separater }, 3, StringSplitOptions.None);
            object command = parts.Length == 3 && parts[1] != "1" ? Command(parts[0]) : null;
            if (command != null)
            {
                command.GetType().GetMethod("SetCommand").Invoke(command, new object[] { parts[2] });
                response = parts[0];
            }
            UserDataSyncCompletedHandler handler = UserDataSyncCompleted;
            if (handler != null)
            {
                handler(response);
            }
            return true;
        }
    }
}
