/*
 * Static helpers that measure multi-line text in the Graphics object's page units for toolbar
 * layout. Both split the text into lines and measure each one with a 1000-unit wrap width and the
 * shared default emptyStringFormat. Height sums the line heights, and length takes the widest
 * line. Both return 0 if anything throws, including for a null string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelveNor.Utils
{
    /// <summary>
    /// 工具栏显示帮助类
    /// </summary>
    public class ToolBarHelper
    {
        #region 字段
        /// <summary>
        /// 默认文本格式
        /// </summary>
        public static StringFormat emptyStringFormat = new StringFormat();

        public ToolBarHelper()
        {
        }
        #endregion

        public static int GetStringHeight(Graphics ghc, Font ft, string str)
        {
            
            try
            {
                // Splitting on "\r" and "\n" with empty entries removed makes "\r\n" count as one
                // break and drops blank lines, so "a\r\n\r\nb" measures as two lines.
                string[] strline = str.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                Graphics g = ghc;
                float ff = 0;//暂存变量
                foreach (string strr in strline)
                {
                    SizeF sf1 = g.MeasureString(strr, ft, 1000, emptyStringFormat);
                    ff += sf1.Height;  
                }
                return Convert.ToInt32(ff);
            }
            catch { return 0; }

        }

        public static int GetStringLength(Graphics ghc, Font ft, string str)
        {
            
            try
            { 
                string[] strline = str.Split(new string[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                Graphics g = ghc;
                float ff = 0;//暂存变量
                foreach (string strr in strline)
                {
                    SizeF sf = g.MeasureString(strr, ft, 1000, emptyStringFormat);
                    if (ff < sf.Width)
                    {
                        ff = sf.Width;
                    }
                }
                // Floors the width at 100: a text 60 units wide gives 100, and one 150.4 units
                // wide gives 150.
                return Convert.ToInt32(ff < 100 ? 100 : ff);
                
            }
            catch { return 0; }
            
        }
    }
}
