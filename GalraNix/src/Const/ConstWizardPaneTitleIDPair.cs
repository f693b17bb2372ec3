/*
 * Holds a shared lookup from wizard pane titles to control ID strings, filled once by the static
 * constructor before the class is first used.
 */
using System.Collections.Generic;

namespace GalraNix.Const
{
    public class ConstWizardPaneTitleIDPair
    {
        public static Dictionary<string, string> PaneTitleIDPair;
        static ConstWizardPaneTitleIDPair()
        {
            PaneTitleIDPair = new Dictionary<string, string>();
            // Dictionary.Add throws ArgumentException on a repeated key, so every title added here
            // must be distinct or type initialization fails.
            PaneTitleIDPair.Add("样式查找与替换", "");
            PaneTitleIDPair.Add("文档部件", "btnWordBuildingBlocks");
            PaneTitleIDPair.Add("我的模板", "");
            PaneTitleIDPair.Add("公司模板", "");
            PaneTitleIDPair.Add("函数向导", "");
            PaneTitleIDPair.Add("专题向导", "");
            PaneTitleIDPair.Add("财务报表向导", "");
            PaneTitleIDPair.Add("业务组件", "btnBusinessComponent");
            PaneTitleIDPair.Add("金融工程函数", "");
            PaneTitleIDPair.Add("历史行情向导", "");
        }
    }
}
