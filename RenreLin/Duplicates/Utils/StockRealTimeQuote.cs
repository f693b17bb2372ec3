/*
 * Holds the deserialized reply of the quote service. Result carries the requested field codes in
 * Index, one StockValue per security in List, and paging counts. Each StockValue's Value list
 * lines up by position with Index, which RealTimeQuoteHelper relies on when it looks up a field.
 * IndexAndValue wraps a dictionary from int keys to strings.
 */
using LanraVel;
using System.Collections.Generic;

namespace RenreLin.Utils
{


    /// <summary>
    /// 历史结果
    /// </summary>
    public class Result
    {
        private List<int> index;

        public List<int> Index
        {
            get { return index; }
            set { index = value; }
        }
        private List<StockValue> list;

        public List<StockValue> List
        {
            get { return list; }
            set { list = value; }
        }
        private int pages;

        public int Pages
        {
            get { return pages; }
            set { pages = value; }
        }
        private int pno;

        public int Pno
        {
            get { return pno; }
            set { pno = value; }
        }
        private int psize;

        public int Psize
        {
            get { return psize; }
            set { psize = value; }
        }
        private int total;

        public int Total
        {
            get { return total; }
            set { total = value; }
        }
    }

    public class StockValue
    {
        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        /// <summary>
        /// The entries are plain objects, so numbers and text both fit, and RealTimeQuoteHelper can
        /// replace one entry with a formatted string.
        /// </summary>
        private List<object> _value;

        public List<object> Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
    public class IndexAndValue
    {
        private Dictionary<int, string> _entity;

        public Dictionary<int, string> entity
        {
            get { return _entity; }
            set { _entity = value; }
        }
    }
}
