using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace LorreNor
{
    /// <summary>
    /// 行情协议包基类。
    /// 帧格式（小端）：Int32 Len（其后字节数）、Byte 协议族、UInt16 功能号、Int32 MsgId、Byte 标志（bit0 推送），
    /// 共 12 字节包头，其后为包体（Req* 的 Coding 写在包头之后，Res* 的 DecodingBody 从包体开头读）。
    /// 应答和推送原样带回请求的 MsgId。
    /// </summary>
    public class DataPacket
    {
        /// <summary>包头长度</summary>
        public const int HeaderLength = 12;
        /// <summary>协议族：实时行情</summary>
        public const byte FamilyRealTime = 1;
        /// <summary>协议族：机构行情</summary>
        public const byte FamilyOrg = 2;
        /// <summary>协议族：机构资讯</summary>
        public const byte FamilyInfoOrg = 3;
        /// <summary>标志位：推送/订阅</summary>
        public const byte FlagPush = 0x01;

        private static int _msgIdSeed;

        /// <summary>包序号，构造时分配，应答原样带回</summary>
        public int MsgId;
        /// <summary>是否推送（请求：订阅；应答：推送包）</summary>
        public virtual bool IsPush { get; set; }
        /// <summary>包长度</summary>
        public int Len;
        /// <summary>是否应答</summary>
        public bool IsResult;
        /// <summary>包体是否压缩</summary>
        public bool IsZip;

        public DataPacket()
        {
            MsgId = Interlocked.Increment(ref _msgIdSeed);
        }

        /// <summary>协议族</summary>
        public virtual byte Family
        {
            get { return 0; }
        }

        /// <summary>功能号</summary>
        public virtual int FunctionCode
        {
            get { return 0; }
        }

        /// <summary>
        /// 写包头；子类先调用 base.Coding 再写包体。
        /// </summary>
        public virtual void Coding(BinaryWriter bw)
        {
            int func = FunctionCode;
            byte family = Family;
            InfoOrgBaseDataPacket info = this as InfoOrgBaseDataPacket;
            if (info != null)
            {
                family = FamilyInfoOrg;
                func = (int)info.RequestId;
            }
            bw.Write(0);
            bw.Write(family);
            bw.Write((ushort)func);
            bw.Write(MsgId);
            bw.Write(IsPush ? FlagPush : (byte)0);
            if (info != null)
            {
                bw.Write(info.CodeInfoPacket());
            }
        }

        /// <summary>
        /// 编码整个包并回填长度，返回写入的字节数。
        /// </summary>
        public virtual int CodePacket(BinaryWriter bw)
        {
            long start = bw.BaseStream.Position;
            Coding(bw);
            long end = bw.BaseStream.Position;
            Len = (int)(end - start - 4);
            bw.Seek((int)start, SeekOrigin.Begin);
            bw.Write(Len);
            bw.Seek((int)end, SeekOrigin.Begin);
            return (int)(end - start);
        }

        /// <summary>编码为字节数组</summary>
        public byte[] ToBytes()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                CodePacket(bw);
                bw.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 解包体（包头已由连接读出）。
        /// </summary>
        public virtual bool Decoding(BinaryReader br)
        {
            return DecodingBody(br);
        }

        protected virtual bool DecodingBody(BinaryReader br)
        {
            return false;
        }

        /// <summary>
        /// 读一个包头：返回协议族、功能号、MsgId、标志，流停在包体开头。
        /// </summary>
        public static bool ReadHeader(BinaryReader br, out int len, out byte family, out int func, out int msgId, out byte flags)
        {
            len = br.ReadInt32();
            family = br.ReadByte();
            func = br.ReadUInt16();
            msgId = br.ReadInt32();
            flags = br.ReadByte();
            return len >= HeaderLength - 4;
        }

        /// <summary>
        /// 写一个应答包头（供服务端使用），Len 由 body 长度算出。
        /// </summary>
        public static void WriteHeader(BinaryWriter bw, byte family, int func, int msgId, byte flags, int bodyLength)
        {
            bw.Write(HeaderLength - 4 + bodyLength);
            bw.Write(family);
            bw.Write((ushort)func);
            bw.Write(msgId);
            bw.Write(flags);
        }

        #region 代码转换
        /// <summary>
        /// "600000.SH" 拆成市场和短代码；无后缀时按代码首位推断沪深。
        /// </summary>
        public static void ParseCode(string emCode, out ReqMarketType market, out string shortCode)
        {
            market = ReqMarketType.MT_NA;
            shortCode = emCode ?? string.Empty;
            if (string.IsNullOrEmpty(emCode))
            {
                return;
            }
            int dot = emCode.LastIndexOf('.');
            if (dot > 0)
            {
                shortCode = emCode.Substring(0, dot);
                market = MarketFromSuffix(emCode.Substring(dot + 1));
            }
            else if (shortCode.Length == 6 && char.IsDigit(shortCode[0]))
            {
                market = (shortCode[0] == '6' || shortCode[0] == '5' || shortCode[0] == '9') ? ReqMarketType.MT_SH : ReqMarketType.MT_SZ;
            }
        }

        /// <summary>市场+短代码 -> "600000.SH"；未知市场返回 null</summary>
        public static string GetEmCode(ReqMarketType market, string code)
        {
            string suffix = SuffixFromMarket(market);
            if (suffix == null || string.IsNullOrEmpty(code))
            {
                return null;
            }
            return code.TrimEnd('\0') + "." + suffix;
        }

        internal static ReqMarketType MarketFromSuffix(string suffix)
        {
            switch ((suffix ?? string.Empty).ToUpperInvariant())
            {
                case "SH": return ReqMarketType.MT_SH;
                case "SZ": return ReqMarketType.MT_SZ;
                case "HK": return ReqMarketType.MT_HK;
                case "CFE": return ReqMarketType.MT_FUTURES;
                case "BK": return ReqMarketType.MT_Plate;
                case "O": case "N": case "US": return ReqMarketType.MT_US;
                default: return ReqMarketType.MT_NA;
            }
        }

        internal static string SuffixFromMarket(ReqMarketType market)
        {
            switch (market)
            {
                case ReqMarketType.MT_SH: return "SH";
                case ReqMarketType.MT_SZ: return "SZ";
                case ReqMarketType.MT_HK: return "HK";
                case ReqMarketType.MT_FUTURES: return "CFE";
                case ReqMarketType.MT_Plate: return "BK";
                case ReqMarketType.MT_US: return "US";
                default: return null;
            }
        }
        #endregion

        #region 时间
        /// <summary>C time_t（秒，UTC）-> 本地 HHmmss</summary>
        public static int CTimeToDateTimeInt(int ctime)
        {
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((uint)ctime).ToLocalTime();
            return dt.Hour * 10000 + dt.Minute * 100 + dt.Second;
        }

        /// <summary>
        /// 分时资金流向时间：低 16 位为 HHmm，高 16 位为距 2000-01-01 的天数；输出 HHmm00 和 yyyyMMdd。
        /// </summary>
        public static void TrendCaptialFlowTimeConverter(int t, out int nTime, out int nDay)
        {
            int hhmm = t & 0xFFFF;
            int days = (t >> 16) & 0xFFFF;
            nTime = hhmm * 100;
            DateTime day = new DateTime(2000, 1, 1).AddDays(days);
            nDay = day.Year * 10000 + day.Month * 100 + day.Day;
        }
        #endregion

        /// <summary>
        /// 股指期货开平仓性质：成交量与增仓量比较。
        /// </summary>
        public static string GetIFOpenCloseStatus(long volume, long openInterestDelta, byte bsFlag)
        {
            bool buy = bsFlag == 1 || bsFlag == (byte)'B';
            if (volume == 0)
            {
                return string.Empty;
            }
            if (openInterestDelta == volume)
            {
                return "双开";
            }
            if (openInterestDelta == -volume)
            {
                return "双平";
            }
            if (openInterestDelta == 0)
            {
                return buy ? "多换" : "空换";
            }
            if (openInterestDelta > 0)
            {
                return buy ? "多开" : "空开";
            }
            return buy ? "空平" : "多平";
        }

        #region 解压
        private class UncompressContext
        {
            public readonly Dictionary<string, byte[]> Last = new Dictionary<string, byte[]>();
        }

        /// <summary>创建解压上下文（对应一个订阅 MsgId）</summary>
        public static IntPtr CreateInstance()
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(new UncompressContext()));
        }

        /// <summary>释放解压上下文</summary>
        public static void FreeInstance(IntPtr instance)
        {
            if (instance != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(instance).Free();
            }
        }

        /// <summary>
        /// 通用解压（raw deflate）：成功返回 0 并把解压长度写回 destLen。
        /// </summary>
        public static int doGeneralUncompress(byte[] dest, ref int destLen, byte[] src, int srcLen)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(src, 0, srcLen))
                using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Decompress))
                {
                    int total = 0;
                    int n;
                    while (total < dest.Length && (n = ds.Read(dest, total, dest.Length - total)) > 0)
                    {
                        total += n;
                    }
                    if (ds.ReadByte() >= 0)
                    {
                        return -2;
                    }
                    destLen = total;
                    return 0;
                }
            }
            catch (InvalidDataException)
            {
                return -1;
            }
        }

        /// <summary>通用压缩（raw deflate），供服务端使用</summary>
        public static byte[] doGeneralCompress(byte[] src)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (DeflateStream ds = new DeflateStream(ms, CompressionMode.Compress, true))
                {
                    ds.Write(src, 0, src.Length);
                }
                return ms.ToArray();
            }
        }

        private static int UncompressWith(IntPtr instance, string kind, byte[] src, int srcLen, byte[] dest, int[] destLen)
        {
            if (instance == IntPtr.Zero || destLen == null || destLen.Length == 0)
            {
                return -3;
            }
            UncompressContext ctx = GCHandle.FromIntPtr(instance).Target as UncompressContext;
            int len = Math.Min(destLen[0], dest.Length);
            byte[] buffer = new byte[len];
            int ret = doGeneralUncompress(buffer, ref len, src, srcLen);
            if (ret != 0)
            {
                return ret;
            }
            Array.Copy(buffer, dest, len);
            destLen[0] = len;
            if (ctx != null)
            {
                byte[] last = new byte[len];
                Array.Copy(buffer, last, len);
                ctx.Last[kind] = last;
            }
            return 0;
        }

        /// <summary>解压一条行情记录（前 N 档委托+详细行情）</summary>
        public static int UncompressQuoteRecNew(IntPtr instance, byte[] src, int srcLen, byte[] dest, int[] destLen)
        {
            return UncompressWith(instance, "quote", src, srcLen, dest, destLen);
        }

        /// <summary>解压一条逐笔委托记录</summary>
        public static int UncompressOrderDetail(IntPtr instance, byte[] src, int srcLen, byte[] dest, int[] destLen)
        {
            return UncompressWith(instance, "order", src, srcLen, dest, destLen);
        }

        /// <summary>解压一条档位委托队列记录</summary>
        public static int UncompressPriceOrderQueue(IntPtr instance, byte[] src, int srcLen, byte[] dest, int[] destLen)
        {
            return UncompressWith(instance, "queue", src, srcLen, dest, destLen);
        }
        #endregion

        /// <summary>浮点数是否为 0</summary>
        public static bool IsEqualZero(double value)
        {
            return Math.Abs(value) < float.Epsilon;
        }
    }

    /// <summary>
    /// 实时行情协议包（FuncTypeRealTime）。
    /// </summary>
    public class RealTimeDataPacket : DataPacket
    {
        /// <summary>功能号</summary>
        public FuncTypeRealTime RequestType;

        public override byte Family
        {
            get { return FamilyRealTime; }
        }

        public override int FunctionCode
        {
            get { return (int)RequestType; }
        }

        /// <summary>
        /// 按昨收和涨跌停幅度算涨停价、跌停价（ST 5%，其余 10%）。
        /// </summary>
        protected void SetLimitedPrice(int code)
        {
            float preClose = DllImportHelper.GetFieldDataSingle(code, FieldIndex.PreClose);
            if (IsEqualZero(preClose))
            {
                return;
            }
            string name = DllImportHelper.GetFieldDataString(code, FieldIndex.Name) ?? string.Empty;
            double rate = name.Contains("ST") ? 0.05 : 0.1;
            float up = (float)Math.Round(preClose * (1 + rate), 2, MidpointRounding.AwayFromZero);
            float down = (float)Math.Round(preClose * (1 - rate), 2, MidpointRounding.AwayFromZero);
            DllImportHelper.SetFieldData<float>(code, FieldIndex.UpLimit, up);
            DllImportHelper.SetFieldData<float>(code, FieldIndex.DownLimit, down);
        }

        /// <summary>
        /// 写债券盘口收益率：值为 0 时只在 overwriteZero 为 false 时保留旧值。
        /// </summary>
        protected void SetBondYtm(float ytm, int code, FieldIndex field, bool overwriteZero)
        {
            if (IsEqualZero(ytm) && !overwriteZero)
            {
                return;
            }
            DllImportHelper.SetFieldData<float>(code, field, ytm);
        }
    }

    /// <summary>
    /// 机构行情协议包（FuncTypeOrg）。
    /// </summary>
    public class OrgDataPacket : DataPacket
    {
        /// <summary>功能号</summary>
        public FuncTypeOrg RequestType;

        public override byte Family
        {
            get { return FamilyOrg; }
        }

        public override int FunctionCode
        {
            get { return (int)RequestType; }
        }
    }

    /// <summary>
    /// 机构分时请求：Int64 代码、Int32 日期、Int16 起始点。
    /// </summary>
    public class ReqTrendOrgDataPacket : OrgDataPacket
    {
        public int Code;
        public int Date;
        public int LastRequestPoint;

        public ReqTrendOrgDataPacket()
        {
            RequestType = FuncTypeOrg.TrendOrg;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
            bw.Write(Date);
            bw.Write((Int16)LastRequestPoint);
        }
    }

    /// <summary>
    /// 逐笔成交请求：Int32 代码、UInt16 条数、Byte 标志。
    /// </summary>
    public class ReqTickDataPacket : RealTimeDataPacket
    {
        public int Code;
        public int Num;
        public ReqTickFlag Flag;

        public ReqTickDataPacket()
        {
            RequestType = FuncTypeRealTime.TickTrade;
            Flag = ReqTickFlag.TypeTradeNoLast;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(Code);
            bw.Write((UInt16)Num);
            bw.Write((byte)Flag);
        }
    }

    /// <summary>
    /// 股票详细行情应答；保留每只股票上一笔盘口，供增量计算。
    /// </summary>
    public class ResStockDetailDataPacket : RealTimeDataPacket
    {
        private class Book
        {
            public int Tag = int.MinValue;
            public Dictionary<float, int>[] Previous = { new Dictionary<float, int>(), new Dictionary<float, int>() };
            public Dictionary<float, int>[] Current = { new Dictionary<float, int>(), new Dictionary<float, int>() };
        }

        private static readonly Dictionary<int, Book> _books = new Dictionary<int, Book>();

        public int Code;

        /// <summary>
        /// 返回上一笔行情中该价位的挂单量（没有则 0），并记下本笔该价位的挂单量。
        /// 本笔以时间字段区分：时间变了，本笔盘口成为上一笔。
        /// </summary>
        public static int FindOldVolume(int code, float price, bool isBuy)
        {
            lock (_books)
            {
                Book book;
                if (!_books.TryGetValue(code, out book))
                {
                    book = new Book();
                    _books[code] = book;
                }
                int tag = DllImportHelper.GetFieldDataInt32(code, FieldIndex.Time);
                if (tag != book.Tag)
                {
                    book.Previous = book.Current;
                    book.Current = new[] { new Dictionary<float, int>(), new Dictionary<float, int>() };
                    book.Tag = tag;
                }
                int side = isBuy ? 0 : 1;
                for (int level = 1; level <= 10; level++)
                {
                    FieldIndex priceField = (FieldIndex)Enum.Parse(typeof(FieldIndex), (isBuy ? "BuyPrice" : "SellPrice") + level);
                    if (DllImportHelper.GetFieldDataSingle(code, priceField) == price)
                    {
                        FieldIndex volField = (FieldIndex)Enum.Parse(typeof(FieldIndex), (isBuy ? "BuyVolume" : "SellVolume") + level);
                        book.Current[side][price] = DllImportHelper.GetFieldDataInt32(code, volField);
                        break;
                    }
                }
                int old;
                return book.Previous[side].TryGetValue(price, out old) ? old : 0;
            }
        }
    }
}
