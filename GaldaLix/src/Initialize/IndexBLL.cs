/*
 * Returns index quotes for the given codes and date range from IndexDao, always reading the
 * "ISPE_ZSHQXLRI" source.
 */
using System;
using BrisaTia.Dao;
using System.Data;

namespace GaldaLix.Initialize
{
    public class IndexBLL
    {
        public static DataSet GetIndexQuote(string[] Array_IndexCode,
           DateTime StartDate, DateTime EndDate,string SourceName)
        {
            return IndexDao.GetIndexQuote(Array_IndexCode, StartDate, EndDate, "ISPE_ZSHQXLRI");
        }
    }
}
