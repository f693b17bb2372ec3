/*
 * Holds one record's values as settable properties with no validation or logic. Each property
 * reads and writes only its own backing field, so an object is filled in field by field after it
 * is constructed.
 */
using System;

namespace LanraVel
{
    public class Security
    {
        /// <summary>
        /// Starts at zero, and the setter accepts any int, including negatives.
        /// </summary>
        private int _OrderNum;
        /// <summary>
        /// This string field and those below it start as null because the constructor sets nothing,
        /// so code reading them must handle null.
        /// </summary>
        private string _EmCode;
        private string _EnglishAbridge;
        private string _English;
        private string _ChineseAbridge;
        private string _Chinese;
        private string _ShortCut;
        private string _UserDefine;
        private string _Url;
        private string _Remark;
        private string _Type;
        private string _SecurityCode;
        private string _MarketRelation;
        /// <summary>
        /// The getter returns the stored array itself rather than a copy, so changing its elements
        /// through Keys changes this object's state. The setter also accepts null.
        /// </summary>
        private string[] _Keys;
        private string _StrSfhb;
        /// <summary>
        /// Leaves every field at its default value, so callers must set the properties they need
        /// afterwards.
        /// </summary>
        public Security()
        {
        }
        public int OrderNum
        {
            get { return _OrderNum; }
            set { _OrderNum = value; }
        }
        public string EmCode
        {
            get { return _EmCode; }
            set { _EmCode = value; }
        }
        public string EnglishAbridge
        {
            get { return _EnglishAbridge; }
            set { _EnglishAbridge = value; }
        }
        public string English
        {
            get { return _English; }
            set { _English = value; }
        }
        public string ChineseAbridge
        {
            get { return _ChineseAbridge; }
            set { _ChineseAbridge = value; }
        }
        public string Chinese
        {
            get { return _Chinese; }
            set { _Chinese = value; }
        }
        public string ShortCut
        {
            get { return _ShortCut; }
            set { _ShortCut = value; }
        }
        public string UserDefine
        {
            get { return _UserDefine; }
            set { _UserDefine = value; }
        }
        public string Url
        {
            get { return _Url; }
            set { _Url = value; }
        }
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public string SecurityCode
        {
            get { return _SecurityCode; }
            set { _SecurityCode = value; }
        }
        public string MarketRelation
        {
            get { return _MarketRelation; }
            set { _MarketRelation = value; }
        }
        public string[] Keys
        {
            get { return _Keys; }
            set { _Keys = value; }
        }
        public string StrSfhb
        {
            get { return _StrSfhb; }
            set { _StrSfhb = value; }
        }
        /// <summary>
        /// Unlike the fields above, this field and _strMarketCode start as an empty string. Reading
        /// either before it is set gives "" rather than null, though a caller can still assign
        /// null.
        /// </summary>
        private string _strTypeCode = "";
        public string StrTypeCode
        {
            get { return _strTypeCode; }
            set { _strTypeCode = value; }
        }
        private string _strMarketCode = "";
        public string StrMarketCode
        {
            get { return _strMarketCode; }
            set { _strMarketCode = value; }
        }
    }
}
