/*
 * Measures multi-line text with a caller-supplied Graphics. It returns a total height, or a
 * widest-line width, as whole numbers, or 0 if measuring throws.
 */
using System;
using System.Drawing;

namespace IxreBex.Utils
{
    public class ToolBarHelper
    {
        public ToolBarHelper()
        {
        }


        public static int GetStringHeight(Graphics ghc, Font ft, String str)
        {
            int retValue;
            try
            {
                Font f = new Font("Tahoma", 9);
                // Empty entries are dropped, so "a\r\nb" counts two lines, not three. Each line is
                // measured in 9-point Tahoma and the heights are summed.
                String[] strArr = str.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Graphics g = ghc;
                float h = 0;
                foreach (string s in strArr)
                {
                    SizeF size = g.MeasureString(s, f);
                    h += size.Height;
                }
                retValue = Convert.ToInt32(h);
            }
            catch
            {
                // Any exception, such as a null string, yields 0.
                retValue = 0;
            }
            return retValue;
        }

        public static int GetStringLength(Graphics ghc, Font ft, String str)
        {
            int retValue;

            try
            {
                // Empty pieces are kept here, but they measure narrow and don't raise the maximum.
                String[] strArr = str.Split(new char[] { '\r', '\n' });
                Graphics g = ghc;
                float w = 0;
                foreach (string s in strArr)
                {
                    SizeF size = g.MeasureString(s, ft);
                    if (w < size.Width)
                        w = size.Width;
                }
                // The width is at least 100: widest lines of 40 and 80 give 100, while one of
                // 130.4 gives 130.
                retValue = Convert.ToInt32(w < 100 ? 100 : w);
            }
            catch
            {
                retValue = 0;
            }
            return retValue;
        }
    }
}
