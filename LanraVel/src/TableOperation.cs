/*
 * Describes one operation on a table: the method, the object name, a key name and value, and a
 * list of DataField values. The full constructor assigns each value through its property, while
 * the empty constructor leaves everything null.
 */
using System.Collections.Generic;

namespace LanraVel
{
    public class TableOperation
    {
		private string m_operMethod;
		private string m_objectName;
		private string m_keyName;
		private string m_keyValue;
		private IList<DataField> m_propertyValues;

        public TableOperation()
        {
        }

        public TableOperation(string operMethod, string objectName, string keyName, string keyValue, IList<DataField> propertyValues)
        {
			this.operMethod = operMethod;
			this.objectName = objectName;
			this.keyName = keyName;
        	this.keyValue = keyValue;
			// The caller's list is stored by reference, so later changes to it show through
			// propertyValues.
			this.propertyValues = propertyValues;
      	}

        public IList<DataField> propertyValues
        {
            get { return m_propertyValues; }
            set { m_propertyValues = value; }
        }

        public string keyValue
        {
            get { return m_keyValue; }
            set { m_keyValue = value; }
        }

        public string keyName
        {
            get { return m_keyName; }
            set { m_keyName = value; }
        }

        public string objectName
        {
            get { return m_objectName; }
            set { m_objectName = value; }
        }

        public string operMethod
        {
            get { return m_operMethod; }
            set { m_operMethod = value; }
        }
	}
}
