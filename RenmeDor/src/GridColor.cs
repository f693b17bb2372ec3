/*
 * Holds shared colors for grid cells, headers and progress bars as public static fields. Any code
 * can read them, and an assignment changes the value every later reader sees.
 */
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;

namespace RenmeDor
{
    public class GridColor
    {
        public static Color GridCellEditableBackColor = Color.FromArgb(255, 250, 180);       //单元格可编辑区域背景（黄底色）
        public static Color GridCellEditableForeColor = Color.FromArgb(0, 0, 255);           //单元格可编辑区域前景（蓝色）
        /// <summary>
        /// Background for cells that cannot be edited.
        /// </summary>
        public static Color GridCellUneditableBackColor = Color.FromArgb(241, 246, 250);
        public static Color GridCellDefaultBackColor = Color.FromArgb(255, 255, 255);        //单元格默认情况下背景
        public static Color GridHeaderBackColor = Color.FromArgb(249, 249, 252);             //Header右键区域的背景色
        public static Color GridProgressBarStartColor = Color.FromArgb(132, 191, 240);       //进度条的渐变起始点颜色
        public static Color GridProgressBarEndColor = Color.FromArgb(132, 191, 240);         //进度条的渐变终点颜色

    } 
}
