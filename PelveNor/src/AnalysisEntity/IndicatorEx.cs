using System;
using System.Collections;
using System.Collections.Generic;
using QuateMex.Entity;

namespace PelveNor.AnalysisEntity
{
    /// <summary>
    /// 模板中指标的扩展信息：指标参数集合及各指标列的设置(随模板以 JSON 保存)
    /// </summary>
    [Serializable]
    public class IndicatorEx
    {
        /// <summary>
        /// 指标参数集合
        /// </summary>
        public List<DataTransPara> DataTransParaList { get; set; }

        /// <summary>
        /// 各指标列的设置
        /// </summary>
        public List<Hashtable> HashTable { get; set; }
    }
}
