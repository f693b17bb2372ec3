/*
 * Echoes test traffic back to its sender. When constructed it subscribes to the shared
 * SeverCallBack message event. For any request type containing TestListenData (case-insensitive),
 * it sends a response carrying the original request string and the server's receive time.
 */
using System;
using System.Management;
using LanraVel;

namespace DraviNix
{
    /// <summary>
    /// 测试用
    /// </summary>
    public class ServerTestService
    {
        public ServerTestService()
        {
            SeverCallBack.GetInstance().MessageReceived += new SeverCallBack.MessageReceivedHandler(MessageReceived);
        }

        ~ServerTestService()
        {
            SeverCallBack.GetInstance().MessageReceived -= new SeverCallBack.MessageReceivedHandler(MessageReceived);
        }


        private void MessageReceived(ProcessMessage db)
        {
            if (db.RequestType.ToUpper().Contains("TestListenData".ToUpper()))
            {
                string dateString = "服务端接收到得时间:" + DateTime.Now + " " + DateTime.Now.Millisecond + "=";
                // The request type must contain a '+'; the text after the first '+' (up to any
                // second '+') is sent back ahead of the timestamp.
                string[] requestStrings = db.RequestType.Split('+');

                ProcessMessage message = db.Response();
                message.RequestString = db.RequestString;
                message.RequestType = "TestListenData+"+requestStrings[1] + dateString;
                SeverCallBack.GetInstance().Send(message);
            }
        }
    }
}
