/*
 * Carries one indicator record as a plain data holder: an integer id, a base function name plus
 * separate week, month and year function names, English and Chinese names, an indicator code and a
 * usage range. Each property reads and writes its own private field directly, with no validation,
 * conversion or shared state, so whatever a caller assigns is returned unchanged.
 */
using System;

namespace GalraNix.Entity
{
    public class QuoteInd
    {
        #region 字段
        /// <summary>
        /// Nothing initializes these fields, so a new instance has Id 0 and every string null until
        /// a caller sets them.
        /// </summary>
        private Int32 id;
        private String funcName;
        /// <summary>
        /// The three period variants are stored independently of funcName; setting one does not
        /// change the others.
        /// </summary>
        private String funcName_Week;
        private String funcName_Month;
        private String funcName_Year;
        private String engName;
        private String chiName;
        private String indCode;
        private String useRange;
        #endregion

        #region 属性
        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 函数名称
        /// </summary>
        public string FuncName
        {
            get { return funcName; }
            set { funcName = value; }
        }

        /// <summary>
        /// 周函数
        /// </summary>
        public string FuncName_Week
        {
            get { return funcName_Week; }
            set { funcName_Week = value; }
        }

        /// <summary>
        /// 月函数
        /// </summary>
        public string FuncName_Month
        {
            get { return funcName_Month; }
            set { funcName_Month = value; }
        }

        /// <summary>
        /// 年函数
        /// </summary>
        public string FuncName_Year
        {
            get { return funcName_Year; }
            set { funcName_Year = value; }
        }

        /// <summary>
        /// 英文名称
        /// </summary>
        public string EngName
        {
            get { return engName; }
            set { engName = value; }
        }

        /// <summary>
        /// 中文名称
        /// </summary>
        public string ChiName
        {
            get { return chiName; }
            set { chiName = value; }
        }

        /// <summary>
        /// 指标编号
        /// </summary>
        public string IndCode
        {
            get { return indCode; }
            set { indCode = value; }
        }

        /// <summary>
        /// 使用范围
        /// </summary>
        public string UseRange
        {
            get { return useRange; }
            set { useRange = value; }
        }
        #endregion
    }// !class
}
