/*
 * A serializable holder that links an ID, an indicator code and a referenced ID to one
 * ParameterObj. It has no behaviour beyond getting and setting these four values.
 */
using System;
using QuateMex.Domain;

namespace QuateMex.Entity
{
    [Serializable()]
    public class CsmParameterObj
    {
        /// <summary>
        /// 唯一标示
        /// </summary>
        private string _ID;

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// 计算公式编码
        /// </summary>
        private string _IndicatorCode;

        public string IndicatorCode
        {
            get { return _IndicatorCode; }
            set { _IndicatorCode = value; }
        }
        /// <summary>
        /// 引用参数ID
        /// </summary>
        private string _RefID;

        public string RefID
        {
            get { return _RefID; }
            set { _RefID = value; }
        }
        /// <summary>
        /// 参数对象
        /// </summary>
        private   ParameterObj _SqlParameter;
        /// <summary>
        /// The getter returns the same object that was stored, so changes made through it affect
        /// this instance.
        /// </summary>
        public  ParameterObj SqlParameter
        {
            get { return _SqlParameter; }
            set { _SqlParameter = value; }
        }
    }
}
