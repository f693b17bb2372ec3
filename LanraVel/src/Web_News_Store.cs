/*
 * Holds a record that links a user ID to an info code, with a state string and the date it was
 * added. It is marked Serializable so instances can pass through the runtime's binary
 * serialization.
 */
namespace LanraVel
{
    using log4net;
    using System;

    [Serializable] //很重要，这里定义为可序列化
    public class Web_News_Store
    {
        private string _userId;
        private string _infoCode;
        private string _state;
        /// <summary>
        /// AddDate is a DateTime value, so it reads as DateTime.MinValue until assigned, while the
        /// string fields read as null.
        /// </summary>
        private DateTime _addDate;

        public string UserId
        {
            get
            {
                return this._userId;
            }
            set
            {
                this._userId = value;
            }
        }

        public string InfoCode
        {
            get
            {
                return this._infoCode;
            }
            set
            {
                this._infoCode = value;
            }
        }

        public string State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        public DateTime AddDate
        {
            get
            {
                return this._addDate;
            }
            set
            {
                this._addDate = value;
            }
        }
    }
}
