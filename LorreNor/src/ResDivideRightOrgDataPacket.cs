/*
 * Holds divide-right results as a dictionary from int keys to lists of lists of OneDivideRightBase
 * records. The constructor creates that dictionary empty, and because the setter is private,
 * DivideData is not null after construction. DecodingBody reads nothing from the reader and
 * returns true.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 请求除权除息数据的结果数据包
    /// </summary>
    public class ResDivideRightOrgDataPacket : OrgDataPacket
    {
        private Dictionary<int, List<List<OneDivideRightBase>>> _divideData;

        /// <summary>
        /// 请求的除权除息数据
        /// </summary>
        public Dictionary<int, List<List<OneDivideRightBase>>> DivideData
        {
            get { return _divideData; }
            private set { _divideData = value; }
        }

        public ResDivideRightOrgDataPacket()
        {
            DivideData = new Dictionary<int, List<List<OneDivideRightBase>>>();
        }

        protected override bool DecodingBody(BinaryReader br)
        {
            return true;
        }
    }
    
}
