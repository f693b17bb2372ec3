/*
 * Declares the shared enums for formats, output layout, periods, rights adjustment and market
 * type, plus a completion event delegate.
 */
using System;

namespace BraraTo.Data
{
    public enum DateFormat { YYYY_MM_DD, YYYYMMDD };
    public enum OutputType { StockOneByOne, Order, ItemTime, TimeItem };
    public enum NullFormat { None, Zero, NA, Blank };
    public enum FileType { EXCEL, DBF, CSV };
    public enum CalculatePeriod { Day=1, Week, Month, Year }
    /// <summary>
    /// None is 1, so a default ComplexRightType value of 0 matches no named member.
    /// </summary>
    public enum ComplexRightType { None = 1, After, Before }
    public enum ComplexRightBase { MarketInDay = 0, FirstDaySection }
  
}

namespace BraraTo.Common
{
    // Delegate declaration.
    public delegate void DoneEventHandler(object sender, EventArgs e);
    public enum MarketType {Stock = 0, Fund , Index}
 }
