/*
 * Pairs a value with a display text: equality and hashing depend only on the value, and ToString
 * returns the text.
 */
using System;

namespace GalraNix.Entity
{
    /// <summary>
    /// Key Value值对
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="TK"></typeparam>
    [Serializable]
    public class OfficeInformationKeyValue<T, TK>
    {
        public OfficeInformationKeyValue(T value, TK text)
        {
            _value = value;
            _text = text;
        }

        private T _value;

        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private TK _text;

        public TK Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public override string ToString()
        {
            return _text.ToString();
        }

        /// <summary>
        /// Two pairs are equal when their values are equal, whatever their texts; null or any other
        /// type, including a pair with different type arguments, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is OfficeInformationKeyValue<T, TK>)
            {
                return ((OfficeInformationKeyValue<T, TK>)obj).Value.Equals(_value);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hashes only the value, matching Equals; a null value hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return _value == null ? 0 : _value.GetHashCode();
        }
    }
}
