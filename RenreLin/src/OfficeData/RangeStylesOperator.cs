/*
 * Applies named cell styles from an XML configuration to Excel ranges. A default instance is
 * created on first use from the path resolved from ConstPath.RangeStylesXmlPath. Style lookups by
 * ID are cached in GalraNix.Globals.DomainCache under a key built from the ID. SetRangeStyle
 * copies font, fill, border, alignment, width and wrapping settings from the found style onto a
 * range. ClearItemCache drops one entry so the next lookup reads the configuration again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Xsl;
using System.Xml;
using GaldaLix;
using BrisaTia.Entity;
using GalraNix;
using GalraNix.Const;
using QuateMex;
using GalraNix.Entity;
using BrisaTia.Utils;
using System.Data;
using GalraNix.Helper;
using GaldaLix.OfficeData;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// 单元格样式操作类
    /// </summary>
    public class RangeStylesOperator : OperatorBase
    {
        #region 字段

        /// <summary>
        /// Path of the loaded XML, read again by GetAllStyles.
        /// </summary>
        protected string xmlFilePath;

        #endregion

        #region 成员

        protected XmlDocument xmlDocument = new XmlDocument();

        /// <summary>
        /// Cache key format; the style code fills {0}, so each code has its own entry.
        /// </summary>
        private const string IndicatorCacheKey = "5C5229CE-D67B-480A-8A48-B02347FC57-{0}";

        private static RangeStylesOperator _defaultInstance;
        #endregion

        #region 构造

        /// <summary>
        /// The XML is loaded at once, so a missing or malformed file throws from the constructor.
        /// </summary>
        internal RangeStylesOperator(string filePath)
        {
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }

        #endregion

        #region 属性

        /// <summary>
        /// Built on the first read and reused afterwards.
        /// </summary>
        public static RangeStylesOperator DefaultInstance
        {
            get
            {
                _defaultInstance = _defaultInstance
                                    ??
                                    Instance(RuntimeHelper.MapRootPath(ConstPath.RangeStylesXmlPath));
                return _defaultInstance;
            }
        }
        #endregion

        #region 方法
        protected static RangeStylesOperator Instance(string filePath)
        {
            return new RangeStylesOperator(filePath);
        }

        /// <summary>
        /// 获取单元格样式
        /// </summary>
        /// <returns></returns>
        public IEnumerable<StylesStyle> GetAllStyles()
        {
            // When the deserialized Styles has no Items, an empty array is returned instead of
            // null.
            return base.Read<Styles>(xmlFilePath).Items ?? new StylesStyle[] { };
        }

        /// <summary>
        /// 获取单元格样式
        /// </summary>
        public StylesStyle GetRangeStyle(string code)
        {
            #region 从配置文件获取样式
            string cacheKey = string.Format(IndicatorCacheKey, code);
            if (!GalraNix.Globals.DomainCache.Contains(cacheKey))
            {
                if (string.IsNullOrEmpty(code))
                {
                    return null;
                }
                var stylesStyles = GetAllStyles();
                List<StylesStyle> stylesStyleLists =
                    DataHelper.ConvertIEnumerable2List(stylesStyles);
                // IDs compare case-insensitively and the first match wins. A code with no style is
                // not cached, so each later call for it searches the styles again.
                var foundIndicators = stylesStyleLists.FindAll(
                    indicator => string.Compare(indicator.StyleID, code, true) == 0);
                StylesStyle style = foundIndicators.Count > 0 ? foundIndicators[0] : null;
                if (style != null)
                {
                    GalraNix.Globals.DomainCache.SetData(cacheKey, style);
                }
                return style;
            }
            // A cached object that is not a StylesStyle comes back as null.
            var cachedSytle = GalraNix.Globals.DomainCache.GetData(cacheKey);
            return cachedSytle as StylesStyle;
            #endregion
        }

        /// <summary>
        /// 为单元格设置样式
        /// </summary>
        public static void SetRangeStyle(Microsoft.Office.Interop.Excel.Range range, string styleId)
        {
            // Only the first StyleContent entry is applied; a code without a style leaves the
            // range unchanged.
            StylesStyle styleStyle = DefaultInstance.GetRangeStyle(styleId);
            if (styleStyle != null)
            {
                range.Font.ColorIndex = styleStyle.StyleContent[0].FontColorIndex;
                range.Font.Size = styleStyle.StyleContent[0].FontSize;
                range.Font.Underline = Convert.ToBoolean(styleStyle.StyleContent[0].Underline);
                range.Font.Name = styleStyle.StyleContent[0].FontName;
                range.Font.Bold = Convert.ToBoolean(styleStyle.StyleContent[0].Bold);
                if (!string.IsNullOrEmpty(styleStyle.StyleContent[0].InteriorColor))
                {
                    // A failure while setting the interior colour is logged, and the remaining
                    // settings are still applied.
                    try
                    {
                        range.Cells.Interior.ColorIndex = styleStyle.StyleContent[0].InteriorColor;
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error(ex);
                    }
                }
                range.Borders.LineStyle = Convert.ToInt32(styleStyle.StyleContent[0].BordersLineStyle);
                range.HorizontalAlignment = GetHorizonalAlignment(styleStyle.StyleContent[0].HorizontalAlignment);
                if (!string.IsNullOrEmpty(styleStyle.StyleContent[0].ColumnWidth))
                {
                    range.ColumnWidth = styleStyle.StyleContent[0].ColumnWidth;
                }
                if (Convert.ToBoolean(styleStyle.StyleContent[0].WrapText))
                {
                    range.WrapText = true;
                }
                // AutoFit runs after the WrapText step and turns wrapping off before fitting the
                // columns.
                if (Convert.ToBoolean(styleStyle.StyleContent[0].AutoFit))
                {
                    range.WrapText = false;
                    range.Columns.AutoFit();
                }

            }
        }

        /// <summary>
        /// Unknown or missing alignment names fall back to xlHAlignGeneral.
        /// </summary>
        private static Microsoft.Office.Interop.Excel.XlHAlign GetHorizonalAlignment(string p)
        {
           Microsoft.Office.Interop.Excel.XlHAlign value=Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignGeneral;
            // Names match exactly, including case.
            switch (p)
            {
                case "xlCenter":
                    value = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    break;
                case "xlLeft":
                    value = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    break;
                case "xlRight":
                    value = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                    break;
                default:break;
            }
            return value;
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        protected void ClearItemCache(string code)
        {
            // After removal, the next GetRangeStyle for this code reads the configuration again
            // and re-caches a found style.
            string cacheKey = string.Format(IndicatorCacheKey, code);
            GalraNix.Globals.DomainCache.Clear(cacheKey);
        }
        #endregion
    }
}
