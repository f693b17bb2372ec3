/*
 * Pairs a display name with a month-day suffix for one reporting period; ToString returns Name, so
 * combo boxes show the name.
 */
namespace LordeRex.ParameterForm.Office
{
    public class YearUnit
    {
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _Value;
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }


}
