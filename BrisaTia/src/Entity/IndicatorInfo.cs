/*
 * Plain holder for one indicator node: codes, names, type, data source, field name, unit and data
 * type as strings, plus an integer order and level. Properties set and return their fields
 * directly, with no validation.
 */
namespace BrisaTia.Entity
{
    public class IndicatorInfo
    {
        private string iD;
        public string ID
        {
            get { return iD; }
            set { iD = value; }
        }
        private string nodeCode;
        public string NodeCode
        {
            get { return nodeCode; }
            set { nodeCode = value; }
        }
        private string nodeName;
        public string NodeName
        {
            get { return nodeName; }
            set { nodeName = value; }
        }
        private string nodeType;
        public string NodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }
        /// <summary>
        /// PCode is a plain string; nothing in this class checks it against any other node's
        /// NodeCode.
        /// </summary>
        private string pCode;
        public string PCode
        {
            get { return pCode; }
            set { pCode = value; }
        }
        private string dataSource;
        public string DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }
        private string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; } 
        }
        private string dataUnit;
        public string DataUnit
        {
            get { return dataUnit; }
            set { dataUnit = value; }
        }
        private string dataType;
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        /// <summary>
        /// OrderNum and Level are ints, so an unset value reads as 0 and cannot be told apart from
        /// an explicit 0.
        /// </summary>
        private int orderNum;
        public int OrderNum
        {
            get { return orderNum; }
            set { orderNum = value; }
        }
        private int level;
        public int Level
        {
            get { return level; }
            set { level = value; }
        }
    }
}
