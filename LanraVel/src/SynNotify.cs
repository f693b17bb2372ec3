/*
 * A serializable holder for an object name and a data source name, both set at construction. It
 * also has an OperatorFlag that the constructor never sets. There is no parameterless constructor.
 */
using System;
using System.Runtime.Remoting.Messaging;

namespace LanraVel
{
    [Serializable]
    public class SynNotify
    {
        public SynNotify(string objName, string dsName)
        {
            this.ObjectName = objName;
            this.DatasourceName = dsName;
        }

        string _objectName;
        public string ObjectName
        {
            get { return _objectName; }
            set { _objectName = value; }
        }

        string _datasourceName;
        public string DatasourceName
        {
            get { return _datasourceName; }
            set { _datasourceName = value; }
        }

        /// <summary>
        /// Stays null until OperatorFlag is assigned.
        /// </summary>
        string _operatorFlag;

        public string OperatorFlag
        {
            get { return _operatorFlag; }
            set { _operatorFlag = value; }
        }


    }
}
