// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// The input mask of a text editor. Numeric masks accept only numbers (EditMask like "n2", "d", "f0", "#0.00"),
    /// RegEx/Regular masks a text matching EditMask, DateTime masks a date.
    /// </summary>
    public class MaskProperties
    {
        public MaskProperties() { EditMask = string.Empty; PlaceHolder = '_'; SaveLiteral = true; ShowPlaceHolders = true; BeepOnError = false; IgnoreMaskBlank = true; }

        public event EventHandler Changed;
        MaskType maskType; string editMask;
        public MaskType MaskType { get { return maskType; } set { maskType = value; OnChanged(); } }
        public string EditMask { get { return editMask; } set { editMask = value ?? string.Empty; OnChanged(); } }
        public bool UseMaskAsDisplayFormat { get; set; }
        public AutoCompleteType AutoComplete { get; set; }
        public bool BeepOnError { get; set; }
        public bool IgnoreMaskBlank { get; set; }
        public bool SaveLiteral { get; set; }
        public bool ShowPlaceHolders { get; set; }
        public char PlaceHolder { get; set; }
        public CultureInfo Culture { get; set; }

        void OnChanged() { var h = Changed; if (h != null) h(this, EventArgs.Empty); }

        public void Assign(MaskProperties source)
        {
            if (source == null) return;
            maskType = source.maskType; editMask = source.editMask; UseMaskAsDisplayFormat = source.UseMaskAsDisplayFormat;
            AutoComplete = source.AutoComplete; BeepOnError = source.BeepOnError; IgnoreMaskBlank = source.IgnoreMaskBlank;
            SaveLiteral = source.SaveLiteral; ShowPlaceHolders = source.ShowPlaceHolders; PlaceHolder = source.PlaceHolder; Culture = source.Culture;
            OnChanged();
        }

        /// <summary>Number of decimals a numeric mask allows (-1 = any).</summary>
        public int NumericDecimals
        {
            get
            {
                string m = (EditMask ?? string.Empty).Trim();
                if (m.Length == 0) return -1;
                var std = Regex.Match(m, @"^[nNfFcCpP](\d*)$");
                if (std.Success) return std.Groups[1].Value.Length == 0 ? 2 : int.Parse(std.Groups[1].Value);
                if (Regex.IsMatch(m, @"^[dD]\d*$")) return 0;
                int dot = m.IndexOf('.');
                if (dot < 0) return 0;
                int n = 0; for (int i = dot + 1; i < m.Length && (m[i] == '0' || m[i] == '#'); i++) n++;
                return n;
            }
        }

        /// <summary>Whether a partly typed text can still become valid input of this mask.</summary>
        public bool IsAcceptablePartial(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            switch (MaskType)
            {
                case MaskType.Numeric:
                    {
                        int dec = NumericDecimals;
                        string pattern = dec == 0 ? @"^-?\d*$" : dec < 0 ? @"^-?\d*\.?\d*$" : @"^-?\d*\.?\d{0," + dec + "}$";
                        return Regex.IsMatch(text.Replace(",", string.Empty), pattern);
                    }
                default:
                    return true;
            }
        }

        /// <summary>Whether a finished text is valid input of this mask.</summary>
        public bool IsValid(string text)
        {
            if (string.IsNullOrEmpty(text)) return true;
            switch (MaskType)
            {
                case MaskType.Numeric:
                    decimal d; return decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out d);
                case MaskType.DateTime:
                case MaskType.DateTimeAdvancingCaret:
                    DateTime t; return DateTime.TryParseExact(text, EditMask, CultureInfo.CurrentCulture, DateTimeStyles.None, out t) || DateTime.TryParse(text, out t);
                case MaskType.RegEx:
                case MaskType.Regular:
                    if (string.IsNullOrEmpty(EditMask)) return true;
                    try { return Regex.IsMatch(text, "^(?:" + EditMask + ")$"); } catch (ArgumentException) { return true; }
                default:
                    return true;
            }
        }

        /// <summary>The edit value of a valid text: a decimal for numeric masks, a DateTime for date masks, else the text.</summary>
        public object Parse(string text)
        {
            if (string.IsNullOrEmpty(text)) return MaskType == MaskType.Numeric || MaskType == MaskType.DateTime ? null : text;
            if (MaskType == MaskType.Numeric)
            {
                decimal d; if (decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out d)) return d;
            }
            if (MaskType == MaskType.DateTime || MaskType == MaskType.DateTimeAdvancingCaret)
            {
                DateTime t;
                if (DateTime.TryParseExact(text, EditMask, CultureInfo.CurrentCulture, DateTimeStyles.None, out t) || DateTime.TryParse(text, out t)) return t;
            }
            return text;
        }

        /// <summary>The text of a value under the mask's format (numeric and date masks name a .NET format).</summary>
        public string Format(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            var f = value as IFormattable;
            if (f != null && !string.IsNullOrEmpty(EditMask) && (MaskType == MaskType.Numeric || MaskType == MaskType.DateTime || MaskType == MaskType.DateTimeAdvancingCaret))
            {
                try { return f.ToString(EditMask, CultureInfo.CurrentCulture); } catch (FormatException) { }
            }
            return value.ToString();
        }
    }
}
