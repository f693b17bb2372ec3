/*
 * Carries what one spreadsheet export needs: the rows as a DataView, an optional chart image with
 * its size and location, and optional title strings. The image and the titles are each switched by
 * their own flag. The class only stores values, and each member is a plain get/set pair over a
 * field.
 */
using System.Drawing;
using System.Data;

namespace BraraTo.Data.Excel
{
    public class ExcelOutputData
    {
        public DataView Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// 是否显示Image
        /// </summary>
        public bool IsShowImage
        {
            get { return _isShowImage; }
            set { _isShowImage = value; }
        }
        /// <summary>
        /// 插入的图表
        /// </summary>
        public Image ChartImage
        {
            get { return _chartImage; }
            set { _chartImage = value; }
        }
        /// <summary>
        /// 图表的尺寸
        /// </summary>
        public Size ImageSize
        {
            get { return _imageSize; }
            set { _imageSize = value; }
        }
        /// <summary>
        /// 图表的位置
        /// </summary>
        public Point ImageLocation
        {
            get { return _imageLocation; }
            set { _imageLocation = value; }
        }

        /// <summary>
        /// 是否显示Title
        /// </summary>
        public bool IsShowTitle
        {
            get { return _isShowTitle; }
            set { _isShowTitle = value; }
        }

        /// <summary>
        /// 要显示的Title
        /// </summary>
        public string[] Titles
        {
            get { return titles; }
            set { titles = value; }
        }

        /// <summary>
        /// The DataView starts empty rather than null. By contrast, the chart image and titles
        /// start null, size and location start at zero, and both flags start false, so code reading
        /// Titles or ChartImage cannot rely on them being set.
        /// </summary>
        DataView _data = new DataView();

        //是否显示Image
        bool _isShowImage = false;
        //插入的图表
        Image _chartImage = null;
        //图表的尺寸
        Size _imageSize = new Size();
        //图表的位置
        Point _imageLocation = new Point();

        //是否显示Title
        bool _isShowTitle = false;
        //要显示的Title
        string[] titles = null;
    }
}
