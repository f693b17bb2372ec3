/*
 * Plain data holder for one function record: each private field is read and written only through a
 * matching property that stores and returns the value unchanged. No setter validates, trims or
 * converts its input, so callers must enforce any rules themselves. Because nothing initializes
 * the fields, a new instance has null strings, zero numbers and DateTime.MinValue dates until they
 * are assigned.
 */
using System;

namespace BrisaTia.Entity.FunctionLib
{
    public class PAD_FinaFunction
    {
        /// <summary>
        /// Stays 0 until set; nothing in this class generates an identifier.
        /// </summary>
        private Int64 id;
        private string funcName;
        private string funcChiName;
        private string funcEngName;
        private Int64 categoryCode;
        private string pYAbbr;
        private string funcPara;
        private string funcDesc;
        private string funcAbstract;
        /// <summary>
        /// Plain int with no range check, so any integer is accepted.
        /// </summary>
        private int returnType;
        /// <summary>
        /// Stored as free text, so null, empty or any other string is kept as given.
        /// </summary>
        private string isUsable;
        /// <summary>
        /// Both timestamps stay DateTime.MinValue unless set; this class never stamps them.
        /// </summary>
        private DateTime entryTime;
        private DateTime updateTime;
        /// <summary>
        /// Two independent Int64 values, each 0 until assigned.
        /// </summary>
        private Int64 updateID;
        private Int64 updatePerson;
        private string isSelect;

        public Int64 ID
        {
            set { id = value; }
            get { return id; }
        }
        public string FuncName
        {
            set { funcName = value; }
            get { return funcName; }
        }
        public string FuncChiName
        {
            set { funcChiName = value; }
            get { return funcChiName; }
        }
        public string FuncEngName
        {
            set { funcEngName = value; }
            get { return funcEngName; }
        }
       
        public Int64 CategoryCode
        {
            set { categoryCode = value; }
            get { return categoryCode; }
        }
        public string PYAbbr
        {
            set { pYAbbr = value; }
            get { return pYAbbr; }
        }
        public string FuncPara
        {
            set { funcPara = value; }
            get { return funcPara; }
        }
        public string FuncDesc
        {
            set { funcDesc = value; }
            get { return funcDesc; }
        }
        public string FuncAbstract
        {
            set { funcAbstract = value; }
            get { return funcAbstract; }
        }
        public int ReturnType
        {
            set { returnType = value; }
            get { return returnType; }
        }
        public string IsUsable
        {
            set { isUsable = value; }
            get { return isUsable; }
        }
        public DateTime EntryTime
        {
            set { entryTime = value; }
            get { return entryTime; }
        }
        public DateTime UpdateTime
        {
            set { updateTime = value; }
            get { return updateTime; }
        }
        public Int64 UpdateID
        {
            set { updateID = value; }
            get { return updateID; }
        }
        public Int64 UpdatePerson
        {
            set { updatePerson = value; }
            get { return updatePerson; }
        }
        /// <summary>
        /// Unlike the stored columns above it, this is just another string with no link to any
        /// other field.
        /// </summary>
        public string IsSelect
        {
            set { isSelect = value; }
            get { return isSelect; }
        }

    }
}
