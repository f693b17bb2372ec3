namespace PriroVel.Data
{
    /// <summary>
    /// 键盘精灵数据文件(KeySprite\&lt;类型编码&gt;)里的一条证券
    /// </summary>
    public class SecuData
    {
        /// <summary>代码</summary>
        private readonly string _emCode;
        /// <summary>简称</summary>
        private readonly string _chinese;
        /// <summary>拼音首字母</summary>
        private readonly string _chineseAbridge;
        /// <summary>快捷码</summary>
        private readonly string _shortCut;
        /// <summary>排列序号</summary>
        private readonly int _orderNum;
        /// <summary>类型编码(数据文件名)</summary>
        private readonly byte _typeCode;

        public SecuData(string emCode, string chinese, string chineseAbridge, string shortCut, int orderNum, byte typeCode)
        {
            _emCode = emCode;
            _chinese = chinese;
            _chineseAbridge = chineseAbridge;
            _shortCut = shortCut;
            _orderNum = orderNum;
            _typeCode = typeCode;
        }
    }
}
