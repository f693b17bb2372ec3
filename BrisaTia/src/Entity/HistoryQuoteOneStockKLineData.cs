/*
 * Pairs a code with a list of per-day records; both properties are plain get/set with no defaults,
 * so OneDayDataList stays null until assigned.
 */
using System.Collections.Generic;

namespace BrisaTia.Entity
{
    public class HistoryQuoteOneStockKLineData
    {
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        private List<HistoryQuoteOneDayData> oneDayDataList;
        public List<HistoryQuoteOneDayData> OneDayDataList
        {
            get { return oneDayDataList; }
            set { oneDayDataList = value; }
        }
        
    }
}
