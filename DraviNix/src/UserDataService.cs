/*
 * Answers "GetUserInfo" requests from client processes by asking the login service for that user's
 * auth data and sending it back. On request, DownLoadUserData also makes sure there is a folder
 * for each ObjectTypeEnum value under the user's login folder. For UserBlock, it starts a custom
 * block download through the ServerUserDataSync handler. The static UserID must be set before
 * downloading, because the paths are built from it. The constructor subscribes to SeverCallBack
 * messages, and the finalizer removes that handler again.
 */
using System;
using LanraVel;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace DraviNix
{
    public class UserDataService
    {       
        /// <summary>
        /// Static and rewritten on every DownLoadCustomInfoCfg call, so it holds the path of the
        /// last call, shared by all instances.
        /// </summary>
        private static string userBaseDir = string.Empty;

        public static string UserID = "";

        private DirectoryInfo dir = PublicPath.Instance.HostDir;

        public UserDataService()
        {
            SeverCallBack.GetInstance().MessageReceived +=new SeverCallBack.MessageReceivedHandler(UserDataMessageReceived);
        }

        ~UserDataService()
        {
            SeverCallBack.GetInstance().MessageReceived -= new SeverCallBack.MessageReceivedHandler(UserDataMessageReceived);
        }

        private string GetUserInfo(string userName)
        {
            string userInfo = string.Empty;
            // The fixed arguments fill the auth request's other fields; only the user name varies.
            AuthEntity entity = new AuthEntity(userName, string.Empty, "000000000000000000", "GetUserInfo");
            entity.Ip = "203.0.113.66";
            entity.VersionID =  ServerLoginService.GetDisplayVersion();
            try
            {
                userInfo = SeverCallBack.GetInstance().LoginService.DataQuery.QueryUserAuth(entity).ToString();
                LogWriter.Write("数据进程",string.Format("dataQuery.QueryUserAuth获取用户数据数据\r\n{0}",userInfo),LogScope.Error);
            }
            catch (Exception ex)
            {
                // On failure the client receives "99" instead of user data.
                userInfo = "99";
                LogWriter.Write("数据进程", string.Format("dataQuery.QueryUserAuth获取用户数据数据异常\r\n{0}", ex.ToString()), LogScope.Error);
            }
            return userInfo;
        }

        private void UserDataMessageReceived(ProcessMessage db)
        {
            // Both sides are upper-cased, so any casing matches; other request types are ignored
            // here.
            if (db.RequestType.ToUpper() == "GetUserInfo".ToUpper())
            {
                ProcessMessage message = db.Response();
                // Surrounding whitespace and line breaks are trimmed, so " abc\r\n" is looked up
                // as "abc".
                string userName = db.RequestString.Trim();

                LogWriter.Write("数据进程", string.Format("收到EmStart获取用户数据信息消息，用户名为{0}", userName), LogScope.Error);

                string bcl = GetUserInfo(userName);

                LogWriter.Write("数据进程", string.Format("获取的用户信息为{0}", bcl), LogScope.Error);

                message.RequestString = bcl;
                SeverCallBack.GetInstance().Send(message);

                LogWriter.Write("数据进程", string.Format("完成登录，并向客户端发送用户信息"), LogScope.Error);
            }
        }

        /// <summary>
        /// Does nothing offline; runs every ObjectTypeEnum step and swallows any exception, so one
        /// failure stops the remaining types silently.
        /// </summary>
        public void DownLoadUserData(string userID)
        {
            if (PublicPath.OffLine)
            {
                return;
            }
            
            try
            {
                // Steps run in the enum's declared order, one per defined value.
                foreach (int type in Enum.GetValues(typeof(ObjectTypeEnum)))
                {
                    DownLoadCustomInfoCfg(userID, (ObjectTypeEnum)type);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 下载数据
        /// </summary>
        private void DownLoadCustomInfoCfg(string userID, ObjectTypeEnum type)
        {
            // Uses the static UserID, not the userID argument, to build the path.
            userBaseDir = string.Format("{0}{1}{2}", dir.Parent.FullName, "\\user\\login\\", UserID);
            string typeDir = string.Format("{0}\\{1}\\", userBaseDir, type.ToString());
            if (!Directory.Exists(typeDir))
            {
                LogWriter.Write("数据进程", string.Format("创建目录，目录：{0}。", typeDir), LogScope.Debug);
                Directory.CreateDirectory(typeDir);
            }

            if (type == ObjectTypeEnum.UserBlock)
            {
                ProcessMessage pm = new ProcessMessage();
                pm.RequestType = "USERDATAOPTIONS";
                // Only UserBlock is fetched, by a synthetic download request through the sync
                // handler.
                pm.RequestString = "UserBlock\r\n2\r\n";

                // The handler runs synchronously on this thread and sends its own reply, so the
                // download has finished when this call returns.
                SeverCallBack.GetInstance().UserDataSync.ServerUserDataSync_MessageReceived(pm);
            }
        }

    }

}
