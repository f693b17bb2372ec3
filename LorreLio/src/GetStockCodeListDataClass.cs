/*
 * Carries a callback function name and an id as plain properties, both null until they are
 * assigned.
 */
namespace LorreLio
{
    public class GetStockCodeListDataClass
    {
        private string _callBackFunName;
        private string _id;

        public string callBackFunName
        {
            get { return _callBackFunName; }
            set { _callBackFunName = value; }
        }

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
    }   
}
