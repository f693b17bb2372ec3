/*
 * Pairs image resource namespaces with resource file names for the Excel and Word menu icons; both
 * enums use 1 for Excel and 2 for Word.
 */
namespace GalraNix.Enumerate
{
    /// <summary>
    /// 资源文件枚举类
    /// </summary>
    public sealed class ResourceEnumerate
    {
        #region 命名空间名前缀
        public enum ImageResourceNameSpace
        {
            EM_Office_ExcelMenuIconNameSpace = 1,
            EM_Office_WordMenuIconNameSpace = 2
        }
        #endregion

        #region 资源文件名前缀
        public enum ImageResourceFileName
        {
            EM_Office_ExcelMenuIconFileName = 1,
            EM_Office_WordMenuIconFileName = 2
        }
        #endregion

    }// !class
}
