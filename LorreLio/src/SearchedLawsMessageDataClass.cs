namespace LorreLio
{
    /// <summary>
    /// 法律法规检索条件(交给网页检索)
    /// </summary>
    public class SearchedLawsMessageDataClass
    {
        private string _date = string.Empty;
        private string _title = string.Empty;
        private string _text = string.Empty;

        /// <summary>发文机关</summary>
        public string[] types { get; set; }

        public string date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    /// <summary>
    /// 公告检索条件
    /// </summary>
    public class SearchAnnouncementDataClass
    {
        private string _date = string.Empty;
        private string _title = string.Empty;
        private string _text = string.Empty;

        /// <summary>公告类型</summary>
        public string[] types { get; set; }
        public string[] securitycodes { get; set; }

        public string date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    /// <summary>
    /// 资讯(网页)检索条件
    /// </summary>
    public class SearchedWebDataClass
    {
        private string _date = string.Empty;
        private string _title = string.Empty;
        private string _text = string.Empty;

        public string[] securitycodes { get; set; }

        public string date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
