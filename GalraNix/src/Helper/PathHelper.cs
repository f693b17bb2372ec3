/*
 * Builds the absolute paths the application uses for configuration, images, data, cache and saved
 * login files, mostly by joining fixed relative paths onto AppGlobal.Instance's base or image
 * directory. RootPath is read once when the instance is created and reused by several properties,
 * while the others read AppGlobal.Instance on every access. Two properties scan the subfolders of
 * user\login under RootPath: one picks a single login data file and the other lists every such
 * file that exists. Both log and return an empty result if the scan throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GalraNix.Entity;
using GalraNix.Globals;

namespace GalraNix.Helper
{
    public class PathHelper : Singleton<PathHelper>
    {
        /// <summary>
        /// Captured once at construction; if BaseDir changes later, properties built on RootPath
        /// keep the old base while those reading BaseDir directly follow the new one.
        /// </summary>
        public readonly string RootPath = GetAssemblyPath();

        /// <summary>
        /// ui配置文件目录
        /// </summary>
        public string UIXmlPath
        {
            get
            {
                // The relative part ends in a backslash, so the returned directory path also ends
                // in one.
                return Path.Combine(RootPath, @"config\Office\Excel\UI\");
            }
        }

        /// <summary>
        /// 图片文件目录
        /// </summary>
        public string RootImagePath
        {
            get
            {
                return AppGlobal.Instance.ImageDir;
            }
        }

        public string BtnIconPath
        {
            get
            {
                return Path.Combine(AppGlobal.Instance.ImageDir, "Shell", "ExcelMenuIcon.png");
            }
        }
        
        /// <summary>
        /// 遮罩图片
        /// </summary>
        public string BtnMaskIconPath
        {
            get
            {
                return Path.Combine(AppGlobal.Instance.ImageDir, "Shell", "ExcelMenuIcon_Mask.png");
            }
        }

        /// <summary>
        /// 登录图片
        /// </summary>
        public string LoginFormBGroundImage
        {
            get 
            {
                return Path.Combine(AppGlobal.Instance.ImageDir, "Shell\\login\\bg_imges1.png");
            }
        }

        public string LogConfigFileDir
        {
            get
            {
                return Path.Combine(AppGlobal.Instance.BaseDir, @"config\Log\log4office.xml");
            }
        }

        public string DataPath
        {
            get
            {
                return Path.Combine(AppGlobal.Instance.BaseDir, @"data\sdata\");
            }
        }

        public string IndDataPath
        {
            get
            {
                return Path.Combine(AppGlobal.Instance.BaseDir, @"data\sdata\MOD_INDICATOR_N");
            }
        }

        public string CachePath
        {
            get
            {
                return Path.Combine(RootPath, @"config\Office\Excel\Cache\");
            }
        }

        public string LoginFilePath
        {
            get
            {
                return Path.Combine(RootPath, @"user\login\");
            }
        }

        //参数别名配置文件
        public string ParameterAliasXmlPath
        {
            get
            {
                return Path.Combine(RootPath, @"data\mdata\ParameterType\ParameterAliasDisplay.xml");
            }
        }

        //函数映射配置文件
        public string IndicatorFunctionMappingPath
        {
            get 
            {
                return Path.Combine(RootPath, @"Config\Office\Schema\IndicatorFunctionMapping.xml");
            }
        }
        //函数扩展参数配置文件
        public string ExtensionParametersPath
        {
            get
            {
               
                return Path.Combine(RootPath, @"Config\Office\Schema\ExtensionParameters.xml");
            }
        }

        public string FenmeVanPath
        {
            get
            {
                return Path.Combine(RootPath, @"Office\Excel\FenmeVan.xla");
            }
        }

        /// <summary>
        /// 用户在软件安装目录保存用户登录配置信息的路径，目前登录界面在加载的时候需要访问该数据
        /// </summary>
        public string UserInfoSavedPath
        {
            get
            {
                try
                {
                    string filePath = Path.Combine(RootPath, @"user\login\");
                    // Throws if the login folder does not exist; the catch below turns that into
                    // an empty string.
                    string[] fileDirs = Directory.GetDirectories(filePath);
                    if (fileDirs.Length > 0)
                    {
                        string userName = null;
                        string path = null;
                        // With exactly one subfolder, it is used whatever its name.
                        if (fileDirs.Length == 1)
                        {
                            userName = fileDirs[0].Substring(fileDirs[0].LastIndexOf(@"\") + 1);
                            path = fileDirs[0];
                        }
                        else
                        {
                            // The loop does not stop early; only an exact, case-sensitive match on
                            // FAdmin is taken.
                            foreach (string s in fileDirs)
                            {
                                var n = s.Substring(s.LastIndexOf(@"\") + 1);
                                if (n == "FAdmin")
                                {
                                    userName = n;
                                    path = s;
                                }
                            }
                            // With no FAdmin folder, falls back to the last entry in the array
                            // GetDirectories returned.
                            if (String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(path))
                            {
                                path = fileDirs[fileDirs.Length - 1];
                                userName = path.Substring(path.LastIndexOf(@"\") + 1);
                            }
                        }
                        return String.Format(@"{0}\{1}.dat", path, userName);
                    }
                    else
                    {
                        // A login folder with no subfolders yields an empty string, the same
                        // result as a failure.
                        return String.Empty;
                    }
                }
                catch (Exception e)
                {
                    LogHelper.Error(e);
                    return String.Empty;
                }
            }
        }
        /// <summary>
        /// 用户在软件安装目录保存用户登录配置信息的路径目前登录界面在加载的时候需要访问该数据
        /// </summary>
        public List<string> UserInfoSaved
        {
            get
            {

                List<String> list = new List<string>();
                try
                {
                    string filePath = Path.Combine(RootPath, @"user\login\");
                    string[] fileDirs = Directory.GetDirectories(filePath);
                    if (fileDirs.Length > 0)
                    {
                        foreach (string s in fileDirs)
                        {
                            var n = s.Substring(s.LastIndexOf(@"\") + 1);
                            // Uses the same <folder>\<folder name>.dat naming as
                            // UserInfoSavedPath, but only files that exist are added.
                            n = String.Format(@"{0}\{1}.dat", s, n);
                            if (File.Exists(n))
                            {
                                list.Add(n);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Returns whatever was collected before the exception, which is an empty list
                    // when GetDirectories itself fails.
                    LogHelper.Error(e);
                    return list;
                }
                return list;
            }
        }

        /// <summary>
        /// Static because a field initializer cannot call instance methods; it only forwards
        /// BaseDir.
        /// </summary>
        private static string GetAssemblyPath()
        {
            return AppGlobal.Instance.BaseDir;
        }
    }
}
