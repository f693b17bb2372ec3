/*
 * Two implicit values; xls is 0 and so the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum ExportFileType
    {
        xls,
        doc
    }
}
