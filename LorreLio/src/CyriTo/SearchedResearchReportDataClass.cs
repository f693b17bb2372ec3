/*
 * Holds one research report search result as a plain mutable record. The three text fields (date,
 * title, text) start as empty strings. The ten string-array fields start as null. Each field is
 * exposed through a get/set property that stores or returns it with no checks or conversion.
 */
namespace CyriTo
{
    /// <summary>
    /// 保存搜索研报结果的类
    /// </summary>
    public class SearchedResearchReportDataClass
    {
        /// <summary>
        /// Starting these at "" means readers of date, title or text get an empty string, not null,
        /// when nothing was assigned.
        /// </summary>
        private string _date = string.Empty;
        private string _title = string.Empty;
        private string _text = string.Empty;

        /// <summary>
        /// The array fields have no initializer, so every array property returns null until it is
        /// set; check for null before iterating.
        /// </summary>
        private string[] _types;
        /// <summary>
        /// The setter keeps the caller's array reference, so later edits to that array through
        /// either reference are seen by both.
        /// </summary>
        public string[] types
        {
            get { return _types; }
            set { _types = value; }
        }

        private string[] _orgs;
        public string[] orgs
        {
            get { return _orgs; }
            set { _orgs = value; }
        }

        private string[] _authors;
        public string[] authors
        {
            get { return _authors; }
            set { _authors = value; }
        }

        private string[] _authornames;
        public string[] authornames
        {
            get { return _authornames; }
            set { _authornames = value; }
        }

        private string[] _authorgroup;
        public string[] authorgroup
        {
            get { return _authorgroup; }
            set { _authorgroup = value; }
        }

        private string[] _securitycodes;
        public string[] securitycodes
        {
            get { return _securitycodes; }
            set { _securitycodes = value; }
        }

        private string[] _industrys;
        public string[] industrys
        {
            get { return _industrys; }
            set { _industrys = value; }
        }

        private string[] _concepts;
        public string[] concepts
        {
            get { return _concepts; }
            set { _concepts = value; }
        }

        private string[] _ratings;
        public string[] ratings
        {
            get { return _ratings; }
            set { _ratings = value; }
        }

        private string[] _ratingchanges;
        public string[] ratingchanges
        {
            get { return _ratingchanges; }
            set { _ratingchanges = value; }
        }

        /// <summary>
        /// The date is kept as a raw string; nothing here parses it or checks its format.
        /// </summary>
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
