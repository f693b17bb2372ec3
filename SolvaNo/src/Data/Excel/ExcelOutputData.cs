/*
 * Holds the settings for one Excel export: the DataTable of rows to write, an optional chart image
 * with its size and position, whether to write column titles and which titles to use, and how to
 * adjust column widths. Every member is a plain get/set property over a private field with no
 * checks. Nothing ties IsShowTitle to Titles or IsShowImage to ChartImage, so a flag can be true
 * while its value is still null. Data starts as an empty table, image size and location start at
 * zero, and AdjustType starts as TITLE.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;

namespace SolvaNo.Data.Excel
{
    /// <summary>
    /// Excel输出Model。
    /// </summary>
    public class ExcelOutputData
    {
        /// <summary>
        /// Excel输出数据集。
        /// </summary>
        private DataTable _data = new DataTable();

        /// <summary>
        /// 控制图片显示/隐藏。
        /// </summary>
        private bool _isShowImage;

        /// <summary>
        /// 图片。
        /// </summary>
        private Image _chartImage;

        /// <summary>
        /// 图片大小。
        /// </summary>
        private Size _imageSize = new Size();

        /// <summary>
        /// 图片位置。
        /// </summary>
        private Point _imageLocation = new Point();

        /// <summary>
        /// 是否显示标题
        /// </summary>
        private bool _isShowTitle = false;

        /// <summary>
        /// 字段标题数组
        /// </summary>
        private string[] titles = null;

        /// <summary>
        /// 调整Excel列宽类型。
        /// </summary>
        private AdjustColumnWidthType adjustType = AdjustColumnWidthType.TITLE;

        /// <summary>
        /// Starts as an empty list; the setter replaces the whole list and will also accept null.
        /// </summary>
        private List<int> lstLength = new List<int>();
        public List<int> LstLength
        {
            get { return lstLength;}
            set { lstLength = value;}
        }
        /// <summary>
        /// The setter replaces the default empty table outright and accepts null.
        /// </summary>
        public DataTable Data
		{
			get{ return _data;}
			set{ _data = value;}
		}

        /// <summary>
        /// 图片显示/隐藏变量。
        /// </summary>
        public bool IsShowImage
        {
            get { return _isShowImage; }
            set { _isShowImage = value; }
        }

        /// <summary>
        /// 图片属性。
        /// </summary>
        public Image ChartImage
        {
            // Null until set; the Image is held by reference and is not disposed by this class.
            get { return _chartImage; }
            set { _chartImage = value; }
        }

        /// <summary>
        /// 图片大小属性。
        /// </summary>
        public Size ImageSize
        {
            get { return _imageSize; }
            set { _imageSize = value; }
        }

        /// <summary>
        /// 图片在Excel中的位置
        /// </summary>
        public Point ImageLocation
        {
            get { return _imageLocation; }
            set { _imageLocation = value; }
        }

        /// <summary>
        /// Excel是否显示字段。
        /// </summary>
        public bool IsShowTitle
        {
            get { return _isShowTitle; }
            set { _isShowTitle = value; }
        }

        /// <summary>
        /// Excel的标题数组。
        /// </summary>
        public String[] Titles
        {
            // Null by default; the array is stored as given, so later changes the caller makes to
            // its elements show through here.
            get { return titles; }
            set { titles = value; }
        }

        /// <summary>
        /// 设置调整Excel列类型。
        /// </summary>
        public AdjustColumnWidthType AdjustType
        {
            get { return adjustType; }
            set { adjustType = value; }
        }

    }
}
