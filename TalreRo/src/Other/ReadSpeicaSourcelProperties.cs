/*
 * Holds the data model for special-topic chart source properties. A SpeicalInfo keeps a list of
 * SourceInfo entries, and each SourceInfo names a data source, says whether it is a statistics
 * item and gives its baseline name, and maps column IDs in ColumnsInfos. The outer class can only
 * be built from inside itself and offers its instance through the static ReadProperties field.
 */
using System.Collections.Generic;
using TalreRo.Properties;
using SydeVel;

namespace TalreRo.Other
{
    /// <summary>
    /// 读取专题图源属性
    /// </summary>
    public class ReadSpeicaSourcelProperties
    {
        /// <summary>
        /// Private, so code outside this class cannot create an instance.
        /// </summary>
        private ReadSpeicaSourcelProperties()
        {
        }

        /// <summary>
        /// Static and readonly, so every thread that locks on it uses the same object.
        /// </summary>
        private static readonly object locks = new object();
        public static ReadSpeicaSourcelProperties ReadProperties;

        /// <summary>
        /// 专题图信息
        /// </summary>
        public class SpeicalInfo
        {
            private List<SourceInfo> _sourceInfo;
            /// <summary>
            /// 专题图信息
            /// </summary>
            private List<SourceInfo> SourceInfo
            {
                get { return _sourceInfo; }
                set { _sourceInfo = value; }
            }

        }

        /// <summary>
        /// 专题图源信息
        /// </summary>
        public class SourceInfo
        {
            /// <summary>
            /// Defaults to false, so a source is not a statistics item until this is set.
            /// </summary>
            private bool _isStatistics = false;
            private string _statisticsName;
            private string _sourceName;
            /// <summary>
            /// 数据源的源名称 
            /// </summary>
            public string SourceName
            {
                get { return _sourceName; }
                set { _sourceName = value; }
            }
            /// <summary>
            /// 统计基准名称
            /// </summary>
            public string StatisticsName
            {
                get { return _statisticsName; }
                set { _statisticsName = value; }
            }
            /// <summary>
            /// 是否是统计项
            /// </summary>
            public bool IsStatistics
            {
                get { return _isStatistics; }
                set { _isStatistics = value; }
            }
            /// <summary>
            /// 列ID关系
            /// </summary>
            public Dictionary<string, string> ColumnsInfos = new Dictionary<string, string>();
        }
    }
}
