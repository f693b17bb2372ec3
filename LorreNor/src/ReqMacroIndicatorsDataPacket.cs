/*
 * Builds text commands for indicator data rather than binary packets. Each class fills format
 * strings inherited from IndicatorDataPacket and stores the result in Cmd. One class asks for a
 * table's indicators, either a default set or the custom indicator ids stored for a security. The
 * other asks for one indicator's values between two dates.
 */
using System;
using System.Collections.Generic;

namespace LorreNor
{
    /// <summary>
    /// 请求相应表格的指标数据
    /// </summary>
    public class ReqIndicatorsReportDataPacket : IndicatorDataPacket
    {
        /// <summary>
        /// 自定义指标Id列表
        /// </summary>
        public List<string> MacroIds;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqIndicatorsReportDataPacket()
        {
            // The list starts empty, which CreateCommand treats as the default-indicator case.
            MacroIds = new List<string>(1);
        }

        /// <summary>
        /// 计算相应表格的指标数据构造函数
        /// </summary>
        /// <param name="code">个股Code</param>
        /// <param name="requestType">包请求对应表格枚举</param>
        public ReqIndicatorsReportDataPacket(int code, IndicateRequestType requestType)
            : this()
        {
            this.RequestId = requestType;
            // The table key is looked up from the security code through DllImportHelper and goes
            // into the first format slot.
            TableKeyCode = DllImportHelper.GetFieldDataString(code, FieldIndex.nameRowKey);
            HashSet<string> custoMacroIds;
            // MacroIds gets custom ids only when some are stored for this code and table. The list
            // order follows the set's enumeration order.
            if (StockCustIndicatorFileIO.TryGetCustIndicatorIds(code, requestType, out custoMacroIds))
            {
                MacroIds = new List<string>(custoMacroIds);
            }
        }

        /// <summary>
        /// 创建请求指标数据Cmd
        /// </summary>
        /// <returns>请求指标数据包Cmd</returns>
        public override string CreateCommand()
        {
            // Choose the format: with ids "A1" and "B2" the second slot receives "A1,B2" and the
            // request type moves to the third slot.
            if (MacroIds.Count == 0)  //默认指标
            {
                Cmd = string.Format(DefaultIndicatorsReportCmd, TableKeyCode, (int)RequestId);
            }
            else
            {
                Cmd = string.Format(CustomIndicatorsReportCmd, TableKeyCode, string.Join(",", MacroIds.ToArray()), (int)RequestId);
            }
            return Cmd;
        }
    }

    /// <summary>
    /// 指标数据值
    /// </summary>
    public class ReqIndicatorValuesDataPacket : IndicatorDataPacket
    {
        private const string DateFormateStr = "yyyy-MM-dd";

        /// <summary>
        /// 指标代码
        /// </summary>
        public string MacroId;

        /// <summary>
        /// 请求开始时间
        /// </summary>
        public DateTime StartDate;

        /// <summary>
        /// 请求结束时间
        /// </summary>
        public DateTime EndDate;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqIndicatorValuesDataPacket()
        {
            RequestId = IndicateRequestType.IndicatorValuesReport;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="macroId">请求指标Id(大智慧C400021形式)</param>
        public ReqIndicatorValuesDataPacket(string macroId)
            : this()
        {
            MacroId = macroId;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="macroId">请求指标Id(大智慧C400021形式)</param>
        /// <param name="startDate">请求开始时间(传0不生效)</param>
        /// <param name="endDate">请求结束时间(传0不生效)</param>
        public ReqIndicatorValuesDataPacket(string macroId, DateTime startDate, DateTime endDate)
            : this(macroId)
        {
            // Dates left unset keep DateTime's default value, which is still formatted and sent.
            StartDate = startDate;
            EndDate = endDate;
        }

        /// <summary>
        /// 获取指标数据CMD
        /// </summary>
        /// <returns>发送指标请求cmd</returns>
        public override string CreateCommand()
        {
            // Both dates are rendered with the yyyy-MM-dd pattern and fill the second and third
            // slots after the indicator id.
            Cmd = string.Format(IndicatorValuesReportCmd, MacroId, StartDate.ToString(DateFormateStr), EndDate.ToString(DateFormateStr));

            return Cmd;
        }
    }
}
