/*
 * Two nested enums identifying the Excel and Word menu icon resources, by namespace and by file
 * name, each numbering Excel 1 and Word 2.
 */
namespace GalraNix.Enumerate
{
    #region Enum--->ResourceEnumerate

    public sealed class ResourceEnumerate
    {
        public enum ImageResourceNameSpace
        {
            MelnoVan_ExcelMenuIconNameSpace = 1,
            MelnoVan_WordMenuIconNameSpace = 2
        };

        public enum ImageResourceFileName
        {
            MelnoVan_ExcelMenuIconFileName = 1,
            MelnoVan_WordMenuIconFileName = 2
        };
    }

    #endregion
}
