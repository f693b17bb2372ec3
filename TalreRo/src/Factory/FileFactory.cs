/*
 * Gives callers an IFileDownLoad by returning whatever DownFileTools.GetInstance provides.
 */
using TalreRo.Core;
using TalreRo.Data;
namespace TalreRo.Factory
{
   public class FileFactory
    {
        public static IFileDownLoad NewFileDownLoad()
        {
            return DownFileTools.GetInstance();
        }
    }
}
