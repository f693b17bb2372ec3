/*
 * Holds a numeric display format string together with its unit, format type, unit dropdown index
 * and separator flag, and works out how many decimal places the format keeps. ReserveLength is
 * parsed from Format on its first read unless a value was set earlier or passed to the full
 * constructor.
 */
using System;
using ZalroVo.Uctrol;
namespace ZalroVo.Uctrol.PopupWindow
{
    public class FormatEntity
    {
        public string Format;

        public UnitExtention Extension;

        public DataFormatType SelectFormatType;

        public int UnitDropDownIndex;

        /// <summary>
        /// -1 means not yet known, so assigning -1 makes the next read parse Format again.
        /// </summary>
        private int reserveLength = -1;
        public int ReserveLength
        {
            get
            {
                if (reserveLength == -1)
                    reserveLength = GetReserveLength();
                return reserveLength;
            }
            set { reserveLength = value; }
        }

        public bool UsingSeparactor = true;

        public FormatEntity(string formatStr)
        {
            this.Format = formatStr;
        }

        public FormatEntity(string formatStr, UnitExtention extension, int reserveLen, DataFormatType selectFormatType, bool usingSeparactor)
            : this(formatStr)
        {
            this.Extension = extension;
            this.SelectFormatType = selectFormatType;
            this.UsingSeparactor = usingSeparactor;
            // The parity of the unit enum value picks the dropdown index, so a value of 3 gives 1
            // and a value of 4 gives 0.
            this.UnitDropDownIndex = (int)extension % 2;
            // Passing -1 here leaves the value to be parsed lazily from Format.
            this.reserveLength = reserveLen;
        }

        private int GetReserveLength()
        {
            int reserveLength = 2;
            if (string.IsNullOrEmpty(Format))
                //如果为空，返回默认值2
                return reserveLength;
            // "F3" or "N3" gives 3; "F" alone keeps the default 2; non-digits after it make int.Parse throw.
            if (Format.StartsWith("F") || Format.StartsWith("N"))
            {
                //因为字符串中需要去掉第一个字母为数字，所以下标从1开始
                if (Format.Length > 1)
                    reserveLength = int.Parse(Format.Substring(1));
            }
            else if (Format.StartsWith("#")|| Format.StartsWith("0"))
            {
                //#.###
                string[] TempStr = Format.Split('.');
                // Only the leading zeros after the point are counted, so "#,##0.00" gives 2,
                // "0.0#" gives 1 and "#.###" gives 0.
                if (TempStr.Length == 2 && TempStr[1].Length > 0)
                {
                    string tmpStr = TempStr[1];
                    reserveLength = tmpStr.Length - tmpStr.TrimStart('0').Length;
                }
                else reserveLength = 0;
            }
            // Other formats, such as one that starts with "P", keep the default of 2.
            return reserveLength;
        }
    }
}
