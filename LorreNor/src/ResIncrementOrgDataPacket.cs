/*
 * Declares a packet that carries IsAll, a byte DataCount and an int Version as public fields; it
 * overrides no decoding, and its constructor only calls the base.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace LorreNor
{
    public class ResIncrementOrgDataPacket : OrgDataPacket
    {
        public bool IsAll;

        public byte DataCount;

        public int Version;

        public ResIncrementOrgDataPacket()
            : base()
        {
            
        }
        
    }
    
}
