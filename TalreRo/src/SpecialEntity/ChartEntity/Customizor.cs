/*
 * A serializable set of chart display settings: view type, size, a scroll bar flag and a rotation
 * flag. Each is exposed as an XML attribute and marked with CustomProperty and a Remark caption,
 * for code that reads those attributes.
 */
using System;
using TalreRo.SpecialAttribute;
using TalreRo.SpecialEntity.Attribute;
using System.Xml.Serialization;

namespace TalreRo.SpecialEntity.ChartEntity
{
    [Serializable]
    public class Customizor
    {
        [CustomProperty]
        [Remark("图表样式")]
        [XmlAttribute]
        public ViewType ChartViewType
        {
            get { return _chartViewType; }
            set { _chartViewType = value; }
        }
        [CustomProperty]
        [Remark("图表尺寸")]
        [XmlAttribute]
        public System.Drawing.Size ChartSize
        {
            get { return _chartSize; }
            set { _chartSize = value; }
        }

        [XmlAttribute]
        [Remark("带滚动条")]
        [CustomProperty]
        public bool HasScroBar
        {
            get { return _hasScroBar; }
            set { _hasScroBar = value; }
        }
        [Remark("可旋转")]
        [XmlAttribute]
        [CustomProperty]
        public bool CanRotated
        {
            get { return _canRotated; }
            set { _canRotated = value; }
        }
        /// <summary>
        /// Scroll bar and rotation start switched off, while the size and view type start at their
        /// type defaults.
        /// </summary>
        private bool _hasScroBar = false;
        private System.Drawing.Size _chartSize;
        private ViewType _chartViewType;
        private bool _canRotated = false;
    }
}
