// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Globalization;

namespace DevExpress.Utils
{
    /// <summary>Display/edit format of a value: FormatType picks how FormatString is applied.</summary>
    public class FormatInfo
    {
        public FormatInfo() { FormatString = string.Empty; }
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public IFormatProvider Format { get; set; }
        public bool IsEmpty { get { return FormatType == FormatType.None && string.IsNullOrEmpty(FormatString); } }

        public void Assign(FormatInfo source)
        {
            if (source == null) return;
            FormatType = source.FormatType; FormatString = source.FormatString; Format = source.Format;
        }

        public void Reset() { FormatType = FormatType.None; FormatString = string.Empty; Format = null; }

        /// <summary>The text of a value: "{0:N2}"-style or plain "N2"-style format strings both work.</summary>
        public virtual string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString))
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (FormatType == FormatType.Numeric && value is string)
            {
                decimal d;
                if (decimal.TryParse((string)value, NumberStyles.Any, CultureInfo.CurrentCulture, out d)) value = d;
            }
            if (FormatType == FormatType.DateTime && value is string)
            {
                DateTime t;
                if (DateTime.TryParse((string)value, out t)) value = t;
            }
            try
            {
                if (FormatString.Contains("{0")) return string.Format(Format ?? CultureInfo.CurrentCulture, FormatString, value);
                var f = value as IFormattable;
                return f != null ? f.ToString(FormatString, Format ?? CultureInfo.CurrentCulture) : value.ToString();
            }
            catch (FormatException) { return Convert.ToString(value, CultureInfo.CurrentCulture); }
        }
    }
}
