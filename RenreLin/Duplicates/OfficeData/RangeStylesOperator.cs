/*
 * Loads cell style definitions from an XML configuration file and applies them to Excel ranges
 * through the Office interop API. SetRangeStyle goes through the lazily created DefaultInstance to
 * GetRangeStyle. GetRangeStyle looks in the shared domain cache under a key built from the style
 * code, and on a miss reads every style through GetAllStyles and takes the first whose StyleID
 * matches. A found style stays cached until ClearItemCache removes the entry for that code. The
 * first StyleContent entry of the chosen style then sets font, fill, borders, alignment, width,
 * wrapping and auto-fit on the range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalraNix;
using EmOfficeInterface.OfficeData;
using GaldaLix.OfficeData;
using System.Xml;
using Microsoft.Office.Interop.Excel;
using BrisaTia.Utils;

namespace RenreLin.OfficeData
{
    /// <summary>
    /// 单元格样式管理器，用于Excel
    /// </summary>
    public class RangeStylesOperator : OperatorBase
    {

        /// <summary>
        /// Format template for cache keys: the style code fills the {0} slot, so each code gets its
        /// own entry in the shared domain cache, and ClearItemCache can rebuild the same key to
        /// remove it.
        /// </summary>
        private const string IndicatorCacheKey = "5C5229CE-D67B-480A-8A48-B02347FC57-{0}";

        protected XmlDocument xmlDocument = new XmlDocument();
        protected string xmlFilePath;

        /// <summary>
        /// 内部构造器
        /// </summary>
        /// <param name="filePath"></param>
        internal RangeStylesOperator(string filePath)
        {
            // Loading here makes construction throw when the file is missing or is not well-formed
            // XML; the path is kept because GetAllStyles reads by path.
            xmlDocument.Load(filePath);
            xmlFilePath = filePath;
        }

        private static RangeStylesOperator _defaultInstance;
        /// <summary>
        /// 默认实例
        /// </summary>
        public static RangeStylesOperator DefaultInstance
        {
            get
            {
                // Built on first access from the mapped style file path, then reused on every
                // later access.
                _defaultInstance = _defaultInstance ?? Instance(GalraNix.Helper.RuntimeHelper.MapRootPath(GalraNix.Const.ConstPath.RangeStylesXmlPath));
                return _defaultInstance;
            }
        }

        /// <summary>
        /// 根据配置文件创建实例
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        protected static RangeStylesOperator Instance(string filePath)
        {
            return new RangeStylesOperator(filePath);
        }

        /// <summary>
        /// 获取全部指标样式
        /// </summary>
        /// <returns></returns>
        public IEnumerable<StylesStyle> GetAllStyles()
        {
            // Read<Styles> is given the stored path rather than the loaded xmlDocument; a null
            // Items array becomes an empty one, so callers can enumerate the result without a null
            // check.
            IEnumerable<StylesStyle> allIndicators = Read<Styles>(xmlFilePath).Items ?? new StylesStyle[0];

            return allIndicators;
        }

        /// <summary>
        /// 根据单元格样式代码查找样式对象
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public StylesStyle GetRangeStyle(string code)
        {
            string cacheKey = string.Format(IndicatorCacheKey, code);

            // 缓存中不存在时读取配置文件
            if (!Globals.DomainCache.Contains(cacheKey))
            {
                // This check runs only on a cache miss, so a null or empty code returns null
                // without reading the file.
                if (string.IsNullOrEmpty(code)) return null;

                // 重新加载配置文档
                var allStyles = GetAllStyles();

                // StyleID is compared case-insensitively, so the codes "Title" and "TITLE" both
                // match; FindAll keeps file order, so when several styles share an ID the first
                // one in the file wins.
                List<StylesStyle> indicators = allStyles.ConvertIEnumerable2List<StylesStyle>().FindAll(indicator => string.Compare(indicator.StyleID, code, true) == 0);

                StylesStyle target = indicators.Count > 0 ? indicators[0] : null;

                // Only found styles are cached, so a code with no match is looked up in the file
                // again on every call.
                if (target != null)
                {
                    Globals.DomainCache.SetData(cacheKey, target);
                }

                return target;
            }

            object result = Globals.DomainCache.GetData(cacheKey);

            return result as StylesStyle ;
        }


        /// <summary>
        /// 设置Excel单元格样式
        /// </summary>
        /// <param name="range"></param>
        /// <param name="styleId"></param>
        public static void SetRangeStyle(Microsoft.Office.Interop.Excel.Range range, string styleId)
        {
            // An unknown or empty styleId yields null and the range is left unchanged; only the
            // first StyleContent entry of a found style is applied.
            StylesStyle style = DefaultInstance.GetRangeStyle(styleId);
            if (style != null)
            {
                
                range.Font.ColorIndex = style.StyleContent[0].FontColorIndex;
                range.Font.Size = style.StyleContent[0].FontSize;
                range.Font.Underline = Convert.ToBoolean(style.StyleContent[0].Underline);
                range.Font.Name = style.StyleContent[0].FontName;
                range.Font.Bold = Convert.ToBoolean(style.StyleContent[0].Bold);
                if (!string.IsNullOrEmpty(style.StyleContent[0].InteriorColor))
                {
                    // An error while setting the fill colour is logged and swallowed, so the
                    // border, alignment, width and wrap settings below are still applied; errors
                    // in the other assignments propagate to the caller.
                    try
                    {
                        range.Cells.Interior.ColorIndex = style.StyleContent[0].InteriorColor;
                        
                    }
                    catch(Exception ex)
                    {
                        GalraNix.Helper.LogHelper.Error(ex);
                    }
                }

                range.Borders.LineStyle = Convert.ToInt32(style.StyleContent[0].BordersLineStyle);
                range.HorizontalAlignment = GetHorizonalAlignment (style.StyleContent[0].HorizontalAlignment);
                // An empty ColumnWidth leaves the range's current width as it is.
                if (!string.IsNullOrEmpty(style.StyleContent[0].ColumnWidth))
                    range.ColumnWidth = style.StyleContent[0].ColumnWidth;

                if (Convert.ToBoolean(style.StyleContent[0].WrapText))
                    range.WrapText = true;

                // Runs after the WrapText step, so when both flags are true the range ends with
                // wrapping off and its columns auto-fitted.
                if (Convert.ToBoolean(style.StyleContent[0].AutoFit))
                {
                    range.WrapText = false;
                    range.Columns.AutoFit();
                }
            }
        }

        /// <summary>
        /// 获取水平对齐方式
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static XlHAlign GetHorizonalAlignment(string p)
        {
            // Matching is exact and case-sensitive on the three names below; any other value, null
            // included, falls back to general alignment.
            XlHAlign val = XlHAlign.xlHAlignGeneral;
            switch (p)
            {
                case "xlCenter":
                    val = XlHAlign.xlHAlignCenter;
                    break;
                case "xlRight":
                    val = XlHAlign.xlHAlignRight;
                    break;
                case "xlLeft":
                    val = XlHAlign.xlHAlignLeft;
                    break;
            }

            return val;
        }    
        
        /// <summary>
        /// 根据GAIndicatorItem代码清除内存缓存
        /// </summary>
        /// <param name="code"></param>
        protected void ClearItemCache(string code)
        {
            // Uses the same key format as GetRangeStyle, so the next lookup of this code misses
            // the cache and rereads the style file.
            string cacheKey = string.Format(IndicatorCacheKey, code);

            Globals.DomainCache.Clear(cacheKey);
        }

      
    }
}
