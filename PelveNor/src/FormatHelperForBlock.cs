/*
 * Maps a format code string to a DevExpress FormatType through a read-only indexer, so callers
 * write helper["N2"]. Listed number and currency codes give Numeric, listed date and time codes
 * give DateTime, and every other value gives None.
 */
namespace PelveNor
{
    using System;

    public class FormatHelperForBlock
    {
        public DevExpress.Utils.FormatType this[string indexStr]
        {
            get
            {
                DevExpress.Utils.FormatType numeric;
                switch (indexStr)
                {
                    case "N":
                    case "N1":
                    case "N2":
                    case "N3":
                    case "N4":
                    case "C":
                    case "C1":
                        numeric = DevExpress.Utils.FormatType.Numeric;
                        break;

                    case "D":
                    case "D1":
                    case "D2":
                    case "D3":
                    case "D4":
                    case "T":
                    case "T1":
                    case "T2":
                        numeric = DevExpress.Utils.FormatType.DateTime;
                        break;

                    // Matching is exact and case-sensitive, so "N5", "n" or null all land here. A
                    // null string in a switch does not throw.
                    default:
                        numeric = DevExpress.Utils.FormatType.None;
                        break;
                }
                return numeric;
            }
        }
    }
}
