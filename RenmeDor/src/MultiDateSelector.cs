/*
 * Plain holder pairing a date with a display color and a checked flag; the constructor copies its
 * three arguments into public fields.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;

namespace RenmeDor
{
    public class MultiDateSelector
    {
        public DateTime DateTime;
        public Color Color;
        public bool IsCheck;

        public MultiDateSelector(DateTime dateTime, Color color, bool isCheck)
        {
            this.DateTime = dateTime;
            this.Color = color;
            this.IsCheck = isCheck;
        }
    }
}
