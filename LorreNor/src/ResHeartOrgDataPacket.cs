/*
 * Decodes a heartbeat reply body as two Int32 values, Date followed by Time, which it stores in
 * properties whose setters are private. DecodingBody returns true whenever both reads succeed.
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
    /// 返回心跳数据包
    /// </summary>
    public class ResHeartOrgDataPacket : OrgDataPacket
    {
        private int _date;
        private int _time;

        public int Date
        {
            get { return _date; }
            private set { _date = value; }
        }


        public int Time
        {
            get { return _time; }
            private set { _time = value; }
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            Date = br.ReadInt32();
            Time = br.ReadInt32();
            return true;
        }
    }
    
}
