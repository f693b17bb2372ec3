/*
 * Delegate signatures for passing behaviour around: appending DetailBindingType lists under a
 * DevExpress tree node, combining two nullable doubles, shifting a date, and supplying or updating
 * MacroIndicator lists. Others transform date-string value pairs, apply a BaseFormula to a
 * MacroIndicatorValue, transform a double sequence using two parameters, and build a TimeDuration
 * from a date and an end number.
 */
namespace ZalroVo.Model.Delegates
{
    using ZalroVo.Entity;
    using ZalroVo.Model.Entity.Formula;
    using ZalroVo.Model.Enum;
    using System;
    using System.Collections.Generic;

    public delegate void FuncAppendNodes(List<DetailBindingType> bindingTypes, DevExpress.XtraTreeList.Nodes.TreeListNode node);

    public delegate void FuncBindTempleteIndicators(List<MacroIndicator> data);

    public delegate double? FuncCalculateTwoNum(double? x, double? y);

    public delegate DateTime FuncGetNewDateFromOld(DateTime curr);

    public delegate List<MacroIndicator> FuncGetSelectIndicatorsFromTree();

    public delegate List<KeyValuePair<DateTime, string>> FuncOperateIndicatorValues(List<KeyValuePair<DateTime, string>> indicatorValues);

    public delegate MacroIndicatorValue FuncRunFormula(MacroIndicatorValue originalValue, BaseFormula parameters);

    public delegate List<MacroIndicator> FuncUpdateIndicatorInfo(List<MacroIndicator> olderIndicators, MacroDataType type);

    public delegate IEnumerable<double?> StandardFunc(IEnumerable<double?> list, double a, double b);

    public delegate TimeDuration TimeDurationFunc(DateTime date, int endNo);
}
