namespace CyriTo
{
    /// <summary>
    /// 券商交易设置中只开一个的窗口
    /// </summary>
    public static class TradeSingleClass
    {
        /// <summary>帮助说明窗口</summary>
        public static EMBaseForm HelpDocumentBaseForm;
        /// <summary>意见反馈窗口</summary>
        public static EMBaseForm FeedBackBaseForm;
    }

    /// <summary>
    /// 券商交易端(存于 config\TradeSetting\InstalledSoftware.txt)
    /// </summary>
    public class SetTradeDataClass
    {
        /// <summary>券商名称</summary>
        public string Name { get; set; }
        /// <summary>交易程序路径，或以https开头的网页版地址</summary>
        public string FullName { get; set; }
        /// <summary>安装包文件名(下载地址的末段)</summary>
        public string DownLoadName { get; set; }
        /// <summary>交易端类型</summary>
        public string Type { get; set; }
    }
}
