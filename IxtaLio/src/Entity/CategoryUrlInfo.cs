using System.Collections.Generic;

namespace IxtaLio.Entity
{
    /// <summary>
    /// 一个HTTP行情接口：名称、地址、所服务的证券类别代码
    /// </summary>
    public class CategoryUrlInfo
    {
        public CategoryUrlInfo()
        {
            CategoryCodeList = new List<int>();
        }

        public CategoryUrlInfo(string name, string url, List<int> categoryCodeList)
        {
            Name = name;
            Url = url;
            CategoryCodeList = categoryCodeList;
        }

        public string Name { get; set; }

        public string Url { get; set; }

        public List<int> CategoryCodeList { get; set; }
    }
}
