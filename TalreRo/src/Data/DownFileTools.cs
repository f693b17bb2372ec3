/*
 * A lazily created singleton that resolves report file names against the SpecialReports folder
 * under the app's SdataDir. The service locator supplies that folder when the instance is first
 * built.
 */
using System.Windows.Forms;
using System.IO;
using EmSocketClient;
using CyriTo;
using LanraVel;

namespace TalreRo.Data
{
    public class DownFileTools: TalreRo.Core.IFileDownLoad
    {
        /// <summary>
        /// Static and set only by the constructor.
        /// </summary>
        private static string dataSourcePath;//数据的资源目录

        private static DownFileTools _instance;

        /// <summary>
        /// Returns null until the folder is set; otherwise joins the folder and the name.
        /// </summary>
        public string GetFileName(string configname)
        {
            if (dataSourcePath == null)
            {
                return null;
            }
            return Path.Combine(dataSourcePath , configname);
        }

        public string DownFile(string configname)
        {
            return null;
        }

        IPathHelper pathHelper = ServiceHelper.GetService<IPathHelper>();

        private DownFileTools()
        {
            IApp app = ServiceHelper.GetService<IApp>();
            dataSourcePath = Path.Combine(app.SdataDir, "SpecialReports");
        }

        public static DownFileTools GetInstance()
        {
            return _instance ?? (_instance = new DownFileTools());
        }
    }
}
