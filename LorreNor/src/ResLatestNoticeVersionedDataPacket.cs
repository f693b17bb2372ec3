/*
 * Sets up the base decoder for latest-notice records under the notice URL prefix, with no extra
 * fields.
 */
namespace LorreNor
{
    public class ResLatestNoticeVersionedDataPacket : ResVersionedInfoDataPacket
    {
        public ResLatestNoticeVersionedDataPacket()
            : base()
        {
            InfoType = InfoMineOrg.LatestNotice;
            UrlHeader = NoticeUrlHead;
        }
    }
}
