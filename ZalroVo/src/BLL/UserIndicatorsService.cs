/*
 * Stores one XML text in CustomInfo.xml, inside a CustomInfo folder under
 * CsmDefineFloder.LocalStorageRootDir, and reads it back. GetCommand loads the file as XML and
 * returns its markup. SetCommand writes the given text as-is, creating both folders when they are
 * missing. SetCommand reports any failure as false, while GetCommand lets exceptions through.
 */
using System;
using System.IO;
using System.Xml;
using ZalroVo.Utility;
namespace ZalroVo.BLL
{
    public class UserIndicatorsService
    {
        public string GetCommand()
        {
            string LocalStorageRootDir = CsmDefineFloder.LocalStorageRootDir;
            string dirInfo =Path.Combine(LocalStorageRootDir,"CustomInfo");
            string FilePath = Path.Combine(dirInfo, "CustomInfo.xml");
            // Throws when the file is absent or is not well-formed XML, because nothing here
            // catches the exception.
            return GetFileContent(FilePath);
        }
        private string GetFileContent(string DirPath)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the loader from fetching external resources such as DTDs.
            doc.XmlResolver = null;
            doc.Load(DirPath);
            // The markup is serialized again from the parsed document, so it is not the file's raw
            // text.
            return doc.OuterXml;
        }
        public bool SetCommand(string command)
        {
            try
            {
                if (string.IsNullOrEmpty(command))
                    return false;
                // Text that begins with "false" in any letter case, such as "False" or "FALSE...",
                // is refused without writing.
                if (command.ToLower().StartsWith("false"))
                    return false;
                return WriteToLocal(command);
            }
            catch
            {
                return false;
            }
        }
        private bool WriteToLocal(string command)
        {
            try
            {
             
                if (!Directory.Exists(CsmDefineFloder.LocalStorageRootDir))
                {
                    Directory.CreateDirectory(CsmDefineFloder.LocalStorageRootDir);
                }

                string tempDir = Path.Combine(CsmDefineFloder.LocalStorageRootDir, "CustomInfo");
                if (!Directory.Exists(tempDir))
                {
                    Directory.CreateDirectory(tempDir);
                }

                string newTemplateFile = Path.Combine(tempDir, "CustomInfo.xml");
                // The text is not checked as XML and replaces any earlier file, so non-XML content
                // makes a later GetCommand throw.
                File.WriteAllText(newTemplateFile, command);

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
