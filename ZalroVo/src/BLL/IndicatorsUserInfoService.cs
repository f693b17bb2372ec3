/*
 * Packs the files kept under the local storage root, one subfolder per MacroDataType value, into a
 * single string, and writes such a string back out as files. GetCommand lists the subfolders with
 * GetDataFilesInfo and builds the string in GetFilesContent. SetCommand splits an incoming string
 * at its first '#' and passes both parts to WriteToLocal. The string is a header of
 * "type:offset,length" entries joined by '&', then '#', then the content sections found at those
 * offsets. Files whose names start with "Templates.xml" travel as XML text, and all other files as
 * comma-separated decimal bytes.
 */
#region using

using ZalroVo.Model.Enum;
using ZalroVo.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

#endregion

namespace ZalroVo.BLL
{
    public class IndicatorsUserInfoService
    {
        //上传时，文件之间使用的分割符
        private char CharFileContentBreak = '|';
        //上传时，文件名称与内容分割
        private char CharExplainBreak = ':';
        //上传时，文件内容之间分割
        private char CharFieldBreak = ',';
        //上传时，头部信息与实体信息分割
        private char CharHeadContentBreak = '#';
        //上传时，模板类型之间分割
        private char CharTemplateTypeBreak = '&';

        /// <summary>
        /// Returns an empty string when the storage root is missing or no type folder holds a file,
        /// because GetFilesContent treats a null map and an empty map alike.
        /// </summary>
        public string GetCommand()
        {
            Dictionary<MacroDataType, List<string>> templateFilesIndfo = this.GetDataFilesInfo();
            return this.GetFilesContent(templateFilesIndfo);
        }

        public bool SetCommand(string command)
        {
            try
            {
                // Input that begins with "false" in any letter case is refused. Any exception
                // below also ends in false, such as a null command or a malformed header or
                // number.
                if (!command.ToLower().StartsWith("false"))
                {
                    // The header holds no '#', so the first '#' ends it. A '#' inside the
                    // content (such as the "&#124;" that stands for '|' in template XML) stays in
                    // the content.
                    string[] commadArray = command.Split(new char[] { this.CharHeadContentBreak }, 2);//通过拆分头部和内容来获取头部和内容
                    if (commadArray.Length == 2)
                    {
                        string header = commadArray[0];
                        string content = commadArray[1];
                        return this.WriteToLocal(header, content);
                    }
                    return false;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Maps MacroDataType values 0 to 12, except 3, to the names of the files in the subfolder
        /// named after each value. A type whose folder is missing or empty gets no entry, and a
        /// missing root gives null instead of an empty map.
        /// </summary>
        private Dictionary<MacroDataType, List<string>> GetDataFilesInfo()
        {
            Dictionary<MacroDataType, List<string>> fileinfo = new Dictionary<MacroDataType, List<string>>();

            if (!Directory.Exists(CsmDefineFloder.LocalStorageRootDir))
            {
                return null;
            }

            for (var i = 0; i <= 12; i++)
            {
                if (i != 3)
                {
                    var dateType = (MacroDataType)i;
                    List<string> fileNames = new List<string>();
                    string saveLocalPath = Path.Combine(CsmDefineFloder.LocalStorageRootDir, dateType.ToString());
                    DirectoryInfo info = null;
                    if ((info = new DirectoryInfo(saveLocalPath)).Exists)
                    {
                        FileInfo[] files = info.GetFiles();
                        if (files.Length != 0)
                        {
                            foreach (FileInfo file in files)
                            {
                                if (!fileNames.Contains(file.Name))
                                {
                                    fileNames.Add(file.Name);
                                }
                            }
                            fileinfo.Add(dateType, fileNames);
                        }
                    }
                }
            }
            return fileinfo;
        }

        /// <summary>
        /// Each header entry records content.Length before its section is appended, so the offsets
        /// also count the '&amp;' joins. Example: type 0 with file a holding bytes 1,2 gives
        /// section "a:1,2" (length 5), and type 1 with file b holding byte 7 gives "b:7" (length
        /// 3). The result is "0:0,5&amp;1:6,3#a:1,2&amp;b:7".
        /// </summary>
        private string GetFilesContent(Dictionary<MacroDataType, List<string>> templateFilesPath)
        {
            if (templateFilesPath == null || templateFilesPath.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder headContent = new StringBuilder();
            StringBuilder content = new StringBuilder();
            foreach (KeyValuePair<MacroDataType, List<string>> kvp in templateFilesPath)//数据项类型，指标名称
            {
                string fileLocalDir = Path.Combine(CsmDefineFloder.LocalStorageRootDir, kvp.Key.ToString());
                headContent.Append(((int)kvp.Key).ToString());
                headContent.Append(this.CharExplainBreak);
                headContent.Append(content.Length);
                headContent.Append(this.CharFieldBreak);
                StringBuilder template = new StringBuilder();
                foreach (string templateName in kvp.Value)
                {
                    string path = Path.Combine(fileLocalDir, templateName);
                    // The XML is reloaded and written as OuterXml, with every '|' turned into the
                    // character reference "&#124;" so that '|' stays free to separate files. A
                    // document without a root element is left out.
                    if (templateName.StartsWith("Templates.xml"))
                    {
                        System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                        xmlDoc.Load(path);
                        if (xmlDoc.DocumentElement != null)
                        {
                            template.Append(templateName);
                            template.Append(this.CharExplainBreak);
                            template.Append(xmlDoc.OuterXml.Replace(this.CharFileContentBreak.ToString(), "&#124;"));
                            template.Append(this.CharFileContentBreak);
                        }    
                    }
                    else
                    {
                        byte[] bytes = File.ReadAllBytes(path);
                        GetBytesToString(bytes);
                        template.Append(templateName);
                        template.Append(this.CharExplainBreak);
                        template.Append(GetBytesToString(bytes));
                        template.Append(this.CharFileContentBreak);
                    }
                }
                // Drops the trailing '|' before the section length is taken, so the length covers
                // only the file entries.
                template.Remove(template.Length - 1, 1);
                headContent.Append(template.Length);
                headContent.Append(this.CharTemplateTypeBreak);
                content.Append(template);
                content.Append(this.CharTemplateTypeBreak);
            }
            headContent.Remove(headContent.Length - 1, 1);
            content.Remove(content.Length - 1, 1);
            return string.Format("{0}{1}{2}", headContent, this.CharHeadContentBreak, content);
        }

        /// <summary>
        /// Writes each byte as its decimal value, joined by commas: {72, 0, 255} becomes
        /// "72,0,255". An empty array gives an empty string.
        /// </summary>
        private string GetBytesToString(byte[] bytes)
        {
            StringBuilder result = new StringBuilder();
            foreach (byte b in bytes)
            {
                result.Append(b);
                result.Append(this.CharFieldBreak);
            }
            if (result.Length > 0)
            {
                result.Remove(result.Length - 1, 1);
            }
            return result.ToString();
        }

        /// <summary>
        /// Reverses GetBytesToString, so "72,0,255" becomes {72, 0, 255}. Any part that is not a
        /// number from 0 to 255 makes byte.Parse throw, and SetCommand turns that into false.
        /// </summary>
        private byte[] GetStringToBytes(string info)
        {
            if (string.IsNullOrEmpty(info))
            {
                return new byte[0];
            }
            string[] values = info.Split(this.CharFieldBreak);
            List<byte> bytes = new List<byte>();
            foreach (string str in values)
            {
                byte temp = byte.Parse(str);
                bytes.Add(temp);
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Both paths are made absolute, and the folder gets exactly one trailing separator, so a
        /// sibling such as "Root\AB" does not pass as inside "Root\A". The prefix test ignores
        /// letter case.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads each header entry as type, offset and length, splits the slice of content it names
        /// at '|' into files, and splits each file at its first ':' into name and body. Files are
        /// written as they are reached, so a failure partway through leaves the earlier files on
        /// disk.
        /// </summary>
        private bool WriteToLocal(string header, string content)
        {
            if (!Directory.Exists(CsmDefineFloder.LocalStorageRootDir))
            {
                Directory.CreateDirectory(CsmDefineFloder.LocalStorageRootDir);
            }
            string[] fileTypes = header.Split(this.CharTemplateTypeBreak);
            if (fileTypes != null && fileTypes.Length > 0)
            {
                foreach (string templateType in fileTypes)
                {
                    string[] explainValue = templateType.Split(this.CharExplainBreak);
                    // An entry without exactly one ':' stops the whole write with false. An empty
                    // header reaches this point as a single empty entry.
                    if (explainValue != null && explainValue.Length == 2)
                    {
                        var macroDataType = (MacroDataType)int.Parse(explainValue[0]);
                        string[] fileInfo = explainValue[1].Split(this.CharFieldBreak);
                        var index = int.Parse(fileInfo[0]);
                        var length = int.Parse(fileInfo[1]);
                        string fileString = content.Substring(index, length);
                        string[] templates = fileString.Split(this.CharFileContentBreak);
                        foreach (string tplate in templates)
                        {
                            // Splitting only at the first ':' keeps any colons inside the body. An
                            // entry with no ':' has no infos[1] and throws.
                            string[] infos = tplate.Split(new char[] { this.CharExplainBreak }, 2);
                            string fileName = infos[0];
                            string fileContent = infos[1];
                            string saveLocalDir = Path.Combine(CsmDefineFloder.LocalStorageRootDir, macroDataType.ToString());
                            if (!Directory.Exists(saveLocalDir))
                            {
                                Directory.CreateDirectory(saveLocalDir);
                            }
                            string path = Path.Combine(saveLocalDir, fileName);
                            // A file name that resolves outside the type folder, for example one
                            // holding "..\", stops the write and returns false.
                            if (!IsInsideFolder(saveLocalDir, path))
                            {
                                return false;
                            }
                            if (fileName.StartsWith("Templates.xml"))
                            {
                                File.WriteAllText(path, fileContent);
                            }
                            else
                            {
                                byte[] bytes = this.GetStringToBytes(fileContent);
                                File.WriteAllBytes(path, bytes);
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;  
            }
            return false;
        }
    }

}
