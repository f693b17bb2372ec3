/*
 * Packs the user's .rss files into one text command and restores them from such a command.
 * GetCommand writes a header of name!offset-length entries, each followed by @, then #, then every
 * file's XML back to back, with offsets counted in characters of that XML part. SetCommand answers
 * a command starting with true or false, in any case, directly; otherwise it parses every entry
 * and its XML first, then deletes the existing .rss files and saves the parsed documents. Both
 * methods catch every exception and return a fixed text or false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using CyriTo;

namespace RaltaZa
{
    public class UserDataSyncClass
    {
        /// <summary>
        /// Separators of the command format: ! between a name and its range, @ after each entry, #
        /// between header and XML.
        /// </summary>
        public const string strSplit = "!";
        public const string strSplit2 = "@";
        public const string strSplit3 = "#";
        public const string strSplit4 = "\r\n";

        public string GetCommand()
        {
            try
            {
                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();

                DirectoryInfo userDataFloder =new DirectoryInfo(Path.Combine (Authentication.UserInfoDir,"RSSUserInfo"));
                // unknown.rss is left out here, and SetCommand keeps it on disk.
                FileInfo[] aryFileInfo = userDataFloder.GetFiles("*.rss");
                int iBeginPostion = 0;
                for (int i = 0; i < aryFileInfo.Length; i++)
                {
                    if (aryFileInfo[i].Name == "unknown.rss")
                    {
                        continue;
                    }
                    // The name is cut at its first dot, so the entry for feeds.rss is feeds.
                    sb1.Append(aryFileInfo[i].Name.Substring(0, aryFileInfo[i].Name.IndexOf(".")));
                    sb1.Append(strSplit);
                    sb1.Append(iBeginPostion);
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external resources named in a file are not fetched while
                    // loading.
                    doc.XmlResolver = null;
                    doc.Load(aryFileInfo[i].FullName);
                    string strInnerXml = doc.InnerXml;
                    int length = strInnerXml.Length;
                    sb2.Append(strInnerXml);
                    sb1.Append("-");
                    // Example: a.rss and b.rss whose XML is 10 and 5 characters long give
                    // a!0-10@b!10-5@# followed by those 15 characters.
                    iBeginPostion += length;
                    sb1.Append(length.ToString());
                    sb1.Append(strSplit2);
                    
                }

                return sb1.ToString() + strSplit3 + sb2.ToString();
            }
            catch (Exception ex)
            {
            }

            return "空数据";
        }
        public bool SetCommand(string command)
        {
            try
            {
                if (string.IsNullOrEmpty(command))
                {
                    return false;
                }
                if (command.ToLower().StartsWith("true"))
                {
                    return true;
                }
                if (command.ToLower().StartsWith("false"))
                {
                    return false;
                }

                // The first # ends the header, so a # inside the XML part is harmless; a command
                // without # makes Substring throw and the method returns false.
                int position = command.IndexOf(strSplit3);
                string paraType = command.Substring(0, position);
                string strFileStream = command.Substring(position + 1, command.Length - position - 1);

                string[] strLoadFiles = paraType.Split(new string[] { strSplit2 }, StringSplitOptions.RemoveEmptyEntries);
                string fileName = "";
                List<string> fileNames = new List<string>();
                List<XmlDocument> docs = new List<XmlDocument>();
                string userDataDir = Path.GetFullPath(string.Format("{0}{1}", CyriTo.Authentication.UserInfoDir, "RSSUserInfo" + Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                foreach (string strLoadFile in strLoadFiles)
                {
                    string[] strLoadFileItem = strLoadFile.Split(new string[] { strSplit }, StringSplitOptions.RemoveEmptyEntries);
                    string[] strLengthItem = strLoadFileItem[1].Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Any entry mentioning RSSTreeNodeRelation is saved under that fixed file
                    // name; other entries use the part before the !.
                    if (strLoadFile.Contains("RSSTreeNodeRelation"))
                    {
                        fileName = string.Format("{0}{1}", CyriTo.Authentication.UserInfoDir, "RSSUserInfo" + Path.DirectorySeparatorChar + "RSSTreeNodeRelation.rss");
                    }
                    else
                    {
                        fileName = string.Format("{0}{1}{2}{3}", CyriTo.Authentication.UserInfoDir, "RSSUserInfo" + Path.DirectorySeparatorChar, strLoadFileItem[0], ".rss");
                    }

                    // An entry whose path resolves outside the RSSUserInfo folder, such as a name
                    // carrying directory parts, is skipped instead of failing the command.
                    if (!IsInDirectory(fileName, userDataDir))
                    {
                        continue;
                    }

                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    // Offset and length index the XML part; bad numbers, an out-of-range slice or
                    // invalid XML throw and end in the catch.
                    doc.LoadXml(strFileStream.Substring(int.Parse(strLengthItem[0]), int.Parse(strLengthItem[1])));
                    fileNames.Add(fileName);
                    docs.Add(doc);
                }

                //先删除掉原始数据
                DirectoryInfo userDataFloder = new DirectoryInfo(Path.Combine (Authentication.UserInfoDir,"RSSUserInfo"));
                // Existing files are deleted only after the whole command has been parsed, so a
                // malformed command returns false with the old data kept; unknown.rss is always kept.
                FileInfo[] aryFileInfo = userDataFloder.GetFiles("*.rss");
                for (int i = 0; i < aryFileInfo.Length; i++)
                {
                    if (aryFileInfo[i].Name == "unknown.rss")
                    {
                        continue;
                    }
                    File.Delete(aryFileInfo[i].FullName);
                }

                for (int i = 0; i < docs.Count; i++)
                {
                    // Saved in header order, so a later entry with the same file name overwrites
                    // an earlier one.
                    docs[i].Save(fileNames[i]);
                }

                return true;
            }
            catch (Exception ex)
            {
            }

            return false;
        }

        private static bool IsInDirectory(string fileName, string directory)
        {
            // Compares the file's resolved parent folder with directory, ignoring case; files in
            // subfolders do not match.
            string parent = Path.GetDirectoryName(Path.GetFullPath(fileName));
            return string.Equals(parent, directory, StringComparison.OrdinalIgnoreCase);
        }
    }
}
