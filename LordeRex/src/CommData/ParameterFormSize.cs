using LanraVel;
using LordeRex.ParameterForm;

namespace LordeRex.CommData
{
    /// <summary>
    /// 参数的编辑控件（按参数类型选取，大小按内容定）
    /// </summary>
    public class ParameterFormSize
    {
        /// <summary>
        /// 参数的编辑控件；隐藏的参数没有编辑控件，为null
        /// </summary>
        public static BaseUserControl GetFrmWithSize(ObjectParamter parameterType)
        {
            if (parameterType == null || parameterType.IsHide)
            {
                return null;
            }
            return FrmDataParamUC.CreateEditor(parameterType);
        }
    }
}
