/*
 * Turns a security code into the relative Url of its statistics analysis data file; Code can only
 * be set, not read.
 */
using System;
using CyriTo;

namespace LorreNor
{
    public class ReqStatisticsAnalysisDataPacket:RealTimeDataPacket
    {
        private int _code;
        public string Url;

        public int Code
        {
          set
            {
                _code = value;
               try
             {
                 var shordCode = DllImportHelper.GetFieldDataString(_code, FieldIndex.SHORTCODE);
                 string[] shordCodes = shordCode.Split('.');
                  // A short code "ABC.XY" gives "xy/ABC.dat". A short code without a dot throws on
                  // the index; the exception is caught and logged, and Url keeps its earlier
                  // value.
                  Url = string.Format("{0}/{1}.dat", shordCodes[1].ToLower(), shordCodes[0]);
             }
               catch (Exception ex)
               {
                   LogUtilities.LogMessage("统计分析code转url发生错误"+ ex.Message);
               }
            }
        }
        public ReqStatisticsAnalysisDataPacket()
        {
            RequestType = FuncTypeRealTime.StatisticsAnalysis;
        }

    }
}
