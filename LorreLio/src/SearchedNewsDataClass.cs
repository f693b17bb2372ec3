/*
 * Holds one news search result. The date, title and text strings start empty. The types,
 * securitycodes and industrys arrays start null until set. All are exposed through plain get/set
 * properties.
 */
namespace LorreLio
{
    public class SearchedNewsDataClass
    {
        private string _date = string.Empty;
        private string _title = string.Empty;
        private string _text = string.Empty;

        /// <summary>
        /// Arrays stay null until assigned, so check them before reading their length or elements.
        /// </summary>
        private string[] _types;
        public string[] types
        {
            get { return _types; }
            set { _types = value; }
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

        /// <summary>
        /// The date stays a raw string; nothing here parses or checks it.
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
