/*
 * Gives this reply its own type while inheriting everything from ResBlockReportDataPacket; the
 * constructor just chains to the base constructor.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace LorreNor
{
    /// <summary>
    /// 返回板块股票基本资料的结果数据包
    /// </summary>
    public class ResCapitalFlowReportOrgDataPacket : ResBlockReportDataPacket
    {
        public ResCapitalFlowReportOrgDataPacket()
            : base()
        {
        }
    }
    
}
