/*
 * A serializable index record holding a code, a name and a block type, sortable by code through
 * IComparable.
 */
using System;
using LanraVel;

namespace ZentaTix.Models
{
    [Serializable]
    public class Index : IComparable
    {
        public string IndexCode { get; set; }
        public string IndexName { get; set; }
        public BlockType VarietyBlock { get; set; }
        public Index()
        { }

        public Index(string indexCode, string indexName, BlockType block)
        {
            IndexCode = indexCode;
            IndexName = indexName;
            VarietyBlock = block;
        }

        #region IComparable 成员

        public int CompareTo(object obj)
        {
            // Compares IndexCode with string.CompareTo, which is culture-sensitive. obj must be a
            // non-null Index.
            Index ind = obj as Index;
           return this.IndexCode.CompareTo(ind.IndexCode);
        }

        #endregion
    }
}
