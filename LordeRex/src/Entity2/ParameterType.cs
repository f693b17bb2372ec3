using System;

namespace LordeRex.Entity2
{
    /// <summary>
    /// 参数类型（MdataDir\ParameterType\ParameterType.xml 中的一项）
    /// </summary>
    [Serializable]
    public class ParameterType
    {
        private long typecode;
        private string typename;
        private string typedescription;
        private string customvalue;
        private string sourcetype;

        /// <summary>
        /// 参数类型代码（参数的 Type）
        /// </summary>
        public long TYPECODE
        {
            get { return typecode; }
            set { typecode = value; }
        }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string TYPENAME
        {
            get { return typename; }
            set { typename = value; }
        }

        /// <summary>
        /// 类型说明（参数释义）
        /// </summary>
        public string TYPEDESCRIPTION
        {
            get { return typedescription; }
            set { typedescription = value; }
        }

        /// <summary>
        /// 可选值：NameValue 列表的 JSON（带 Selected 的为多选下拉的默认选择，带 NameValues 的为级联选项）
        /// </summary>
        public string CUSTOMVALUE
        {
            get { return customvalue; }
            set { customvalue = value; }
        }

        /// <summary>
        /// 取值来源："TABLE"（可选值表）、"MOTHOD"（由方法取值）、"INDEX"（值为指标函数的调用参数，随请求作为 Arguments 发送）
        /// </summary>
        public string SOURCETYPE
        {
            get { return sourcetype; }
            set { sourcetype = value; }
        }
    

        /// <summary>
        /// 参数值的数据类型(DateTime、Int32、Int64、Double、Decimal，其余按字符串)
        /// </summary>
        public string DATATYE { get; set; }
    }
}
