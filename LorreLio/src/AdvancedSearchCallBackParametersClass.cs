/*
 * Holds three mutable strings, named as a search callback, a favourites callback and a category;
 * each property passes values straight to and from its backing field with no checks.
 */
namespace LorreLio
{
    public class AdvancedSearchCallBackParametersClass
    {

        /// <summary>
        /// All three fields start null, since none has an initializer.
        /// </summary>
        private string _searchCallbackFunName;

        public string searchCallbackFunName
        {
            get { return _searchCallbackFunName; }
            set { _searchCallbackFunName = value; }
        }
		
        private string _favCallbackFunName;

        public string favCallbackFunName
        {
            get { return _favCallbackFunName; }
            set { _favCallbackFunName = value; }
        }
		
        private string _infoType;

        /// <summary>
        /// 类别
        /// </summary>
		public string infoType
        {
            get { return _infoType; }
            set { _infoType = value; }
        }
    }
}
