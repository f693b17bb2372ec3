namespace LordeRex.ParameterForm
{
    /// <summary>
    /// uc_DropDownList模板
    /// </summary>
    public partial class MathMethodParamUC : BaseUserControl
    {      
    }
}
