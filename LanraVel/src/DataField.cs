/*
 * Holds a named value of any type together with a flag, as a plain record whose three parts can be
 * set through a constructor or changed later through the properties.
 */
namespace LanraVel
{
    public class DataField
    {
        private string m_fieldName;
        private object m_fieldValue;
        /// <summary>
        /// Starts true, so the parameterless and two-argument constructors both leave a field
        /// marked as a function; only the three-argument constructor or the setter can clear it.
        /// </summary>
        private bool m_isFunction = true;

        public DataField() { }

        public DataField(string fieldName, object fieldValue)
        {
            m_fieldName = fieldName;
            m_fieldValue = fieldValue;
        }

        public DataField(string fieldName, object fieldValue, bool isFunction)
        {
            m_fieldName = fieldName;
            m_fieldValue = fieldValue;
            m_isFunction = isFunction;
        }

        public string fieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value; }
        }

        public object fieldValue
        {
            get { return m_fieldValue; }
            set { m_fieldValue = value; }
        }

        public bool isFunction
        {
            get { return m_isFunction; }
            set { m_isFunction = value; }
        }
    }
}
