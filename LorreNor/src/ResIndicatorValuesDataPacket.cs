/*
 * Response packet for indicator value series. It holds a dictionary from a string key to an
 * int-keyed SortedList of double values. The macroId constructor stores its argument as
 * TableKeyCode, and both constructors start with an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace LorreNor
{
    /// <summary>
    /// 响应指标值
    /// </summary>
    public class ResIndicatorValuesDataPacket : IndicatorDataPacket
    {
        /// <summary>
        /// SortedList keeps each inner series ordered by its int key, ascending.
        /// </summary>
        public Dictionary<string, SortedList<int, double>> DicIndicatorValues;

        public ResIndicatorValuesDataPacket()
        {
            this.DicIndicatorValues = new Dictionary<string, SortedList<int, double>>();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="macroId"></param>
        public ResIndicatorValuesDataPacket(string macroId)
            : this()
        {
            this.TableKeyCode = macroId;
        }


        #region Dataset Decode
        /// <summary>
        /// Only IndicatorValuesReport replaces DicIndicatorValues with the parsed table. The left
        /// and right report ids, and any other id, leave the dictionary as it was and return true.
        /// </summary>
        public override bool Decoding(DataTable dt)
        {
            switch (this.RequestId)
            {
                case IndicateRequestType.IndicatorValuesReport:
                    this.DicIndicatorValues = this.GetIndicatorValues(dt);
                    break;
                case IndicateRequestType.LeftIndicatorsReport:
                    // 不作处理
                    break;
                case IndicateRequestType.RightIndicatorsReport:
                    // 不作处理
                    break;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private Dictionary<string, SortedList<int, double>> GetIndicatorValues(DataTable dt)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

    }
}
