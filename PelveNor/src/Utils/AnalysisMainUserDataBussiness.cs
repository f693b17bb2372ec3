/*
 * Packs the user's analysis-module list and each module's settings file into one string for
 * upload, and writes such a string back to disk. The format is the JSON module list, then "|",
 * then a JSON dictionary of settings keyed by module Path. GetCommand reads the XML through
 * AnalysisModuleXmlHandle and each settings file through SerializeFormatHelper. SetCommand
 * rewrites the XML and then saves each settings entry. IsInModuleDirectory limits every settings
 * read and write to files inside the user's AnalysisModule directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CyriTo;
using LanraVel;
using PelveNor.BaseControl;
using System.IO;

namespace PelveNor.Utils
{
    /// <summary>
    /// 分析器主界面的用户数据
    /// </summary>
    /// <remarks>
    /// </remarks>
    public class AnalysisMainUserDataBussiness
    {
        /// <summary>
        /// 分析器主界面的目录
        /// </summary>
        private string analysisFileModuleDirectory = Path.Combine(Authentication.UserInfoDir, @"AnalysisModule");

        /// <summary>
        /// 分析器主界面的用户使用XML文件全路径
        /// </summary>
        private string analysisFileModuleName = Path.Combine(Authentication.UserInfoDir, @"AnalysisModule\EMAnalysisModules.xml");

        /// <summary>
        /// SetCommand splits on this separator, so a "|" inside either JSON part changes the part
        /// count, and the command is then ignored.
        /// </summary>
        private const string Spit1 = "|";

        /// <summary>
        /// 在需要发布到云端的时候，请用这个方法获取从本地得到数据
        /// </summary>
        /// <returns></returns>
        public string GetCommand()
        {
            // li stays null when the file is missing; the list part is then "null" and the
            // settings part is an empty dictionary.
            List<AnalysisModuleModel> li = null;
            Dictionary<string, AnalysisModuleUserInfo> mi = new Dictionary<string, AnalysisModuleUserInfo>();

            //读取指标模型

            if (!Directory.Exists(analysisFileModuleDirectory))
                Directory.CreateDirectory(analysisFileModuleDirectory);

            // If the file is missing, the directory still exists afterwards because of the step
            // above, but no modules are read.
            if (File.Exists(analysisFileModuleName))
            {
                li = AnalysisModuleXmlHandle.GetFromXml(analysisFileModuleName);
            }

            StringBuilder result = new StringBuilder();

            //将读取的数据序列化
            try
            {
                // This produces the first part plus the separator, for example "[...]|", and the
                // settings dictionary is appended after it.
                result.AppendFormat("{0}{1}", JSONHelper.SerializeObject(li), Spit1);

                string filePath;
                foreach (var m in li ?? Enumerable.Empty<AnalysisModuleModel>())
                {
                    // m.Path is treated as relative to the AnalysisModule directory. A path such
                    // as "..\x.im" resolves outside it, fails the check, and is skipped.
                    filePath = Path.Combine(Authentication.UserInfoDir, @"AnalysisModule\" + m.Path);
                    if (IsInModuleDirectory(filePath) && File.Exists(filePath))
                    {
                        var user = SerializeFormatHelper.ToReadUserModule(filePath);
                        // A duplicate Path refers to the same file, so the entry is simply replaced.
                        mi[m.Path] = user;
                    }
                }
                result.Append(JSONHelper.SerializeObject(mi));
            }
            catch (Exception)
            {
                // Any failure returns an empty string rather than partial output.
                return string.Empty;
            }
            return result.ToString();
        }

        /// <summary>
        /// 设置从云上得到的数据
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public bool SetCommand(string command)
        {
            try
            {
                // Empty parts are dropped. Exactly two parts are needed; any other count leaves
                // the disk unchanged and still returns true.
                string[] arr = command.Split(new string[] { Spit1 }, StringSplitOptions.RemoveEmptyEntries);
                if (arr.Length == 2)
                {
                    var resultList = JSONHelper.DeserializeObject<List<AnalysisModuleModel>>(arr[0]);
                    // The XML is replaced before any settings file is written. If a later step
                    // throws, the new XML stays in place and false is returned.
                    AnalysisModuleXmlHandle.WriteXml(analysisFileModuleName, resultList);

                    Dictionary<string, AnalysisModuleUserInfo> mi = JSONHelper.DeserializeObject<Dictionary<string, AnalysisModuleUserInfo>>(arr[1]);
                    foreach (KeyValuePair<string, AnalysisModuleUserInfo> pair in mi)
                    {
                        string filePath = Path.Combine(Authentication.UserInfoDir, @"AnalysisModule\" + pair.Key);
                        // Keys that resolve outside the module directory are skipped silently,
                        // without affecting the result.
                        if (!IsInModuleDirectory(filePath))
                            continue;
                        SerializeFormatHelper.ToSaveUserModule(pair.Value, filePath);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断文件路径是否位于分析器主界面的目录内
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool IsInModuleDirectory(string filePath)
        {
            try
            {
                string baseDir = Path.GetFullPath(analysisFileModuleDirectory)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Both paths are made absolute first, so ".." segments are resolved before the
                // case-insensitive comparison.
                return Path.GetFullPath(filePath).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // A path that GetFullPath rejects, such as one with invalid characters, counts as
                // outside the directory.
                return false;
            }
        }


    }
}
