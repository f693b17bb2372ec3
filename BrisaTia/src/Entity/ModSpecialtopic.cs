namespace BrisaTia.Entity
{
    /// <summary>
    /// 专题(SpecialSubjectDao.QuerySpecialTopic 的一行)
    /// </summary>
    public class ModSpecialtopic
    {
        public string ID { get; set; }
        public string CateGoryCode { get; set; }
        public string CateGoryName { get; set; }
        public int CateGorySortCode { get; set; }
        public string SpecialTopicName { get; set; }
        public string SpecialTopicCode { get; set; }
        public string OfficeJson { get; set; }
        public int SortCode { get; set; }
        public string ConfigFileName { get; set; }
        public string DescRiption { get; set; }
        public double UpdateID { get; set; }
        public int IsShowBlock { get; set; }
        public int IsImportant { get; set; }
    }

    /// <summary>
    /// 专题分类(SpecialSubjectDao.QuerySpeicalTopicCatory 的一行)
    /// </summary>
    public class ModSpecialtopicCategory
    {
        public string CateGoryCode { get; set; }
        public string CategoryName { get; set; }
        public string PCateGoryCode { get; set; }
        public int SortCode { get; set; }
        public string DescRiption { get; set; }
        public double UpdateID { get; set; }
    }
}
