/*
 * Resolves the application's root folder once, when the object is built, and derives seven
 * subfolder paths from it, each ending in a backslash. The root comes from the app domain's
 * "appdir" data slot when it is set; otherwise it is the parent of the folder holding the
 * executing assembly. Setting AppDir later recomputes all seven subfolders and overwrites any that
 * were set one by one, while setting a single subfolder leaves AppDir and the others unchanged.
 */
using System;
using System.IO;
using System.Reflection;

 
namespace LanraVel
{
    public class PathHelper: IPathHelper
    {
        private string _appDir;
        private string _binDir;
        private string _configDir;
        private string _dataDir;
        private string _tempDir;
        private string _updateDir;
        private string _skinDir;
        private string _imgDir;

        public string AppDir
        {
            get
            {
                return _appDir;
            }
            set
            {
                _appDir = value;
                // The root is stored first so that each Combine uses the new value; for example,
                // AppDir "C:\App" gives BinDir "C:\App\bin\", and Combine adds no second separator
                // when the root already ends with one.
                _binDir = System.IO.Path.Combine(_appDir, "bin\\");
                _configDir = System.IO.Path.Combine(_appDir, "config\\");
                _dataDir = System.IO.Path.Combine(_appDir, "data\\");
                _tempDir = System.IO.Path.Combine(_appDir, "temp\\");
                _updateDir = System.IO.Path.Combine(_appDir, "update\\");
                // The skin folder sits two levels below the root, unlike the others.
                _skinDir = System.IO.Path.Combine(_appDir, "user\\style\\");
                _imgDir = System.IO.Path.Combine(_appDir, "Images\\");
            }
        }

        public string BinDir
        {
            get
            {
                return _binDir;
            }
            set
            {
                // Only this field changes; a later AppDir assignment replaces it.
                _binDir = value;
            }
        }

        public string ConfigDir
        {
            get
            {
                return _configDir;
            }
            set
            {
                _configDir = value;
            }
        }

        public string DataDir
        {
            get
            {
                return _dataDir;
            }
            set
            {
                _dataDir = value;
            }
        }

        public string TempDir
        {
            get
            {
                return _tempDir;
            }
            set
            {
                _tempDir = value;
            }
        }

        public string UpdateDir
        {
            get
            {
                return _updateDir;
            }
            set
            {
                _updateDir = value;
            }
        }
        public string SkinDir
        {
            get
            {
                return _skinDir;
            }
            set
            {
                _skinDir = value;
            }
        }

        public string ImgDir
        {
            get
            {
                return _imgDir;
            }
            set
            {
                _imgDir = value;
            }
        }

        public PathHelper()
        {
            if (AppDomain.CurrentDomain.GetData("appdir") != null)
            {
                // Convert.ToString turns whatever object is stored in the slot into the root path,
                // and the assembly lookup is skipped.
                _appDir = Convert.ToString(AppDomain.CurrentDomain.GetData("appdir"));
            }
            else
            {
                // CodeBase is a URI, so LocalPath turns it into a file path; an assembly in
                // C:\App\bin\ gives the root C:\App.
                System.IO.DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath));
                _appDir = di.Parent.FullName;
            }
            // These repeat the AppDir setter's derivation because the constructor writes the field
            // directly instead of going through the setter.
            _binDir = System.IO.Path.Combine(_appDir, "bin\\");
            _configDir = System.IO.Path.Combine(_appDir, "config\\");
            _dataDir = System.IO.Path.Combine(_appDir, "data\\");
            _tempDir = System.IO.Path.Combine(_appDir, "temp\\");
            _updateDir = System.IO.Path.Combine(_appDir, "update\\");
            _skinDir = System.IO.Path.Combine(_appDir, "user\\style\\");
            _imgDir = System.IO.Path.Combine(_appDir, "Images\\");
        }

    }
}
