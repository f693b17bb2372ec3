using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;

namespace ZenraBex
{
    /// <summary>
    /// 主要是对一些常量的定义
    /// </summary>
    public static class DataConst
    {
        /// <summary>
        /// 字节空值
        /// </summary>
        public const byte NullByte = 0xFF;

        /// <summary>
        /// Decimal空白值
        /// </summary>
        public const decimal NullDecimal = decimal.MaxValue;

        /// <summary>
        /// Double 空白值
        /// </summary>
        public const double NullDouble = 1.7976931348623157E+308;

        /// <summary>
        /// Float 空白值
        /// </summary>
        public const float NullFloat = 3.4028235E+38F;

        /// <summary>
        /// Int16 空白值
        /// </summary>
        public const short NullInt16 = 0x7FFF; //短整型

        /// <summary>
        /// ushort 空白值
        /// </summary>
        public const ushort NullUShort = 0xFFFF;

        /// <summary>
        /// UINT16 空白值
        /// </summary>
        public const ushort NullUInt16 = 0xffff;

        /// <summary>
        /// Int32 空白值
        /// </summary>
        public const Int32 NullInt32 = 0x7FFFFFFF; //int32 空置

        /// <summary>
        /// UInt32 空白值
        /// </summary>
        public const UInt32 NullUInt32 = 0xFFFFFFFF;

        /// <summary>
        /// 整型的空白
        /// </summary>
        public const Int64 NullLong = 0X7FFFFFFFFFFFFFFF;

        /// <summary>
        /// Ulong 空白值
        /// </summary>
        public const UInt64 NullULong = 0xFFFFFFFFFFFFFFFF;

        /// <summary>
        /// 字符串空白值
        /// </summary>
        public const String NullString = "";

        /// <summary>
        /// Text shown in place of a value that equals one of the Null* markers above.
        /// </summary>
        public const String NullDisplayString = "--";

        /// <summary>
        /// 分号
        /// </summary>
        public const char Semicolon = ';';

        /// <summary>
        /// 逗号
        /// </summary>
        public const char Comma = ',';

        /// <summary>
        /// 下划线
        /// </summary>
        public const char SplitUnderline = '_';

        /// <summary>
        /// 债券模块
        /// </summary>
        public const string ModuleBond = "Bond";

        /// <summary>
        /// 指标模块
        /// </summary>
        public const string ModuleIndex = "Index";

        /// <summary>
        /// YC模块
        /// </summary>
        public const string ModuleYc = "YC";

        /// <summary>
        /// Valuation 模块
        /// </summary>
        public const string ModuleValuation = "Valuation";

        /// <summary>
        /// 矩阵模块
        /// </summary>
        public const string ModuleMatlab = "Matlab";

        /// <summary>
        ///  提示模块
        /// </summary>
        public const string ModuleMessage = "Message";

        /// <summary>
        /// 名称
        /// </summary>
        public const string Name = "name";

        /// <summary>
        /// 类型
        /// </summary>
        public const string Type = "type";

        /// <summary>
        /// 数据
        /// </summary>
        public const string Data = "data";

        public const string Group = "group";

        public const string Admin = "admin";
        public const string AdminPwd = "<admin-password>";

        /// <summary>
        /// 列
        /// </summary>
        public const string Columns = "columns";

        /// <summary>
        /// 默认的服务器地址
        /// </summary>
        public const string DefaultHost = "203.0.113.10";//默认服务器地址

        /// <summary>
        /// 默认的端口
        /// </summary>
        public const int DefaultPort = 8999;

        /// <summary>
        /// 1982-02-18对应的oadate
        /// </summary>
        public const UInt16 UDate19820218 = 30000;//oa 1982-2-18

        /// <summary>
        /// 解压缩时使用的内存
        /// </summary>
        public const int DeflateCompress = 4096;//第一层压缩数据内存空间为4k

        /// <summary>
        /// Buffer size for the second decompression layer, 10240 bytes.
        /// </summary>
        public const int AcedCompress = 1024 * 10;//第二层压缩数据内存空间为10k

        /// <summary>
        /// 1024*1024
        /// </summary>
        public const int SevenZipCompress = 1024 * 1024;//第三层压缩数据内存空间为1M

        /// <summary>
        /// 命令字符串最大长度：500k
        /// </summary>
        public const int MaxCmdLength = 1024 * 500;

        /// <summary>
        /// 命令长度超限提示
        /// </summary>
        public static string MaxCommandLength = string.Format("压缩后的命令长度不能大于{0}K", MaxCmdLength);

        //错误提示信息
        /// <summary>
        /// 读取响应头部时出错
        /// </summary>
        public const string DataHeaderMessage = "读取响应头部时出错";

        /// <summary>
        /// 返回列数目不对
        /// </summary>
        public const string ReturnColumnMessage = "返回列数目不对";

        /// <summary>
        /// 返回数据为空
        /// </summary>
        public const string ReturnEmptyMessage = "返回数据为空";

        /// <summary>
        /// 非法报表响应格式
        /// </summary>
        public const string InvalidReportFormat = "非法报表响应格式";

        /// <summary>
        /// 非法的指标响应格式
        /// </summary>
        public const string InvalidIndicatorFormat = "非法的指标响应格式";

        /// <summary>
        /// Error text used when a host setting is not an IP address.
        /// </summary>
        public const string InvalidateHost = "host参数非ip地址";

        public const string UncompresssError = "解压缩时发生错误";

        public const string ConnectSuccess = "连接成功";

        public const string ConnectFail = "连接失败";

        public const string DisConnect = "与服务器断开连接";

        public const string BeginRecvie = "...接受数据完毕";

        public const string BeginSend = "开始发送请求...";

        /// <summary>
        /// The names from here down match attribute and element names in the config file, so
        /// renaming one changes which setting is read.
        /// </summary>
        public const string BuffSize = "bufferSize";

        public const string CmdTimeOut = "cmdTimeOut";

        public const string ConnectType = "connectType";

        public const string ProtocolType = "protocolType";

        public const string SocketType = "socketType";

        public const string ProxyType = "proxyType";

        public const string Ver = "ver";

        public const string host = "host";

        public const string Port = "port";

        public const string Id = "id";

        public const string Url = "url";

        /// <summary>
        /// Trade settlement labels compared as plain strings.
        /// </summary>
        public const string TradeManner1 = "T+1";

        public const string TradeManner0 = "T+0";

        public const string MarketCNSESH = "CNSESH";

        public const string MarketCNSESZ = "CNSESZ";

        /// <summary>
        /// 银行间市场上市
        /// </summary>
        public const string MarketCNIBEX = "CNIBEX";

        /// <summary>
        /// 场外市场上市
        /// </summary>
        public const string MarketCNCONT = "CNCONT";

        /// <summary>
        /// Not listed in TradeMarketMap, so lookups for this code find no display name.
        /// </summary>
        public const string MarketCNEX00 = "CNEX00";

        /// <summary>
        /// 交易市场列表
        /// </summary>
        public static Dictionary<string, string> TradeMarketMap = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase)
            {
                { MarketCNSESH,"上海证券交易所" },
                { MarketCNSESZ,"深圳证券交易所" },
                { MarketCNIBEX,"银行间市场" },

                { MarketCNCONT,"场外市场" },
            };

        /// <summary>
        /// The key is the number of payments per year. SortedList keeps the keys in ascending order
        /// for enumeration.
        /// </summary>
        public static SortedList<int, string> FrequencyDict = new SortedList<int, string>(5)
            {
                { 1,"一年一次"}, 
                { 2,"一年二次"}, 
                { 4,"一年四次"},
                { 6,"一年六次"},
                { 12,"一年十二次"},
            };

        /// <summary>
        /// 债券类型字典数据
        /// </summary>
        public static Dictionary<int, string> BondTypeDict = new Dictionary<int, string>(14)
            {
                {617001,"国债"},
                {617002,"地方政府债"},
                {617003,"央行票据"},
                {617004,"金融债"},
                {617005,"企业债"},
                {617006,"公司债"},
                {617007,"中期票据"},
                {617008,"短期融资券"},
                {617009,"国际机构债"},
                {617010,"政府支持债券"},
                {617011,"资产证券化"},
                {617012,"可转换债券"},
                {617013,"可分离转债存债"},
                {617014,"政府支持机构债"},
            };

        /// <summary>
        /// 逗号分割类型
        /// </summary>
        public static char[] SplitComma = new char[] { Comma }; //使用逗号分割，用来优化 String.Split的频繁创建

        /// <summary>
        /// 分号分割类型
        /// </summary>
        public static char[] SplitSemicolon = new char[] { Semicolon }; //使用分号分割，用来优化 String.Split的频繁创建

        /// <summary>
        /// 代表一个空置时间
        /// </summary>
        public static DateTime NullDateTime = DateTime.FromOADate(DataConst.NullUShort);

        /// <summary>
        /// 错误消息
        /// </summary>
        public static byte[] ErrorMessage = BitConverter.GetBytes(13);

        /// <summary>
        /// 服务器配置信息的表前缀
        /// </summary>
        public static string ServerSection = "ServerSection";

        /// <summary>
        /// 节点
        /// </summary>
        public static string Node = "node";

        /// <summary>
        /// 接受缓冲区大小
        /// </summary>
        public static int ReceiveBufferSize = 1024 * 200;//接收时的缓冲区大小为200KB

        /// <summary>
        /// 发送缓冲区大小
        /// </summary>
        public static int SendBufferSize = 1024;

        /// <summary>
        /// 压缩级别
        /// </summary>
        public static int CompressedLevel = 9;

        /// <summary>
        /// 响应数据头部的大小
        /// </summary>
        public static int ResponseDataHeaderSize = 8;

        /// <summary>
        /// 响应报表头部的最小大小
        /// </summary>
        public static int ResponseReortHeaderMinSize = 6;

        /// <summary>
        /// 响应指标头部的最小大小
        /// </summary>
        public static int ResponseIndicatorHeaderMinSize = 5;

        /// <summary>
        /// 保留字节长度
        /// </summary>
        public static int ReserveBytes = 10;

        /// <summary>
        /// 保留字节
        /// </summary>
        public static byte[] ReserverByteArray = new byte[DataConst.ReserveBytes];

        /// <summary>
        /// 停止数据包
        /// </summary>
        public static byte StopDataType = 16;

        /// <summary>
        /// 用户编号
        /// </summary>
        public static string UserId = Dns.GetHostName();


        /// <summary>
        /// 0
        /// </summary>
        public static byte Zero = 0;

        /// <summary>
        /// 1
        /// </summary>
        public static byte One = 1;

        /// <summary>
        /// 缓冲区大小
        /// </summary>
        public static int BufferSize = DeflateCompress;
    }
}
