/*
 * Carries one template record as read by OfficeTemplateDao, which fills it by matching each
 * upper-cased property name against a column of the same spelling. A renamed property therefore
 * stops being filled and keeps its default. That default is null for strings and the image, zero
 * for numbers, DateTime.MinValue for dates and 1 for TempStatus.
 */
using System;

namespace BrisaTia.Entity
{
    /// <summary>
    /// 模板信息
    /// </summary>
    public class OfficeTemplateInfo
    {
        public OfficeTemplateInfo() { }
        private string id;
        /// <summary>
        /// Text rather than a number. SelectTemplateInfoById copies it from its argument, and
        /// SelectTemplateInfoByTempNum takes it from the row's ID as text.
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string tempNum;
        public string TempNum
        {
            get { return tempNum; }
            set { tempNum = value; }
        }

        private string chiName;
        public string ChiName
        {
            get { return chiName; }
            set { chiName = value; }
        }

        private string engName;
        public string EngName
        {
            get { return engName; }
            set { engName = value; }
        }

        private string tempFileName;
        public string TempFileName
        {
            get { return tempFileName; }
            set { tempFileName = value; }
        }

        /// <summary>
        /// Both reader methods pass int properties through Convert.ToInt32, so a numeric column of
        /// another type still fills it.
        /// </summary>
        private int tempType;
        public int TempType
        {
            get { return tempType; }
            set { tempType = value; }
        }

        /// <summary>
        /// Non-nullable, so a DBNull column, which the mapping skips, leaves DateTime.MinValue
        /// here.
        /// </summary>
        private DateTime createDate;
        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        private DateTime modifyDate;
        public DateTime ModifyDate
        {
            get { return modifyDate; }
            set { modifyDate = value; }
        }

        private string verNum;
        public string VerNum
        {
            get { return verNum; }
            set { verNum = value; }
        }

        private string categoryCode;
        public string CategoryCode
        {
            get { return categoryCode; }
            set { categoryCode = value; }
        }

        private int orderNum;
        public int OrderNum
        {
            get { return orderNum; }
            set { orderNum = value; }
        }

        private string relativePath;
        public string RelativePath
        {
            get { return relativePath; }
            set { relativePath = value; }
        }

        private string createMan;
        public string CreateMan
        {
            get { return createMan; }
            set { createMan = value; }
        }

        private DateTime entryTime;
        public DateTime EntryTime
        {
            get { return entryTime; }
            set { entryTime = value; }
        }

        private DateTime updateTime;
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }

        private int updatePerson;
        public int UpdatePerson
        {
            get { return updatePerson; }
            set { updatePerson = value; }
        }

        /// <summary>
        /// Starts at 1 and keeps that value whenever the row has no TEMPSTATUS column or its value
        /// is null.
        /// </summary>
        private int _tempStatus = 1;
        public int TempStatus
        {
            get { return _tempStatus; }
            set { _tempStatus = value; }
        }

        private string tempDesc;
        public string TempDesc
        {
            get { return tempDesc; }
            set { tempDesc = value; }
        }

        /// <summary>
        /// SelectTemplateInfoById fills this with a direct byte[] cast of the column value.
        /// </summary>
        private byte[] officeImg;
        public byte[] OfficeImg
        {
            get { return officeImg; }
            set { officeImg = value; }
        }
    }
}
