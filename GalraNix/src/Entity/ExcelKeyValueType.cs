using System;

namespace GalraNix.Entity
{
    /// <summary>
    /// Excel Key-Value 结构
    /// </summary>
    [Serializable]
    public class ExcelKeyValueType<T, TK>
    {
        #region 成员变量
        private T _value;
        private TK _text;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="text"></param>
        public ExcelKeyValueType(T value, TK text)
        {
            this._value = value;
            this._text = text;
        }

        public ExcelKeyValueType()
        {
        }
        #endregion

        #region 属性

        /// <summary>
        /// 值
        /// </summary>
        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 文本
        /// </summary>
        public TK Text
        {
            get { return _text; }
            set { _text = value; }
        }

        #endregion

        #region 重写基类方法

        /// <summary>
        /// Throws NullReferenceException when Text is null.
        /// </summary>
        public override string ToString()
        {
            return _text.ToString();
        }

        /// <summary>
        /// 主要是用在绑定控件的时候判断是否等于DBNull
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // DBNull.Value is rejected before the cast, so a comparison against it returns false.
            // For another ExcelKeyValueType, equality depends on Value alone; Text is ignored.
            if (obj != System.DBNull.Value)
            {
                ExcelKeyValueType<T, TK> curEvKeyValue = obj as ExcelKeyValueType<T,TK>;
                if (curEvKeyValue == null) return false;
                return object.Equals(curEvKeyValue.Value, _value);
            }
            else
            return false;
        }

        public override int GetHashCode()
        {
            return _value == null ? 0 : _value.GetHashCode();
        }
        #endregion
    }
}
