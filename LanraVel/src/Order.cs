/*
 * Describes one sort key, a property name plus a direction, built with the constructor or with the
 * Asc/Desc factories, and turned into a string by JSON serialization.
 */
using System;

namespace LanraVel
{
    [Serializable]
    public class Order
    {
        private bool _ascending;
        public bool ascending
        {
            get { return _ascending; }
            set { _ascending = value; }
        }
        private string _propertyName;
        public string propertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }
        public Order(string propertyName, bool ascending)
        {
            this.ascending = ascending;
            this.propertyName = propertyName;
        }
        /// <summary>
        /// Asc sets ascending to true and Desc sets it to false; both pass the property name
        /// through unchanged.
        /// </summary>
        public static Order Asc(string propertyName)
        {
            return new Order(propertyName, true);
        }
        public static Order Desc(string propertyName)
        {
            return new Order(propertyName, false);
        }

        public string ToQueryString()
        {
            // The result is whatever JSONHelper.SerializeObject produces for this object.
            return JSONHelper.SerializeObject(this);
        }
    }
}
