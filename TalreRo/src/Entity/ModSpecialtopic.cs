using System;

namespace TalreRo.Entity
{
    /// <summary>
    /// 专题: one node of the topic tree (a category or a report) as the server lists it.
    /// </summary>
    [Serializable]
    public class ModSpecialtopic
    {
        public string ID { get; set; }
        public string SpecialTopicCode { get; set; }
        public string SpecialTopicName { get; set; }
        public string EngName { get; set; }
        public string CateGoryCode { get; set; }
        public string CateGoryName { get; set; }
        public int CateGorySortCode { get; set; }
        public int SortCode { get; set; }
        public string ConfigFileName { get; set; }
        public string DescRiption { get; set; }
        public int Version { get; set; }
        public int IsImportant { get; set; }
        public int IsShowBlock { get; set; }
        public double UpdateID { get; set; }
        public double UpdatePerson { get; set; }
    }
}
