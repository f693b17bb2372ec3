/*
 * Resolves the application's working directories during an ASP.NET request and exposes them as
 * settable properties. The constructor maps the site root through HttpContext.Current, takes that
 * root's parent as the application directory, and derives config, data, temp, update, skins and
 * Images folders beneath it, each ending in a backslash.
 */
using System.Web;
using System.IO;
using System.Windows.Forms;

namespace LanraVel
{
    public class WebPathHelper : IPathHelper
    {

        private string _appDir; //当前应用程序所在路径
        private string _binDir; //当前应用程序DLL文件所在目录 
        private string _configDir;
        private string _dataDir;
        private string _tempDir;
        private string _updateDir;
        private string _skinDir;
        private string _imgDir;


        public string AppDir
        {
            get { return _appDir; }
            set { _appDir = value; }
        }
        public string BinDir
        {
            get { return _binDir; }
            set { _binDir = value; }
        }
        public string ConfigDir
        {
            get { return _configDir; }
            set { _configDir = value; }
        }
        public string DataDir
        {
            get { return _dataDir; }
            set { _dataDir = value; }
        }
        public string TempDir
        {
            get { return _tempDir; }
            set { _tempDir = value; }
        }
        public string UpdateDir
        {
            get { return _updateDir; }
            set { _updateDir = value; }
        }
        public string SkinDir
        {
            get { return _skinDir; }
            set { _skinDir = value; }
        }
        public string ImgDir
        {
            get { return _imgDir; }
            set { _imgDir = value; }
        }

        public WebPathHelper()
        {
            // HttpContext.Current is null outside a request, so constructing this class there
            // throws a NullReferenceException.
            DirectoryInfo d = new DirectoryInfo(HttpContext.Current.Server.MapPath("/"));
            // Taken from the web application's bin directory.
            _binDir = HttpRuntime.BinDirectory;
            // The application directory sits one level above the site root; for example, a root of
            // C:\site\www\ gives C:\site.
            _appDir = d.Parent.FullName;
            // Path.Combine adds a separator only when one is needed, so C:\site combined with
            // config\ gives C:\site\config\.
            _configDir = Path.Combine(_appDir, "config\\");
            _dataDir = Path.Combine(_appDir, "data\\");
            _tempDir = Path.Combine(_appDir, "temp\\");
            _updateDir = Path.Combine(_appDir, "update\\");
            _skinDir = Path.Combine(_appDir, "skins\\");
            _imgDir = Path.Combine(_appDir, "Images\\");
        }
    }
}
