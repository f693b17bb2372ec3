/*
 * Writes a string to a file, or reads a whole file back, as UTF-8 text, opening each file with
 * shared read/write access.
 */
using System.Text;
using System.IO;

namespace LanraVel
{
    public class FileHelper
    {
        public static void WriteFile(string filepath, string content)
        {
            // FileMode.Create truncates an existing file, so earlier content is fully replaced.
            using (FileStream fs = new FileStream(filepath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                byte[] sendBytes = Encoding.UTF8.GetBytes(content);
                fs.Write(sendBytes, 0, sendBytes.Length);
                fs.Flush();
            }            
        }
        public static string ReadFile(string filepath)
        {
            // OpenOrCreate means that reading a missing file creates it empty and returns an empty
            // string.
            using (FileStream fs = new FileStream(filepath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                byte[] sendBytes = new byte[fs.Length];
                fs.Position = 0;
                fs.Read(sendBytes, 0, sendBytes.Length);
                return Encoding.UTF8.GetString(sendBytes);
            }
        }
    }
}
