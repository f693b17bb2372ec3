/*
 * Provides XML helpers for function-mapping documents and renders a mapping as a call string. The
 * Append overloads add child elements when a function is written into the document. GetInnerText
 * reads a child value by tag name, ignoring case. ToFunctionString formats either the mapped
 * target call or the source signature as name(arg,...).
 */
using System;
using System.Text;
using System.Xml;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// 扩展类
    /// </summary>
    public static class FFMappingExtensions
    {
        /// <summary>
        /// 创建Xml元素并添加
        /// </summary>
        public static void Append(this XmlElement root, XmlDocument xmlDocument, string elementName, string elementValue)
        {
            XmlElement element = xmlDocument.CreateElement(elementName);
            element.InnerText = elementValue;
            root.AppendChild(element);
        }
        /// <summary>
        /// 添加Xml元素
        /// </summary>
        public static void Append(this XmlElement root, XmlDocument xmlDocument, XmlElement element)
        {
            // xmlDocument is not used by this overload; the element must come from the same
            // document as root for AppendChild to accept it.
            root.AppendChild(element);
        }
        /// <summary>
        /// 获取标签元素
        /// </summary>
        /// <param name="root"></param>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public static string GetInnerText(this XmlNode root, string tagName)
        {            
            // Searches only direct children and returns the first match; a missing tag gives an
            // empty string, not null.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (string.Compare(node.Name, tagName, true) == 0)
                    return node.InnerText;
            }
            return string.Empty;
        }

        /// <summary>
        /// 转换为函数字符串
        /// </summary>
        /// <param name="function">FFMapping函数对象</param>
        /// <param name="isTarget">是否映射函数</param>
        /// <returns></returns>
        public static string ToFunctionString(FFMappingFunction function, bool isTarget)
        {
            StringBuilder sbarguments = new StringBuilder();
            if (isTarget)
            {
                if (function.TargetFunction != null)
                {
                    if (function.TargetFunction.TargetParameters != null)
                    {
                        foreach (FFMappingFunctionTargetFunctionTargetParameter parameter in function.TargetFunction.TargetParameters)
                        {
                            // In the target form, a parameter with a fixed Value renders that
                            // value and otherwise renders its Name, so Value "0" appears as 0 in
                            // the call.
                            sbarguments.Append(string.IsNullOrEmpty(parameter.Value) ? parameter.Name : parameter.Value);
                            sbarguments.Append(',');
                        }
                    }
                    // The trailing comma is trimmed, so a function with no parameters renders as
                    // Name().
                    return string.Format("{0}({1})", function.TargetFunction.Name, sbarguments.ToString().TrimEnd(','));
                }
            }
            else
            {
                if (function.Parameters != null)
                {
                    foreach (FFMappingFunctionParameter parameter in function.Parameters)
                    {
                        sbarguments.Append(parameter.Name);
                        sbarguments.Append(',');
                    }
                }
                return string.Format("{0}({1})", function.Name, sbarguments.ToString().TrimEnd(','));
            }

            // Reached only when isTarget is true and there is no target function.
            return string.Empty;
        }
    }
}
