/*
 * Returns a parameter form ready for display for a given parameter. Type "118" gets a
 * ReportDateParaFrm initialised with that parameter; any other type returns null, which callers
 * must handle.
 */
using LanraVel;
using GaldaLix.ComponentUI.UserControls;
using GalraNix.Helper;
using GalraNix.Entity;

namespace GaldaLix.OfficeData
{
    /// <summary>
    /// 获取特殊的引用标签窗体
    /// </summary>
    public class ParameterFormSize
    {
        /// <summary>
        /// 获取引用标签窗体
        /// </summary>
        public static LordeRex.ParameterForm.BaseUserControl GetFrmWithSize(ObjectParamter parameterType)
        {
            switch (parameterType.Type)
            {
                case "118":
                    {
                        LordeRex.ParameterForm.ReportDateParaFrm reportdateFrm = new LordeRex.ParameterForm.ReportDateParaFrm();
                        reportdateFrm.InitializeData(parameterType);
                        return reportdateFrm;
                    }
                default: return null;
            }
        }
    }
}
