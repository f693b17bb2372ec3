/*
 * Represents a security as a trading code and a second part named Abbreviation, and can build one
 * from a dotted string.
 */
using System;
using System.Windows.Forms;

namespace GalraNix.Entity
{
    /// <summary>
    /// 证券类
    /// </summary>
    public class Security
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public Security(String tradingCode, String abbreviation)
        {
            this.TradingCode = tradingCode;
            this.Abbreviation = abbreviation;
        }

        #region 字段
        private String tradingCode;
        private String abbreviation;
        #endregion

        #region 属性
        /// <summary>
        /// 证券订单编码
        /// </summary>
        public string TradingCode
        {
            get { return tradingCode; }
            set { tradingCode = value; }
        }

        /// <summary>
        /// 证券简称
        /// </summary>
        public string Abbreviation
        {
            get { return abbreviation; }
            set { abbreviation = value; }
        }
        #endregion

        /// <summary>
        /// 解析Security字符串
        /// </summary>
        public static Security Parse(String securityString)
        {
            // Splits on every dot and accepts exactly two parts: "600000.SH" gives TradingCode
            // "600000" and Abbreviation "SH", "A.B.C" or a string with no dot gives null,
            // "600000." keeps an empty second part, and a null string throws
            // NullReferenceException.
            String[] secuArr = securityString.Split(new String[] { "." }, StringSplitOptions.None);
            if (secuArr.Length == 2)
            {
                return new Security(secuArr[0], secuArr[1]);
            }
            return null;
        }

    }// !class
}       
