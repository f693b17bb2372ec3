/*
 * Declares XML-serializable wrappers around lists of sync configs and tables, string-constant
 * groups used as named values, and a plain holder for cache mapping data.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LanraVel
{
    [Serializable]
    public class SynConfigs
    {
        private List<SynConfig> _synConfigs;
        /// <summary>
        /// XmlArray names the element that wraps the list items "SynConfigs" when the object is
        /// XML-serialized.
        /// </summary>
        [XmlArray("SynConfigs")]
        public List<SynConfig> synConfigs
        {
            get { return this._synConfigs; }
            set { this._synConfigs = value; }
        }
    }

    /// <summary>
    /// The constants are plain strings rather than enum members, so any value checked against them
    /// is compared as text.
    /// </summary>
    public class UpateType
    {
        public const string Common = "Common";
    }

    public class IncType
    {
        public const string All = "All";
        public const string Inc = "Inc";
        public const string Import = "Import";
    }

    public class UpdateFre
    {
        public const string High = "High";
        public const string Middle = "Middle";
        public const string Low = "Low";
    }
    //表
    [Serializable]
    public class DsTables
    {
        private List<Table> _dsTable;
        /// <summary>
        /// The list items are wrapped in an element named "DsTables" in the serialized XML.
        /// </summary>
        [XmlArray("DsTables")]
        public List<Table> DsTable
        {
            get { return this._dsTable; }
            set { this._dsTable = value; }
        }
    }
    /// <summary>
    /// Holds a data source name, a key string, raw condition bytes and a connection count, with no
    /// logic or checks of its own.
    /// </summary>
    public class CacheMapping
    {
        private string _dataSourceName;
        private string _keyCode;
        private byte[] _conditionCode;
        private long _connCount;
        public string DataSourceName
        {
            get { return this._dataSourceName; }
            set { this._dataSourceName = value; }
        }
        public string KeyCode
        {
            get { return this._keyCode; }
            set { this._keyCode = value; }
        }
        public byte[] ConditionCode
        {
            get { return this._conditionCode; }
            set { this._conditionCode = value; }
        }
        public long connCount
        {
            get { return this._connCount; }
            set { this._connCount = value; }
        }
    }
}
