/*
 * Serializable record tying an ID, an indicator code and a reference ID to one ParameterObj.
 */
using System;

namespace IxreBex.Domain
{
    /// <summary>
    /// 自定义指标参数值对象 
    /// </summary>
    [Serializable]
    public class MyCsmParameterObj
    {
        public string ID { get; set; }
        public string IndicatorCode { get; set; }
        public string RefID { get; set; }
        public ParameterObj SqlParameter { get; set; }      
    }
}
