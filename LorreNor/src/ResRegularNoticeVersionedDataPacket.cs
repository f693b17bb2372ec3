/*
 * Sets up the base decoder for regular-notice records under the notice URL prefix, reading only
 * the base fields.
 */
namespace LorreNor
{
    public class ResRegularNoticeVersionedDataPacket : ResVersionedInfoDataPacket
    {
        public ResRegularNoticeVersionedDataPacket()
            : base()
        {
            InfoType = InfoMineOrg.RegularNotice;
            UrlHeader = NoticeUrlHead;
        }
    }
}
