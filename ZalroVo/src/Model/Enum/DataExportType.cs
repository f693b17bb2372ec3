/*
 * Byte-backed; each member carries display text in a Description attribute.
 */
namespace ZalroVo.Model.Enum
{
    using System;
    using System.ComponentModel;

    public enum DataExportType : byte
    {
        [Description("数据表")]
        Data = 0,
        [Description("数据表和图形")]
        DataPicture = 1
    }
}
