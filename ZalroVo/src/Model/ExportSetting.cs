using System;

namespace ZalroVo.Model
{
    /// <summary>
    /// 导出窗口的设置（保存到本地，下次打开时恢复）
    /// </summary>
    [Serializable]
    public class ExportSetting
    {
        public int DateSortIndex { get; set; }
        public bool ShowImage { get; set; }
        public int ImgWidth { get; set; }
        public int ImgHeigh { get; set; }
        public bool CheckAllTitles { get; set; }
        public int CheckedTitleBitMap { get; set; }
        public string FilePath { get; set; }
        public bool UseFuncExport { get; set; }
    }
}
