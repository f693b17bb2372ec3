namespace DalsaVexDataIO
{
    /// <summary>
    /// 一个页签的定义：id（程序按它建对应的图）、显示名称和顺序
    /// </summary>
    public class TabData
    {
        public string Id;
        public string Name;
        public int Index;

        public TabData()
        {
        }

        public TabData(int index, string id, string name)
        {
            Index = index;
            Id = id;
            Name = name;
        }
    }
}
