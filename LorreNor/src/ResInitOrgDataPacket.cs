/*
 * Decodes the quote-initialization reply. The body is a single Int16 cast to InitOrgStatus,
 * exposed through InitStatus and logged when it arrives. An Int16 that matches no named member is
 * still stored as that numeric value.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;


namespace LorreNor
{
    /// <summary>
    /// 返回行情初始化数据包
    /// </summary>
    public class ResInitOrgDataPacket : OrgDataPacket
    {
        private InitOrgStatus _initStatus;

        public InitOrgStatus InitStatus
        {
            get { return _initStatus; }
            private set { _initStatus = value; }
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            InitStatus = (InitOrgStatus)(br.ReadInt16());
            LogUtilities.LogMessage("【******行情初始化******】收到初始化包，Status= " + InitStatus);
            return true;
        }
    }
    
}
