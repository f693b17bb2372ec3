/*
 * Plain data holder describing one indicator function: its codes, English, Chinese and pinyin
 * names, category, description, data source, parameters, display format, value type and ordering.
 * Every public property reads and writes its private backing field directly, with no validation,
 * conversion or change notification. Unassigned strings stay null and unassigned numbers stay 0,
 * so a new instance has no other defaults. The class has no behaviour of its own; the code that
 * fills and reads these objects decides what each value means.
 */
using System;
using GalraNix.Enumerate;

namespace GalraNix.Entity
{
    /// <summary>
    ///     指标函数实体
    /// </summary>
    public class IndicatorFunc
    {
        /// <summary>
        /// 硬索引
        /// </summary>
        private Int64 iD;
        /// <summary>
        /// 函数code
        /// </summary>
        private string funcCode;
        /// <summary>
        /// 函数英文名
        /// </summary>
        private string funcEngName;
        /// <summary>
        /// 函数分类代码
        /// </summary>
        private string categoryCode;
        /// <summary>
        /// 函数中文名
        /// </summary>
        private string funcChiName;
        /// <summary>
        /// 函数描述
        /// </summary>
        private string funcDESC;
        /// <summary>
        /// 函数数据源
        /// </summary>
        private string funcSourceName;
        /// <summary>
        /// 函数对应同名文件字段
        /// </summary>
        private string funcFileCol;
        /// <summary>
        /// 函数参数
        /// </summary>
        private string funcParameter;
        /// <summary>
        /// 函数对应的indicatorcode工作簿
        /// </summary>
        private string funcIndicatorCode;
        /// <summary>
        /// 函数排列位置
        /// </summary>
        private int orderNum;
        /// <summary>
        /// 函数返回值得展示格式
        /// </summary>
        private string showFormat;
        /// <summary>
        /// 函数类型
        /// </summary>
        private int funcType;
        /// <summary>
        /// 函数返回值得类型
        /// </summary>
        private string funcValueType;
        /// <summary>
        /// 函数返回值得类型小数位数
        /// </summary>
        private int funcValueDecimal;
        /// <summary>
        /// 函数名称拼音
        /// </summary>
        private string funcPYName;
        private String funcItemCode;
        private string staticsFieldName;

        /// <summary>
        /// Stored as text, unlike the int orderNum; nothing here converts between the two or keeps
        /// them in step.
        /// </summary>
        private String orderNum_Cust;
        /// <summary>
        /// Kept apart from categoryCode; no code in this class relates the two.
        /// </summary>
        private String pCategoryCode;

        #region get/set

        /// <summary>
        /// 硬索引
        /// </summary>
        public Int64 ID
        {
            // Int64, so identifiers beyond the int range fit; reads 0 until set.
            get { return this.iD; }
            set { this.iD = value; }
        }

        public String FuncCode
        {
            get { return this.funcCode; }
            set { this.funcCode = value; }
        }

        public String FuncEngName
        {
            get { return this.funcEngName; }
            set { this.funcEngName = value; }
        }

        public String CategoryCode
        {
            get { return this.categoryCode; }
            set { this.categoryCode = value; }
        }

        public String FuncChiName
        {
            get { return this.funcChiName; }
            set { this.funcChiName = value; }
        }

        public String FuncDESC
        {
            get { return this.funcDESC; }
            set { this.funcDESC = value; }
        }

        public String FuncSourceName
        {
            get { return this.funcSourceName; }
            set { this.funcSourceName = value; }
        }

        public String FuncFileCol
        {
            get { return this.funcFileCol; }
            set { this.funcFileCol = value; }
        }

        /// <summary>
        /// All parameters are held as one string; this class does not split or parse it.
        /// </summary>
        public String FuncParameter
        {
            get { return this.funcParameter; }
            set { this.funcParameter = value; }
        }

        public String FuncIndicatorCode
        {
            get { return this.funcIndicatorCode; }
            set { this.funcIndicatorCode = value; }
        }

        /// <summary>
        /// No range check: negative or repeated positions are stored as given, and an unset value
        /// reads as 0, the same as an explicit 0.
        /// </summary>
        public int OrderNum
        {
            get { return this.orderNum; }
            set { this.orderNum = value; }
        }

        public String ShowFormat
        {
            get { return this.showFormat; }
            set { this.showFormat = value; }
        }

        /// <summary>
        /// A bare int not bound to any enum here, so any value is accepted.
        /// </summary>
        public int FuncType
        {
            get { return this.funcType; }
            set { this.funcType = value; }
        }

        public String FuncValueType
        {
            get { return this.funcValueType; }
            set { this.funcValueType = value; }
        }

        /// <summary>
        /// Accepts any int, including negatives; nothing here checks it against FuncValueType.
        /// </summary>
        public int FuncValueDecimal
        {
            get { return this.funcValueDecimal; }
            set { this.funcValueDecimal = value; }
        }

        public String FuncPYName
        {
            get { return this.funcPYName; }
            set { this.funcPYName = value; }
        }

        public String FuncItemCode
        {
            get { return this.funcItemCode; }
            set { this.funcItemCode = value; }
        }
        /// <summary>
        /// 统计函数的统计项目
        /// </summary>
        public string StaticsFieldName
        {
            get { return staticsFieldName; }
            set { staticsFieldName = value; }
        }

        public String OrderNum_Cust
        {
            get { return this.orderNum_Cust; }
            set { this.orderNum_Cust = value; }
        }

        public String PCategoryCode
        {
            get { return this.pCategoryCode; }
            set { this.pCategoryCode = value; }
        }
        #endregion get/set
    }
}
