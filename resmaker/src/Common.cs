using System.IO;

namespace resmaker
{
    public static class Common
    {
        /// <summary>
        /// Characters that Windows refuses in a file name. They are checked on every system, so a
        /// name made here can still be copied to Windows.
        /// </summary>
        private static readonly char[] windowsInvalidChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        /// <summary>
        /// True when fileName (a name with extension, no folder) can be used for a file.
        /// </summary>
        public static bool IsValidFileName(string fileName)
        {
            if (fileName == null || fileName.Trim() == "")
            {
                return false;
            }
            if (fileName.IndexOfAny(windowsInvalidChars) >= 0 || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return false;
            }
            foreach (char c in fileName)
            {
                if (char.IsControl(c))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
