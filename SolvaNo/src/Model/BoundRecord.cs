/*
 * Holds a name with three text values, each starting as an empty string rather than null.
 */
namespace SolvaNo.Model
{
    /// <summary>
    /// Only stores strings, so numeric data must be formatted as text before it is placed here.
    /// </summary>
    public class BoundRecord
    {
        private string _name = "";
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _value1 = "";
        public string Value1
        {
            get { return _value1; }
            set { _value1 = value; }
        }

        private string _value2 = "";
        public string Value2
        {
            get { return _value2; }
            set { _value2 = value; }
        }

        private string _value3 = "";
        public string Value3
        {
            get { return _value3; }
            set { _value3 = value; }
        }
    }
}
