/*
 * Defines an attribute that carries a single image name for the property window, taken in the
 * constructor and readable or replaceable afterwards through ImageName.
 */
using System;
using LanraVel;

namespace WellaNia
{
    /// <summary>
    /// 属性窗口使用的项目图像特性类
    /// </summary>
    public class EmToolBoxItemImageAttribute : Attribute
    {
        /// <summary>
        /// Holds the last value given by the constructor or the setter; null and empty strings are
        /// kept as given.
        /// </summary>
        private string _imageName;
        /// <summary>
        /// 项目图形名称
        /// </summary>
        public string ImageName
        {
            get { return _imageName; }
            set { _imageName = value; }
        }
        /// <summary>
        /// 初始化类
        /// </summary>
        /// <param name="imageName">项目图形名称</param>
        public EmToolBoxItemImageAttribute(string imageName)
        {
            // Goes through the property setter rather than the field, so construction and later
            // assignment store the value the same way.
            ImageName = imageName;
        }
    }
}
