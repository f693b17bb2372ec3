/*
 * Shared base for indicator request and response packets. It holds three text command templates
 * with composite-format placeholders, plus the key, command text and request id that subclasses
 * use. Its decode and command methods return false or an empty string until a subclass overrides
 * them.
 */
using System;
using System.Data;
using System.IO;

namespace LorreNor
{
    public class IndicatorDataPacket : DataPacket
    {
        /// <summary>
        /// 默认的指标报表cmd命令
        /// </summary>
        public static readonly string DefaultIndicatorsReportCmd = "$-edbrpt\r\n" + "$stockrise(name={0}|reporttype={1})\r\n";
        /// <summary>
        /// 自定义的指标报表cmd命令
        /// </summary>
        public static readonly string CustomIndicatorsReportCmd = "$-edbrpt\r\n" + "$stockrise(name={0}|MACROIDS={1}|reporttype={2})\r\n";
        /// <summary>
        /// 指标值cmd命令
        /// </summary>
        public static readonly string IndicatorValuesReportCmd = "$-edb\r\n" + "$indicate(name={0}|startDate={1}|enddate={2})\r\n";


        public string TableKeyCode;
        /// <summary>
        /// 请求Cmd命令
        /// </summary>
        public string Cmd;
        /// <summary>
        /// Set this before calling Decoding(DataTable), because the response subclasses switch on
        /// it to choose which parser runs.
        /// </summary>
        public IndicateRequestType RequestId;

        public override bool Decoding(BinaryReader br)
        {
            return false;
        }

        public virtual bool Decoding(DataTable dt)
        {
            return false;
        }
        
        public virtual string CreateCommand()
        {
            return String.Empty;
        }

    }
}
