/*
 * Describes how one report column is captioned, formatted and coloured, with every value loaded as
 * a string from a memento. The export format is normalised as it is set, so a blank or "None"
 * value becomes null. That lets callers test for null alone when deciding whether a column has its
 * own export format.
 */
using System;
using System.Text;

namespace LorreNor
{
    /// <summary>
    /// One entry of the per-market column table that ReportColumnFormatCollection builds; Name is
    /// the key the collection stores it under.
    /// </summary>
    public class ReportColumnFormat : PersistableObject
    {
        #region Members and Accessors
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _caption;
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        private string _format;
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        private string _exportFormat;
        public string ExportFormat
        {
            get { return _exportFormat; }
            // Normalises "no export format" to null so callers need only a single null check.
            set 
            {
                // The check for "None" is case-sensitive, so "none" is kept as a literal format.
                if (string.IsNullOrEmpty(value) || value.Equals("None"))
                {
                    _exportFormat = null;
                }
                else
                {
                    _exportFormat = value;
                }
                 
            }
        }

        private string _suffix;
        public string Suffix
        {
            get { return _suffix; }
            set { _suffix = value; }
        }

        private string _compareTo;
        public string CompareTo
        {
            get { return _compareTo; }
            set { _compareTo = value; }
        }

        /// <summary>
        /// The four colour strings and CompareTo are stored exactly as read, and nothing in this
        /// class interprets them.
        /// </summary>
        private string _defColor;
        public string DefColor
        {
            get { return _defColor; }
            set { _defColor = value; }
        }

        private string _gtColor;
        public string GtColor
        {
            get { return _gtColor; }
            set { _gtColor = value; }
        }

        private string _ltColor;
        public string LtColor
        {
            get { return _ltColor; }
            set { _ltColor = value; }
        }

        private string _eqColor;
        public string EqColor
        {
            get { return _eqColor; }
            set { _eqColor = value; }
        }

        #endregion

        #region PersistableObject members

        public override void SaveState(IMemento memento)
        {
        }

        public override void LoadState(IMemento memento)
        {
            // Each property is read from the memento key that has the same name.
            Name = memento.GetString("Name");
            Caption = memento.GetString("Caption");
            Format = memento.GetString("Format");
            // The fallback to Format applies only when the key is absent (null). For example, with
            // no ExportFormat key and Format "N2", ExportFormat becomes "N2". With ExportFormat
            // "None", or an empty string, the ?? keeps that value and the setter then turns it
            // into null.
            ExportFormat = memento.GetString("ExportFormat")??Format;
            Suffix = memento.GetString("Suffix");
            CompareTo = memento.GetString("CompareTo");
            DefColor = memento.GetString("DefColor");
            GtColor = memento.GetString("GtColor");
            LtColor = memento.GetString("LtColor");
            EqColor = memento.GetString("EqColor");
        }

        #endregion

    }
}
