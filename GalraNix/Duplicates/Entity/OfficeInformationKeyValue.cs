/*
 * Generic serializable pair of a value and a display text, in which identity rests on the value
 * alone. Equals and GetHashCode look only at Value, and ToString shows only Text. Two pairs with
 * equal values but different texts therefore count as equal and hash alike.
 */
using System;
namespace GalraNix.Entity
{
    [Serializable]
    public class OfficeInformationKeyValue<T, TK>
    {
        private T _value;
        private TK _text;

        public OfficeInformationKeyValue(T value, TK text)
        {
            this._value = value;
            this._text = text;
        }
        /// <summary>
        /// ID
        /// </summary>
        public T Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Text
        /// </summary>
        public TK Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public override String ToString()
        {
            return this._text.ToString();
        }

        public override Boolean Equals(object obj)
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

        public override int GetHashCode()
        {
            // A null value hashes to 0, so a pair holding a null value can still be hashed without
            // throwing.
            return _value == null ? 0 : _value.GetHashCode();
        }
    }// !class
}
