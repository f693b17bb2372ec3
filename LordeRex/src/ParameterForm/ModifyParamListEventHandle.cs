using System.Collections.Generic;

namespace LordeRex.ParameterForm
{
    /// <summary>
    /// 参数设置窗口应用/确定时传出修改后的各指标参数
    /// </summary>
    public delegate void ModifyParamListEventHandle(List<ParamSettingItem> items);
}
