/*
 * Maps ribbon control IDs to two-entry string lists: a Chinese caption at index 0 and a fully
 * qualified user control type name at index 1, or an empty string where no type is given. The
 * static constructor fills the table once, and the ToggleButtonDics getter only calls the
 * initializer again if the field is still null, so all callers read one shared dictionary.
 */
#region

using System.Collections.Generic;

#endregion

namespace TalvaTix
{
    internal class RibbonIDEnum
    {
        private static Dictionary<string, List<string>> _ToggleButtonDics;

        internal static Dictionary<string, List<string>> ToggleButtonDics
        {
            get
            {
                // The static constructor has already filled the field before this getter can run,
                // so this branch is normally not taken.
                if (_ToggleButtonDics == null)
                {
                    InitializeToggleIDs();
                }
                return _ToggleButtonDics;
            }
        }


        static RibbonIDEnum()
        {
            InitializeToggleIDs();
        }


        /// <summary>
        /// 初始化切换按钮的ID
        /// </summary>
        private static void InitializeToggleIDs()
        {
            // The Add calls below throw ArgumentException on any key already present, so this
            // method can fill a given dictionary only once.
            if (_ToggleButtonDics == null)
            {
                _ToggleButtonDics = new Dictionary<string, List<string>>();
            }
            // Each list follows the same shape: caption first, then the type name string.
            List<string> lst = new List<string>();
            lst.Add("函数向导");
            lst.Add("RenreLin.UI.UserControls.EMCWizard");
            List<string> lstHQ = new List<string>();
            lstHQ.Add("历史行情");
            lstHQ.Add("RenreLin.UI.UserControls.HistoryQuoteWizard");
            List<string> lstRTQ = new List<string>();
            lstRTQ.Add("实时行情");
            lstRTQ.Add("RenreLin.UI.UserControls.RealtimeQuoteStockWizard");
            List<string> lstFC = new List<string>();
            lstFC.Add("行情图");
            // The quote chart entry carries no type name, only its caption.
            lstFC.Add("");
            List<string> lstFR = new List<string>();
            lstFR.Add("财务报表");
            lstFR.Add("RenreLin.UI.UserControls.FinanceReportWizard");
            List<string> lstRS = new List<string>();
            lstRS.Add("自助报表");
            lstRS.Add("RenreLin.UI.UserControls.ReportSelf");
            List<string> lstCI = new List<string>();
            lstCI.Add("插入代码");
            // Insert code likewise has an empty type name.
            lstCI.Add("");
            List<string> lstFW = new List<string>();
            lstFW.Add("金融工具箱");
            lstFW.Add("RenreLin.UI.UserControls.FunctionsWizard");
            // All six statistics lists share SpecialStatisticWizard, so a consumer can tell them
            // apart only by the button key or the caption at index 0.
            List<string> lstStkS = new List<string>();
            lstStkS.Add("股票专题统计");
            lstStkS.Add("RenreLin.UI.UserControls.SpecialStatisticWizard");
            List<string> lstFundS = new List<string>();
            lstFundS.Add("基金专题统计");
            lstFundS.Add("RenreLin.UI.UserControls.SpecialStatisticWizard");
            List<string> lstBondS = new List<string>();
            lstBondS.Add("债券专题统计");
            lstBondS.Add("RenreLin.UI.UserControls.SpecialStatisticWizard");
            List<string> lstIndS = new List<string>();
            lstIndS.Add("行业专题统计");
            lstIndS.Add("RenreLin.UI.UserControls.SpecialStatisticWizard");
            List<string> lstMacroS = new List<string>();
            lstMacroS.Add("宏观专题统计");
            lstMacroS.Add("RenreLin.UI.UserControls.SpecialStatisticWizard");
            List<string> lstcommodityS = new List<string>();
            lstcommodityS.Add("商品专题统计");
            lstcommodityS.Add("RenreLin.UI.UserControls.SpecialStatisticWizard");
            // Keys are ribbon control IDs and must match them exactly, including casing such as
            // btnindustrySpecialStatistics and the sbInsertCode__btn form.
            _ToggleButtonDics.Add("btnOpenLeft", lst);
            _ToggleButtonDics.Add("btnHQWizard", lstHQ);
            _ToggleButtonDics.Add("btnRealtimeStock", lstRTQ);
            _ToggleButtonDics.Add("btnQuoteChart", lstFC);
            _ToggleButtonDics.Add("btnFinanceReport", lstFR);
            _ToggleButtonDics.Add("btnReportSelf", lstRS);
            _ToggleButtonDics.Add("sbInsertCode__btn", lstCI);
            _ToggleButtonDics.Add("btnFinFunctionWizard", lstFW);
            _ToggleButtonDics.Add("btnStockSpecialStatistics", lstStkS);
            _ToggleButtonDics.Add("btnFundSpecialStatistics", lstFundS);
            _ToggleButtonDics.Add("btnBondSpecialStatistics", lstBondS);
            _ToggleButtonDics.Add("btnindustrySpecialStatistics", lstIndS);
            _ToggleButtonDics.Add("btnmacroSpecialStatistics", lstMacroS);
            // After this line the dictionary holds fourteen entries, one per button.
            _ToggleButtonDics.Add("btncommoditySpecialStatistics", lstcommodityS);
        }
    }
}
