using System;

namespace LanraVel
{
    /// <summary>
    /// 板块成分
    /// </summary>
    [Serializable]
    public class BlockElementInfo
    {
        private string _blockCode;
        public string BlockCode
        {
            get { return _blockCode; }
            set { _blockCode = value; }
        }
        private string _securityCode;
        public string SecurityCode
        {
            get { return _securityCode; }
            set { _securityCode = value; }
        }
        private string _securityChineseName;
        public string SecurityChineseName
        {
            get { return _securityChineseName; }
            set { _securityChineseName = value; }
        }
        private int _publishCode;
        public int PublishCode
        {
            get { return _publishCode; }
            set { _publishCode = value; }
        }
        private int _categoryType;
        public int CategoryType
        {
            get { return _categoryType; }
            set { _categoryType = value; }
        }
    }
}
