/*
 * Empty serializable base type for company beta result data.
 */
using System;
using SolvaNo.Common;

namespace SolvaNo.Data.Beta
{
    [Serializable]
    public class BetaBaseResultData
    {
        public BetaBaseResultData()
        {
        }
    }
}
