/*
 * Serializable record holding an item's id, title and publish date, together with an IP address, a
 * MAC address, an added date and a user id. Each value sits behind a plain get/set property.
 */
using System;

namespace LanraVel
{
    [Serializable()]
    public class WebClickHistoryUserInfo
    {
        private string id;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset date reads as DateTime.MinValue rather than null.
        /// The same applies to AddDate.
        /// </summary>
        private DateTime publishDate;

        public DateTime PublishDate
        {
            get { return publishDate; }
            set { publishDate = value; }
        }
        private string iPAddress;

        public string IPAddress
        {
            get { return iPAddress; }
            set { iPAddress = value; }
        }

        private string macAddress;

        public string MacAddress
        {
            get { return macAddress; }
            set { macAddress = value; }
        }

        private DateTime addDate;

        public DateTime AddDate
        {
            get { return addDate; }
            set { addDate = value; }
        }

        private string userID;

        public string UserID
        {
            get { return userID; }
            set { userID = value; }
        }
    }
}
