/*
 * Fix hands back the DateTime it receives, unchanged on every path through its try and catch.
 */
using System;

namespace BrisaTia.Utils
{
    public class TradingDate
    {
        public static DateTime Fix(DateTime dt)
        {
            var df = dt;
            try
            {
                return df;
            }
            catch (Exception)
            {
                return df;
            }
        }
    }
}
