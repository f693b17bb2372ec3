/*
 * Extension helpers for building and reading FFMapping XML. The two Append overloads attach a
 * child element to a parent. GetInnerText reads the text of a direct child element, and
 * ToFunctionString renders a function or its target function as a call string such as "Name(a,b)".
 */
using System.Xml;
using LanraVel;
using System;
using BrisaTia.Utils;
using System.Text;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// FFMapping操作相关的扩展方法扩展类
    /// </summary>
    public static class FFMappingExtensions
    {
        /// <summary>
        /// 新建XML元素并添加到指定的父元素内尾部
        /// <para>因此元素名可自特别义，故本方法使用性好</para>
        /// </summary>
        /// <param name="root">父元素对象</param>
        /// <param name="xmlDocument">XML对象</param>
        /// <param name="elementName">新建元素名</param>
        /// <param name="elementValue">新建元素间文本</param>
        public static void Append(this XmlElement root, XmlDocument xmlDocument, string elementName, string elementValue)
        {
            // The element is created by the given document, so it belongs to that document and can
            // be appended to any element in it.
            XmlElement xmlelement = xmlDocument.CreateElement(elementName);
            xmlelement.InnerText = elementValue;
            root.AppendChild(xmlelement);
        }

        /// <summary>
        /// 将XML元素添加到指定父级元素内部尾部
        /// </summary>
        /// <param name="root">父级元素</param>
        /// <param name="xmlDocument">XML对象</param>
        /// <param name="element">新增的XML标签</param>
        public static void Append(this XmlElement root, XmlDocument xmlDocument, XmlElement element)
        {
            root.AppendChild(element);
        }

        /// <summary>
        /// 取得XML标签内的文本
        /// </summary>
        /// <param name="root">XML标签</param>
        /// <param name="tagName">标签名</param>
        /// <returns></returns>
        public static string GetInnerText(this XmlNode root, string tagName)
        {
            // Only direct children are searched, and the first child whose name matches ignoring
            // case wins, so deeper elements with the same name are never read.
            foreach (XmlNode xmlnode in root.ChildNodes)
            {
                if (string.Compare(xmlnode.Name, tagName, true) == 0)
                {
                    return xmlnode.InnerText;
                }
            }
            // A missing tag and a tag with empty text both give string.Empty, so callers cannot
            // tell them apart.
            return string.Empty;
        }
        public static string ToFunctionString(FFMappingFunction function, bool isTarget)
        {
            StringBuilder builder = new StringBuilder();
            if (isTarget)
            {
                // With isTarget set and no TargetFunction, control falls through to the final
                // return and the result is an empty string.
                if (function.TargetFunction != null)
                {
                    if (function.TargetFunction.TargetParameters != null)
                    {
                        foreach (var param in function.TargetFunction.TargetParameters)
                        {
                            // A target parameter's Value wins over its Name when non-empty. For
                            // target "F" with parameters (a, Value "1") and (b, no Value), the
                            // result is "F(1,b)".
                            builder.Append(!string.IsNullOrEmpty(param.Value) ? param.Value : param.Name);
                            builder.Append(',');
                        }
                    }
                    // TrimEnd strips every trailing comma, including the separator after the last
                    // parameter. With no parameters the result is "Name()".
                    return string.Format("{0}({1})", function.TargetFunction.Name, builder.ToString().TrimEnd(','));
                }
            }
            else
            {
                if (function.Parameters != null)
                {
                    foreach (var param in function.Parameters)
                    {
                        builder.Append(param.Name);
                        builder.Append(',');
                    }
                }
                return string.Format("{0}({1})", function.Name, builder.ToString().TrimEnd(','));
            }
            return string.Empty;
        }
    }
}
