namespace TorroVan.Data
{
    /// <summary>
    /// 搜索弹出框的一行：ID、名称和分三段绘制的文字(匹配段可高亮)
    /// </summary>
    public class TreeListFilterDrawData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>是否选中行</summary>
        public bool IsSelect { get; set; }
        public TreeListFilterSingleData PreData { get; set; }
        public TreeListFilterSingleData MiddleData { get; set; }
        public TreeListFilterSingleData PostData { get; set; }
    }

    /// <summary>
    /// 一段绘制文字；IsMatchWord为真时以匹配色绘制
    /// </summary>
    public class TreeListFilterSingleData
    {
        public string StrValue { get; set; }
        public bool IsMatchWord { get; set; }
    }
}
