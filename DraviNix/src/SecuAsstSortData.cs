using System;

namespace DraviNix
{
    /// <summary>
    /// 键盘精灵匹配结果的排序键：匹配位置(-1为整字段相同)在前，其次分类的先后(BlockId)、
    /// 匹配的字段(Index)、匹配起的文字，最后证券代码；各项都相同才视为同一结果
    /// </summary>
    public class SecuAsstSortData : IComparable<SecuAsstSortData>
    {
        /// <summary>关键字在字段中的起始位置，整字段相同为-1</summary>
        public int MatchStartPostion { get; set; }
        /// <summary>证券分类在检索分类中的序号(从1起)</summary>
        public byte BlockId { get; set; }
        /// <summary>匹配上的字段序号(0代码 1简称 2名称 3拼音)</summary>
        public byte Index { get; set; }
        /// <summary>字段中从关键字起的文字</summary>
        public string FirstMatchWord { get; set; }
        /// <summary>证券代码(大写)</summary>
        public string StockCd { get; set; }

        public int CompareTo(SecuAsstSortData other)
        {
            if (other == null)
            {
                return 1;
            }
            int result = MatchStartPostion.CompareTo(other.MatchStartPostion);
            if (result == 0)
            {
                result = BlockId.CompareTo(other.BlockId);
            }
            if (result == 0)
            {
                result = Index.CompareTo(other.Index);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(FirstMatchWord, other.FirstMatchWord);
            }
            if (result == 0)
            {
                result = string.CompareOrdinal(StockCd, other.StockCd);
            }
            return result;
        }
    }
}
