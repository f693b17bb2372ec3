/*
 * Two overloads: one DataRow tagged with a MacroDataType, or a list of rows, each with a
 * hasNoExtracted flag.
 */
namespace ZalroVo.Model.Entity
{
    using ZalroVo.Model.Enum;
    using System.Collections.Generic;
    using System.Data;

    public interface ILocateToWantedNode
    {
        void LocateNodeGetIndicatorData(MacroDataType type, DataRow row, bool hasNoExtracted);
        void LocateNodeGetIndicatorData(List<DataRow> rows, bool hasNoExtracted);
    }
}
