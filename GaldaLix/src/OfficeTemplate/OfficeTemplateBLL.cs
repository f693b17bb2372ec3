/*
 * Manages office templates stored on an FTP server and tracked in local client settings. Files are
 * downloaded into a local folder built from JobConst paths. They are uploaded after a delete of
 * any remote copy, renamed into a backup folder, or listed from the ledger folder.
 * OpenExcelTemplate reuses the local file only when CompareLocalVersion finds the same id and
 * version in the TemplateVersion setting; otherwise it downloads the file and records the version
 * through UpdateLocalVersionConfig. Template ids per file name live as a JSON list in the
 * TemplateId setting, and the remaining methods pass straight through to OfficeTemplateDao.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using GalraNix.Const;
using BrisaTia.Dao;
using GaldaLix.OfficeTemplate;
using BrisaTia.Entity;
using GalraNix.Helper;
using GalraNix.XmlConfigData;
using GalraNix.Entity;
using LanraVel;

namespace GaldaLix.OfficeTemplate
{
    public class OfficeTemplateBLL
    {
        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="uri">下载地址</param>
        /// <returns></returns>
        public static string DownloadFile(string uri)
        {
            try
            {
                // Forward slashes become backslashes so the combined JobConst path uses one
                // separator style; the directory is created if missing.
                string localFilePath = Path.Combine(JobConst.LocalRootPath, JobConst.RelativePath).Replace('/','\\');
                if (!Directory.Exists(localFilePath))
                {
                    Directory.CreateDirectory(localFilePath);
                }

                // The file name is appended without a separator, the same way OpenExcelTemplate
                // builds the path it checks, so both refer to one local file.
                string localFileName = localFilePath + Path.GetFileName(uri);
                // FileMode.Create truncates an existing local copy before the transfer starts.
                FileStream stream = new FileStream(localFileName, System.IO.FileMode.Create);

                // The request uses binary mode and the JobConst credentials; binary mode keeps the
                // bytes unchanged instead of translating line endings.
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);

                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream instream = response.GetResponseStream();
                long cl = response.ContentLength;
                byte[] buffer = new byte[2048];
                // Copies the response in 2048-byte chunks until Read returns 0, which marks the
                // end of the stream.
                int i = instream.Read(buffer, 0, 2048);
                while (i > 0)
                {
                    stream.Write(buffer, 0, i);
                    i = instream.Read(buffer, 0, 2048);
                }
                instream.Close();
                stream.Close();
                response.Close();

                return localFileName;
            }
            catch (Exception ex)
            {
                // Any failure is logged and gives an empty string, which callers treat as no file
                // by checking Length.
                LogHelper.Error(ex);
                return "";
            }

        }
        /// <summary>
        /// Does the same chunked copy as the single-argument overload, but into the given directory
        /// joined with "/", and reports success as a bool; failures are logged and return false.
        /// </summary>
        public static bool DownloadFile(string uri, string localDirectory, string fileName)
        {
            try
            {
                string localFileName=localDirectory + "/" + Path.GetFileName(uri);
                FileStream stream = new FileStream(localFileName, System.IO.FileMode.Create);
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream instream = response.GetResponseStream();
                long cl = response.ContentLength;
                byte[] buffer = new byte[2048];
                int i = instream.Read(buffer, 0, 2048);
                while (i > 0)
                {
                    stream.Write(buffer, 0, i);
                    i = instream.Read(buffer, 0, 2048);
                }
                instream.Close();
                stream.Close();
                response.Close();
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// 下载文件移到本地备份
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static bool MoveTOBackUp(string uri)
        {
            try
            {
                // An FTP rename moves the file into /ledger/bak/. A new GUID in the name, e.g.
                // a.CDR becoming a.CDR.<guid>.bak, keeps repeated backups of the same file name
                // from colliding.
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                reqFTP.Method = WebRequestMethods.Ftp.Rename;
                reqFTP.RenameTo = "/ledger/bak/" + Path.GetFileName(uri) + "." + Guid.NewGuid().ToString() + ".bak";
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);

                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream stream = response.GetResponseStream();
                stream.Close();
                response.Close();

                return true;
            }
            catch (Exception)
            {
                // Failures return false without logging.
                return false;
            }
        }

        /// <summary>
        /// 根据传入的文件路径进行删除
        /// </summary>
        /// <param name="uri"></param>
        public static void DeleteFile(string uri)
        {
            try
            {
                // Every exception is swallowed. UploadFile calls this before each upload, and a
                // remote file that does not exist raises nothing to the caller.
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                ftp.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);
                // KeepAlive false closes the connection after this one command.
                ftp.KeepAlive = false;
                ftp.Method = WebRequestMethods.Ftp.DeleteFile;
                string result = String.Empty;
                FtpWebResponse response = (FtpWebResponse)ftp.GetResponse();
                long size = response.ContentLength;
                Stream datastream = response.GetResponseStream();
                StreamReader sr = new StreamReader(datastream);
                result = sr.ReadToEnd();
                sr.Close();
                datastream.Close();
                response.Close();
            }
            catch (Exception)
            {

            }
        }

        public static string[] GetFileList()
        {
            StringBuilder result = new StringBuilder();
            try
            {
                // Lists the /ledger/ folder under JobConst.FTPAddress; ListDirectory returns one
                // name per line.
                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(new Uri(JobConst.FTPAddress + "/ledger/"));
                ftpRequest.UseBinary = true;
                ftpRequest.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;

                WebResponse response = ftpRequest.GetResponse();

                StreamReader reader = new StreamReader(response.GetResponseStream());

                string line = reader.ReadLine();
                while (line != null)
                {
                    // Only .CDR entries are kept, with the extension compared in upper case, so
                    // ".cdr" matches too.
                    if (Path.GetExtension(line).ToUpper() == ".CDR")
                    {
                        Console.WriteLine(line);
                        result.Append(line);
                        result.Append("\n");
                    }
                    line = reader.ReadLine();
                }

                // Drops the trailing newline before splitting, so "a.CDR\nb.CDR\n" becomes two
                // names. With no .CDR entry, LastIndexOf returns -1 and Remove throws, so the
                // catch returns null, as it does for any FTP failure.
                result.Remove(result.ToString().LastIndexOf('\n'), 1);
                reader.Close();
                response.Close();

                return result.ToString().Split('\n');
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool UploadFile(System.IO.FileInfo fileInf)
        {
            // The remote path is the FTP address with trailing '/' trimmed, then '/' and the local
            // file name.
            string uri = JobConst.FTPAddress.Trim('/') + "/" + fileInf.Name;
            // Any existing remote file of that name is deleted first; errors from the delete are
            // ignored.
            DeleteFile(uri);
            FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(uri));
            reqFTP.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);
            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
            reqFTP.UseBinary = true;
            // ContentLength is set from the local file size before the request stream is opened.
            reqFTP.ContentLength = fileInf.Length;
            reqFTP.EnableSsl = false;

            byte[] buf = new byte[2048];

            // Exceptions from building the request or opening the local file occur before the try
            // and reach the caller; only failures during the transfer are logged and turn into
            // false.
            FileStream fs = fileInf.OpenRead();
            try
            {
                Stream strm = reqFTP.GetRequestStream();

                int contentLen = fs.Read(buf, 0, 2048);

                while (contentLen != 0)
                {
                    //读取文件内容送到服务器
                    strm.Write(buf, 0, contentLen);
                    contentLen = fs.Read(buf, 0, 2048);
                }

                strm.Close();
                fs.Close();
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Error("往FTP上传送文件时出现异常！", ex);
            }
            return false;
        }

        public static bool SaveAndUploadCurrentFile(string fileName)
        {
            // Looks for the file under LocalRootPath and RelativePath and uploads it only if it
            // exists; a missing file returns false without contacting the server.
            string localPath=Path.Combine(JobConst.LocalRootPath,JobConst.RelativePath);
            string fullName=Path.Combine(localPath,fileName);
            FileInfo fileInf = new FileInfo(fullName);
            if (fileInf.Exists)
            {
                return UploadFile(fileInf);
            }
            return false;
        }

        public static void OpenExcelTemplate(OfficeTemplateInfo info)
        {
            // A null info returns at once.
            if (info == null) return;
            string localPath = Path.Combine(JobConst.LocalRootPath, JobConst.RelativePath);
            string fullName = localPath + Path.GetFileName(info.RelativePath);
            if (!Directory.Exists(localPath))
            {
                Directory.CreateDirectory(localPath);
            }
            FileInfo filesInfo = new FileInfo(fullName);
            // The local copy is reused only if it exists and the TemplateVersion setting records
            // this exact id and version. Otherwise the file is downloaded again and the new
            // version is recorded.
            if (filesInfo.Exists)
            {
                if (CompareLocalVersion(info.Id,info.VerNum))
                {
                    OpenExcelTemplate(fullName);  
                }
                else
                {
                    // The download writes to the same local path, replacing the outdated copy.
                    string newFile = DownloadFile(info.RelativePath);
                    // The version is recorded only when the download returned a local path.
                    if (newFile.Length > 0) UpdateLocalVersionConfig(info.Id, info.VerNum);
                    OpenExcelTemplate(newFile);
                }

            }
            else
            {
                string newFile = DownloadFile(info.RelativePath);
                if (newFile.Length > 0) UpdateLocalVersionConfig(info.Id, info.VerNum);
                OpenExcelTemplate(newFile);
            }
        }

        /// <summary>
        /// Looks up the template record by id and hands it to OpenExcelTemplate, which treats a
        /// null record as nothing to open.
        /// </summary>
        public static void OpenExcelTemplateById(string id)
        {
            OfficeTemplateInfo info = OfficeTemplateDao.SelectTemplateInfoById(id);
            OpenExcelTemplate(info);
        }

        public static void OpenExcelTemplateByTempNum(string tempnum)
        {
            OfficeTemplateInfo info = OfficeTemplateDao.SelectTemplateInfoByTempNum(tempnum);
            OpenExcelTemplate(info);
        }

        private static void OpenExcelTemplate(string filePath)
        {
            // An empty path, which DownloadFile returns on failure, stops here.
            if (filePath.Trim().Length < 1) return;
        }

        /// <summary>
        /// 版本号生成器，规则：将“-”后四位分割下来，作为类别+（版本号+1）
        /// </summary>
        /// <param name="category"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string GenerateNewVersion(string category, string version)
        {
            // With category "12", a null or empty version gives "E12-0001", "E12-0007" gives
            // "E12-0008", and a version without '-' starts over at "E12-0001". Only the first two
            // '-' parts count, so "A-5-9" gives "A-0006". The number must parse as an int or
            // Convert.ToInt32 throws, and PadLeft only pads, so "X-9999" gives "X-10000".
            string newVersion = string.Empty;
            if (version == null || version.Length < 1)
            {
                newVersion = string.Format("E{0}-0001", category);
            }else {
                string[] vers = version.Split('-');
                if (vers.Length > 1)
                {
                    newVersion = string.Format("{0}-{1}", vers[0], (Convert.ToInt32(vers[1]) + 1).ToString().PadLeft(4, '0'));
                }else{
                    newVersion = string.Format("E{0}-0001", category);
                }
            }
            return newVersion;
        }

        /// <summary>
        /// 版本比较器，用于
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool CompareLocalVersion(string id, string version)
        {
                // The TemplateVersion setting holds a JSON list of pairs with the template id in
                // Text and its version in Value. A missing or blank setting, or no exact pair,
                // returns false, which makes OpenExcelTemplate download.
                ConfigurationAdd configAdd = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.TemplateVersion);
                if (configAdd == null || configAdd.Value.Trim().Length < 1) return false;
                List<ExcelKeyValueType<string, string>> list =
                    JSONHelper.DeserializeObject<List<ExcelKeyValueType<string, string>>>(configAdd.Value);
                foreach (ExcelKeyValueType<string, string> item in list)
                {
                    if (item.Text == id && item.Value == version) return true;
                }
                return false;
        }

        /// <summary>
        /// 模板ID比较器
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public static bool CompareLocalTemplateId(string fileName, string templateId)
        {
                // Reads the TemplateId setting, where each pair keeps a template id in Text and a
                // file name in Value, and returns true only for an entry matching both.
                ConfigurationAdd configAdd = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.TemplateId);
                if (configAdd == null || configAdd.Value.Trim().Length < 1) return false;
                List<ExcelKeyValueType<string, string>> list =
                    JSONHelper.DeserializeObject<List<ExcelKeyValueType<string, string>>>(configAdd.Value);
                foreach (ExcelKeyValueType<string, string> item in list)
                {
                    if (item.Text == templateId && item.Value == fileName) return true;
                }
                return false;
        }

       

        /// <summary>
        /// 更新配置文件中的版本号
        /// </summary>
        /// <param name="version"></param>
        public static void UpdateLocalVersionConfig(string id, string version)
        {
            try
            {
                string value = string.Empty;
                List<ExcelKeyValueType<string, string>> list;
                // Upserts by id: the first entry with this id gets the new version, otherwise a
                // new pair is appended. The whole list is then serialised and written back as one
                // setting.
                ConfigurationAdd configAdd = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.TemplateVersion);
                if (configAdd == null || configAdd.Value.Trim().Length < 1)
                {
                    list = new List<ExcelKeyValueType<string, string>>();
                    list.Add(new ExcelKeyValueType<string, string>(version, id));
                }
                else
                {
                    list = JSONHelper.DeserializeObject<List<ExcelKeyValueType<string, string>>>(configAdd.Value);
                    bool flag = false;
                    foreach (ExcelKeyValueType<string, string> item in list)
                    {
                        if (item.Text == id)
                        {
                            item.Value = version;
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        list.Add(new ExcelKeyValueType<string, string>(version, id));
                    }
                }
                value = JSONHelper.SerializeObject(list);
                List<ConfigurationAdd> configs = new List<ConfigurationAdd>();
                configs.Add(new ConfigurationAdd(ConstOfficeSettings.TemplateVersion, value));
                // Any exception is swallowed, so the caller cannot tell whether the version was
                // stored.
                OfficeSettingsOperator.DefaultInstance.Add(configs);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Rewrites a TemplateVersion value in the pipe format "id_version|id_version" and leaves a
        /// value starting with '[' untouched. E.g. "a_1|b_2" with id "b" and version "3" becomes
        /// "a_1|b_3". An id not already present is not added, and a missing setting writes an empty
        /// value.
        /// </summary>
        public static void UpdateLocalTset(string id, string version)
        {
            ConfigurationAdd configAdd = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.TemplateVersion);
            string vVal = string.Empty;
            if (configAdd != null) vVal = configAdd.Value;
            if (vVal.TrimStart().StartsWith("[")) return;
            StringBuilder sb = new StringBuilder("|");
            string[] arry = vVal.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string[] items;
            foreach (string item in arry)
            {
                items = item.Split('_');
                if (items[0] == id)
                {
                    sb.Append(items[0] + "_" + version + "|");
                    continue;
                }
                sb.Append(items[0] + "_" + items[1] + "|");
            } 
            List<ConfigurationAdd> configs = new List<ConfigurationAdd>();
            configs.Add(new ConfigurationAdd(ConstOfficeSettings.TemplateVersion, sb.ToString().Trim('|')));
            OfficeSettingsOperator.DefaultInstance.Add(configs);
        }

        /// <summary>
        /// 更新配置文件中的模板ID
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="templateId"></param>
        public static void UpdateLocalTemplateId(string fileName, string templateId)
        {
            try
            {
                string value = string.Empty;
                List<ExcelKeyValueType<string, string>> list;
                ConfigurationAdd configAdd = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.TemplateId);
                if (configAdd == null || configAdd.Value.Trim().Length < 1)
                {
                    list = new List<ExcelKeyValueType<string, string>>();
                    // The constructor takes (fileName, templateId): Value holds the file name and
                    // Text the id, as the compare and lookup methods read them.
                    list.Add(new ExcelKeyValueType<string, string>(fileName, templateId));
                }
                else
                {
                    list = JSONHelper.DeserializeObject<List<ExcelKeyValueType<string, string>>>(configAdd.Value);
                    bool flag = false;
                    foreach (ExcelKeyValueType<string, string> item in list)
                    {
                        // Entries are keyed by file name here. The first entry with this file name
                        // gets the new id, otherwise a pair is appended, and exceptions are
                        // swallowed as in UpdateLocalVersionConfig.
                        if (item.Value == fileName)
                        {
                            item.Text = templateId;
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        list.Add(new ExcelKeyValueType<string, string>(fileName, templateId));
                    }
                }
                value = JSONHelper.SerializeObject(list);
                List<ConfigurationAdd> configs = new List<ConfigurationAdd>();
                configs.Add(new ConfigurationAdd(ConstOfficeSettings.TemplateId, value));
                OfficeSettingsOperator.DefaultInstance.Add(configs);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 从客户端配置中获取模板ID(仓储新增EXCEL表详接口使用)
        /// </summary>
        /// <param name="fileNames"></param>
        /// <returns></returns>
        public static Hashtable GetTemplateIdFromFileNames(List<string> fileNames)
        {
            // Maps each requested file name to its template id from the TemplateId setting,
            // leaving out names with no entry; a missing or blank setting gives an empty table. A
            // file name repeated in fileNames, or stored twice, makes Hashtable.Add throw.
            Hashtable result = new Hashtable();
            ConfigurationAdd configAdd = OfficeSettingsOperator.DefaultInstance.GetConfiguration(ConstOfficeSettings.TemplateId);
            if (configAdd == null || configAdd.Value.Trim().Length < 1) return result;
            List<ExcelKeyValueType<string, string>> list = JSONHelper.DeserializeObject<List<ExcelKeyValueType<string, string>>>(configAdd.Value);
            foreach (var item in fileNames)
            {
                foreach (ExcelKeyValueType<string, string> i in list)
                {
                    if (i.Value == item)
                    {
                        result.Add(i.Value, i.Text);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取模板信息列表
        /// </summary>
        /// <param name="categoryCodes">类别编码, 如果为null, 则获取所有模板数据</param>
        /// <returns></returns>
        public static System.Data.DataTable GetTemplateList(string categoryCodes)
        {
            // The category filter goes to OfficeTemplateDao unchanged and its table is returned as
            // is.
            return OfficeTemplateDao.GetTemplateList(categoryCodes);
        }

        /// <summary>
        /// 通过id查询模板信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static OfficeTemplateInfo SelectTemplateInfoById(string id)
        {
            return OfficeTemplateDao.SelectTemplateInfoById(id);
        }

        /// <summary>
        /// This lookup by template number, the name check and the category and name queries below
        /// all pass their arguments to OfficeTemplateDao and return its result unchanged.
        /// </summary>
        public static OfficeTemplateInfo SelectTemplateInfoByTempNum(string tempNum)
        {
            return OfficeTemplateDao.SelectTemplateInfoByTempNum(tempNum);
        }

        public static bool CheckTemplateNameIsExist(string templateName, string categoryCode, string templateId)
        {
            return OfficeTemplateDao.CheckTemplateNameIsExist(templateName, categoryCode, templateId);
        }

        /// <summary>
        /// 获取模板分类列表
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable GetTemplateCategoryList(string officeType)
        {
            return OfficeTemplateDao.GetTemplateCategoryList(officeType);
        }

        public static DataSet GetCategoryAndTemplateInfo(string officeType)
        {
            return OfficeTemplateDao.GetCategoryAndTemplateInfo(officeType);
        }

        public static DataSet GetTemplateByName(string FileType, string FileName)
        {
            return OfficeTemplateDao.GetTemplateByName(FileType, FileName);
        }
    }
}
