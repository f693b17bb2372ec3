/*
 * Process-wide shared lookup from a string key to its Security entry.
 */
using System.Collections.Generic;
using LanraVel;

namespace RenreLin.Cache
{
    public class StockCodeVsInnerCode
    {
        public static Dictionary<string, Security> InnerCode = new Dictionary<string, Security>();
    }
}
