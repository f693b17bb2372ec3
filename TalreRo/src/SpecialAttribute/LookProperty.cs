/*
 * Two small holders. DataSourceItemCollection wraps an untyped ArrayList of properties, and
 * ChartPalettes maps chart palette names to Chinese display labels that its constructor fills in.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 属性集合
    /// </summary>
    public class DataSourceItemCollection
    {
        /// <summary>
        /// 属性集合
        /// </summary>
        public ArrayList Propertys
        {
            get { return _propertys; }
            set { _propertys = value; }
        }

        /// <summary>
        /// Starts as an empty list, so Propertys is not null unless a caller sets it to null.
        /// </summary>
        private ArrayList _propertys = new ArrayList();
    }

    /// <summary>
    /// 图形样式
    /// </summary>
    internal class ChartPalettes
    {
        private Dictionary<String, String> _palettes;
        public Dictionary<String, String> Palettes
        {
            get { return _palettes; }
            set { _palettes = value; }
        }

        public ChartPalettes()
        {
            // Keys are palette names and values are the labels shown for them; Dictionary.Add
            // throws ArgumentException on a repeated key, so each name may appear only once.
            Palettes = new Dictionary<string, string>();
            Palettes.Add("Chameleon", "柠檬系");
            Palettes.Add("Dark", "黑色系");
            Palettes.Add("Dark Flat", "平黑系");
            Palettes.Add("Gray", "灰色系");
            Palettes.Add("In A Fog", "亮灰系");
            Palettes.Add("Light", "亮白系");
            Palettes.Add("Nature Colors", "自然系");
            Palettes.Add("Northern Lights", "极光系");
            Palettes.Add("Pastel Kit", "粉彩系");
            Palettes.Add("Terracotta Pie", "陶红系");
            Palettes.Add("The Trees", "森林系");
        }
    }
}
