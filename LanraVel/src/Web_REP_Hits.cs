/*
 * A serializable record of one hit on an item identified by INFOCODE, with the client IP and MAC
 * address, the user ID and the time the record was added. Every property reads and writes its
 * field directly, with no format checks on the address strings.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace LanraVel
{
    [Serializable]
    public class Web_REP_Hits
    {

        private string infoCode;//INFOCODE
        private string iPAddress;//记录IP地址
        /// <summary>
        /// Nothing here sets AddDate, so it stays DateTime.MinValue until a caller assigns it.
        /// </summary>
        private DateTime addDate;//添加日期，是该记录进入数据库的时间
        private string macAddress;//记录Mac地址
        /// <summary>
        /// The user ID is a long here, not a string as in the other user records, so values move
        /// between them only by conversion.
        /// </summary>
        private long userID;//用户ID


        /// <summary>	
        /// INFOCODE	
        /// </summary>	
        public string INFOCODE
        {
            get
            {
                return infoCode;
            }
            set
            {
                infoCode = value;
            }
        }

        /// <summary>	
        /// 记录IP地址	
        /// </summary>	
        public string IPAddress
        {
            get
            {
                return iPAddress;
            }
            set
            {
                iPAddress = value;
            }
        }
        /// <summary>	
        /// 添加日期，是该记录进入数据库的时间	
        /// </summary>	
        public DateTime AddDate
        {
            get
            {
                return addDate;
            }
            set
            {
                addDate = value;
            }
        }
        /// <summary>	
        /// 记录Mac地址	
        /// </summary>	
        public string MacAddress
        {
            get
            {
                return macAddress;
            }
            set
            {
                macAddress = value;
            }
        }
        /// <summary>	
        /// 用户ID	
        /// </summary>	
        public long UserID
        {
            get
            {
                return userID;
            }
            set
            {
                userID = value;
            }
        }

    }
}
