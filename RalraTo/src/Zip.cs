using System;
using System.IO;
using System.IO.Compression;

namespace RalraTo
{
    /// <summary>
    /// 解压进度代理（0-100）
    /// </summary>
    public delegate void ZipProgressEventHandle(int value);

    /// <summary>
    /// 压缩方式
    /// </summary>
    public class Zip
    {
        /// <summary>
        /// 解压进度
        /// </summary>
        public event ZipProgressEventHandle ZipProgress;

        /// <summary>
        /// 解压 zip 到目录（覆盖已有文件），逐个文件报告进度；zip 不存在时返回 false
        /// </summary>
        public bool DeCompress(string zipFile, string targetDir, string password, bool deleteZip)
        {
            if (!string.IsNullOrEmpty(password))
            {
                throw new NotSupportedException("加密压缩包");
            }
            if (!File.Exists(zipFile))
            {
                return false;
            }
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                long total = 0;
                long done = 0;
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    total += entry.Length;
                }
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.Combine(targetDir, entry.FullName);
                    if (entry.Name.Length == 0)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                    done += entry.Length;
                    if (ZipProgress != null)
                    {
                        ZipProgress(total == 0 ? 100 : (int)(done * 100 / total));
                    }
                }
            }
            if (deleteZip)
            {
                File.Delete(zipFile);
            }
            return true;
        }
    }
}
