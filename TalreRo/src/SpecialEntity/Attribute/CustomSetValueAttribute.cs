/*
 * Attribute that marks a property as edited through a custom control, and carries the name of that
 * UI type in UIName.
 */
using System;
using System.Drawing.Design;
using TalreRo.PanelReportThemeControl;
using TalreRo.Properties;
using SydeVel;
namespace TalreRo.SpecialEntity.Attribute
{
    /// <summary>
    /// 当属性为自定义控件时 需要使用该属性进行自定义
    /// </summary>
    public class CustomSetValueAttribute : EMAttribute
    {
        private string _uiName;
        /// <summary>
        /// 属性自定义的UI类型
        /// </summary>
        public string UIName
        {
            get { return _uiName; }
            set { _uiName = value; }
        }
        /// <summary>
        /// The type string is stored as given; null or empty values are not rejected.
        /// </summary>
        public CustomSetValueAttribute(string type)
        {
            UIName = type;
        }
    }
}
