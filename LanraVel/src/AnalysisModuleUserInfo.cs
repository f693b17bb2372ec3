using System;

namespace LanraVel
{
    /// <summary>
    /// 分析模块用户数据
    /// </summary>
    [Serializable]
    public class AnalysisModuleUserInfo
    {
        private string _userID;
        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        private string _publishName;
        public string PublishName
        {
            get { return _publishName; }
            set { _publishName = value; }
        }
        private string _moduleCategory;
        public string ModuleCategory
        {
            get { return _moduleCategory; }
            set { _moduleCategory = value; }
        }
        private string _securityData;
        public string SecurityData
        {
            get { return _securityData; }
            set { _securityData = value; }
        }
        private string _layoutXml;
        public string LayoutXml
        {
            get { return _layoutXml; }
            set { _layoutXml = value; }
        }
        private string _columnInfo;
        public string ColumnInfo
        {
            get { return _columnInfo; }
            set { _columnInfo = value; }
        }
        private string _indicatorEx;
        public string IndicatorEx
        {
            get { return _indicatorEx; }
            set { _indicatorEx = value; }
        }
        private DateTime _createDate;
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
}
