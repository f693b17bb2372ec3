using System.Collections.Generic;
using EmSocketClient;
using TalreRo.BaseControls;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.SpecialCommon
{
    /// <summary>
    /// 专题统计查询 (Excel special statistics): one page of a data source, answered to the page handler (PagingData)
    /// when one is given, else the whole request to the query handler (ResultData), in the background.
    /// </summary>
    public static class QueryHelper
    {
        public static void QueryPageData(string dataSource, List<FilterMode> filters, string[] fields,
            Dictionary<GROUPTYPE, string> groups, Dictionary<string, bool> orderby, bool isGroup, string statisticsEngName,
            DelegateMgr.SendBackHandle pageHandle, IForm form, int first, int max, DelegateMgr.QueryHandle queryHandle)
        {
            if (pageHandle != null)
                DataHelper.QueryPageData(dataSource, filters, fields, groups, orderby, isGroup, statisticsEngName, pageHandle, form, first, max, null);
            else
                DataHelper.QueryData(dataSource, filters, fields, orderby, null, isGroup, statisticsEngName, queryHandle, form);
        }
    }
}
