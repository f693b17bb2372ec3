using System;
using System.IO;
using GalraNix.Const;

namespace GalraNix.Helper
{
    /// <summary>
    /// The file path.
    /// </summary>
    public class FilePathHelper
    {
        /// <summary>
        /// The root path.
        /// </summary>
        private static string rootPath = RuntimeHelper.MapRootPath().Replace('/', '\\') + @"\";

        /// <summary>
        /// The _easy office user template path.
        /// </summary>
        private static string _officeUserTemplatePath = string.Empty;

        /// <summary>
        /// The _easy office user template image path.
        /// </summary>
        private static string _officeUserTemplateImagePath = string.Empty;

        /// <summary>
        /// The _easy office template download path.
        /// </summary>
        private static string _officeTemplateDownloadPath = string.Empty;

        /// <summary>
        /// The _easy office template download path.
        /// </summary>
        private static string _customTemplateFilePath = string.Empty;

        /// <summary>
        /// The _temp path.
        /// </summary>
        private static string _tempPath = string.Empty;

        /// <summary>
        /// The _office_ control and style path.
        /// </summary>
        private static string _officeControlAndStylePath = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilePathHelper"/> class.
        /// </summary>
        public FilePathHelper()
        {
        }

        /// <summary>
        /// Gets the user template path.
        /// </summary>
        /// <returns>The user template path.</returns>
        private static string getUserTemplatePath()
        {
            // If the ConstPath value is rooted, Path.Combine drops rootPath. The result is cached
            // even if directory creation fails, so later reads return it without retrying.
            _officeUserTemplatePath = Path.Combine(rootPath, ConstPath.OfficeUserTemplate);
            checkPathExist(_officeUserTemplatePath);
            return _officeUserTemplatePath;
        }

        /// <summary>
        /// Gets or sets the Excel UserTemplate path
        /// </summary>
        /// <value>The excel user template path.</value>
        public static string UserTemplatePath
        {
            get
            {
                // string.Empty marks a path not yet resolved. There is no lock, so two first reads
                // at the same time may both resolve it; CreateDirectory tolerates an existing
                // folder.
                if (_officeUserTemplatePath == string.Empty)
                {
                    return getUserTemplatePath();
                }

                return _officeUserTemplatePath;
            }
        }

        /// <summary>
        /// Gets the user template image path.
        /// </summary>
        /// <returns>The user template image path.</returns>
        private static string getUserTemplateImagePath()
        {
            _officeUserTemplateImagePath = Path.Combine(rootPath, ConstPath.OfficeUserTemplateImage);
            checkPathExist(_officeUserTemplateImagePath);
            return _officeUserTemplateImagePath;
        }

        /// <summary>
        /// Gets the excel user template image path.
        /// </summary>
        /// <value>The excel user template image path.</value>
        public static string OfficeUserTemplateImagePath
        {
            get
            {
                if (_officeUserTemplateImagePath == string.Empty)
                {
                    return getUserTemplateImagePath();
                }

                return _officeUserTemplateImagePath;
            }
        }

        /// <summary>
        /// Gets the template download path.
        /// </summary>
        /// <returns>The template download path.</returns>
        private static string getTemplateDownloadpath()
        {
            _officeTemplateDownloadPath = Path.Combine(rootPath, ConstPath.OfficeTemplateDownloadPath);
            checkPathExist(_officeTemplateDownloadPath);
            return _officeTemplateDownloadPath;
        }

        /// <summary>
        /// Gets or sets the template download path.
        /// </summary>
        /// <value>The template download path.</value>
        public static string TemplateDownloadPath
        {
            get
            {
                if (_officeTemplateDownloadPath == string.Empty)
                {
                    return getTemplateDownloadpath();
                }

                return _officeTemplateDownloadPath;
            }
        }


        /// <summary>
        /// Gets the custom template file path.
        /// </summary>
        /// <returns>The custom template file path.</returns>
        private static string getCustomTemplateFilePath()
        {
            // Only this path gets forward slashes turned into backslashes. A directory, not a
            // file, is created under this name.
            _customTemplateFilePath = Path.Combine(rootPath, ConstPath.OfficeCustomTemplateFile).Replace("/", "\\");
            checkPathExist(_customTemplateFilePath);
            return _customTemplateFilePath;
        }

        /// <summary>
        /// Gets or sets the custom template file path.
        /// </summary>
        /// <value>The custom template file path.</value>
        public static string CustomTemplateFilePath
        {
            get
            {
                if (_customTemplateFilePath == string.Empty)
                {
                    return getCustomTemplateFilePath();
                }

                return _customTemplateFilePath;
            }
        }

        /// <summary>
        /// Gets the temp path.
        /// </summary>
        /// <returns>The temp path.</returns>
        private static string getTempPath()
        {
            _tempPath = Path.Combine(rootPath, ConstPath.OfficeTempPath);
            checkPathExist(_tempPath);
            return _tempPath;
        }

        /// <summary>
        /// Gets the temp path.
        /// </summary>
        /// <value>临时文件路径。The temp path.</value>
        public static string TempPath
        {
            get
            {
                if (_tempPath == string.Empty)
                {
                    return getTempPath();
                }

                return _tempPath;
            }
        }

        /// <summary>
        /// 生成控件与样式文件的路径
        /// </summary>
        /// <returns>返回控件与样式文件的路径。</returns>
        private static string getOfficeControlAndStylePath()
        {
            _officeControlAndStylePath = Path.Combine(rootPath, ConstPath.OfficeControlAndStyle);
            checkPathExist(_officeControlAndStylePath);

            return _officeControlAndStylePath;
        }

        /// <summary>
        /// 返回控件与样式文件的路径。
        /// </summary>
        /// <value>控件与样式文件的路径。</value>
        public static string OfficeControlAndStylePath
        {
            get
            {
                if (_officeControlAndStylePath == string.Empty)
                {
                    return getOfficeControlAndStylePath();
                }
                else
                {
                    return _officeControlAndStylePath;
                }
            }
        }

        /// <summary>
        /// 检查路径是否存在如果没有，则创建一个
        /// </summary>
        /// <param name="filePath">需要进行检查的路径。</param>
        /// <returns>路径已存在或创建成功时返回真。</returns>
        private static bool checkPathExist(string filePath)
        {
            // Creation errors are logged, not thrown. Every caller ignores the true/false result.
            if (!Directory.Exists(filePath))
            {
                try
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(filePath);
                    return true;
                }
                catch (Exception ex)
                {
                    LogHelper.Error(ex);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }
}
