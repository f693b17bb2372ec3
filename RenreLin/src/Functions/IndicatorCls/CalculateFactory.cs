using LordeRex;
using LordeRex.Entity;
using RenreLin.Utils;
using GaldaLix.OfficeTemplate;
using GalraNix.Entity;
using GalraNix.Enumerate;
using GalraNix.Helper;
using Microsoft.Office.Interop.Excel;

namespace RenreLin.Functions.IndicatorCls
{
    /// <summary>
    /// Computes a value from an indicator expression string.
    /// </summary>
#if DUPLICATE_OF_010 // ICalculator is built from 010's ICalculator.cs
    interface ICalculator
    {
        object GetValue(string IndicatorExpress);
    }
#endif

    /// <summary>
    /// Ways to estimate EPS or BPS: consensus, historical, or user-defined.
    /// </summary>
    public enum em_PS_YCFS
    {
        EPS一致性预期,
        EPS历史值,
        EPS自定义值,
        BPS综合值,
        BPS历史值,
        BPS自定义值
    }

    public enum em_Type
    {
        PEBands,
        PBBands
    }

}
