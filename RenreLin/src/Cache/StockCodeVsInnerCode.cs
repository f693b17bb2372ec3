/*
 * Holds one process-wide static dictionary from string keys to Security values, shared by every
 * user of the class.
 */
using System.Collections.Generic;
using LanraVel;

namespace RenreLin.Cache
{
    public class StockCodeVsInnerCode
    {
        public StockCodeVsInnerCode()
        {

        }
        public static Dictionary<string, Security> InnerCode = new Dictionary<string, Security>();

    }
}
