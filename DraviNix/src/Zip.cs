using System.IO;

namespace ICSharpCode.SharpZipLib.Zip.Compression
{
    /// <summary>
    /// 数据包解压(全局数据)：SharpZipLib的FastZip解到目标目录
    /// </summary>
    public static class Zip
    {
        /// <summary>
        /// 把zipFile解到targetDir(目录没有则建)；password为空表示不加密；overWrite为false时已有的文件不覆盖。
        /// 指向目录之外的条目由FastZip拒绝(抛出异常)
        /// </summary>
        public static bool DeCompress(string zipFile, string targetDir, string password, bool overWrite)
        {
            if (!File.Exists(zipFile))
            {
                return false;
            }
            FastZip fastZip = new FastZip();
            if (!string.IsNullOrEmpty(password))
            {
                fastZip.Password = password;
            }
            fastZip.ExtractZip(zipFile, targetDir, overWrite ? FastZip.Overwrite.Always : FastZip.Overwrite.Never, null, null, null, false);
            return true;
        }
    }
}
