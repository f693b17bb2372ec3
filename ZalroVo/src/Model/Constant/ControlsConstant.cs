/*
 * Holds one static map from indicator-tree column field names to the Chinese captions shown for
 * those columns. The static constructor fills it once with eight entries, which matches the
 * initial capacity of 8, before the class is first used.
 */
using System.Collections.Generic;

namespace ZalroVo.Model.Constant
{
    public class ControlsConstant
    {
        public static readonly Dictionary<string, string> DicIndicatorTreeColumnsSetting = new Dictionary<string, string>(8);
        
        static ControlsConstant()
        {
            //通过去掉父id的指标关系关联到所以指标树的列不需要显示指标的父ID。
            DicIndicatorTreeColumnsSetting["Name"] = "指标名称";
            DicIndicatorTreeColumnsSetting["MacroID"] = "指标ID";
            DicIndicatorTreeColumnsSetting["UpdateFrequency"] = "频率";
            DicIndicatorTreeColumnsSetting["Unit"] = "单位";
            DicIndicatorTreeColumnsSetting["StartDate"] = "起始时间";
            DicIndicatorTreeColumnsSetting["EndDate"] = "结束时间";
            DicIndicatorTreeColumnsSetting["DataSource"] = "来源";
            DicIndicatorTreeColumnsSetting["Region"] = "国家/地区";
        }
    }
}
