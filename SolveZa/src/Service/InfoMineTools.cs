/*
 * Opens an information item in the web content panel. For company reports and latest notices,
 * including their raw type codes -3 and -2, and for rating items, the whole list is converted to
 * display form and serialized to JSON. That JSON is stored through DataCenterCore.SaveString, and
 * the returned integer key is appended to the item's Url as a memoryKey query parameter. Any other
 * news type opens its Url unchanged.
 */
using System.Collections.Generic;
using LorreNor;
using LanraVel;

namespace SolveZa.Service
{
    class InfoMineTools
    {
        public static void ShowNewsWebContent(OneInfoMineOrgDataRec infoMine, List<OneInfoMineOrgDataRec> infoMineSet)
        {
            if (infoMine.InfoType == InfoMineOrg.CompanyReport || (int)infoMine.InfoType == -3)
            {
                string jsonString = JSONHelper.SerializeObject(ReportOrgConvert.ConvertToShow(infoMineSet));
                int Key = DalsaVexDataCore.DataCenterCore.CreateInstance().SaveString(jsonString);
                // The key is joined with "&", so the Url is expected to carry a query string
                // already.
                InfoPanelUtility.ShowWebContent(infoMine.Title, infoMine.Url + "&memoryKey=" + Key);
            }
            else if (infoMine.InfoType == InfoMineOrg.LatestNotice || (int)infoMine.InfoType == -2)
            {
                string jsonString = JSONHelper.SerializeObject(NoticeOrgConvert.ConvertToShow(infoMineSet));
                int Key = DalsaVexDataCore.DataCenterCore.CreateInstance().SaveString(jsonString);
                InfoPanelUtility.ShowWebContent(infoMine.Title, infoMine.Url + "&memoryKey=" + Key);
            }
            else
            {
                InfoPanelUtility.ShowWebContent(infoMine.Title, infoMine.Url);
            }
        }

        /// <summary>
        /// Rating items always take the stored-list path, with the list converted by
        /// ReportOrgConvert.ConvertInfoRateToShow.
        /// </summary>
        public static void ShowReportContent(OneInfoRateOrgItem infoMine, List<OneInfoRateOrgItem> infoMineSet)
        {
            string jsonString = JSONHelper.SerializeObject(ReportOrgConvert.ConvertInfoRateToShow(infoMineSet));
            int Key = DalsaVexDataCore.DataCenterCore.CreateInstance().SaveString(jsonString);
            InfoPanelUtility.ShowWebContent(infoMine.Title, infoMine.Url + "&memoryKey=" + Key);
        }
    }
}
