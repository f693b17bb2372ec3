namespace SolveZa.BBS
{
    /// <summary>
    /// 论坛帖子列表的一行
    /// </summary>
    public class BBSItem
    {
        public string Title;
        public string Link;
        public string Author;
        public string Click;
        public string Answer;
        public string LastUpdate;
        public string ShowTime;
        public string TopicBar;
        public bool Fixed;
        public int Type;
        /// <summary>股东标识（2 为认证股东，标题前画徽标）</summary>
        public int ShareHolder;
        public bool HasImg;
        /// <summary>标题前的图标宽度（画时算出，点击判断用）</summary>
        public int PicWidth;
    }

    /// <summary>论坛列表接口的应答：帖子数组 re</summary>
    public class StockBbsListJson
    {
        public StockBbsItemJson[] Re;
    }

    /// <summary>论坛列表接口中的一帖（字段名为接口的缩写）</summary>
    public class StockBbsItemJson
    {
        /// <summary>标题</summary>
        public string Tt;
        /// <summary>吧代码</summary>
        public string Cd;
        /// <summary>帖子号</summary>
        public string Id;
        /// <summary>昵称</summary>
        public string Nc;
        /// <summary>点击数</summary>
        public int Nm;
        /// <summary>回复数</summary>
        public int Pm;
        /// <summary>最后回复时间</summary>
        public string Ht;
        /// <summary>发帖时间</summary>
        public string Ti;
        /// <summary>置顶（1）</summary>
        public int Zd;
        /// <summary>帖子类型</summary>
        public int Ty;
        /// <summary>股东标识</summary>
        public int St;
        /// <summary>是否带图</summary>
        public bool Ig;
    }
}
