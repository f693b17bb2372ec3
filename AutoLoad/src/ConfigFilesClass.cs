/*
 * Loads key/value settings from "appsetting.xml" in a given directory into static fields, and
 * derives process names from the configured executable names by removing ".exe". LoadAppInfo runs
 * under a lock. Each child element of the root supplies "key" and "value" attributes, and a
 * recognised key overwrites its matching field. Unknown keys are ignored, and a bad element is
 * skipped. A missing or unreadable file leaves every field as it was.
 */
using System;
using System.IO;
using System.Xml;

namespace AutoLoad
{
    public class ConfigFilesClass
    {

        /// <summary>
        /// Executable file names from the config; each stays null until LoadAppInfo reads its key.
        /// </summary>
        public static string EmStartName;
        public static string DraviNixName;
        public static string RalraToName;
        public static string EmWebName;

        public static string EmStartProcName
        {
            // Replace strips every ".exe" occurrence, not only a suffix; "Host.exe" gives "Host",
            // the form Process.GetProcessesByName matches against.
            get { return EmStartName != null ? EmStartName.Replace(".exe", "") : null; }
        }
        public static string DraviNixProcName
        {
            get { return DraviNixName != null ? DraviNixName.Replace(".exe", "") : null; }
        }
        public static string RalraToProcName
        {
            get { return RalraToName != null ? RalraToName.Replace(".exe", "") : null; }
        }
        public static string EmWebProcName
        {
            // Unlike the other three getters, an empty name also yields null here.
            get { return !string.IsNullOrEmpty(EmWebName) ? EmWebName.Replace(".exe", "") : null; }
        }
        public static string ProductName;
        public static string ProductShortName;
        public static string SubTitle;
        public static string Company;
        /// <summary>
        /// Serializes calls to LoadAppInfo; the getters above read the fields without taking it.
        /// </summary>
        private static object thisLock = new object();

        public static void LoadAppInfo(string configDir)
        {
            var appFilePath = Path.Combine(configDir, "appsetting.xml");
            lock (thisLock)
            {
                try
                {
                    XmlDocument xDoc = new XmlDocument();
                    // A missing or unparsable file throws here, and the outer catch returns with
                    // all fields unchanged.
                    xDoc.Load(appFilePath);
                    XmlNode root = xDoc.DocumentElement;
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        try
                        {
                            // An element lacking either attribute, or a node with no attributes
                            // such as a comment, throws here and is skipped by the inner catch, so
                            // later elements still load.
                            string key = node.Attributes["key"].Value;
                            string value = node.Attributes["value"].Value;
                            // A repeated key overwrites the earlier value, so the last occurrence
                            // wins.
                            switch (key)
                            {
                                case "AppStartName":
                                    EmStartName = value;
                                    break;
                                // Config keys and field names differ: AppUpdateName fills
                                // RalraToName and AppHostName fills DraviNixName.
                                case "AppUpdateName":
                                    RalraToName = value;
                                    break;
                                case "AppHostName":
                                    DraviNixName = value;
                                    break;
                                case "AppWebName":
                                    EmWebName = value;
                                    break;
                                case "ProductName":
                                    ProductName = value;
                                    break;
                                case "ProductShortName":
                                    ProductShortName = value;
                                    break;
                                case "SubTitle":
                                    SubTitle = value;
                                    break;
                                case "Company":
                                    Company = value;
                                    break;
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
        }
    }
}
