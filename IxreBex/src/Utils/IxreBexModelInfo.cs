/*
 * Serializable holder of eleven values, nine strings and two DateTimes, each exposed through a
 * plain get/set property over a private field with no checks or conversions.
 */
using System;

namespace IxreBex.Utils
{
    /// <summary>
    /// For formatters that honor this attribute, such as BinaryFormatter, the private fields are
    /// written by name, so renaming a field changes the stored form and breaks reading data written
    /// earlier.
    /// </summary>
    [Serializable()]
    
    public class IxreBexModelInfo
    {
        private string _FileName;
        private string _ColumnInfo;
        /// <summary>
        /// DateTime fields start at DateTime.MinValue and string fields at null until set; nothing
        /// here fills CreateDate or ModifyDate automatically.
        /// </summary>
        private DateTime _CreateDate;
        private string _IndicatorEx;
        private string _LayoutXml;
        private DateTime _ModifyDate;
        private string _ModuleCategory;
        private string _PublishName;
        private string _SecurityData;
        private string _StatisticsData;
        private string _UserID;

        /// <summary>
        /// Setters store values as given, so null, empty strings or a ModifyDate earlier than
        /// CreateDate are kept unchanged.
        /// </summary>
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }
        public string ColumnInfo
        {
            get
            {
                return _ColumnInfo;
            }
            set
            {
                _ColumnInfo = value;
            }
        }
        public DateTime CreateDate
        {
            get
            {
                return _CreateDate;
            }
            set
            {
                _CreateDate = value;
            }
        }
        public string IndicatorEx
        {
            get
            {
                return _IndicatorEx;
            }
            set
            {
                _IndicatorEx = value;
            }
        }
        public string LayoutXml
        {
            get
            {
                return _LayoutXml;
            }
            set
            {
                _LayoutXml = value;
            }
        }
        public DateTime ModifyDate
        {
            get
            {
                return _ModifyDate;
            }
            set
            {
                _ModifyDate = value;
            }
        }
        public string ModuleCategory
        {
            get
            {
                return _ModuleCategory;
            }
            set
            {
                _ModuleCategory = value;
            }
        }
        public string PublishName
        {
            get
            {
                return _PublishName;
            }
            set
            {
                _PublishName = value;
            }
        }
        public string SecurityData
        {
            get
            {
                return _SecurityData;
            }
            set
            {
                _SecurityData = value;
            }
        }
        public string StatisticsData
        {
            get
            {
                return _StatisticsData;
            }
            set
            {
                _StatisticsData = value;
            }
        }
        public string UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                _UserID = value;
            }
        }
    }
}
