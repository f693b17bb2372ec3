namespace LorreLio
{
    /// <summary>
    /// 高级搜索各类别最近一次的界面条件(json，Save*Data写入)；关闭时存到本地，下次打开时恢复
    /// </summary>
    public static class JsonString
    {
        public static string ResearchReporjsonstring;
        public static string Newsjsonstring;
        public static string Lawjsonstring;
        public static string Announcementjsonstring;
        public static string Webjsonstring;
    }
}
