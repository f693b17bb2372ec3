using System;

namespace WeltaTia.Entity
{
    /// <summary>
    /// Marked serializable so a stock can be persisted or copied along with the settings that hold
    /// it.
    /// </summary>
    [Serializable]
    public class Stock
    {
        private string _Code;
        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code 
        {
            get { return _Code; }
            set { _Code = value; }
        }

        private string _CNName;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CNName 
        {
            get { return _CNName; }
            set { _CNName = value; }
        }

        private string _CodeWithSuffix;
        /// <summary>
        /// 带后缀的证券代码 如: 600093.SH 
        /// </summary>
        public string CodeWithSuffix 
        {
            get { return _CodeWithSuffix; }
            set { _CodeWithSuffix = value; }
        }

        public Stock()
        {
        }

        public override string ToString()
        {
            return CodeWithSuffix + "[" + CNName + "]";
        }

        /// <summary>
        /// Two stocks are equal when they are the same instance, or the same exact type with the
        /// same suffixed code; name and plain code are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if ( base.Equals(obj))
            {
                return true;
            }

            if ( obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            // Two stocks whose suffixed codes are both null also compare equal here.
            if (  this._CodeWithSuffix == (obj as Stock)._CodeWithSuffix ) 
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The hash is based on the suffixed code, so equal stocks built separately hash alike;
        /// hashed collections treat them as the same key.
        /// </summary>
        public override int GetHashCode()
        {
            return _CodeWithSuffix == null ? 0 : _CodeWithSuffix.GetHashCode();
        }
    }

}
