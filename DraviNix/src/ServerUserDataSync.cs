/*
 * Serves user-data sync requests that arrive through the shared SeverCallBack message event. A
 * USERDATAOPTIONS request is parsed into type, sync type and content. Most types are forwarded to
 * the server as a generic query, while the UserBlock type syncs the custom-block files under the
 * user's CustomBlock folder. An upload packs the local block files into one header-plus-lines
 * text, a download rewrites those files from the same format, and a successful download or merge
 * is broadcast to every client. Per-service state lives on disk: a ModifyState flag file marks
 * pending local changes, and UserInfoSyncState.txt records the last server GUID so unchanged data
 * is not pulled again.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using LanraVel;
using System.Management;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using DraviNix.Command;
using DorsaTec;

namespace DraviNix
{
    public class ServerUserDataSync
    {
        /// <summary>
        /// Shared by all instances, and every user path below is built from it. When it is empty,
        /// IsModify and CanAutoUpdateUserInfo return false and SetModify does nothing.
        /// </summary>
        public static string UserId = "";

        /// <summary>
        /// SEPARATER_1 ends each line inside a block file, and SEPARATER_5 and SEPARATER_6 split
        /// the upload header. SEPARATER_8 separates the fields of request and reply strings and the
        /// entries of the sync state file.
        /// </summary>
        public const string SEPARATER_1 = "}";
        public const string SEPARATER_2 = "$";
        public const string SEPARATER_3 = "~";
        public const string SEPARATER_4 = "\t\n";
        public const string SEPARATER_5 = ",";
        public const string SEPARATER_6 = "|";
        public const string SEPARATER_7 = ";";
        public const string SEPARATER_8 = "\r\n";


        public const string DescBlockDetailTotal = "BlockDetailTotal";
        public const string DescBlockDetailTotalIndex = "BlockDetailTotalIndex";
        public const string USER_BLOCK_TREE_FILENAME = "UserBlocks.dat";

        //用户board表块内容发生变化
        public const string USER_BLOCK_CHANGE_MESSAGE = "true|";

        /// <summary>
        /// Written as the tree file whenever UpdateLocalUserBlockInfo recreates the block folder.
        /// </summary>
        public const string DEFAULT_USER_BLOCK = "0.U$我的自选股$-100.U$0$$AStock$0$1}";


        public delegate void UserBlockDataRefreshEventHandle();


        /// <summary>
        /// Backing delegate for UserBlockDataRefreshEvent; it is raised once, after
        /// UpdateLocalUserBlockInfo has written all received files.
        /// </summary>
        private UserBlockDataRefreshEventHandle  userBlockDataRefresh;

        /// <summary>
        /// The add and remove accessors are marked Synchronized, so they lock on this instance and
        /// concurrent subscribers don't lose each other's handlers.
        /// </summary>
        public event UserBlockDataRefreshEventHandle UserBlockDataRefreshEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                userBlockDataRefresh += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                userBlockDataRefresh -= value;
            }
        }

        /// <summary>
        /// userBlockDir and userBlockTreeFile are rebuilt from userDir and UserId at the start of
        /// both block methods, so a change to UserId takes effect on the next call.
        /// </summary>
        private string userDir = string.Empty;
        private string userBlockDir = string.Empty;
        private string userBlockTreeFile = string.Empty;
        private Dictionary<string, bool> isModifyDics = new Dictionary<string, bool>();

        /// <summary>
        /// Captured when the instance is created; the flag and state file paths hang off its parent
        /// folder.
        /// </summary>
        private DirectoryInfo dir = PublicPath.Instance.HostDir;

        public Dictionary<string, bool> IsModifyDics {
            get { return isModifyDics; }
            set { isModifyDics = value; }
        }

        public ServerUserDataSync()
        {
            SeverCallBack.GetInstance().MessageReceived += new SeverCallBack.MessageReceivedHandler(ServerUserDataSync_MessageReceived);
            
            DirectoryInfo dir = PublicPath.Instance.HostDir;

            userDir = string.Format("{0}{1}", dir.Parent.FullName, "\\user\\login\\");
        }

        /// <summary>
        /// Dispatches on the upper-cased request type. Any exception, including one from a
        /// malformed request string, is logged and swallowed, so no reply is sent when parsing
        /// fails.
        /// </summary>
        public void ServerUserDataSync_MessageReceived(ProcessMessage db)
        {
            try
            {
                if (db.RequestType.ToUpper() == "USERDATAOPTIONS")
                {
                    string tpyeId, syncType, content;

                    // The request string is type, sync type and content joined by CRLF. Example:
                    // "UserBlock\r\n1\r\n" gives index1 9 and index2 12, so the parts are
                    // "UserBlock", "1" and the empty string.
                    string temp = db.RequestString;
                    int index1 = temp.IndexOf(SEPARATER_8, 0); ;
                    int index2 = temp.IndexOf(SEPARATER_8, temp.IndexOf(SEPARATER_8, 0) + 1);
                    string[] requestStrings = new string[3];
                    
                    requestStrings[0] = temp.Substring(0, index1);
                    requestStrings[1] = temp.Substring(index1 + 2, index2 - index1 - 2);
                    requestStrings[2] = temp.Substring(index2 + 2);

                    tpyeId = requestStrings[0];
                    syncType = requestStrings[1];
                    content = requestStrings[2];

                    // 用户自定义板块需特殊处理
                    if (tpyeId == "UserBlock")
                    {
                        // Block sync ignores the content part and reads or writes the local files
                        // instead.
                        DealUserBlock(db, syncType);
                        return;
                    }
                    // All other types are passed to the server as they are.
                    DealUserData(db, tpyeId, syncType, content);
                }
                else if (db.RequestType.ToUpper() == "CHECKUSERBLOCKCHANGE")
                {
                    // The reply always reports a change, whatever the local state.
                    ProcessMessage message = db.Response();
                    message.RequestType = "CHECKUSERBLOCKCHANGE";
                    message.RequestString = USER_BLOCK_CHANGE_MESSAGE;
                    SeverCallBack.GetInstance().Send(message);
                }
                else if (db.RequestType.ToUpper() == "USERDATAOPTIONS2")
                {
                    // A pending local change (flag file present) triggers an upload: the handler
                    // re-enters itself with a built UserBlock request of sync type 1, which
                    // replies through that message. Without a flag this branch sends nothing.
                    if (SeverCallBack.GetInstance().UserDataSync.IsModify("MyStockService"))
                    {
                        ProcessMessage message = db.Response();
                        message.RequestType = "USERDATAOPTIONS";
                        message.RequestString = "UserBlock\r\n1\r\n";
                        SeverCallBack.GetInstance().UserDataSync.ServerUserDataSync_MessageReceived(message);
                    }
                }
            }
            catch (Exception e)
            {
                LogWriter.Write("DraviNix", string.Format("收到的信息解析：失败\r\n错误：{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Error);
            }
        }

        #region local user block info

        private string GetLocalUserBlockInfo()
        {
            userBlockDir = string.Format("{0}{1}{2}", userDir, UserId, "\\CustomBlock\\");
            userBlockTreeFile = string.Format("{0}{1}", userBlockDir, USER_BLOCK_TREE_FILENAME);

            if (!File.Exists(userBlockTreeFile))
            {
                return "";
            }

            string fileContent = "";
            string linecontent = "";
            string[] lineCharacters;

            int startIndex = 2;
            StringBuilder blockInfo = new StringBuilder();
            StringBuilder blockContent = new StringBuilder();

            DirectoryInfo enritytyDir = null;

            try
            {
                fileContent = File.ReadAllText(userBlockTreeFile);

                if (fileContent == "")
                {
                    return "";
                }

                // RemoveEmptyEntries drops the empty piece after the final '}', so the line count
                // matches the actual entries.
                lineCharacters = fileContent.Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (lineCharacters == null || lineCharacters.Length == 0)
                {
                    return "";
                }

                blockInfo.Append(USER_BLOCK_TREE_FILENAME);
                blockInfo.Append(SEPARATER_5);
                blockInfo.Append(startIndex);
                blockInfo.Append(SEPARATER_5);

                foreach (string line in lineCharacters)
                {
                    blockContent.Append(Environment.NewLine);
                    blockContent.Append(line);
                    startIndex++;
                }

                // startIndex now points one past the last line added, so the range end is
                // startIndex - 1.
                blockInfo.Append(startIndex - 1);
                blockInfo.Append(SEPARATER_6);

                enritytyDir = new DirectoryInfo(userBlockDir);

                foreach (FileInfo file in enritytyDir.GetFiles())
                {
                    // Only .U files whose name appears somewhere in the tree text are packed.
                    if (file.Name.EndsWith(".U") && fileContent.Contains(file.Name))
                    {
                        linecontent = File.ReadAllText(file.FullName);

                        if (fileContent == "")
                        {
                            continue;
                        }

                        lineCharacters = linecontent.Split(SEPARATER_1.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        if (lineCharacters == null || lineCharacters.Length == 0)
                        {
                            continue;
                        }

                        blockInfo.Append(file.Name);
                        blockInfo.Append(SEPARATER_5);
                        blockInfo.Append(startIndex);
                        blockInfo.Append(SEPARATER_5);

                        foreach (string line in lineCharacters)
                        {
                            blockContent.Append(Environment.NewLine);
                            blockContent.Append(line);
                            startIndex++;
                        }

                        blockInfo.Append(startIndex - 1);
                        blockInfo.Append(SEPARATER_6);
                    }
                }

                // Header and body are joined with no separator; the body starts with a newline,
                // which puts the header on its own line.
                return string.Format("{0}{1}", blockInfo.ToString(), blockContent.ToString());
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("上传用户自定义板块数据，获取用户自定义板块的信息失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.Error);
                return "";
            }
            finally
            {
                linecontent = null;
                fileContent = null;
                lineCharacters = null;
                blockInfo = null;
                blockContent = null;
                enritytyDir = null;
            }
        }

        /// <summary>
        /// Rebuilds the block folder from text in the GetLocalUserBlockInfo format. The first line
        /// is the header, and each entry's line range is copied into the named file, with each line
        /// followed by '}'. Returns false on empty input, a missing header or any failure. Returns
        /// true once all entries are processed, even if some were skipped.
        /// </summary>
        private bool UpdateLocalUserBlockInfo(string userId, string userBlockContent)
        {
            userBlockDir = string.Format("{0}{1}{2}", userDir, UserId, "\\CustomBlock\\");
            userBlockTreeFile = string.Format("{0}{1}", userBlockDir, USER_BLOCK_TREE_FILENAME);

            // A reply of just CRLF carries no header, so the folder is left as it is.
            if (userBlockContent == "" || userBlockContent == SEPARATER_8)
            {
                return false;
            }
            string[] lineCharacters = null;
            string fileline = "";
            string fileLine = "";
            string[] mutipleBlock = null;
            string fileName = "";

            int startIndex = 0, endIndex = 0, firstFlagIndex = 0, secFlagIndex = 0, offset = 0;
            string fileFullPath = "";

            StringBuilder fileContent = null;

            try
            {
                // Splits on '\r' and '\n' separately with empty entries removed, so blank lines
                // vanish and header line numbers count non-empty lines only. The header itself is
                // lineCharacters[0].
                lineCharacters = userBlockContent.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (lineCharacters == null || lineCharacters.Length == 0)
                {
                    return false;
                }

                fileline = lineCharacters[0];
                if (fileline == "")
                {
                    return false;
                }

                // Each header entry is name,first,last, and entries are separated by '|'.
                mutipleBlock = fileline.Split(SEPARATER_6.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (mutipleBlock == null || mutipleBlock.Length == 0)
                {
                    return false;
                }
                try
                {

                    #region 删除文件夹全部内容并新建文件夹
                    // The whole folder is wiped and recreated before writing, so local files not
                    // listed in the header are lost; if the folder did not exist it is created
                    // with the default tree.
                    if (Directory.Exists(userBlockDir))
                    {
                        Directory.Delete(userBlockDir, true);
                        Directory.CreateDirectory(userBlockDir);

                        if (!File.Exists(userBlockTreeFile))
                        {
                            File.WriteAllText(userBlockTreeFile, DEFAULT_USER_BLOCK);
                        }
                    }
                    else
                    {
                        Directory.CreateDirectory(userBlockDir);
                        File.WriteAllText(userBlockTreeFile, DEFAULT_USER_BLOCK);
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    LogWriter.Write("数据进程", string.Format("上传用户自定义板块数据，获取用户自定义板块的信息失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.Error);
                }


                // Malformed entries, unparsable numbers and ranges whose last line is below the
                // first are skipped without affecting the others. Example: "X.U,4,5" copies
                // lineCharacters[3] and [4] into X.U as "line4}line5}".
                foreach (string words in mutipleBlock)
                {
                    fileName = "";
                    startIndex = 0;
                    endIndex = 0;

                    firstFlagIndex = words.IndexOf(SEPARATER_5);
                    if (firstFlagIndex != -1)
                    {
                        fileName = words.Substring(0, firstFlagIndex);

                        offset = firstFlagIndex + SEPARATER_5.Length;
                        secFlagIndex = words.IndexOf(SEPARATER_5, firstFlagIndex + SEPARATER_5.Length);
                        if (secFlagIndex != -1)
                        {
                            if (!int.TryParse(words.Substring(offset, secFlagIndex - offset), out startIndex))
                            {
                                continue;
                            }
                            offset = secFlagIndex + SEPARATER_5.Length;
                            if (int.TryParse(words.Substring(offset), out endIndex))
                            {
                                if (endIndex >= startIndex)
                                {
                                    fileContent = null;
                                    fileContent = new StringBuilder();

                                    for (int i = startIndex; i <= endIndex; i++)
                                    {
                                        //有行删除过， 其行号是按照服务端生成的行号来的，所以实际的行号会小于服务端行号, 尾部添加不会有问题
                                        if (lineCharacters.Length < i) break;
                                        fileLine = lineCharacters[i - 1];
                                        fileContent.Append(fileLine);
                                        fileContent.Append(SEPARATER_1);
                                    }

                                    // The tree file name is matched case-insensitively and always
                                    // goes to UserBlocks.dat in this folder.
                                    if (fileName.ToLower() == USER_BLOCK_TREE_FILENAME.ToLower())
                                    {
                                        fileFullPath = userBlockTreeFile;
                                    }
                                    else
                                    {
                                        fileFullPath = string.Format("{0}{1}", userBlockDir, fileName);
                                    }

                                    // Names that resolve outside the block folder, such as through
                                    // "..\", are skipped, so every write stays inside it.
                                    if (!IsPathInsideDirectory(userBlockDir, fileFullPath))
                                    {
                                        continue;
                                    }

                                    // Overwrites any existing file, so a later entry with the same
                                    // name replaces an earlier one.
                                    File.WriteAllText(fileFullPath, fileContent.ToString());

                                }
                            }
                        }
                    }
                }

                // Raised only on this path, after every entry has been handled.
                if(userBlockDataRefresh != null)
                    userBlockDataRefresh();

                return true;
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据进程", string.Format("上传用户自定义板块数据，获取用户自定义板块的信息失败\r\n{0}\r\n{1}", ex.Message, ex.StackTrace), LogScope.Error);
                return false;
            }
            finally
            {
                lineCharacters = null;
                fileline = null;
                fileLine = null;
                mutipleBlock = null;
                fileName = null;
                fileContent = null;
            }
        }

        /// <summary>
        /// Compares fully resolved paths with a case-insensitive prefix test. The added trailing
        /// separator keeps a sibling such as ...\CustomBlockX\a.U from passing, and the length
        /// check rejects the folder itself. Example: base ...\CustomBlock\ with path
        /// ...\CustomBlock\..\a.U resolves to ...\a.U and returns false.
        /// </summary>
        private static bool IsPathInsideDirectory(string baseDir, string path)
        {
            string fullBase = Path.GetFullPath(baseDir);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullBase += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase) && fullPath.Length > fullBase.Length;
        }

        /// <summary>
        /// Runs one UserBlock sync with the server and replies to the requester with UserBlock, the
        /// sync type and a result string. Sync types 1 and 3 send the packed local files, 2 sends
        /// none, and any other value is sent as 0. The server reply's own sync type decides the
        /// outcome: 1 returns its command text, 2 and 3 rewrite the local files and return True or
        /// False, and any other leaves "false".
        /// </summary>
        private void DealUserBlock(ProcessMessage db, string syncType)
        {
            ProcessMessage message = db.Response();

            // Starts as failure; below, any value not beginning with FALSE (ignoring case) counts
            // as success.
            string syncContent = "false";

            CommandBaseInfo cbi = new CommandBaseInfo();
            cbi.RequestID = db.RequestID;
            cbi.UserID = UserId;
            cbi.ServiceName = "MyStockService";
            // A download (2) is skipped when the server GUID matches the saved one or cannot be
            // read, and the reply then carries "false". Passing false for saveVersion leaves the
            // state file unchanged at this point.
            if (syncType == "2" && !CanAutoUpdateUserInfo("MyStockService", false))
            {

            }
            else
            {

                try
                {
                    #region 和Service程序交互

                    switch (syncType)
                    {

                        case ("1"):
                            LogWriter.Write("DraviNix", "客户端上传最新数据", LogScope.Debug);
                            cbi.SyncType = "1";// "客户端上传最新数据";
                            cbi.Command = GetLocalUserBlockInfo();
                            break;
                        case ("2"):
                            LogWriter.Write("DraviNix", "服务端拉取最新数据", LogScope.Debug);
                            cbi.SyncType = "2";// "服务端拉取最新数据";
                            break;
                        case ("3"):
                            LogWriter.Write("DraviNix", "客户端服务端合并数据", LogScope.Debug);
                            cbi.SyncType = "3";//"客户端服务端合并数据";
                            cbi.Command = GetLocalUserBlockInfo();
                            break;
                        default:
                            cbi.SyncType = "0";//"客户端请求同步数据";
                            break;
                    }

                    // If the call or the parse throws, the error is logged, the switch is not
                    // reached and syncContent stays "false".
                    CommandBaseInfo cbo2 = new CommandBaseInfo();
                    DataQuery dataQuery = null;
                    try
                    {
                        dataQuery = SeverCallBack.GetInstance().LoginService.DataQuery;
                        cbo2.StringToClass(dataQuery.QueryUserInfo(cbi.ClassToString()).ToString());

                        switch (cbo2.SyncType)
                        {
                            case ("1"):
                                syncContent = cbo2.Command;
                                break;
                            case ("2"):
                                {
                                    bool value = UpdateLocalUserBlockInfo(UserId, cbo2.Command);
                                    syncContent = value.ToString();
                                }
                                break;
                            case ("3"):
                                {
                                    bool value = UpdateLocalUserBlockInfo(UserId, cbo2.Command);
                                    syncContent = value.ToString();
                                }
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        LogWriter.Write("DraviNix", string.Format("调用服务端程序：失败\r\n错误：{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Error);
                    }

                    #endregion

                }
                catch (Exception e)
                {
                    LogWriter.Write("DraviNix", string.Format("用户自定义板块上传失败：失败\r\n错误：{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Error);
                }
            }
            // The reply echoes the requested sync type, not the one the server returned.
            message.RequestType = "USERDATAOPTIONS";
            //0请求同步到副本  1上传副本  2下载副本
            string replayString = string.Format("{0}{1}{2}{1}{3}", "UserBlock", SEPARATER_8, syncType, syncContent);
            message.RequestString = replayString;
            SeverCallBack.GetInstance().Send(message);

            //如果是下载或合并， 并且和服务器交互成功，那么就广播数据变化的消息给客户端
            if (syncType == "2" || syncType == "3")
            {
                // Clients are told of a change only for download or merge requests whose result is
                // not false.
                if (!syncContent.ToUpper().StartsWith("FALSE"))
                {
                    BroadcastMessageToAllClientUserBlockChanged();
                }
            }
            
            // Any success, uploads included, clears the pending-change flag and records the
            // current server GUID through the saving overload; its return value is not needed
            // here.
            if (!syncContent.ToUpper().StartsWith("FALSE"))
            {
                SetModify(cbi.ServiceName, false);//服务端成功更新用户数据

                //在同步状态文件里记录服务端GUID
                CanAutoUpdateUserInfo("MyStockService");
            }
        }

        /// <summary>
        /// Asks the server's UserDataUpdateRecordService for the current version GUID of the named
        /// data, sending the name as the command. Returns the reply's command text, or an empty
        /// string when the call fails or the reply has none.
        /// </summary>
        public string GetUserInfoGuid(string name)
        {
            string result = string.Empty;
            CommandBaseInfo cbi = new CommandBaseInfo();
            cbi.RequestID = 0;
            cbi.UserID = UserId;
            cbi.ServiceName = "UserDataUpdateRecordService";
            cbi.SyncType = "temp";
            cbi.Command = name;
            //用于存放用户自定义板块等用户自定义数据的GUID

            CommandBaseInfo cbo = new CommandBaseInfo();
            DataQuery dataQuery = null;
            try
            {
                dataQuery = SeverCallBack.GetInstance().LoginService.DataQuery;
                cbo.StringToClass(dataQuery.QueryUserInfo(cbi.ClassToString()).ToString());
            }
            catch (Exception e)
            {
                LogWriter.Write("DraviNix", string.Format("调用服务端程序：失败\r\n错误：{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Error);
            }

            if (cbo.Command != null && cbo.Command.Length > 0)
            {
                LogWriter.Write("DraviNix", "获取" + name + "版本成功：" + cbo, LogScope.Error);
                return cbo.Command;
            }
            else
            {
                LogWriter.Write("DraviNix", "获取" + name + "版本成功失败", LogScope.Error);
                return string.Empty;
            }
        }

        /// <summary>
        /// A pending local change is marked only by the existence of ModifyState-{name} in the
        /// user's UserDataSync folder, which is created if missing. Returns false for an empty
        /// UserId or on any I/O error.
        /// </summary>
        public bool IsModify(string name)
        {
            if (UserId != null && UserId.Length > 0)
            {
                try
                {
                    string rootDir = string.Format("{0}{1}{2}", dir.Parent.FullName, "\\user\\login\\", UserId);
                    string syncDir = string.Format("{0}\\{1}\\", rootDir, "UserDataSync");
                    if (!Directory.Exists(syncDir))
                    {
                        Directory.CreateDirectory(syncDir);
                    }

                    string flagFile = Path.Combine(syncDir, "ModifyState-" + name);
                    if (File.Exists(flagFile))
                    {
                        return true;
                    }
                }
                catch (Exception e)
                {
                    LogWriter.Write("数据进程", string.Format("{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Error);
                }
            }
            return false;
        }

        /// <summary>
        /// true creates an empty flag file and false deletes it; File.Delete does not fail when the
        /// file is already gone. Errors are logged and swallowed.
        /// </summary>
        public void SetModify(string name, bool isModify)
        {
            try
            {
                if (UserId != null && UserId.Length > 0)
                {
                    string rootDir = string.Format("{0}{1}{2}", dir.Parent.FullName, "\\user\\login\\", UserId);
                    string syncDir = string.Format("{0}\\{1}\\", rootDir, "UserDataSync");
                    if (!Directory.Exists(syncDir))
                    {
                        Directory.CreateDirectory(syncDir);
                    }

                    string flagFile = Path.Combine(syncDir, "ModifyState-" + name);

                    if (isModify)
                    {
                        File.WriteAllText(flagFile, "");
                    }
                    else
                    {
                        File.Delete(flagFile);
                    }
                }
            }
            catch (Exception e)
            {
                LogWriter.Write("数据进程", string.Format("{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Error);
            }
        }

        //return true 允许自动更新，false 不允许自动更新
        public bool CanAutoUpdateUserInfo(string name)
        {
            // Saving form: when a pull is allowed, the server GUID is written to the state file.
            return CanAutoUpdateUserInfo(name, true);
        }

        /// <summary>
        /// Decides whether pulling from the server is worthwhile. It returns true when the sync or
        /// data folder had to be created, when the CustomBlock folder holds at most one file, or
        /// when no GUID is saved or the server GUID differs from it. It returns false when the GUID
        /// can't be read or matches the saved one, when UserId is empty, or on error. Example: a
        /// saved line "MyStockService:abc" with server GUID "abc" gives false; with "def" it gives
        /// true, and if saveVersion is set the line becomes "MyStockService:def".
        /// </summary>
        private bool CanAutoUpdateUserInfo(string name, bool saveVersion)
        {
            try
            {
                if (UserId != null && UserId.Length > 0)
                {
                    string rootDir = string.Format("{0}{1}{2}", dir.Parent.FullName, "\\user\\login\\", UserId);
                    string syncDir = string.Format("{0}\\{1}\\", rootDir, "UserDataSync");
                    string typesDir = null;
                    // MyStockService data lives in CustomBlock; other names use a folder of their
                    // own name.
                    if (name == "MyStockService")
                    {
                        typesDir = string.Format("{0}\\{1}\\", rootDir, "CustomBlock");
                    }
                    else
                    {
                        typesDir = string.Format("{0}\\{1}\\", rootDir, name);
                    }
                    if (!Directory.Exists(syncDir))
                    {
                        // A missing sync folder means no state is recorded yet, so the pull is
                        // allowed without asking the server.
                        Directory.CreateDirectory(syncDir);
                        return true;
                    }
                    else if (!Directory.Exists(typesDir))
                    {
                        // When only the data folder is missing, it is created and the update is
                        // allowed.
                        Directory.CreateDirectory(typesDir);
                        return true;
                    }
                    else
                    {
                        if (name == "MyStockService")
                        {
                            DirectoryInfo di = new DirectoryInfo(typesDir);
                            //排除UserBlocks.dat文件，如果没有其他文件，那么第一次一定会请求吧Local的文件
                            if (di.GetFiles() == null || di.GetFiles().Length <= 1)
                            {
                                return true;
                            }
                        }
                        // The server is contacted only here, after the folder checks.
                        string value = GetUserInfoGuid(name);
                        if (value == null || value.Length == 0)
                        {
                            return false;
                        }
                        //保存上一次更新的状态， 如果server和client的guid相同，那么就不更新数据， 用于减少对server的交互
                        string filePath = Path.Combine(syncDir, "UserInfoSyncState.txt");
                        bool isNewSync = true;
                        if (File.Exists(filePath))
                        {
                            string line = File.ReadAllText(filePath, Encoding.UTF8);
                            if (line != null && line.Length > 0)
                            {
                                // The state file holds one name:guid entry per CRLF-separated
                                // line, so several services share it.
                                string[] lines = line.Split(new string[] { SEPARATER_8 }, StringSplitOptions.RemoveEmptyEntries);
                                if (lines != null && lines.Length > 0)
                                {
                                    isNewSync = false;
                                    bool isContained = false;
                                    for (int i = 0; i < lines.Length; i++)
                                    {
                                        if (lines[i].StartsWith(name + ":"))
                                        {
                                            isContained = true;
                                            string localVersion = lines[i].Replace(name + ":", "");
                                            if (value != null && value.Length > 0 && localVersion == value)
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                if (value != null && value.Length > 0)
                                                {
                                                    LogWriter.Write("DraviNix", "服务端GUID:" + value + " 客户端GUID:" + localVersion + " 因此需要拉取" + name + "的最新用户数据!", LogScope.Error);
                                                }

                                            }
                                            // The stored version is replaced here and written only
                                            // when saveVersion is set, after a successful sync.
                                            lines[i] = name + ":" + value;
                                            break;
                                        }
                                    }
                                    // Rebuilds the file with the updated or appended entry, joined
                                    // by CRLF with no trailing separator.
                                    List<string> li = new List<string>();
                                    li.AddRange(lines);
                                    if (!isContained)
                                    {
                                        li.Add(name + ":" + value);
                                    }
                                    StringBuilder sbLine = new StringBuilder();
                                    for (int i = 0; i < li.Count; i++)
                                    {
                                        sbLine.Append(li[i]);
                                        if (i != li.Count - 1)
                                        {
                                            sbLine.Append(SEPARATER_8);
                                        }
                                    }
                                    if (saveVersion)
                                    {
                                        File.WriteAllText(filePath, sbLine.ToString(), Encoding.UTF8);
                                    }
                                }
                            }
                        }
                        if (isNewSync && saveVersion)
                        {
                            // Reached, when saving, if the state file is missing or empty; it is
                            // overwritten with this single entry.
                            File.WriteAllText(filePath, name + ":" + value, Encoding.UTF8);
                        }
                    }
                    // Reached when no GUID was saved for this name or the saved one differed.
                    return true;
                }
            }
            catch (Exception e)
            {
                LogWriter.Write("数据进程", string.Format("{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Error);
            }
            return false;
        }

        /// <summary>
        /// Forwards a non-block request to the server unchanged through a new DataQuery, and
        /// replies with the server's command text under the same type and sync type. If the query
        /// itself throws, cbo already exists with an empty command, so the reply content is empty;
        /// "false" is sent only when the failure comes before cbo is created.
        /// </summary>
        private void DealUserData(ProcessMessage db, string tpyeId, string syncType, string content)
        {
            string syncContent = "false";
            DataQuery dataQuery = null;
            CommandBaseInfo cbi = null;
            CommandBaseInfo cbo = null;
            try
            {
                cbi = new CommandBaseInfo();
                cbi.RequestID = db.RequestID;
                cbi.UserID = UserId;
                cbi.ServiceName = tpyeId;
                cbi.SyncType = syncType;
                cbi.Command = content;
                dataQuery = new DataQuery();
                cbo = new CommandBaseInfo();
                cbo.StringToClass(dataQuery.QueryUserInfo(cbi.ClassToString()).ToString());
            }
            catch (Exception e)
            {
                LogWriter.Write("DraviNix", string.Format("调用服务端程序：失败\r\n错误：{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Error);
            }

            if (cbo != null)
            {
                syncContent = cbo.Command;
            }

            ProcessMessage message = db.Response();
            message.RequestType = "USERDATAOPTIONS";
            string replayString = string.Format("{0}{1}{2}{1}{3}", tpyeId, SEPARATER_8, syncType, syncContent);
            message.RequestString = replayString;
            SeverCallBack.GetInstance().Send(message);
        }

        /// <summary>
        /// Sends an already built CommandBaseInfo to the server and logs how long the round trip
        /// took in milliseconds. An argument that is not a CommandBaseInfo makes cbi null, and the
        /// resulting exception is logged like a failed call.
        /// </summary>
        private void DealUserBlock(object obj)
        {
            CommandBaseInfo cbi = obj as CommandBaseInfo;
            CommandBaseInfo cbo = new CommandBaseInfo();
            System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
            try
            {
                stopWatch.Reset();
                stopWatch.Start();
                DataQuery dataQuery = new DataQuery();
                cbo.StringToClass(dataQuery.QueryUserInfo(cbi.ClassToString()).ToString());
                stopWatch.Stop();
                LogWriter.Write("DraviNix", string.Format("用户自定义板块同步成功，用户名:{0}. 耗时：{1}", cbi.UserID, stopWatch.ElapsedMilliseconds), LogScope.Debug);
            }
            catch (Exception e)
            {
                LogWriter.Write("DraviNix", string.Format("调用服务端程序：失败\r\n错误：{0}\r\n{1}", e.Message, e.StackTrace), LogScope.Error);
            }
        }

        /// <summary>
        /// Sends USERBLOCKCHANGED to each entry in the client table, addressed by its key as the
        /// receiving process id; the values are not read.
        /// </summary>
        private void BroadcastMessageToAllClientUserBlockChanged()
        {
            foreach (KeyValuePair<string, int> kv in SeverCallBack.GetInstance().Client)
            {
                ProcessMessage pm = new ProcessMessage();
                pm.ReceivePID = kv.Key;// user process id
                pm.RequestType = "USERBLOCKCHANGED";
                SeverCallBack.GetInstance().Send(pm);
            }
        }
        #endregion
    }
}
