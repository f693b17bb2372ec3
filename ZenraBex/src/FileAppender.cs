/*
 * Appends log text to a file and rolls the file over when the day changes or the running size
 * passes a limit. Init reads the file path and size limit and opens the first file. Write holds a
 * lock on syncRot and either appends and flushes, or rolls over: WriteAndClose writes a footer and
 * closes the file, the old file is renamed with its date and a sequence suffix, and CreateAndWrite
 * starts a fresh file at the same path. Init must run before Write, since it creates the lock
 * object and the first writer.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace ZenraBex
{
    public class FileAppender : IAppender
    {
        /// <summary>
        /// Settings element whose header and footer values are read each time a file is opened or
        /// closed.
        /// </summary>
        AppenderElement currentAppend;
        string logFile;

        int maxFileSize;
        /// <summary>
        /// Day of the current file's content, compared with today to detect a day change and used
        /// in the archive name.
        /// </summary>
        DateTime lastWriteTime;
        StreamWriter writer;

        /// <summary>
        /// Running size in characters written, compared with maxFileSize.
        /// </summary>
        int currentFileSize;
        /// <summary>
        /// Sequence number of the last archive name used for the current day, where -1 means none
        /// yet.
        /// </summary>
        int seqNo;
        Object syncRot;

        public FileAppender()
        { }
        #region IAppender 成员

        public void Init(AppenderElement ele)
        {
            currentAppend = ele;
            string file = "log.txt";
            lastWriteTime = DateTime.Now;
            // The default limit is 5,242,880. maxSize is multiplied by 1024, so "2048" sets
            // 2,097,152, and text that fails to parse gives 0.
            maxFileSize = 5 * 1024 * 1024;
            seqNo = -1;
            syncRot = new object();
            System.Configuration.NameValueConfigurationElement value = null;
            if (ele.Props.Count > 0)
            {
                value = ele.Props["file"];
                if (value != null)
                    file = value.Value;

                value = ele.Props["maxSize"];
                if (value != null)
                {
                    float sizeF;
                    float.TryParse(value.Value, out sizeF);
                    maxFileSize = (int)(sizeF * 1024);
                }
            }
            // A path containing ":" is taken as absolute, and any other path is resolved against
            // the application's base directory.
            if (!file.Contains(":"))
                logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file); //日志文件全路径
            else
                logFile = file;

            string logDir = Path.GetDirectoryName(logFile);

            if (!Directory.Exists(logDir))
                Directory.CreateDirectory(logDir);

            // Opens the file for appending and writes the header if the file is empty.
            CreateAndWrite(null);
        }

        public void Write(string message)
        {
            try 
            {
                int len = message.Length;
                lock (syncRot)
                {
                    // The day and size checks and the rename all run under one lock, so two
                    // writers cannot roll over the same file. On a new day the || short-circuits
                    // and currentFileSize is not increased, but CreateAndWrite resets it anyway.
                    bool isNewDay = DateTime.Now.Date > lastWriteTime.Date;
                    //判断是否需要重新创建日志文件
                    if (isNewDay ||
                        (currentFileSize += len) > maxFileSize) //跨天 或 文件大小
                    {
                        // The writer must be closed before File.Move, because its stream holds the
                        // file open.
                        WriteAndClose(); //写尾部信息并关闭
                        //重命名为下一个日志文件
                        string f = Path.GetFileName(logFile);
                        StringBuilder newName = new StringBuilder(f, 20);
                        int idx = f.LastIndexOf('.');
                        if (idx == -1)
                            idx = f.Length;
                        // The archive name uses lastWriteTime before it is reset, so the old file
                        // is named for the day its content was written.
                        string tral = lastWriteTime.ToString("yyyyMMdd");
                        if (isNewDay)
                        {
                            // A new day restarts the numbering, while size rollovers on the same
                            // day keep counting up from seqNo.
                            seqNo = -1;
                            lastWriteTime = DateTime.Now;
                        }
                        string dest = null;
                        string dir = Path.GetDirectoryName(logFile);
                        while (true)
                        {
                            // The date goes before the extension: "log.txt" first becomes
                            // "log<yyyyMMdd>.txt", then "log<yyyyMMdd>_1.txt", "_2" and so on
                            // while the name is already taken.
                            if (++seqNo == 0) //第一个日志文件不加 序列号
                                newName.Insert(idx, tral);
                            else
                                newName.Insert(idx, tral + "_" + seqNo);
                            dest = dir + Path.DirectorySeparatorChar + newName.ToString();

                            if (!File.Exists(dest)) //如果文件不存在，使用这个名字
                                break;
                            //名称填充为原始名称，重新加入其它名称
                            newName.Length = 0;
                            // The builder is reset to the plain name, so each try inserts only one
                            // suffix.
                            newName.Append(f);
                        }

                        File.Move(logFile, dest);

                        // A new file is created at the original path, and the message that caused
                        // the rollover is written there.
                        CreateAndWrite(message);
                    }
                    else
                    {
                        // Flushing after each message keeps the file current for readers that
                        // share it.
                        writer.Write(message);
                        writer.Flush();
                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        void CreateAndWrite(string message)
        {
            StringBuilder sb = new StringBuilder(64);
            FileInfo fi = new FileInfo(logFile);
            // OpenOrCreate with the position set to the end appends to an existing file, and
            // FileShare.ReadWrite lets other processes read or write it meanwhile.
            FileStream stream = fi.Open(FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            stream.Position = stream.Length;

            // An existing file keeps its own last write time, so a file left from an earlier day
            // rolls over on the first Write.
            lastWriteTime = fi.LastWriteTime;
            writer = new StreamWriter(stream, Encoding.UTF8, 1024);
           
            // Only an empty file gets a header: the current date plus either the configured header
            // and a line break, or " FILE HEADER" without one.
            if (stream.Length == 0)
            {
                lastWriteTime = DateTime.Now;

                sb.Append(lastWriteTime.ToString("yyyy-MM-dd"));
                System.Configuration.NameValueConfigurationElement h = currentAppend.Props["header"];
                if (h == null)
                    sb.Append(" FILE HEADER");
                else
                    sb.AppendLine(" " + h.Value);
            }
            if (message != null)
                sb.Append(message);
            if (sb.Length > 0)
            {
                writer.Write(sb.ToString());
                writer.Flush();
            }

            currentFileSize = (int)stream.Length + sb.Length;
        }

        void WriteAndClose()
        {
            if (writer != null)
            {
                System.Configuration.NameValueConfigurationElement f = currentAppend.Props["footer"];
                string footer = null;
                if (f == null)
                    footer = " FILE FOOTER";
                else
                    footer = f.Value;

                // The footer is dated with lastWriteTime, the file's content day, and then the
                // writer and its stream are closed.
                writer.Write(lastWriteTime.ToString("yyyy-MM-dd") + " " + footer);
                writer.Close();
            }
        }
    }
}
