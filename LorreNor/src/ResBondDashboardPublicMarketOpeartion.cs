/*
 * Decodes a bond public-market-operation reply from a BinaryReader into BondPublicOpeartionList.
 * DecodingBody reads a fixed header, a record count and a list of Int16 field indexes. For each
 * record it reads an Int64 code and hands the reader to GetPerItem, which reads one item and
 * formats its date through GetFormatDate. Everything is read sequentially, so the order of the
 * reads is the wire layout.
 */
using CyriTo;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using System.Net.Sockets;
using LanraVel;

namespace LorreNor
{
    /// <summary>
    /// 债券基本面资料-公开市场操作
    /// </summary>
    public class ResBondDashboardPublicMarketOpeartion : OrgDataPacket
    {
        /// <summary>
        /// Backing field for PacketStatus, set from the third value of each decoded body header.
        /// </summary>
        private byte _packetStatus;

        /// <summary>
        /// 消息回执状态，用于分包返回
        /// 200：正常	300：参数错误	400：请求的全部信息不存在		740 已被替换
        /// </summary>
        public byte PacketStatus
        {
            get { return _packetStatus; }
            protected set { _packetStatus = value; }
        }

        /// <summary>
        /// 公开市场操作列表
        /// </summary>
        public List<BondPublicOpeartionItem> BondPublicOpeartionList;

        protected override bool DecodingBody(BinaryReader br)
        {
            DateTime dateTime1 = DateTime.Now;

            //单个请求的错误描述
            byte _description = br.ReadByte();
            // The header is read strictly in this order: a description byte, an Int32, then the
            // status byte. Reordering these reads shifts every later read.
            int _CRCode = br.ReadInt32();
            PacketStatus = br.ReadByte();

            int count = br.ReadInt32();

            BondPublicOpeartionList = new List<BondPublicOpeartionItem>(count);

            byte fieldCount = br.ReadByte();

            List<ReqFieldIndexOrg> needFieldsIndex = new List<ReqFieldIndexOrg>(fieldCount);

            // The field index list is read in full so that the reader is positioned at the first
            // record.
            for (int i = 0; i < fieldCount; i++)
            {
                needFieldsIndex.Add((ReqFieldIndexOrg)br.ReadInt16());
            }

            for (int i = 0; i < count; i++)
            {
                long code = br.ReadInt64();

                // A failing item is logged and the loop moves on to the next code, so the
                // exception never leaves this method.
                try
                {
                    BondPublicOpeartionItem data = GetPerItem(br);

                    BondPublicOpeartionList.Add(data);
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage("ReadFieldIndex error :" + ex.Message);
                }

            }

            needFieldsIndex.Clear();
            needFieldsIndex = null;

            return true;
        }

        /// <summary>
        /// 解包单条公开市场操作数据
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        private BondPublicOpeartionItem GetPerItem(BinaryReader br)
        {
            BondPublicOpeartionItem item = new BondPublicOpeartionItem();

            int date = br.ReadInt32();
            item.BondDate = GetFormatDate(date);

            item.CouponRate = br.ReadSingle().ToString();
            item.IssueVol = br.ReadSingle().ToString();

            // Each text field is a one-byte length followed by that many bytes decoded with
            // Encoding.Default, so a field holds at most 255 bytes.
            byte upperPeriodLen = br.ReadByte();
            byte[] upperPeriodBytes = br.ReadBytes(upperPeriodLen);
            item.Period = Encoding.Default.GetString(upperPeriodBytes);

            byte upperOTypeLen = br.ReadByte();
            byte[] upperOTypeBytes = br.ReadBytes(upperOTypeLen);
            item.OType = Encoding.Default.GetString(upperOTypeBytes);

            return item;
        }

        /// <summary>
        /// 把20131206的整数形式的日期转换为2013-12-06的字符串形式
        /// </summary>
        /// <param name="date">20131206的整数形式的日期</param>
        /// <returns>2013-12-06的字符串形式</returns>
        private string GetFormatDate(int date)
        {
            string rslt = string.Empty;

            // Example: 20131206 gives day 6, month (20131200 % 10000) / 100 = 12 and year
            // (20131206 - 6 - 1200) / 10000 = 2013, formatted as 2013-12-06.
            int day = date % 100;
            int month = (date - day) % 10000 / 100;
            int year = (date - day - month * 100) / 10000;
            rslt = string.Format("{0}-{1}-{2}", year.ToString("D4"), month.ToString("D2"), day.ToString("D2"));

            return rslt;
        }
    }
}
