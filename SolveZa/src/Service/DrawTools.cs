/*
 * Turns raw quote field values into display strings, picks a display brush for each field, and
 * draws text, lines and rectangle outlines onto a System.Drawing Graphics. ObjectValueToString and
 * GetBrush both look up the security's market type and related fields through the shared
 * data-center instance in _Dc, so the scale factors and reference prices they use depend on the
 * market of the code passed in. The public volume converters rescale K-line, trend and detail
 * volumes by market and cycle, using two private helpers and GetVolumeDivideNumByMarket. All text
 * output goes through the private DrawText, which uses GDI+ on Mono or when gdi32 cannot be bound.
 * Otherwise it borrows the Graphics HDC, draws with a GDI font it creates, and must release that
 * HDC before the Graphics is used again. PaintLine makes the same GDI+ or GDI choice for lines.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using SolveZa;
using SolveZa.Service;
using DalsaVexDataCore;
using LorreNor;
using System.Runtime.InteropServices;

namespace SolveZa.Service
{
    /// <summary>
    /// 进行绘制操作的工具类
    /// </summary>
    public class DrawTools
    {
        /// <summary>
        /// Weight passed to CreateFont; in GDI weights 400 is normal and 700 is bold, so 200 gives
        /// a light stroke.
        /// </summary>
        const int FW_THIN = 200;
        /// <summary>
        /// Character set passed to CreateFont, so the font mapper picks a face that covers GB2312
        /// code points.
        /// </summary>
        const int GB2312_CHARSET = 134;//宋体字
        const int OUT_DEFAULT_PRECIS = 0;//字符输出精度
        const int CLIP_DEFAULT_PRECIS = 0;//字符剪裁精度
        const int DEFAULT_QUALITY = 0;//文字输出质量
        const int DEFAULT_PITCH = 0;//字符宽度
        const int FF_SWISS = 0;//字符间隙
        /// <summary>
        /// Value for SetBkMode: in transparent mode GDI does not fill the text cell with the DC
        /// background colour, so text drawn over grid lines or shading leaves them visible.
        /// </summary>
        const int TRANSPARENT = 1; //设置文本恒等模式，叠加模式
        /// <summary>
        /// Forces one line of output. The vertical flags DT_VCENTER and DT_BOTTOM only take effect
        /// when this flag is present, which is why DrawText always ORs it in.
        /// </summary>
        const int DT_SINGLELINE = 0x00000020; //在一行内显示文字。回车、换行不起作用
        /// <summary>
        /// DT_TOP and DT_LEFT are zero, so OR-ing them in adds no bits; top and left placement is
        /// simply what DrawText does when no other alignment flag is set.
        /// </summary>
        const int DT_TOP = 0x00000000; //使文本在矩形框内顶端对齐
        const int DT_LEFT = 0x00000000; //使文本在矩形框内左端对齐
        const int DT_CENTER = 0x00000001; //使文本在矩形框内水平居中显示
        const int DT_RIGHT = 0x00000002;   //使文本在矩形框内右端对齐
        const int DT_VCENTER = 0x00000004;  //使文本在矩形框内垂直居中显示（只用于单行文本显示格式化）
        const int DT_BOTTOM = 0x00000008;//使文本在矩形框内底端对齐（只用于单行文本显示格式化）

        /// <summary>
        /// 数据中心
        /// </summary>
        private static DataCenterCore _Dc = DataCenterCore.CreateInstance();

        /// <summary>
        /// 是否首次绘制
        /// </summary>
        private static bool _isFirst = true;

        /// <summary>
        /// 创建字体
        /// </summary>
        /// <param name="H">The h.</param>
        /// <param name="W">The W.</param>
        /// <param name="E">The E.</param>
        /// <param name="O">The O.</param>
        /// <param name="FW">The Fw.</param>
        /// <param name="I">The I.</param>
        /// <param name="u">The u.</param>
        /// <param name="S">The S.</param>
        /// <param name="C">The C.</param>
        /// <param name="OP">The op.</param>
        /// <param name="CP">The cp.</param>
        /// <param name="Q">The Q.</param>
        /// <param name="PAF">The PAF.</param>
        /// <param name="F">The F.</param>
        /// <returns>IntPtr.</returns>
        [DllImport("gdi32", EntryPoint = "CreateFont")]
        private static extern IntPtr CreateFont(int H, int W, int E, int O, int FW, int I, int u, int S, int C, int OP, int CP, int Q, int PAF, string F);//设置字体


        /// <summary>
        /// 写入对象
        /// </summary>
        /// <param name="hdc">The HDC.</param>
        /// <param name="hObject">The h object.</param>
        /// <returns>IntPtr.</returns>
        [DllImport("gdi32", EntryPoint = "SelectObject")]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);//写入场景（16）

        /// <summary>
        /// 文字定位
        /// </summary>
        /// <param name="hdc">The HDC.</param>
        /// <param name="lpStr">The lp string.</param>
        /// <param name="nCount">The n count.</param>
        /// <param name="lpRect">The lp rect.</param>
        /// <param name="wFormat">The w format.</param>
        /// <returns>System.Int32.</returns>
        [DllImport("user32.dll", EntryPoint = "DrawText", CharSet = CharSet.Unicode)]
        private static extern int DrawText(IntPtr hdc, string lpStr, int nCount, ref Rect lpRect, int wFormat);//显示文字（116）

        /// <summary>
        /// 设置背景模式
        /// </summary>
        /// <param name="hdc">The HDC.</param>
        /// <param name="nBkMode">The n bk mode.</param>
        /// <returns>System.Int32.</returns>
        [DllImport("gdi32", EntryPoint = "SetBkMode")]
        private static extern int SetBkMode(IntPtr hdc, int nBkMode);//背景模式（32）

        /// <summary>
        /// 设置文字颜色
        /// </summary>
        /// <param name="hdc">The HDC.</param>
        /// <param name="COLORREF">The COLORREF.</param>
        /// <returns>System.Int32.</returns>
        [DllImport("gdi32", EntryPoint = "SetTextColor")]
        private static extern int SetTextColor(IntPtr hdc, int COLORREF);//设置字体颜色（31）

        /// <summary>
        /// 删除字体句柄
        /// </summary>
        /// <param name="hObject">The h object.</param>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        [DllImport("gdi32", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(IntPtr hObject);//删除字体句柄（17）

        /// <summary>
        /// The DLL
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "SelectClipRgn")]
        //剪切区域模式（51）
        private static extern int SelectClipRgn(
                        IntPtr hdc,        // 句柄
                        IntPtr hrgn        // ClipRgn句柄
            );

        /// <summary>
        /// The DLL
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "CreateRectRgn")]
        //剪切区域函数（52）
        private static extern IntPtr CreateRectRgn(
            int nLeftRect,     // 左部X轴坐标
            int nTopRect,      // 顶部Y轴坐标
            int nRightRect,    // 右部X轴坐标
            int nBottomRect    // 底部Y轴坐标
            );


        /// <summary>gdi32 cannot be called (mono): text and lines go through GDI+</summary>
        private static readonly bool NoGdi32 = !HasGdi32();

        /// <summary>
        /// Probes whether gdi32 can be called at all. The result is read once into the static
        /// NoGdi32 field, so the probe runs at most once, during type initialisation.
        /// </summary>
        private static bool HasGdi32()
        {
            try
            {
                // A zero handle makes DeleteObject fail harmlessly without freeing anything. The
                // call only tests whether the library loads and the entry point binds; if either
                // fails, the runtime throws and the catch reports that gdi32 is missing.
                DeleteObject(IntPtr.Zero);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region 画线(需要调用系统API)
        /// <summary>
        /// LineTo draws from the DC's current position, which MoveToEx sets, up to but not
        /// including the end point, and then moves the current position to that end point.
        /// </summary>
        [DllImport("gdi32.dll")]
        //画线to 点
        private static extern bool LineTo(
        IntPtr hdc,                                // handle to device context
        int nXEnd,                               // x-coord of endpoint
        int nYEnd                                // y-coord of endpoint
       );

        /// <summary>
        /// Mirrors the Win32 pen style bits: the low nibble holds the dash style, and the other
        /// masks select end cap, join and pen type. Several members are zero, so they are defaults
        /// when values are OR-ed together. PaintLine passes only PS_SOLID.
        /// </summary>
        private enum PenStyle
        {
            PS_SOLID = 0,
            PS_DASH = 1,         /* -------  */
            PS_DOT = 2,          /* .......  */
            PS_DASHDOT = 3,      /* _._._._  */
            PS_DASHDOTDOT = 4,   /* _.._.._  */
            PS_NULL = 5,
            PS_INSIDEFRAME = 6,
            PS_USERSTYLE = 7,
            PS_ALTERNATE = 8,
            /// <summary>
            /// Masks pick out one group of bits from a combined style, for example style &amp;
            /// PS_STYLE_MASK yields the dash pattern alone.
            /// </summary>
            PS_STYLE_MASK = 0x0000000F,

            PS_ENDCAP_ROUND = 0x00000000,
            PS_ENDCAP_SQUARE = 0x00000100,
            PS_ENDCAP_FLAT = 0x00000200,
            PS_ENDCAP_MASK = 0x00000F00,

            PS_JOIN_ROUND = 0x00000000,
            PS_JOIN_BEVEL = 0x00001000,
            PS_JOIN_MITER = 0x00002000,
            PS_JOIN_MASK = 0x0000F000,

            PS_COSMETIC = 0x00000000,
            PS_GEOMETRIC = 0x00010000,
            PS_TYPE_MASK = 0x000F0000,
        }

        /// <summary>
        /// Returns a new GDI pen handle, which the caller owns and must free with DeleteObject once
        /// the pen is no longer selected into any DC.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreatePen(
            PenStyle fnPenStyle,     // pen style
            int nWidth,                            // pen width
            uint crColor                            // pen color
        );

        /// <summary>
        /// Passing IntPtr.Zero as lpPoint tells GDI not to return the previous current position.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool MoveToEx(
            IntPtr hdc, 			  // handle to device context
            int X,							   // x-coordinate of new current position
            int Y,							   // y-coordinate of new current position
            IntPtr lpPoint				   // old current position
        );
        #endregion

        #region 画法制度单元框L
        /// <summary>
        /// GDI Rectangle outlines with the DC's selected pen and fills with its selected brush.
        /// Unlike LineTo, it takes the two corners directly and does not use or move the current
        /// position.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static  extern bool Rectangle(
            IntPtr hdc,	        // handle to DC
            int X1,     	// x-coord of upper-left corner
            int Y1,      	// y-coord of upper-left corner
            int X2,	    // x-coord of lower-right corner
            int Y2       // y-coord of lower-right corner
            );
        #endregion

        /// <summary>
        /// 绘制文字用的矩形区域
        /// </summary>
        private struct Rect
        {
            /// <summary>
            /// The field order Left, Top, Right, Bottom and the four 32-bit ints must match the
            /// Win32 RECT layout, because a Rect is passed by ref to the native DrawText. A C#
            /// struct has sequential layout by default, so reordering these fields would corrupt
            /// the rectangle GDI reads.
            /// </summary>
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            /// <summary>
            /// System.Drawing.Rectangle's Right and Bottom are X + Width and Y + Height, which
            /// matches RECT's convention that the right and bottom edges lie just outside the area.
            /// </summary>
            public Rect(Rectangle r)
            {
                Left = r.Left;
                Top = r.Top;
                Bottom = r.Bottom;
                Right = r.Right;
            }
        }

        /// <summary>
        /// Objects the value to string.
        /// </summary>
        /// <param name="code">需要转换的数据对应证券的方法.</param>
        /// <param name="index">需要转换的数据所对应的字段索引.</param>
        /// <param name="objValue">需要转换的数据.</param>
        /// <returns>String.</returns>
        public static string ObjectValueToString(int code, FieldIndex index, Object objValue)
        {
            // A null value becomes the dash placeholder before any Convert call runs. The same "─"
            // is also returned for zero values of many fields and for any field the switch does
            // not list, so the output alone cannot tell these cases apart.
            if (objValue == null)
            {
                return "─";
            }
            // Scratch locals shared by several case sections. C# treats the whole switch block as
            // one declaration space, so a name declared inside one case section cannot be declared
            // again in another; reused names are therefore declared here.
            int intValue;
            MarketType tempMarketType;
            long tempVal;
            double dblValue;
            float floValue;
            decimal tempValue;
            double dblTempValue;
            int num;
            string tempString;

            // Each case picks both the unit conversion and the text format for one group of
            // fields. Conversions that fail, such as a non-numeric string passed to
            // Convert.ToInt64, throw out of this method, because nothing here catches them.
            switch (index)
            {
                #region 带有数量增减标识符和进行数值单位转换的项目
                // The four trade volume and amount fields are first scaled by a market-dependent
                // divisor, then shown as a plain integer, in 万 (10^4) or in 亿 (10^8), with zero
                // shown as a dash.
                case FieldIndex.TRADE_VOL://成交量
                case FieldIndex.TRADE_AMOUNT://成交金额
                case FieldIndex.SELL_VOL://卖价量
                case FieldIndex.BUY_VOL://买价量
                    // The market type is read from the data center on every call. Markets in the
                    // first group divide the raw value by 10, markets in the second group divide
                    // by 100, and all others keep it. Integer division truncates toward zero, for
                    // example 1239 / 10 = 123.
                    tempMarketType = _Dc.GetMarketType(code);
                    tempVal = 0;
                    switch (tempMarketType)
                    {
                        //郑州
                        case MarketType.MARKET_ZZ:
                        case MarketType.MARKET_ZZ_ZS:
                        case MarketType.MARKET_ZZ_QH:
                        case MarketType.MARKET_ZZ_WP:
                        case MarketType.MARKET_ZZ_SC:
                        case MarketType.MARKET_ZZ_JJ:
                        case MarketType.MARKET_ZZ_ZZ:
                        case MarketType.MARKET_ZZ_ZY:
                        case MarketType.MARKET_ZZ_QQ:
                            tempVal = Convert.ToInt64(objValue) / 10L;
                            break;
                        //大连
                        case MarketType.MARKET_DL:
                        case MarketType.MARKET_DL_ZS:
                        case MarketType.MARKET_DL_QH:
                        case MarketType.MARKET_DL_GP:
                        case MarketType.MARKET_DL_ZQ:
                        case MarketType.MARKET_DL_WP:
                        case MarketType.MARKET_DL_JJ:
                        case MarketType.MARKET_DL_QQ:
                        case MarketType.MARKET_ZJ_HB:
                        case MarketType.MARKET_ZJ_QQ:
                        case MarketType.MARKET_ZZ_SF_GP://原油
                        case MarketType.MARKET_ZZ_SF_ZQ://债券
                        case MarketType.MARKET_ZZ_SF_QH://期货
                        case MarketType.MARKET_ZZ_SF_WP://物品
                        case MarketType.MARKET_DL_HB:
                        case MarketType.MARKET_ZZ_HB:
                            tempVal = Convert.ToInt64(objValue) / 100L;
                            break;
                        default:
                            tempVal = Convert.ToInt64(objValue);
                            break;
                    }

                    // The zero test comes after scaling, so small raw values also become the dash:
                    // a raw 9 in a divide-by-10 market gives 9 / 10 = 0.
                    if (tempVal == 0)
                    {
                        return "─";
                    }
                    else
                    {
                        // Example: scaled 123456 is not below 10000 but is below 100000000, so it
                        // becomes 123456 / 10000f = 12.3456, shown as "12.35万". A negative value
                        // is always below 10000, so it prints as a plain integer, for example
                        // "-5".
                        if (tempVal < 10000)
                        {
                            return string.Format("{0:F0}", tempVal);
                        }
                        else
                        {
                            if (tempVal < 100000000)
                            {
                                return string.Format("{0:F2}万", (tempVal / 10000.0f));
                            }
                            else
                            {
                                return string.Format("{0:F2}亿", (tempVal / 100000000.0f));
                            }
                        }
                    }

                // TOTAL_VOLUME ignores the market and always divides by 100 in double precision
                // before choosing the unit. Example: 250000000 / 100 = 2500000, then 2500000 /
                // 10000 = 250, shown as "250.00万手".
                case FieldIndex.TOTAL_VOLUME://总手
                    dblValue = Convert.ToDouble(objValue) / 100;
                    if (dblValue < 10000.0)
                    {
                        return string.Format("{0:F0}手", dblValue);
                    }
                    else
                    {
                        if (dblValue < 100000000.0)
                        {
                            return string.Format("{0:F2}万手", dblValue / 10000.0);
                        }
                        else
                        {
                            return string.Format("{0:F2}亿手", dblValue / 100000000.0);
                        }
                    }

                // Uses the same unit steps as above but without a market divisor and without a
                // zero test, so 0 formats as "0" rather than the dash.
                case FieldIndex.TOTAL_AMOUNT:
                    dblValue = Convert.ToDouble(objValue);
                    if (dblValue < 10000.0)
                    {
                        return string.Format("{0:F0}", dblValue);
                    }
                    else
                    {
                        if (dblValue < 100000000.0)
                        {
                            return string.Format("{0:F2}万", dblValue / 10000.0);
                        }
                        else
                        {
                            return string.Format("{0:F2}亿", dblValue / 100000000.0);
                        }
                    }

                // Same steps as TOTAL_AMOUNT with a 元 suffix added to each unit, so 0 shows as
                // "0元" and 1.5e8 shows as "1.50亿元".
                case FieldIndex.TOTAL_MONEY:
                    dblValue = Convert.ToDouble(objValue);
                    if (dblValue < 10000.0)
                    {
                        return string.Format("{0:F0}元", dblValue);
                    }
                    else
                    {
                        if (dblValue < 100000000.0)
                        {
                            return string.Format("{0:F2}万元", dblValue / 10000.0);
                        }
                        else
                        {
                            return string.Format("{0:F2}亿元", dblValue / 100000000.0);
                        }
                    }
                #endregion

                #region 代码,名称,成交笔数
                // Text-like fields are returned through ToString unchanged, with no placeholder
                // for an empty string.
                case FieldIndex.CODE:
                case FieldIndex.NAME:
                case FieldIndex.VOID_CODE://编码
                case FieldIndex.ISSUE_PRICE:
                    return objValue.ToString();
                case FieldIndex.RIGH_NAME://权证名称
                    return objValue.ToString();
                // Count fields go through Convert.ToInt32, which throws an OverflowException for
                // values outside the int range and rounds fractional inputs to the nearest
                // integer.
                case FieldIndex.TOTAL_NUM:
                case FieldIndex.HIGH_LIMITED_COUNT:
                case FieldIndex.LOW_LIMITED_COUNT:
                case FieldIndex.TOTAL_HIGH_LIMITED_COUNT:
                case FieldIndex.TRADE_NUM://成交笔数
                case FieldIndex.BDEAL_COUNT://买
                case FieldIndex.SDEAL_COUNT://卖
                    intValue = Convert.ToInt32(objValue);
                    return intValue.ToString();
                #endregion
                // Divides by 100 with integer truncation, then switches to 万 only once the
                // magnitude reaches 100000, a higher threshold than the 10000 used by the other
                // volume fields. Example: 12345678 / 100 = 123456, then 123456 / 10000f = 12.3456,
                // shown as "12.35万". Values from -99999 to 99999 print as integers.
                case FieldIndex.AVERAGE_VOLUME:
                    intValue = Convert.ToInt32(objValue) / 100;
                    if (intValue >= 100000 || intValue <= -100000)
                    {
                        return string.Format("{0:F2}万", intValue / 10000.0f);
                    }

                    return intValue.ToString();
                case FieldIndex.UP_COUNT:
                case FieldIndex.SAME_COUNT:
                case FieldIndex.DOWN_COUNT:
                    return Convert.ToInt32(objValue).ToString();
                // Days are printed as an integer with a 天 suffix; zero or negative values are not
                // replaced.
                case FieldIndex.REMAIN_DAYS:
                    intValue = Convert.ToInt32(objValue);
                    return intValue.ToString() + "天";
                case FieldIndex.EXECUTE_LOGHT:
                case FieldIndex.EXECUTE_LOGHT_SMALL:
                case FieldIndex.EXER_LOGHT:
                case FieldIndex.EXER_LOGHT_SMALL:
                case FieldIndex.DISTICT_DETAIL_TYPE_DESC:
                case FieldIndex.DISTICT_BUTTON_TEXT:
                case FieldIndex.TYPE_SIGN:
                case FieldIndex.TYPE_GO_THROUGH:
                case FieldIndex.TYPE_THE_RIGHT:
                case FieldIndex.STOCK_PLACING:
                    return objValue.ToString();

                #region 成交额这一块的
                // The order-book volume levels use the same market-scaling pattern as the trade
                // volumes above, but with a different divide-by-100 list, which here includes
                // several SH markets and SZ_GZ. No unit suffix is added and there is no zero test,
                // so 0 shows as "0".
                case FieldIndex.BID_VOL_1:
                case FieldIndex.BID_VOL_2:
                case FieldIndex.BID_VOL_3:
                case FieldIndex.BID_VOL_4:
                case FieldIndex.BID_VOL_5:
                case FieldIndex.BID_VOL_6:
                case FieldIndex.BID_VOL_7:
                case FieldIndex.BID_VOL_8:
                case FieldIndex.BID_VOL_9:
                case FieldIndex.BID_VOL_10:
                case FieldIndex.ASK_VOL_1:
                case FieldIndex.ASK_VOL_2:
                case FieldIndex.ASK_VOL_3:
                case FieldIndex.ASK_VOL_4:
                case FieldIndex.ASK_VOL_5:
                case FieldIndex.ASK_VOL_6:
                case FieldIndex.ASK_VOL_7:
                case FieldIndex.ASK_VOL_8:
                case FieldIndex.ASK_VOL_9:
                case FieldIndex.ASK_VOL_10:
                    tempMarketType = _Dc.GetMarketType(code);
                    tempVal = 0;
                    switch (tempMarketType)
                    {
                        //郑州
                        case MarketType.MARKET_ZZ:
                        case MarketType.MARKET_ZZ_ZS:
                        case MarketType.MARKET_ZZ_QH:
                        case MarketType.MARKET_ZZ_WP:
                        case MarketType.MARKET_ZZ_SC:
                        case MarketType.MARKET_ZZ_JJ:
                        case MarketType.MARKET_ZZ_ZZ:
                        case MarketType.MARKET_ZZ_ZY:
                        case MarketType.MARKET_ZZ_QQ:
                            tempVal = Convert.ToInt64(objValue) / 10L;
                            break;
                        //大连
                        case MarketType.MARKET_DL:
                        case MarketType.MARKET_DL_ZS:
                        case MarketType.MARKET_DL_QH:
                        case MarketType.MARKET_DL_GP:
                        case MarketType.MARKET_DL_ZQ:
                        case MarketType.MARKET_DL_WP:
                        case MarketType.MARKET_DL_JJ:
                        case MarketType.MARKET_DL_QQ:
                        case MarketType.MARKET_SGT_QH:
                        case MarketType.MARKET_SH_HB:
                        case MarketType.MARKET_SH_JJ:
                        case MarketType.MARKET_SH_QH:
                        case MarketType.MARKET_SH_QZ:
                        case MarketType.MARKET_SH_ZQ:
                        case MarketType.MARKET_SZ_GZ:
                        case MarketType.MARKET_ZZ_SF_GP://原油
                        case MarketType.MARKET_ZZ_SF_ZQ://债券
                        case MarketType.MARKET_ZZ_SF_QH://期货
                        case MarketType.MARKET_ZZ_SF_WP://物品
                        case MarketType.MARKET_DL_HB:
                        case MarketType.MARKET_ZZ_HB:
                            tempVal = Convert.ToInt64(objValue) / 100L;
                            break;
                        default:
                            tempVal = Convert.ToInt64(objValue);
                            break;
                    }
                    return tempVal.ToString();
                #endregion

                // Book levels BID_1 to ASK_10 are converted through Int32, scaled by market, and
                // given a "+" sign only when positive. Example: a raw 250 in a divide-by-100
                // market gives 2, shown as "+2". A raw -150 gives -1 because the division
                // truncates toward zero, and 0 shows as "0".
                case FieldIndex.BID_1:
                case FieldIndex.BID_2:
                case FieldIndex.BID_3:
                case FieldIndex.BID_4:
                case FieldIndex.BID_5:
                case FieldIndex.BID_6:
                case FieldIndex.BID_7:
                case FieldIndex.BID_8:
                case FieldIndex.BID_9:
                case FieldIndex.BID_10:
                case FieldIndex.ASK_1:
                case FieldIndex.ASK_2:
                case FieldIndex.ASK_3:
                case FieldIndex.ASK_4:
                case FieldIndex.ASK_5:
                case FieldIndex.ASK_6:
                case FieldIndex.ASK_7:
                case FieldIndex.ASK_8:
                case FieldIndex.ASK_9:
                case FieldIndex.ASK_10:
                    tempMarketType = _Dc.GetMarketType(code);
                    num = 0;
                    switch (tempMarketType)
                    {
                        //郑州
                        case MarketType.MARKET_ZZ:
                        case MarketType.MARKET_ZZ_ZS:
                        case MarketType.MARKET_ZZ_QH:
                        case MarketType.MARKET_ZZ_WP:
                        case MarketType.MARKET_ZZ_SC:
                        case MarketType.MARKET_ZZ_JJ:
                        case MarketType.MARKET_ZZ_ZZ:
                        case MarketType.MARKET_ZZ_ZY:
                        case MarketType.MARKET_ZZ_QQ:
                            num = Convert.ToInt32(objValue) / 10;
                            break;
                        //大连
                        case MarketType.MARKET_DL:
                        case MarketType.MARKET_DL_ZS:
                        case MarketType.MARKET_DL_QH:
                        case MarketType.MARKET_DL_GP:
                        case MarketType.MARKET_DL_ZQ:
                        case MarketType.MARKET_DL_WP:
                        case MarketType.MARKET_DL_JJ:
                        case MarketType.MARKET_DL_QQ:
                        case MarketType.MARKET_ZZ_SF_GP:
                        case MarketType.MARKET_ZZ_SF_ZQ:
                        case MarketType.MARKET_ZZ_SF_QH:
                        case MarketType.MARKET_ZZ_SF_WP:
                            num = Convert.ToInt32(objValue) / 100;
                            break;
                        default:
                            num = Convert.ToInt32(objValue);
                            break;
                    }

                    if (num > 0)
                    {
                        return "+" + num.ToString();
                    }
                    else
                    {
                        return num.ToString();
                    }

                // These fields hold a fraction, which is multiplied by 100 and given two decimals
                // and a "+" when positive; 0.0123 shows as "+1.23%". The dash appears only when
                // both the rate and the last price are zero, so a zero rate on a security with a
                // price shows "0.00%".
                case FieldIndex.RATELIMIT://涨跌幅:(现价-昨收)/昨收*100%
                case FieldIndex.INCREASE_106d://涨跌幅
                case FieldIndex.HIGH_RAISE_1:
                case FieldIndex.HIGH_RAISE_5:
                case FieldIndex.HIGH_RAISE_15://15分钟涨幅
                case FieldIndex.HIGH_RAISE_30://30分钟涨幅
                case FieldIndex.HIGH_RAISE_60://60分钟涨幅
                case FieldIndex.YESINCREASE://昨日涨跌幅
                case FieldIndex.INCREASE_11d:
                case FieldIndex.INCREASE_20007d:
                    float rateChange = Convert.ToSingle(objValue);
                    float curPrice = _Dc.GetFieldDataSingle(code, FieldIndex.LAST_PRICE);
                    
                    if (rateChange.Equals(0) && curPrice.Equals(0))
                    {
                        return "─"; 
                    }

                    string rateString = string.Format("{0:F2}%", rateChange * 100);
                    if (rateChange > 0)
                    {
                        rateString = "+" + rateString;
                    }
                    return rateString;

                // Same ×100 scaling as the rate fields above, but with no sign prefix and no dash,
                // so 0 shows as "0.00%".
                case FieldIndex.INCREASE_20000d:
                    return string.Format("{0:F2}%", Convert.ToSingle(objValue) * 100.0f);
                // The "P" format multiplies by 100 and appends the current culture's percent sign
                // with two decimals, so 0.1234 shows as about "12.34%". Exact zero shows the dash
                // instead.
                case FieldIndex.CIRCULATION_RATIO:
                case FieldIndex.WARRANT_PREMIUM:
                case FieldIndex.CONVERSION_PREMIUM:
                    float warrantPremium = Convert.ToSingle(objValue);
                    if (warrantPremium.Equals(0))
                    {
                        return "─";
                    }

                    return string.Format("{0:P}", Convert.ToSingle(objValue));
                // The value is first divided by 10000 into units of 万, then the largest step that
                // fits is chosen. Examples: 123456789 gives 12345.68万, which is at least 10000, so
                // the result is 1.23亿. 5000000 gives 500, shown as "500万". 50000 gives 5, shown as
                // "5.00万". 5000 gives 0.5, which is below 1 and not zero, so the raw double "5000"
                // is printed.
                case FieldIndex.SHARE:
                    #region 带有单位的数量计算
                    double doubleTempValue = Convert.ToDouble(objValue);
                    floValue = Convert.ToSingle(doubleTempValue / 10000);
                    if (floValue >= 100000000 || floValue <= -100000000)
                    {
                        return string.Format("{0:F0}万亿", floValue / 100000000.0f);
                    }
                    else if (floValue >= 1000000 || floValue <= -1000000)
                    {
                        return string.Format("{0:F0}亿", floValue / 10000.0f);
                    }
                    else if (floValue >= 10000 || floValue <= -10000)
                    {
                        return string.Format("{0:F2}亿", floValue / 10000.0f);
                    }
                    else if (floValue >= 100 || floValue <= -100)
                    {
                        return string.Format("{0:F0}万", floValue);
                    }
                    else if (floValue >= 1 || floValue <= -1)
                    {
                        return string.Format("{0:F2}万", floValue);
                    }
                    else
                    {
                        if (floValue.Equals(0.0f))
                        {
                            return "─";
                        }
                        return string.Format("{0}", doubleTempValue);
                    }

                #endregion
                // Same cascade as SHARE, but zero is tested first and the sub-1万 remainder also
                // becomes the dash. For example 5000 gives 0.5 and shows "─", where SHARE would
                // print "5000". Values at or above 1e12 fall into the 亿 step rather than 万亿.
                case FieldIndex.TOTAL_PROFIT:
                    dblTempValue = Convert.ToDouble(objValue);
                    floValue = Convert.ToSingle(dblTempValue / 10000);
                    if (floValue.Equals(0.0f))
                    {
                        return "─";
                    }
                    else if (floValue >= 1000000 || floValue <= -1000000)
                    {
                        return string.Format("{0:F0}亿", floValue / 10000.0f);
                    }
                    else if (floValue >= 10000 || floValue <= -10000)
                    {
                        return string.Format("{0:F2}亿", floValue / 10000.0f);
                    }
                    else if (floValue >= 100 || floValue <= -100)
                    {
                        return string.Format("{0:F0}万", floValue);
                    }
                    else if (floValue >= 1 || floValue <= -1)
                    {
                        return string.Format("{0:F2}万", floValue);
                    }
                    return "─";
                // Read as decimal, so the zero test is exact and F2 rounds the decimal value; for
                // example 12.345 shows as "12.35", since decimal formatting rounds half away from
                // zero.
                case FieldIndex.TODAY_PRE_CLOSE:
                    tempValue = Convert.ToDecimal(objValue);
                    if (tempValue == 0m)
                    {
                        return "─";
                    }
                    return string.Format("{0:F2}", tempValue);
                #region 换手率,
                // Two decimals with no percent sign and no scaling: 3.456 shows as "3.46".
                case FieldIndex.EXCHANGE_RATE://2位小数
                    return string.Format("{0:F2}", Convert.ToSingle(objValue));

                // These averages and commission prices always use three decimals regardless of the
                // security's price precision.
                case FieldIndex.BID_AVERAGE:
                case FieldIndex.LENTM:
                case FieldIndex.COMMIS_BUY_PRICE:
                case FieldIndex.COMMIS_SALE_PRICE:
                case FieldIndex.COMMIS_BUY_PRICE_WEEK:
                case FieldIndex.COMMIS_SALE_PRICE_WEEK:
                    return string.Format("{0:F3}", Convert.ToSingle(objValue));
                #endregion

                #region 最新价
                // Price fields show the dash for zero. Otherwise the specifier from
                // GetPriceAccuracy is spliced into the format string. The original objValue, not
                // the float copy, is what gets formatted, so the number keeps the precision of its
                // own type.
                case FieldIndex.LAST_PRICE:
                case FieldIndex.CLOSE_PRICE:
                case FieldIndex.BUSINESS_PRICE:
                case FieldIndex.STRIKE_PRICE:
                case FieldIndex.ISSUE_PRICE_HK:
                case FieldIndex.NEWPRICE_CLOSE:
                case FieldIndex.NEWPRICE_OPEN:
                case FieldIndex.LAST_CLOSE_PRICE:
                case FieldIndex.HIGHEST_PRICE:
                case FieldIndex.LOWEST_PRICE:
                case FieldIndex.BUY_FIRST:
                case FieldIndex.BUY_SECOND:
                case FieldIndex.BUY_THIRD:
                case FieldIndex.BUY_FOURTH:
                case FieldIndex.BUY_FIFTH:
                case FieldIndex.BUY_SIXTH:
                case FieldIndex.BUY_SEVENTH:
                case FieldIndex.BUY_EIGHTTH:
                case FieldIndex.BUY_NINETH:
                case FieldIndex.BUY_TENTH:
                case FieldIndex.BUY_ONE:
                case FieldIndex.BUY_TWO:
                case FieldIndex.BUY_THREE:
                case FieldIndex.BUY_FOUR:
                case FieldIndex.BUY_FIVE:
                case FieldIndex.BUY_SIX:
                case FieldIndex.BUY_SEVEN:
                case FieldIndex.BUY_EIGHT:
                case FieldIndex.BUY_NINE:
                case FieldIndex.BUY_TEN:
                case FieldIndex.SELL_FIRST:
                case FieldIndex.SELL_SECOND:
                case FieldIndex.SELL_THIRD:
                case FieldIndex.SELL_FOURTH:
                case FieldIndex.SELL_FIFTH:
                case FieldIndex.SELL_SIXTH:
                case FieldIndex.SELL_SEVENTH:
                case FieldIndex.SELL_EIGHTTH:
                case FieldIndex.SELL_NINETH:
                case FieldIndex.SELL_TENTH:
                case FieldIndex.SELL_ONE:
                case FieldIndex.SELL_TWO:
                case FieldIndex.SELL_THREE:
                case FieldIndex.SELL_FOUR:
                case FieldIndex.SELL_FIVE:
                case FieldIndex.SELL_SIX:
                case FieldIndex.SELL_SEVEN:
                case FieldIndex.SELL_EIGHT:
                case FieldIndex.SELL_NINE:
                case FieldIndex.SELL_TEN:
                    floValue = Convert.ToSingle(objValue);
                    if (floValue.Equals(0.0f))
                    {
                        return "─";
                    }
                    string accuracy = SecurityAttribute.GetPriceAccuracy(code);
                    return string.Format("{0:" + accuracy + "}", objValue);
                #endregion

                #region 最新价-昨收
                // The dash appears only when both the change and the last price are zero. After
                // that the market picks the format: basis points for the listed ZJ_BZ and L2
                // markets, three decimals for the SF markets, and the security's price accuracy
                // for all others. Every branch adds "+" to positive values.
                case FieldIndex.CHANGE:
                    string showValue = string.Empty;
                    MarketType tempMarket = _Dc.GetMarketType(code);

                    float change = Convert.ToSingle(objValue);
                    float increasa = _Dc.GetFieldDataSingle(code, FieldIndex.LAST_PRICE);
                    if (change.Equals(0f) && increasa.Equals(0f))
                    {
                        return "─";
                    }

                    switch (tempMarket)
                    {
                        case MarketType.MARKET_ZJ_BZ:
                        case MarketType.MARKET_SHL2_ZS:
                        case MarketType.MARKET_SHL2_HQ:
                        case MarketType.MARKET_SZL2_ZS:
                        case MarketType.MARKET_SZL2_HQ:
                        case MarketType.MARKET_ZJ_BZ_SAS:
                        case MarketType.MARKET_ZJ_BZ_LXS:
                        case MarketType.MARKET_ZJ_BZ_XSR:
                            // Example of the basis-point branch: a change of 0.015 becomes 1.5,
                            // shown as "+1.50BP".
                            change = change * 100f;
                            showValue = string.Format("{0:F2}BP", change);
                            if (change > 0)
                            {
                                showValue = "+" + showValue;
                            }
                            return showValue;
                        case MarketType.MARKET_ZZ_SF_GP:
                        case MarketType.MARKET_ZZ_SF_ZQ:
                        case MarketType.MARKET_ZZ_SF_QH:
                        case MarketType.MARKET_ZZ_SF_WP:
                            showValue = String.Format("{0:F3}", change);
                            if (change > 0)
                            {
                                showValue = "+" + showValue;
                            }
                            return showValue;
                        default:
                            string parten = SecurityAttribute.GetPriceAccuracy(code);
                            showValue = string.Format("{0:" + parten + "}", change);
                            if (change > 0)
                            {
                                showValue = "+" + showValue;
                            }
                            return showValue;
                    }
                 #endregion
                #region
                // Same zero rule and precision lookup as the price group above. These fields are
                // handled separately only because they are listed in a different section of the
                // switch.
                case FieldIndex.OPEN_PRICE:                
                case FieldIndex.PRE_CLOSE_PRICE:
                    floValue = Convert.ToSingle(objValue);
                    if (floValue.Equals(0f))
                    {
                        return "─";
                    }
                    
                    string priceAccuracy = SecurityAttribute.GetPriceAccuracy(code);
                    return string.Format("{0:" + priceAccuracy + "}", objValue);
                #endregion

                #region 条件兑换的债券

                case FieldIndex.BOND_CONVERT_RATE:
                    return string.Format("{0:F2}", Convert.ToSingle(objValue));
                #endregion
                // One decimal only, with no zero placeholder, so 0 shows as "0.0".
                case FieldIndex.VOLUMN_RATIO:
                    return string.Format("{0:F1}", Convert.ToSingle(objValue));
                #region 带有%的项目
                // "P" multiplies the stored fraction by 100, so 0.025 shows as about "2.50%".
                case FieldIndex.REPO_RATE://1天回购利率
                case FieldIndex.REPOB_RATE://3天
                case FieldIndex.REPOC_RATE://7
                case FieldIndex.REPOD_RATE://14
                case FieldIndex.POSITION_CHANGE_RATIO:
                case FieldIndex.FUND_DIVIDEND_RATIO:
                    floValue = Convert.ToSingle(objValue);
                    return floValue.ToString("P");
                // Divides by 100 before the "P" format, so the stored number is already in
                // percent: 3.5 becomes 0.035, shown as about "3.50%".
                case FieldIndex.REPO_LT:
                    float repoLt = Convert.ToSingle(objValue) / 100;
                    return repoLt.ToString("P");
                #endregion
                // An eight-character value gets slashes after the fourth and sixth characters;
                // "12345678" becomes "1234/56/78". The insert at index 6 runs first so that index
                // 4 still points at the original position. Strings of any other length are
                // returned trimmed but otherwise unchanged.
                case FieldIndex.LISTING_DATE:
                case FieldIndex.AHEAD_DATE:
                    tempString = objValue.ToString().Trim();
                    if (tempString.Length == 8)
                    {
                        tempString = tempString.Insert(6, "/");
                        tempString = tempString.Insert(4, "/");
                    }
                    return tempString;
                // Money and balance-sheet fields use the same 万, 亿 and 万亿 cascade as SHARE, but
                // without a zero test, so 0 falls through to the raw branch and shows as "0".
                case FieldIndex.MAIN_NET_INFLOW:
                case FieldIndex.SUPER_ORDER_MONEY:
                case FieldIndex.BIG_ORDER_MONEY:
                case FieldIndex.MID_ORDER_MONEY:
                case FieldIndex.SMALL_ORDER_MONEY:
                case FieldIndex.MAIN_NET_INFLOW_5:
                case FieldIndex.MAIN_NET_INFLOW_10:
                case FieldIndex.MAIN_NET_INFLOW_20:
                case FieldIndex.SUPER_ORDER_MONEY_5:
                case FieldIndex.BIG_ORDER_MONEY_5:
                case FieldIndex.MID_ORDER_MONEY_5:
                case FieldIndex.SMALL_ORDER_MONEY_5:
                case FieldIndex.MAIN_NET_INFLOW_60:
                case FieldIndex.TOTAL_CAPITAL:
                case FieldIndex.FLOAT_CAPITAL:
                case FieldIndex.TOTAL_MARKET_VALUE:
                case FieldIndex.NET_ASSETS:
                case FieldIndex.TOTAL_ASSETS:
                case FieldIndex.OPERATING_INCOME:
                case FieldIndex.OPERATING_PROFIT:
                case FieldIndex.NET_PROFIT:
                case FieldIndex.TOTAL_LIABILITIES:
                case FieldIndex.CURRENT_ASSETS:
                case FieldIndex.FUND_STIMULATE_F:
                case FieldIndex.FUND_STIMULATE_B:
                case FieldIndex.FIXED_ASSETS:
                case FieldIndex.UNDISTRIBUTED_PROFIT:
                case FieldIndex.CAPITAL_RESERVE:
                case FieldIndex.INVESTMENT_INCOME:
                case FieldIndex.NON_OPERATING_INCOME:
                case FieldIndex.OPERATING_CASH_FLOW:
                case FieldIndex.PRE_TAX_PROFIT:
                case FieldIndex.FLOAT_MARKET_VALUE:
                case FieldIndex.SHAREHOLDER_EQUITY:
                case FieldIndex.MINORITY_INTEREST:
                    dblTempValue = Convert.ToDouble(objValue);
                    floValue = Convert.ToSingle(dblTempValue / 10000);
                    if (floValue >= 100000000 || floValue <= -100000000)
                    {
                        return string.Format("{0:F0}万亿", floValue / 100000000.0f);
                    }
                    else if (floValue >= 1000000 || floValue <= -1000000)
                    {
                        return string.Format("{0:F0}亿", floValue / 10000.0f);
                    }
                    else if (floValue >= 10000 || floValue <= -10000)
                    {
                        return string.Format("{0:F2}亿", floValue / 10000.0f);
                    }
                    else if (floValue >= 100 || floValue <= -100)
                    {
                        return string.Format("{0:F0}万", floValue);
                    }
                    else if (floValue >= 1 || floValue <= -1)
                    {
                        return string.Format("{0:F2}万", floValue);
                    }
                    else
                    {
                        return string.Format("{0}", dblTempValue);
                    }
                // Valuation ratios use two decimals and show the dash for exact zero, so a real
                // ratio of 0.00 cannot be told apart from missing data.
                case FieldIndex.PRICE_EARNING:
                case FieldIndex.PRICE_BOOK:
                case FieldIndex.PROFIT_RATE:
                case FieldIndex.EARNINGS_PER_SHARE:
                case FieldIndex.NET_ASSET_PER_SHARE:
                case FieldIndex.ROE:
                case FieldIndex.GROSS_MARGIN:
                    floValue = Convert.ToSingle(objValue);
                    if (floValue.Equals(0))
                    {
                        return "─";
                    }
                    return string.Format("{0:F2}", floValue);
                // Unlike INCREASE_20000d, these display fields are printed as they are, without
                // the ×100: 1.5 shows as "1.50%".
                case FieldIndex.INCREASE_20000d_DISPLAY:
                case FieldIndex.YESINCREASE_DISPLAY:
                case FieldIndex.HIGH_RAISE_1_DISPLAY:
                case FieldIndex.HIGH_RAISE_5_DISPLAY:
                    return string.Format("{0:F2}%", objValue);
                case FieldIndex.RANKING:
                case FieldIndex.RANKING_5:
                case FieldIndex.RANKING_10:
                case FieldIndex.RANKING_20:
                    return objValue.ToString();
                // Rank changes get "+" when positive, for example 3 shows as "+3"; zero and
                // negative values print as plain integers.
                case FieldIndex.RANKING_CHANGE:
                case FieldIndex.RANKING_CHANGE_5:
                case FieldIndex.RANKING_CHANGE_10:
                case FieldIndex.RANKING_CHANGE_20:
                    intValue = Convert.ToInt32(objValue);
                    if (intValue > 0)
                    {
                        return string.Format("+{0}", intValue);
                    }
                    return intValue.ToString();
                // These fractions are multiplied by 100 in float precision and get two decimals;
                // there is no sign prefix and no dash.
                case FieldIndex.POSITION_RATIO:
                case FieldIndex.RESERVE_AMOUNT:
                case FieldIndex.TWICEINCOME:
                case FieldIndex.PROCEEDS_SHARE:
                case FieldIndex.TOTAL_PROFIT_RATIO:
                case FieldIndex.INCREASE_5d:
                case FieldIndex.INCREASE_10d:
                case FieldIndex.INCREASE_20d:
                case FieldIndex.INCREASE_60d:
                    return string.Format("{0:F2}%", Convert.ToSingle(objValue) * 100.0f);
                // Settlement prices follow the same rule as the price group: the dash for zero,
                // otherwise the precision returned by GetPriceAccuracy.
                case FieldIndex.PRE_SETTLEMENT_PRICE:
                case FieldIndex.SETTLEMENT_PRICE:
                    floValue = Convert.ToSingle(objValue);
                    if (floValue.Equals(0.0f))
                    {
                        return "─";
                    }
                    string pacc = SecurityAttribute.GetPriceAccuracy(code);
                    return string.Format("{0:" + pacc + "}", objValue);
                // Zero shows the dash; any other value is rounded to a whole number, so 2.6 shows
                // as "3".
                case FieldIndex.BONUS_RATE:
                    floValue = Convert.ToSingle(objValue);
                    if (floValue.Equals(0))
                    {
                        return "─";
                    }
                    return string.Format("{0:F0}", objValue);
                // Values shorter than eight characters show the dash. Longer values keep only
                // their first eight characters, split as "1234-56-78" for "12345678…", so any
                // trailing characters are dropped.
                case FieldIndex.WT_SERIAL_NO:
                case FieldIndex.DEAL_SERIAL_NO:
                case FieldIndex.CANCEL_SERIAL_NO:
                    tempString = objValue.ToString();
                    if (tempString.Length < 8)
                    {
                        return "─";
                    }
                    else
                    {
                        return string.Format("{0}-{1}-{2}", tempString.Substring(0, 4), tempString.Substring(4, 2), tempString.Substring(6, 2));
                    }

                #region 转换率
                // Conversion figures always use four decimals, with no zero placeholder.
                case FieldIndex.CB_CONV_RATE:
                case FieldIndex.CB_CONV_VALUE:
                    return Convert.ToSingle(objValue).ToString("F4");
                #endregion
                #region 转换成本价
                case FieldIndex.CB_CONV_COST:
                case FieldIndex.CB_CONV_PRICE:
                    return Convert.ToSingle(objValue).ToString("F4");

                #endregion
                #region 百分比
                // These values are already percentages: two decimals and a percent sign are added
                // without scaling, so 12.3 shows as "12.30%".
                case FieldIndex.DAY_ENTRUST_SUCCESS://委托成功率
                case FieldIndex.WEEK_ENTRUST_SUCCESS:
                case FieldIndex.MONTH_ENTRUST_SUCCESS:
                case FieldIndex.YEAR_ENTRUST_SUCCESS:
                case FieldIndex.CB_PURE_BOND_PREMIUM:
                case FieldIndex.CB_YIELD_TO_MATURITY:
                case FieldIndex.CB_YIELD_TO_PUT:
                case FieldIndex.CB_CONV_PREMIUM:
                case FieldIndex.CB_INCREASE_5d:
                case FieldIndex.CB_INCREASE_20d:
                case FieldIndex.CB_INCREASE_60d:
                case FieldIndex.CB_INCREASE_YEAR:
                case FieldIndex.STOCK_INCREASE_5d:
                case FieldIndex.STOCK_INCREASE_20d:
                case FieldIndex.STOCK_INCREASE_60d:
                case FieldIndex.STOCK_INCREASE_YEAR:
                case FieldIndex.PRODUCT_RETURN_1M:
                case FieldIndex.PRODUCT_RETURN_3M:
                case FieldIndex.PRODUCT_RETURN_6M:
                case FieldIndex.PRODUCT_RETURN_1Y:
                case FieldIndex.PRODUCT_RETURN_3Y:
                case FieldIndex.PRODUCT_RETURN_TOTAL:
                    return string.Format("{0:F2}%", Convert.ToDouble(objValue));

                #endregion

                #region  溢价
                // Premium, yield and floor fields show the dash for zero and otherwise two
                // decimals of the original value.
                case FieldIndex.PREMIUM_RATE:
                case FieldIndex.PLUS_RATE:
                case FieldIndex.CB_PLAY_YEAR:
                case FieldIndex.BOND_DURATION:
                case FieldIndex.MOR_BOND_STOCKS_RATE:
                case FieldIndex.CB_PARITY_PRICE:
                case FieldIndex.CB_BOND_FLOOR:
                    floValue = Convert.ToSingle(objValue);
                    if (floValue.Equals(0.0f))
                    {
                        return "─";
                    }
                    return string.Format("{0:F2}", objValue);
                #endregion 

                // The integer is split by arithmetic into its leading digits, two middle digits
                // and two trailing digits; 12345678 becomes "1234-56-78". D2 pads the two smaller
                // parts, so 12340102 becomes "1234-01-02". Zero shows the dash.
                case FieldIndex.CB_REMAIN_YEAR:
                case FieldIndex.CB_LISTING_DATE:
                case FieldIndex.CB_CONV_START_DATE:
                case FieldIndex.CB_CONV_END_DATE:
                case FieldIndex.CB_MATURITY_DATE:
                    intValue = Convert.ToInt32(objValue);
                    if (intValue != 0)
                    {
                        return string.Format("{0}-{1:D2}-{2:D2}", intValue / 10000, intValue % 10000 / 100, intValue % 100);
                    }
                    return "─";
                    
                // Descriptive bond and product fields pass through as text, with an empty string
                // replaced by the dash.
                case FieldIndex.BOND_COVER_END_DATE:
                case FieldIndex.PRODUCT_CATEGORY:
                case FieldIndex.PRODUCT_STATE:
                case FieldIndex.BEN_WIN_LEVEL:
                case FieldIndex.PRODUCT_RISE:
                case FieldIndex.INVESMENT_VARIETY:
                case FieldIndex.PRODUCT_TYPE:
                case FieldIndex.PRODUCT_INCOME_DESC:
                case FieldIndex.PRODUCT_ISSUER:
                case FieldIndex.PRODUCT_CURRENCY:
                case FieldIndex.PRODUCT_PERIOD:
                    tempString = objValue.ToString();
                    if (String.IsNullOrEmpty(tempString))
                    {
                        tempString = "─";
                    }
                    return tempString;

                // Bond prices and yields show four decimals, and exact zero shows the dash; the
                // float copy is used only for the zero test.
                case FieldIndex.CHEAP_RATE:
                case FieldIndex.CB_MEASURE_YIELD_RATE:                   
                case FieldIndex.AVERAGE_YIELD_RATE:
                case FieldIndex.BOND_YIELD_RATE:
                case FieldIndex.BOND_BUY_YIELD:
                case FieldIndex.BOND_SELL_YIELD:
                case FieldIndex.BOND_YIELD_CHANGE:
                case FieldIndex.BOND_NET_PRICE:
                case FieldIndex.BOND_FULL_PRICE:
                case FieldIndex.BOND_OPEN_NET_PRICE:
                case FieldIndex.BOND_HIGH_NET_PRICE:
                case FieldIndex.BOND_SETTLE_PRICE:
                case FieldIndex.BOND_LOW_NET_PRICE:
                case FieldIndex.BOND_AVG_NET_PRICE:
                case FieldIndex.BOND_PRE_SETTLE_PRICE:
                case FieldIndex.BOND_BUY_NET_PRICE:
                case FieldIndex.BOND_SELL_NET_PRICE:
                case FieldIndex.BOND_BUY_SETTLE_PRICE:
                case FieldIndex.BOND_SELL_SETTLE_PRICE:
                case FieldIndex.BOND_COUPON_RATE:
                case FieldIndex.BOND_MODIFIED_DURATION:
                case FieldIndex.BOND_CONVEXITY:
                case FieldIndex.BOND_BUY_PRICE_1:
                case FieldIndex.BOND_BUY_PRICE_2:
                case FieldIndex.BOND_BUY_PRICE_3:
                case FieldIndex.BOND_BUY_PRICE_4:
                case FieldIndex.BOND_BUY_PRICE_5:
                case FieldIndex.BOND_SELL_PRICE_1:
                case FieldIndex.BOND_SELL_PRICE_2:
                case FieldIndex.BOND_SELL_PRICE_3:
                case FieldIndex.BOND_SELL_PRICE_4:
                case FieldIndex.BOND_SELL_PRICE_5:
                case FieldIndex.BOND_BP_CHANGE:
                case FieldIndex.BOND_YIELD_SPREAD:
                    floValue = Convert.ToSingle(objValue);
                    if (!floValue.Equals(0.0f))
                    {
                        return string.Format("{0:F4}", objValue);
                    }                  
                    return "─";
                // The "P" format multiplies by 100, so a stored 0.05 shows as about "5.00%". Zero
                // shows the dash.
                case FieldIndex.BOND_PLEDGE_RATE:
                case FieldIndex.BOND_ISSUE_RATE:
                    floValue = Convert.ToSingle(objValue);
                    if (!floValue.Equals(0.0f))
                    {
                        return string.Format("{0:P}", objValue);
                    }
                    return "─";
                // This rate is already a percentage, so only the sign is appended: 80 shows as
                // "80.00%".
                case FieldIndex.BOND_GUARANTEE_RATE:
                    if (!Convert.ToSingle(objValue).Equals(0.0f))
                    {
                        return string.Format("{0:F2}%", objValue);
                    }
                    return "─";
                // Any field the switch does not list is shown as the dash.
                default:
                    return "─";
            }
        }

        /// <summary>
        /// 获取当天的沪市委托买卖价转换量
        /// </summary>
        /// <param name="tempVol">The temp vol.</param>
        /// <param name="tempMarket">The temp market.</param>
        /// <param name="tempCycle">The temp cycle.</param>
        /// <returns>System.Int64.</returns>
        public static long ConvertVolForKlineHand(double tempVol, MarketType tempMarket, KLineCycle tempCycle)
        {
            // Converts a K-line volume to the "hand" unit in two steps. First it restores the
            // market and cycle scaling, then it divides by the market's lot size. Example: a ZJ_HB
            // daily bar of 3 becomes 3000000, then 3000000 / 100 = 30000.
            long tempVolume = GetRealVoumeByMarket(tempVol, tempMarket, tempCycle);
            int ivolDi = GetVolumeDivideNumByMarket(tempMarket);
            // The division runs in single precision and Convert.ToInt64 rounds halves to the even
            // neighbour rather than truncating: 250 / 100 = 2.5 becomes 2, while 350 / 100 = 3.5
            // becomes 4.
            tempVolume = Convert.ToInt64(tempVolume * 1.0f / ivolDi);
            return tempVolume;
        }

        /// <summary>
        /// 除以股的时间曲线依次话
        /// </summary>
        /// <param name="tempVol">The temp vol.</param>
        /// <param name="tempMarket">The temp market.</param>
        /// <param name="tempCycle">The temp cycle.</param>
        /// <returns>System.Int64.</returns>
        public static long ConvertVolForKlineStock(double tempVol, MarketType tempMarket, KLineCycle tempCycle)
        {
            // The cast to long drops any fraction before the helper sees the value (7.9 becomes
            // 7). Unlike the hand variant, no lot-size division follows.
            return GetRealVoumeByMarket((long)tempVol, tempMarket, tempCycle);
        }

        /// <summary>
        /// 获取手的时间曲线
        /// </summary>
        /// <param name="tempVolume">The temp volume.</param>
        /// <param name="tempMarket">The temp market.</param>
        /// <returns>System.Int64.</returns>
        public static long ConvertVolForTrendHand(long tempVolume, MarketType tempMarket)
        {			
			// Trend volumes use the simpler trend rescale, which has no cycle logic, and then the
			// same rounding lot-size division as the K-line path.
			long tempVol = GetRealTrendVolumeByMarket(tempVolume, tempMarket);			
            int ivolDi = GetVolumeDivideNumByMarket(tempMarket);
            tempVol = Convert.ToInt64(tempVol * 1.0f / ivolDi);
            return tempVol;
        }

        /// <summary>
        /// 获取除以股的时间曲线的依次话
        /// </summary>
        /// <param name="tempVolume">The temp volume.</param>
        /// <param name="tempMarket">The temp market.</param>
        /// <returns>System.Int64.</returns>
        public static long ConvertVolForTrendStock(long tempVolume, MarketType tempMarket)
        {			
			// Returns the market-adjusted trend volume without the lot-size division.
			return GetRealTrendVolumeByMarket(tempVolume, tempMarket);			
        }

        /// <summary>
        /// 获取明细界面的依次话
        /// </summary>
        /// <param name="tempVolume">The temp volume.</param>
        /// <param name="tempMarket">The temp market.</param>
        /// <returns>System.Int64.</returns>
        public static long ConvertVolForDetailHand(long tempVolume, MarketType tempMarket)
        {
            // Detail volumes only get the lot-size division, with the same single-precision
            // rounding as above; no market rescale is applied first.
            int ivolDi = GetVolumeDivideNumByMarket(tempMarket);
            return Convert.ToInt64(tempVolume * 1.0f / ivolDi);
        }


        /// <summary>
        /// 根据市场代码获取除以的
        /// </summary>
        /// <param name="market">The market.</param>
        /// <returns>System.Int32.</returns>
        public static int GetVolumeDivideNumByMarket(MarketType market)
        {
            // Lot size used to turn share counts into hands. Markets not listed below keep 100,
            // the first group uses 1 (the volume is already in display units), and the MARKET_ZZ
            // group uses 10.
            int ivolDi = 100;
            switch (market)
            {
                case MarketType.MARKET_SGT_QH://申港通期货
                case MarketType.MARKET_SH_HB://沪港通
                case MarketType.MARKET_SH_JJ://沪市基金
                case MarketType.MARKET_SH_QH://沪市期货
                case MarketType.MARKET_SH_QZ://沪市权证
                case MarketType.MARKET_SH_ZQ://沪市债券
                case MarketType.MARKET_SH_ZS://沪市指数
                case MarketType.MARKET_SZ_AG://深市A股
                case MarketType.MARKET_SZ_BK://深市板块
                case MarketType.MARKET_SZ_GZ://深市国债现货
                case MarketType.MARKET_SZ_HB://深港通
                case MarketType.MARKET_SZ_HGQ://深市回购行情
                case MarketType.MARKET_SZ_JJ://深市基金
                case MarketType.MARKET_SZ_QZ://深市权证
                case MarketType.MARKET_ZJ_BZ:
                case MarketType.MARKET_SHL2_ZS:
                case MarketType.MARKET_SHL2_HQ:
                case MarketType.MARKET_SZL2_ZS:
                case MarketType.MARKET_SZL2_HQ:
                case MarketType.MARKET_ZJ_BZ_SAS:
                case MarketType.MARKET_SZ_XSB://小三板
                case MarketType.MARKET_QJY_QH:
                case MarketType.MARKET_HN_BB:
                case MarketType.MARKET_HN_CG:
                case MarketType.MARKET_HN_EX:
                case MarketType.MARKET_HN_YB:
                case MarketType.MARKET_ZJ_BZ_GDR:
                case MarketType.MARKET_ZJ_BZ_SAF:
                case MarketType.MARKET_ZJ_BZ_FBS:
                case MarketType.MARKET_ZJ_BZ_ABS:
                case MarketType.MARKET_SH_GGT:
                case MarketType.MARKET_SZ_GGT:
                case MarketType.MARKET_BJ_AG:
                    ivolDi = 1;
                    break;
                case MarketType.MARKET_ZZ:
                case MarketType.MARKET_ZZ_ZS:
                case MarketType.MARKET_ZZ_QH:
                case MarketType.MARKET_ZZ_WP:
                case MarketType.MARKET_ZZ_SC:
                case MarketType.MARKET_ZZ_JJ:
                case MarketType.MARKET_ZZ_ZZ:
                case MarketType.MARKET_ZZ_ZY:
                case MarketType.MARKET_ZZ_QQ:
                    ivolDi = 10;
                    break;
            }

            return ivolDi;
        }

        /// <summary>
        /// 获取除以的
        /// </summary>
        /// <param name="tempVolume">The temp volume.</param>
        /// <param name="tempMarket">The temp market.</param>
        /// <param name="tempCycle">The temp cycle.</param>
        /// <returns>System.Int64.</returns>
        private static long GetRealVoumeByMarket(double tempVolume, MarketType tempMarket, KLineCycle tempCycle)
        {
            // The default result is the volume truncated to an integer. Each later branch
            // recomputes from the original argument rather than from this value.
            long tempVol = (long)tempVolume;
            // Because && binds tighter than ||, the test is four separate clauses joined by OR.
            // Each clause asks whether the market is a key in one lookup table while excluding one
            // named market.
            if (SecurityAttribute.SHL1MarketType.ContainsKey(tempMarket) && (tempMarket != MarketType.MARKET_SHL2_ZS)
                || (SecurityAttribute.SHL2MarketType.ContainsKey(tempMarket) && (tempMarket != MarketType.MARKET_SHL2_HQ))
                || (SecurityAttribute.SZL1MarketType.ContainsKey(tempMarket) && (tempMarket != MarketType.MARKET_SZL2_ZS))
                || (SecurityAttribute.SZL2MarketType.ContainsKey(tempMarket) && (tempMarket != MarketType.MARKET_SZL2_HQ)))
            {
                // Only cycles whose KLineCycle value orders after CycleMint60 are scaled by 10000,
                // so minute bars, and the 60-minute bar itself, keep the stored value.
                if (tempCycle > KLineCycle.CycleMint60)
                {
                    tempVol = (long)tempVolume * 10000;
                }
            }

            // For ZJ_HB and ZJ_QQ, bars longer than 60 minutes are scaled by 1000000, while
            // 60-minute bars are scaled by 100. Shorter cycles keep whatever the earlier block
            // produced.
            if (tempMarket == MarketType.MARKET_ZJ_HB || tempMarket == MarketType.MARKET_ZJ_QQ)
            {
                if (tempCycle > KLineCycle.CycleMint60)
                {
                    // The cast applies to tempVolume before the multiplication, so a stored 1.7
                    // becomes 1 and then 1000000.
                    tempVol = (long)tempVolume * 1000000;
                }
                else if (tempCycle == KLineCycle.CycleMint60)
                {
                    tempVol = (long)tempVolume * 100;
                }
            }

            // This runs after the two blocks above and overwrites tempVol for SGT_QH on long
            // cycles, scaling by 10000.
            if (tempMarket == MarketType.MARKET_SGT_QH)
            {
                if (tempCycle > KLineCycle.CycleMint60)
                {
                    tempVol = (long)tempVolume * 10000;
                }
            }
            return tempVol;
        }

        /// <summary>
        /// 根据市场获取真实的时间曲线
        /// </summary>
        /// <param name="tempVolume">The temp volume.</param>
        /// <param name="tempMarket">The temp market.</param>
        /// <returns>System.Int64.</returns>
        private static long GetRealTrendVolumeByMarket(long tempVolume, MarketType tempMarket)
        {
            // Only ZJ_HB and ZJ_QQ trend volumes are scaled, by 100; every other market is
            // returned unchanged.
            long tempVol = tempVolume;
            if (tempMarket == MarketType.MARKET_ZJ_HB || tempMarket == MarketType.MARKET_ZJ_QQ)
            {
                tempVol = tempVolume * 100L;
            }
            return tempVol;
        }



        #region 绘制文本相关的函数
        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="text">The text.</param>
        /// <param name="color">The color.</param>
        /// <param name="rec">The rec.</param>
        /// <param name="format">The format.</param>
        /// <param name="font">The font.</param>
        private static void DrawText(Graphics g, string text, Color color, Rectangle rec, StringFormat format, string font)
        {
            // Uses a default cell of 9 by 28 units. The other overload may rescale or replace both
            // numbers, depending on the face name and the DPI.
            DrawText(g, text, color, rec, format, font, 9, 28);
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="g">画布.</param>
        /// <param name="text">文本.</param>
        /// <param name="color">绘图颜色.</param>
        /// <param name="rec">矩阵.</param>
        /// <param name="format">The string fromat.</param>
        /// <param name="font">字体名.</param>
        /// <param name="letterWith">字体宽.</param>
        /// <param name="letterHeight">字体高.</param>
        private static void DrawText(Graphics g, string text, Color color, Rectangle rec, StringFormat format, string font, int letterWith, int letterHeight)
        {
            // mono 下没有 gdi32：用 GDI+ 写字（GetHdc 之后的调用失败会让 g 一直被占住）
            if (Type.GetType("Mono.Runtime") != null)
            {
                // On Mono, the face name and width are ignored. The preset Font9 is used for
                // heights of 12 or less and Font10 otherwise, and the brush is disposed after the
                // call.
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.DrawString(text, letterHeight <= 12 ? QuoteFontManager.CurrentQuoteFont.Font9 : QuoteFontManager.CurrentQuoteFont.Font10, brush, rec, format);
                }
                return;
            }
            // Any exception in either drawing path is swallowed, so a failed draw leaves the area
            // blank instead of propagating to the caller.
            try
            {
                // Without gdi32 (mono) the text is drawn through GDI+ in a font of the same width.
                if (NoGdi32)
                {
                    // This branch is reached only when the runtime is not Mono but gdi32 could not
                    // be bound. The pixel size is the DPI-adjusted width × 1.3, so a width of 9
                    // gives about 11.7 px if no DPI scaling applies. "System" is replaced by
                    // Arial.
                    using (Font f = new Font(font == "System" ? "Arial" : font, QuoteFontManager.Caculate_Dpi_PX(letterWith) * 1.3f, GraphicsUnit.Pixel))
                    using (SolidBrush b = new SolidBrush(color))
                    {
                        g.DrawString(text, f, b, rec, format);
                    }
                    return;
                }
                // The current GDI+ clip bounds are rounded to integers so that a GDI clip region
                // of the same rectangle can be applied to the borrowed HDC; this keeps GDI text
                // inside the area the caller clipped to.
                System.Drawing.RectangleF t_clipRect = g.ClipBounds;
                Rectangle re = new Rectangle(Convert.ToInt32(t_clipRect.Left), Convert.ToInt32(g.ClipBounds.Top), Convert.ToInt32(g.ClipBounds.Width), Convert.ToInt32(g.ClipBounds.Height));


                //新版绘图测试用代码 开始--------------------------
                int fcolor = (color.B << 16) + (color.G << 8) + color.R;

                // These start values are overwritten by GetFormat for any of the three
                // StringAlignment values.
                int hstyle = DT_RIGHT;
                int vstyle = DT_VCENTER;

                GetFormat(ref hstyle, ref vstyle, format);
                // From here until ReleaseHdc, GDI+ drawing methods must not be called on g,
                // because the Graphics is locked while its HDC is handed out.
                IntPtr hdc = g.GetHdc();

                // The region is selected into the DC and deleted further down. After
                // SelectClipRgn, the DC holds its own copy of the region, so deleting the handle
                // does not remove the clip.
                IntPtr rgn = CreateRectRgn(re.Left, re.Top, re.Right, re.Bottom);
                SelectClipRgn(hdc, rgn);


                // From here on, the width is in DPI-adjusted pixels, and every branch below
                // derives the height from it or scales the height separately.
                letterWith = QuoteFontManager.Caculate_Dpi_PX(letterWith);

                // For the "System" face, the caller's height is discarded. At a DPI scale of 1.25
                // or less, the height is 2.5 × width (9 gives 22 after truncation); above 1.25, a
                // fixed 10 by 22 Arial cell is used instead.
                if (font == "System")
                {
                    if(QuoteFontManager.DpiPercent <=1.25f)
                    letterHeight = (int)(letterWith*2.5f);
                    else if (QuoteFontManager.DpiPercent > 1.25f)
                    {
                        letterWith = 10;
                        letterHeight = 22;
                        font = "Arial";
                    }

                    // The static flag makes this diagnostic line appear once per process, on the
                    // first "System" draw.
                    if (_isFirst)
                    {
                        LogUtilities.LogMessage("tst dpi : " + QuoteFontManager.DpiPercent + " width : " + letterWith + " height : " + letterHeight);
                        _isFirst = false;
                    }
                }
                else if (font == "宋体")
                {
                    // The Song face uses a height of twice the adjusted width, so the caller's
                    // height is also ignored here; DrawSongFontText's 7 by 14 becomes 14 high when
                    // no DPI scaling applies.
                    letterHeight = letterWith*2;
                }
                else
                {
                    // For any other face, the caller's height is DPI-adjusted in the same way as
                    // the width.
                    letterHeight = QuoteFontManager.Caculate_Dpi_PX(letterHeight);
                }
                // Arguments in order are height, width, escapement, orientation, weight, italic,
                // underline, strikeout, charset, output precision, clip precision, quality, pitch
                // and family, and face name; every flag past the charset is zero, which leaves
                // those choices to GDI.
                IntPtr textFont = CreateFont(letterHeight, letterWith, 0, 0, FW_THIN, 0, 0, 0, GB2312_CHARSET, 0, 0, 0, 0, font);

                SetBkMode(hdc, TRANSPARENT);
                SetTextColor(hdc, fcolor);

                // SelectObject returns the font that was selected before, which must be put back
                // before the new font can be deleted.
                IntPtr oldFont = SelectObject(hdc, textFont);//绘制写入对象
                // Horizontal flags take the low bits and vertical flags the next bits, so a right,
                // vertically centred line is 2 | 4 | 0x20 = 0x26.
                int textFormat = hstyle | vstyle | DT_SINGLELINE;
                // The target rectangle is the caller's rec, not the clip bounds; the clip region
                // only limits which pixels inside it may be painted.
                Rect region = new Rect(rec);
                // The character count is the UTF-16 length, which matches the Unicode entry point
                // declared for DrawText.
                DrawText(hdc, text, text.Length, ref region, textFormat);//绘制文字
                // The old font goes back in before DeleteObject, because GDI does not delete an
                // object that is still selected into a DC.
                SelectObject(hdc, oldFont);
                DeleteObject(textFont);//删除字体
                DeleteObject(rgn);//删除范围对象
                // Releasing the HDC returns control to GDI+, so g can be drawn on again after this
                // call.
                g.ReleaseHdc(hdc);
                //新版绘图测试用代码 结束--------------------------
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 重新装模格式
        /// </summary>
        /// <param name="hstyle">The hstyle.</param>
        /// <param name="vstyle">The vstyle.</param>
        /// <param name="format">The format.</param>
        private static void GetFormat(ref int hstyle, ref int vstyle, StringFormat format)
        {
            // Maps GDI+ horizontal alignment to DrawText flags: Near becomes left, Center becomes
            // centre and Far becomes right.
            switch (format.Alignment)
            {
                case StringAlignment.Center://水平居中
                    hstyle = DT_CENTER;//参数1/1|2|4|8/|1
                    break;
                case StringAlignment.Far://左右靠齐
                    hstyle = DT_RIGHT;
                    break;
                case StringAlignment.Near://上下靠齐
                    hstyle = DT_LEFT;
                    break;

            }

            // Maps GDI+ vertical alignment in the same way. The vertical flags only work together
            // with DT_SINGLELINE, which DrawText adds.
            switch (format.LineAlignment)
            {
                case StringAlignment.Center:
                    vstyle = DT_VCENTER;//参数
                    break;
                case StringAlignment.Far:
                    vstyle = DT_BOTTOM;//参数
                    break;
                case StringAlignment.Near:
                    vstyle = DT_TOP;
                    break;
            }
        }

        /// <summary>
        /// 打印数字字符
        /// </summary>
        /// <param name="g">着色器.</param>
        /// <param name="text">文字.</param>
        /// <param name="color">颜色.</param>
        /// <param name="rec">矩阵区域.</param>
        /// <param name="format">The string fromat.</param>
        public static void DrawNumber(Graphics g, string text, Color color, RectangleF rec, StringFormat format)
        {
            // Default cell of 9 by 28 with the "System" face, which DrawText then rescales by DPI
            // as described there.
            DrawNumber(g, text, color, rec, format, 9, 28);
        }

        /// <summary>
        /// 打印数字
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="text">The text.</param>
        /// <param name="color">The color.</param>
        /// <param name="rec">The rec.</param>
        /// <param name="format">The format.</param>
        /// <param name="letterWith">Width of the letter.</param>
        /// <param name="letterHeight">Height of the letter.</param>
        public static void DrawNumber(Graphics g, string text, Color color, RectangleF rec, StringFormat format, int letterWith, int letterHeight)
        {
            // Convert.ToInt32 rounds each float to the nearest integer, with halves going to the
            // even neighbour, so 10.5 becomes 10 and 11.5 becomes 12; this differs from truncating
            // with a cast.
            DrawNumber(g, text, color, new Rectangle(Convert.ToInt32(rec.X), Convert.ToInt32(rec.Y), Convert.ToInt32(rec.Width), Convert.ToInt32(rec.Height)), format, letterWith, letterHeight);
        }

        /// <summary>
        /// 打印数字
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="text">The text.</param>
        /// <param name="color">The color.</param>
        /// <param name="rec">The rec.</param>
        /// <param name="format">The format.</param>
        public static void DrawNumber(Graphics g, string text, Color color, Rectangle rec, StringFormat format)
        {
            // Numbers always use the "System" face; its height is recomputed inside DrawText, so
            // the 28 passed here has no effect on that path.
            DrawText(g, text, color, rec, format, "System", 9, 28);
        }


        /// <summary>
        /// 打印数字
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="text">The text.</param>
        /// <param name="color">The color.</param>
        /// <param name="rec">The rec.</param>
        /// <param name="format">The format.</param>
        /// <param name="letterWith">Width of the letter.</param>
        /// <param name="letterHeight">Height of the letter.</param>
        public static void DrawNumber(Graphics g, string text, Color color, Rectangle rec, StringFormat format, int letterWith, int letterHeight)
        {
            // Even with an explicit width and height, the "System" path derives its own height
            // from the width.
            DrawText(g, text, color, rec, format, "System", letterWith, letterHeight);
        }

        /// <summary>
        /// 打印数字和中文的
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="text">The text.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="font">The font.</param>
        /// <param name="writeRec">The write rec.</param>
        /// <param name="wFormat">The W format.</param>
        public static void DrawChineseAndNumber(Graphics g, string text, SolidBrush brush, Font font, RectangleF writeRec, StringFormat wFormat)
        {
            // Rounds the float rectangle to integers the same way as DrawNumber and forwards to
            // the integer overload.
            DrawChineseAndNumber(g, text, brush, font, new Rectangle(Convert.ToInt32(writeRec.X), Convert.ToInt32(writeRec.Y), Convert.ToInt32(writeRec.Width), Convert.ToInt32(writeRec.Height)), wFormat);
        }

        /// <summary>
        /// 打印数字和中文的
        /// </summary>
        /// <param name="g">着色器.</param>
        /// <param name="text">文字.</param>
        /// <param name="brush">字体颜色刷子.</param>
        /// <param name="font">为微软雅黑，有可能会引发亮度问题.</param>
        /// <param name="writeRec">矩阵区域.</param>
        /// <param name="wFormat">The string fromat.</param>
        public static void DrawChineseAndNumber(Graphics g, string text, SolidBrush brush, Font font, Rectangle writeRec, StringFormat wFormat)
        {
            // Splits the text at its first CJK ideograph: the part before it is drawn in the
            // numeric "System" face, and the part from it onward in the Song face.
            bool startWithChinese = false;
            bool isContainChinese = false;
            string[] headsAndTails = null;
            for (int i = 0; i < text.Length; i++)
            {
                string code = text.Substring(i, 1);
                // The character class covers the ideograph block from 一 to 龥, so Latin letters,
                // digits, CJK punctuation and full-width symbols do not count as Chinese here.
                if (Regex.IsMatch(code, @"^[一-龥]+$"))
                {
                    // headsAndTails[0] holds everything before the first ideograph, and
                    // headsAndTails[1] holds that ideograph and everything after it; the loop
                    // stops at the first match.
                    headsAndTails = new string[2];
                    headsAndTails[0] = text.Substring(0, i);
                    headsAndTails[1] = text.Substring(i);
                    if (i == 0)
                    {
                        startWithChinese = true;
                    }
                    isContainChinese = true;
                    break;
                }
            }

            // An empty string, or text with no ideograph, is drawn entirely in the numeric face.
            if (!isContainChinese)
            {
                DrawNumber(g, text, brush.Color, writeRec, wFormat);
                return;
            }

            // Text that starts with an ideograph is drawn entirely in the Song face, digits
            // included.
            if (startWithChinese)
            {
                DrawSongFontText(g, text, brush.Color, writeRec, wFormat, font);
                return;
            }

            #region 字符串中有个别的中文字符
            RectangleF numberRec = (RectangleF)writeRec;
            switch (wFormat.Alignment)
            {
                // For right alignment, the numeric head is drawn right-aligned in a rectangle
                // shortened by the tail's measured width minus 4, and then the tail is drawn
                // right-aligned in the full rectangle. Example: a width of 100 with a tail
                // measuring 30 puts the head's right edge at 74.
                case StringAlignment.Far:                    
                    // The width is measured with the GDI+ font passed in, while the tail is drawn
                    // with a GDI Song font, so the 4-pixel allowance absorbs part of the
                    // difference between the two.
                    int offsetX = Convert.ToInt32(g.MeasureString(headsAndTails[1], font).Width) - 4;
                    numberRec.Width -= offsetX;
                    DrawNumber(g, headsAndTails[0], brush.Color, new Rectangle(Convert.ToInt32(numberRec.X), Convert.ToInt32(numberRec.Y), Convert.ToInt32(numberRec.Width), Convert.ToInt32(numberRec.Height)), wFormat);
                    numberRec = (RectangleF)writeRec;
                    Rectangle rectangle = new Rectangle(writeRec.X, writeRec.Top, writeRec.Width, writeRec.Height);
                    DrawSongFontText(g, headsAndTails[1], brush.Color, rectangle, wFormat, font);
                    break;
                // For left alignment, the head is drawn from the left edge, and the tail rectangle
                // is then moved right and narrowed by the head's measured width, so the tail
                // starts where the head ends.
                case StringAlignment.Near:
                    DrawNumber(g, headsAndTails[0], brush.Color, new Rectangle(Convert.ToInt32(numberRec.X), Convert.ToInt32(numberRec.Y), Convert.ToInt32(numberRec.Width), Convert.ToInt32(numberRec.Height)), wFormat);
                    numberRec.X += g.MeasureString(headsAndTails[0], font).Width;
                    numberRec.Width -= g.MeasureString(headsAndTails[0], font).Width;
                    DrawSongFontText(g, headsAndTails[1], brush.Color, numberRec, wFormat, font);
                    break;
                // For centring, the head is centred in a rectangle shortened by the tail's width,
                // and the tail is centred in a rectangle widened by the head's width, so the two
                // halves are pushed apart around the middle.
                case StringAlignment.Center:
                    numberRec.Width -= g.MeasureString(headsAndTails[1], font).Width;
                    DrawNumber(g, headsAndTails[0], brush.Color, new Rectangle(Convert.ToInt32(numberRec.X), Convert.ToInt32(numberRec.Y), Convert.ToInt32(numberRec.Width), Convert.ToInt32(numberRec.Height)), wFormat);
                    numberRec = (RectangleF)writeRec;
                    numberRec.Width += g.MeasureString(headsAndTails[0], font).Width;
                    DrawSongFontText(g, headsAndTails[1], brush.Color, numberRec, wFormat, font);
                    break;
            }
            #endregion
        }

        
        /// <summary>
        /// Rounds the float rectangle to integers and forwards to the integer overload with the
        /// same font.
        /// </summary>
        public static void DrawSongFontText(Graphics g, string text, Color color, RectangleF rec, StringFormat format, Font font)
        {
            DrawSongFontText(g, text, color, new Rectangle(Convert.ToInt32(rec.X), Convert.ToInt32(rec.Y), Convert.ToInt32(rec.Width), Convert.ToInt32(rec.Height)), format, font);
        }

        /// <summary>
        /// Draws the song font text.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="text">The text.</param>
        /// <param name="color">The color.</param>
        /// <param name="rec">The rec.</param>
        /// <param name="format">The format.</param>
        /// <param name="font">The font.</param>
        public static void DrawSongFontText(Graphics g, string text, Color color, Rectangle rec, StringFormat format, Font font)
        {
            // The font is matched by reference with ==, which System.Drawing.Font does not
            // overload. Only the exact Font7 or Font12 instances from QuoteFontManager select the
            // 6 by 12 or 8 by 16 cell; any other Font, even one with the same face and size, gets
            // 7 by 14.
            if (font == QuoteFontManager.CurrentQuoteFont.Font7)
            {
                DrawText(g, text, color, rec, format, "宋体", 6,12);
            }
            else if (font == QuoteFontManager.CurrentQuoteFont.Font12)
            {
                DrawText(g, text, color, rec, format, "宋体", 8, 16);
            }
            else
            {
                DrawText(g, text, color, rec, format, "宋体", 7, 14);
            }
        }

        /// <summary>
        /// Draws the song font text
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="text">The text.</param>
        /// <param name="color">The color.</param>
        /// <param name="rec">The rec.</param>
        /// <param name="format">The rec.</param>        
        public static void DrawSongFontText(Graphics g, string text, Color color, Rectangle rec, StringFormat format)
        {
            // Without a font argument, the Font12 instance is used, which selects the 8 by 16 Song
            // cell.
            DrawSongFontText(g, text, color, rec, format, QuoteFontManager.CurrentQuoteFont.Font12);
        }

        /// <summary>
        /// Draws the song font text.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="text">The text.</param>
        /// <param name="color">The color.</param>
        /// <param name="rec">The rec.</param>
        /// <param name="format">The format.</param>
        public static void DrawSongFontText(Graphics g, string text, Color color, RectangleF rec, StringFormat format)
        {
            // Rounds the float rectangle to integers and then uses the Font12 cell, like the
            // overload above.
            DrawSongFontText(g, text, color, new Rectangle(Convert.ToInt32(rec.X), Convert.ToInt32(rec.Y), Convert.ToInt32(rec.Width), Convert.ToInt32(rec.Height)), format, QuoteFontManager.CurrentQuoteFont.Font12);
        }

        #endregion

        #region 画线(需要调用系统API)
        /// <summary>
        /// Paints the line.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="textColor">Color of the text.</param>
        /// <param name="startPosition">The start position.</param>
        /// <param name="endPosition">The end position.</param>
        public static void PaintLine(Graphics g, Color textColor, Point startPosition, Point endPosition)
        {
            // When gdi32 cannot be called, GDI+ draws a 1-pixel pen line, which includes the end
            // point. The GDI path below does not paint its last pixel.
            if (NoGdi32)
            {
                using (Pen pen = new Pen(textColor))
                {
                    g.DrawLine(pen, startPosition, endPosition);
                }
                return;
            }
            // As in DrawText, no GDI+ call may be made on g until ReleaseHdc.
            IntPtr hdc = g.GetHdc();

            int width = 1;//线条粗细
            // ColorTranslator.ToWin32 produces the same red-in-low-byte COLORREF that DrawText
            // packs by hand; the pen is one pixel wide and solid.
            IntPtr hPen = CreatePen(PenStyle.PS_SOLID, width, (uint)ColorTranslator.ToWin32(textColor));
            IntPtr oldPen = SelectObject(hdc, hPen);
            // MoveToEx sets the start point without drawing, and LineTo then paints up to, but not
            // including, the end point.
            MoveToEx(hdc, startPosition.X, startPosition.Y, IntPtr.Zero);
            LineTo(hdc, endPosition.X, endPosition.Y);
            // SelectObject returns the pen it replaces, which is the new pen, so this line
            // restores the old pen and frees the new one in one step.
            DeleteObject(SelectObject(hdc, oldPen));
            g.ReleaseHdc(hdc);
        }


        /// <summary>
        /// Paints the line.
        /// </summary>
        /// <param name="g">画布.</param>
        /// <param name="textColor">Color of the text.</param>
        /// <param name="x1">开始的X坐标.</param>
        /// <param name="y1">开始的y坐标.</param>
        /// <param name="x2">结束的X坐标.</param>
        /// <param name="y2">结束的Y坐标.</param>
        public static void PaintLine(Graphics g, Color textColor, int x1, int y1, int x2, int y2)
        {
            // Wraps the coordinates in Points and uses the same GDI or GDI+ choice.
            PaintLine(g, textColor, new Point(x1, y1), new Point(x2, y2));
        }
        #endregion

        #region 升级辅助扩展
        /// <summary>
        /// Paints the rec.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="textcolor">Color of the textcolor.</param>
        /// <param name="rec">The rec.</param>
        public static void PaintRec(Graphics g, Color textcolor, Rectangle rec)
        {
            // Draws the outline as four separate lines: top, right, bottom, then left. The outline
            // runs along Right and Bottom themselves, not one pixel inside them.
            PaintLine(g, textcolor, rec.Left, rec.Top, rec.Right, rec.Top);
            PaintLine(g, textcolor, rec.Right, rec.Top, rec.Right, rec.Bottom);
            PaintLine(g, textcolor, rec.Left, rec.Bottom, rec.Right, rec.Bottom);
            PaintLine(g, textcolor, rec.Left, rec.Top, rec.Left, rec.Bottom);
        }
        #endregion
        
        #region 获取画刷Brush

        /// <summary>
        /// 各数据项相应的绘图颜色
        /// </summary>
        /// <param name="code">证券代码.</param>
        /// <param name="index">数据项索引.</param>
        /// <returns>System.Drawing.SolidBrush.</returns>
        public static SolidBrush GetBrush(int code, FieldIndex index)
        {
            // Every branch selects one of the QuoteDrawService colours. Comparison branches that
            // match no condition, such as a NaN value, keep this normal colour.
            var brushColor = QuoteDrawService.BrushColorNormal;
            MarketType marketType;
            Object preClosePrice;
            float tempPreClosePrice;
            float tempNewPrice;
            MarketType tempMarket;
            Object tempCurSpread;
            float temp_newPrice;
            float temp_curSpread;
            float tempCurRation;

            // No value is passed in. Each comparison reads current numbers from the data center by
            // code and field, so the colour reflects stored data, not the text that was formatted.
            switch (index)
            {
                // Fixed colours: sell volume uses the down colour and buy volume the up colour,
                // whatever their values.
                case FieldIndex.SELL_VOL:
                    brushColor = QuoteDrawService.BrushColorDown;
                    break;
                case FieldIndex.BUY_VOL:
                    brushColor = QuoteDrawService.BrushColorUp;                    
                    break;
                case FieldIndex.TOTAL_MONEY:
                case FieldIndex.TOTAL_AMOUNT:
                    brushColor = QuoteDrawService.BrushColorAmount;                    
                    break;

                #region 升级到
                case FieldIndex.TOTAL_VOLUME:
                    brushColor = QuoteDrawService.BrushColorVolumn;                    
                    break;
                case FieldIndex.UP_COUNT:
                    brushColor = QuoteDrawService.BrushColorUp;                    
                    break;
                case FieldIndex.SAME_COUNT:
                    brushColor = QuoteDrawService.BrushColorSame;
                    break;
                case FieldIndex.DOWN_COUNT:
                    brushColor = QuoteDrawService.BrushColorDown;
                    break;
                #endregion

                // These static fields always use the info-panel white, whatever their values.
                case FieldIndex.TODAY_PRE_CLOSE:
                case FieldIndex.CIRCULATION_RATIO:
                case FieldIndex.PRICE_EARNING:
                case FieldIndex.TOTAL_CAPITAL:
                case FieldIndex.FLOAT_CAPITAL:
                case FieldIndex.TOTAL_MARKET_VALUE:
                case FieldIndex.CLOSE_PRICE:
                case FieldIndex.PRICE_BOOK:
                case FieldIndex.FLOAT_MARKET_VALUE:
                case FieldIndex.TRADE_VOL:
                case FieldIndex.WT_SERIAL_NO:
                case FieldIndex.DEAL_SERIAL_NO:
                case FieldIndex.CANCEL_SERIAL_NO:
                case FieldIndex.EXECUTE_LOGHT:
                case FieldIndex.EXECUTE_LOGHT_SMALL:
                case FieldIndex.EXER_LOGHT_SMALL:
                case FieldIndex.DISTICT_DETAIL_TYPE_DESC:
                case FieldIndex.TYPE_SIGN:
                    brushColor = QuoteDrawService.BrushColorInfopanelNormalWhite;
                    break;
                case FieldIndex.VOLUMN_RATIO:
                case FieldIndex.FUND_STIMULATE_F:
                case FieldIndex.FUND_STIMULATE_B:
                case FieldIndex.SHARE:
                    brushColor = QuoteDrawService.BrushKlineButtonTextSelectColor;
                    break;
                // Order-book volumes, rankings and balance-sheet amounts share the volume colour
                // and are not compared with any reference.
                case FieldIndex.BID_VOL_1:
                case FieldIndex.BID_VOL_2:
                case FieldIndex.BID_VOL_3:
                case FieldIndex.BID_VOL_4:
                case FieldIndex.BID_VOL_5:
                case FieldIndex.BID_VOL_6:
                case FieldIndex.BID_VOL_7:
                case FieldIndex.BID_VOL_8:
                case FieldIndex.BID_VOL_9:
                case FieldIndex.BID_VOL_10:
                case FieldIndex.ASK_VOL_1:
                case FieldIndex.ASK_VOL_2:
                case FieldIndex.ASK_VOL_3:
                case FieldIndex.ASK_VOL_4:
                case FieldIndex.ASK_VOL_5:
                case FieldIndex.ASK_VOL_6:
                case FieldIndex.ASK_VOL_7:
                case FieldIndex.ASK_VOL_8:
                case FieldIndex.ASK_VOL_9:
                case FieldIndex.ASK_VOL_10:
                case FieldIndex.WARRANT_PREMIUM:
                case FieldIndex.CONVERSION_PREMIUM:
                case FieldIndex.RANKING:
                case FieldIndex.RANKING_5:
                case FieldIndex.RANKING_10:
                case FieldIndex.RANKING_20:
                case FieldIndex.NET_ASSETS:
                case FieldIndex.TOTAL_ASSETS:
                case FieldIndex.OPERATING_INCOME:
                case FieldIndex.OPERATING_PROFIT:
                case FieldIndex.NET_PROFIT:
                case FieldIndex.TOTAL_LIABILITIES:
                case FieldIndex.CURRENT_ASSETS:
                case FieldIndex.EARNINGS_PER_SHARE:
                case FieldIndex.FIXED_ASSETS:
                case FieldIndex.UNDISTRIBUTED_PROFIT:
                case FieldIndex.CAPITAL_RESERVE:
                case FieldIndex.INVESTMENT_INCOME:
                case FieldIndex.NON_OPERATING_INCOME:
                case FieldIndex.OPERATING_CASH_FLOW:
                case FieldIndex.PRE_TAX_PROFIT:
                case FieldIndex.GROSS_MARGIN:
                case FieldIndex.SHAREHOLDER_EQUITY:
                case FieldIndex.MINORITY_INTEREST:
                    brushColor = QuoteDrawService.BrushColorVolumn;                    
                    break;
                case FieldIndex.LAST_PRICE:
                case FieldIndex.OPEN_PRICE:
                case FieldIndex.BUSINESS_PRICE:
                case FieldIndex.STRIKE_PRICE:
                case FieldIndex.ISSUE_PRICE_HK:
                case FieldIndex.BUY_FIRST:
                case FieldIndex.BUY_SECOND:
                case FieldIndex.BUY_THIRD:
                case FieldIndex.BUY_FOURTH:
                case FieldIndex.BUY_FIFTH:
                case FieldIndex.BUY_SIXTH:
                case FieldIndex.BUY_SEVENTH:
                case FieldIndex.BUY_EIGHTTH:
                case FieldIndex.BUY_NINETH:
                case FieldIndex.BUY_TENTH:
                case FieldIndex.BUY_ONE:
                case FieldIndex.BUY_TWO:
                case FieldIndex.BUY_THREE:
                case FieldIndex.BUY_FOUR:
                case FieldIndex.BUY_FIVE:
                case FieldIndex.BUY_SIX:
                case FieldIndex.BUY_SEVEN:
                case FieldIndex.BUY_EIGHT:
                case FieldIndex.BUY_NINE:
                case FieldIndex.BUY_TEN:
                    // Buy-side prices are compared with the previous settlement price for the
                    // listed markets and with the previous close for all others.
                    marketType = _Dc.GetMarketType(code);
                    switch (marketType)
                    {
                        case MarketType.MARKET_SGT_QH:
                        case MarketType.MARKET_SH_HB:
                        case MarketType.MARKET_SH_JJ:
                        case MarketType.MARKET_SH_QH:
                        case MarketType.MARKET_SH_QZ:
                        case MarketType.MARKET_SH_ZQ:
                        case MarketType.MARKET_SH_ZS:
                        case MarketType.MARKET_SZ_AG:
                        case MarketType.MARKET_SZ_BK:
                        case MarketType.MARKET_SZ_GZ:
                        case MarketType.MARKET_SZ_HB:
                        case MarketType.MARKET_SZ_HGQ:
                            preClosePrice = _Dc.GetFieldDataSingle(code, FieldIndex.PRE_SETTLEMENT_PRICE);
                            break;
                        default:
                            preClosePrice = _Dc.GetFieldDataSingle(code, FieldIndex.PRE_CLOSE_PRICE);
                            break;
                    }
                    tempPreClosePrice = Convert.ToSingle(preClosePrice);
                    tempNewPrice = _Dc.GetFieldDataSingle(code, index);//委买价
                    // The price is tested against the reference in order: higher, equal, lower but
                    // positive. A zero price below a positive reference therefore gets the normal
                    // colour rather than the down colour, while a zero price equal to a zero
                    // reference gets the same colour.
                    if (tempNewPrice > tempPreClosePrice)
                    {
                        brushColor = QuoteDrawService.BrushColorUp;
                    }
                    else if (tempNewPrice == tempPreClosePrice)
                    {
                        brushColor = QuoteDrawService.BrushColorSame;
                    }
                    else if (tempNewPrice < tempPreClosePrice && tempNewPrice > 0)
                    {
                        brushColor = QuoteDrawService.BrushColorDown;
                    }
                    else
                    {
                        brushColor = QuoteDrawService.BrushColorNormal;
                    }
                    break;
                case FieldIndex.SELL_FIRST:
                case FieldIndex.SELL_SECOND:
                case FieldIndex.SELL_THIRD:
                case FieldIndex.SELL_FOURTH:
                case FieldIndex.SELL_FIFTH:
                case FieldIndex.SELL_SIXTH:
                case FieldIndex.SELL_SEVENTH:
                case FieldIndex.SELL_EIGHTTH:
                case FieldIndex.SELL_NINETH:
                case FieldIndex.SELL_TENTH:
                case FieldIndex.SELL_ONE:
                case FieldIndex.SELL_TWO:
                case FieldIndex.SELL_THREE:
                case FieldIndex.SELL_FOUR:
                case FieldIndex.SELL_FIVE:
                case FieldIndex.SELL_SIX:
                case FieldIndex.SELL_SEVEN:
                case FieldIndex.SELL_EIGHT:
                case FieldIndex.SELL_NINE:
                case FieldIndex.SELL_TEN:
                    // Sell-side prices choose their reference from three groups. The ZZ list
                    // starts at MARKET_ZZ_ZS, so MARKET_ZZ itself uses the default previous close
                    // instead of PRE_CLOSE_PRICE_SF.
                    tempMarket = _Dc.GetMarketType(code);
                    switch (tempMarket)
                    {
                        case MarketType.MARKET_SGT_QH:
                        case MarketType.MARKET_SH_HB:
                        case MarketType.MARKET_SH_JJ:
                        case MarketType.MARKET_SH_QH:
                        case MarketType.MARKET_SH_QZ:
                        case MarketType.MARKET_SH_ZQ:
                        case MarketType.MARKET_SH_ZS:
                        case MarketType.MARKET_SZ_AG:
                        case MarketType.MARKET_SZ_BK:
                            tempCurSpread = _Dc.GetFieldDataSingle(code, FieldIndex.PRE_SETTLEMENT_PRICE);
                            break;
                        case MarketType.MARKET_ZZ_ZS:
                        case MarketType.MARKET_ZZ_QH:
                        case MarketType.MARKET_ZZ_WP:
                        case MarketType.MARKET_ZZ_SC:
                        case MarketType.MARKET_ZZ_JJ:
                        case MarketType.MARKET_ZZ_ZZ:
                        case MarketType.MARKET_ZZ_ZY:
                        case MarketType.MARKET_ZZ_QQ:
                            tempCurSpread = _Dc.GetFieldDataSingle(code, FieldIndex.PRE_CLOSE_PRICE_SF);
                            break;
                        default:
                            tempCurSpread = _Dc.GetFieldDataSingle(code, FieldIndex.PRE_CLOSE_PRICE);
                            break;
                    }

                    temp_newPrice = Convert.ToSingle(tempCurSpread);
                    
                    #region 新增值
                    // If reading the sell price throws, the exception is ignored and brushColor
                    // keeps its starting normal colour.
                    try
                    {
                        temp_curSpread = _Dc.GetFieldDataSingle(code, index);//卖盘

                    // Unlike the buy side, there is no positive-price guard, so a zero sell price
                    // below the reference gets the down colour. The final else is reached only
                    // when a comparison involves NaN.
                    if (temp_curSpread > temp_newPrice)
                    {
                        brushColor = QuoteDrawService.BrushColorUp;
                    }
                    else if (temp_curSpread == temp_newPrice)
                    {
                        brushColor = QuoteDrawService.BrushColorSame;
                    }
                    else if (temp_curSpread < temp_newPrice)
                    {
                        brushColor = QuoteDrawService.BrushColorDown;
                    }
                    else
                    {
                        brushColor = QuoteDrawService.BrushColorNormal;
                    }
                    }
                    catch(Exception)
                    {
                    }
                    #endregion
                    break;
                // These change, rate and flow fields are coloured by the sign of their own stored
                // value: positive is up, zero is same, negative is down. NaN matches none of these
                // and stays normal.
                case FieldIndex.AVERAGE_VOLUME:
                case FieldIndex.HIGH_LIMITED_COUNT:
                case FieldIndex.LOW_LIMITED_COUNT:
                case FieldIndex.TOTAL_HIGH_LIMITED_COUNT:
                case FieldIndex.BID_1:
                case FieldIndex.BID_2:
                case FieldIndex.BID_3:
                case FieldIndex.BID_4:
                case FieldIndex.BID_5:
                case FieldIndex.BID_6:
                case FieldIndex.BID_7:
                case FieldIndex.BID_8:
                case FieldIndex.BID_9:
                case FieldIndex.BID_10:
                case FieldIndex.ASK_1:
                case FieldIndex.ASK_2:
                case FieldIndex.ASK_3:
                case FieldIndex.ASK_4:
                case FieldIndex.ASK_5:
                case FieldIndex.ASK_6:
                case FieldIndex.ASK_7:
                case FieldIndex.ASK_8:
                case FieldIndex.ASK_9:
                case FieldIndex.ASK_10:
                case FieldIndex.REMAIN_DAYS:
                case FieldIndex.RANKING_CHANGE:
                case FieldIndex.RANKING_CHANGE_5:
                case FieldIndex.RANKING_CHANGE_10:
                case FieldIndex.RANKING_CHANGE_20:
                case FieldIndex.MAIN_NET_INFLOW:
                case FieldIndex.SUPER_ORDER_MONEY:
                case FieldIndex.BIG_ORDER_MONEY:
                case FieldIndex.MID_ORDER_MONEY:
                case FieldIndex.SMALL_ORDER_MONEY:
                case FieldIndex.MAIN_NET_INFLOW_5:
                case FieldIndex.MAIN_NET_INFLOW_10:
                case FieldIndex.MAIN_NET_INFLOW_20:
                case FieldIndex.SUPER_ORDER_MONEY_5:
                case FieldIndex.BIG_ORDER_MONEY_5:
                case FieldIndex.MID_ORDER_MONEY_5:
                case FieldIndex.SMALL_ORDER_MONEY_5:
                case FieldIndex.MAIN_NET_INFLOW_60:
                case FieldIndex.CHANGE:
                case FieldIndex.RATELIMIT:
                case FieldIndex.INCREASE_106d:
                case FieldIndex.HIGH_RAISE_1:
                case FieldIndex.HIGH_RAISE_5:
                case FieldIndex.HIGH_RAISE_15://15分钟涨幅
                case FieldIndex.HIGH_RAISE_30://30分钟涨幅
                case FieldIndex.HIGH_RAISE_60:
                case FieldIndex.YESINCREASE:
                case FieldIndex.INCREASE_11d:
                case FieldIndex.INCREASE_20007d:
                case FieldIndex.NEWPRICE_CLOSE:
                case FieldIndex.NEWPRICE_OPEN:
                case FieldIndex.BID_AVERAGE:
                case FieldIndex.LENTM:
                case FieldIndex.EXCHANGE_RATE:
                case FieldIndex.COMMIS_BUY_PRICE:
                case FieldIndex.COMMIS_SALE_PRICE:
                case FieldIndex.COMMIS_BUY_PRICE_WEEK:
                case FieldIndex.COMMIS_SALE_PRICE_WEEK:
                case FieldIndex.INCREASE_20000d_DISPLAY:
                case FieldIndex.YESINCREASE_DISPLAY:
                case FieldIndex.HIGH_RAISE_1_DISPLAY:
                case FieldIndex.HIGH_RAISE_5_DISPLAY:
                case FieldIndex.RESERVE_AMOUNT:
                case FieldIndex.TWICEINCOME:
                case FieldIndex.PROCEEDS_SHARE:
                case FieldIndex.TOTAL_PROFIT_RATIO:
                case FieldIndex.INCREASE_5d:
                case FieldIndex.INCREASE_10d:
                case FieldIndex.INCREASE_20d:
                case FieldIndex.INCREASE_60d:
                case FieldIndex.POSITION_RATIO:
                case FieldIndex.TOTAL_PROFIT:
                    tempCurRation = _Dc.GetFieldDataSingle(code, index);//5日涨跌幅
                    if (tempCurRation > 0)
                    {
                        brushColor = QuoteDrawService.BrushColorUp;
                    }
                    else if (tempCurRation == 0)
                    {
                        brushColor = QuoteDrawService.BrushColorSame;
                    }
                    else if (tempCurRation < 0)
                    {
                        brushColor = QuoteDrawService.BrushColorDown;
                    }
                    break;
                // Previous close and settlement prices are reference values, so they always use
                // the normal colour.
                case FieldIndex.PRE_CLOSE_PRICE:
                case FieldIndex.PRE_SETTLEMENT_PRICE:
                case FieldIndex.SETTLEMENT_PRICE:
                    brushColor = QuoteDrawService.BrushColorNormal;                    
                    break;
                // Highest price and bond conversion rate always use the up colour, and lowest
                // price always uses the down colour, without looking at the values.
                case FieldIndex.HIGHEST_PRICE:
                case FieldIndex.BOND_CONVERT_RATE:
                    brushColor = QuoteDrawService.BrushColorUp;
                    break;
                case FieldIndex.LOWEST_PRICE:
                    brushColor = QuoteDrawService.BrushColorDown;
                    break;
                case FieldIndex.CODE:
                    brushColor = QuoteDrawService.BrushColorCode;
                    break;
                case FieldIndex.NAME:
                    brushColor = QuoteDrawService.BrushColorName;
                    break;
                case FieldIndex.RIGH_NAME:
                    // The name colour depends on another field: a BUSINESS_BALANCE of exactly 1
                    // gives the down colour, and any other integer gives the up colour.
                    int netLot = _Dc.GetFieldDataInt32(code, FieldIndex.BUSINESS_BALANCE);
                    if (netLot == 1)
                        brushColor = QuoteDrawService.BrushColorDown;
                    else
                        brushColor = QuoteDrawService.BrushColorUp;                    
                    break;
                case FieldIndex.CB_CONV_RATE:
                    // The conversion rate is coloured by the sign of the conversion premium, not
                    // by its own value; zero premium gives the same colour.
                    tempNewPrice = _Dc.GetFieldDataSingle(code, FieldIndex.CB_CONV_PREMIUM);
                    if (tempNewPrice > 0)
                    {
                        brushColor = QuoteDrawService.BrushColorUp;
                    }
                    else if (tempNewPrice < 0)
                    {
                        brushColor = QuoteDrawService.BrushColorDown;
                    }
                    else
                    {
                        brushColor = QuoteDrawService.BrushColorSame;
                    }
                    break;
                case FieldIndex.DAY_ENTRUST_SUCCESS:
                case FieldIndex.WEEK_ENTRUST_SUCCESS:
                case FieldIndex.MONTH_ENTRUST_SUCCESS:
                case FieldIndex.YEAR_ENTRUST_SUCCESS:
                case FieldIndex.CB_PURE_BOND_PREMIUM:
                case FieldIndex.CB_YIELD_TO_MATURITY:
                case FieldIndex.CB_YIELD_TO_PUT:
                case FieldIndex.CB_CONV_PREMIUM:
                case FieldIndex.CB_INCREASE_5d:
                case FieldIndex.CB_INCREASE_20d:
                case FieldIndex.CB_CONV_PRICE:
                case FieldIndex.CB_INCREASE_60d:
                case FieldIndex.CB_INCREASE_YEAR:
                case FieldIndex.STOCK_INCREASE_5d:
                case FieldIndex.STOCK_INCREASE_20d:
                case FieldIndex.STOCK_INCREASE_60d:
                case FieldIndex.STOCK_INCREASE_YEAR:
                case FieldIndex.PRODUCT_RETURN_1M:
                case FieldIndex.PRODUCT_RETURN_3M:
                case FieldIndex.PRODUCT_RETURN_6M:
                case FieldIndex.PRODUCT_RETURN_1Y:
                case FieldIndex.PRODUCT_RETURN_3Y:
                case FieldIndex.PRODUCT_RETURN_TOTAL:
                    // Success rates, yields and returns are coloured by the sign of their own
                    // value, with zero getting the same colour.
                    tempNewPrice = _Dc.GetFieldDataSingle(code, index);
                    if (tempNewPrice > 0)
                    {
                        brushColor = QuoteDrawService.BrushColorUp;
                    }
                    else if (tempNewPrice < 0)
                    {
                        brushColor = QuoteDrawService.BrushColorDown;
                    }
                    else
                    {
                        brushColor = QuoteDrawService.BrushColorSame;
                    }
                    break;
                case FieldIndex.CB_MEASURE_YIELD_RATE:
                case FieldIndex.AVERAGE_YIELD_RATE:
                case FieldIndex.BOND_YIELD_RATE:
                case FieldIndex.BOND_BUY_YIELD:
                case FieldIndex.BOND_SELL_YIELD:
                case FieldIndex.BOND_YIELD_CHANGE:
                case FieldIndex.BOND_BP_CHANGE:
                case FieldIndex.BOND_YIELD_SPREAD:
                    // The two tests are independent ifs with no else, so zero, or NaN, leaves the
                    // normal colour instead of the same colour used by the neighbouring groups.
                    tempNewPrice = _Dc.GetFieldDataSingle(code, index);
                    if (tempNewPrice > 0)
                    {
                        brushColor = QuoteDrawService.BrushColorUp;
                    }
                    if (tempNewPrice < 0)
                    {
                        brushColor = QuoteDrawService.BrushColorDown;
                    }
                    break;
                case FieldIndex.BOND_NET_PRICE:
                case FieldIndex.BOND_FULL_PRICE:
                case FieldIndex.BOND_OPEN_NET_PRICE:
                case FieldIndex.BOND_HIGH_NET_PRICE:
                case FieldIndex.BOND_LOW_NET_PRICE:
                case FieldIndex.BOND_AVG_NET_PRICE:
                case FieldIndex.BOND_BUY_NET_PRICE:
                case FieldIndex.BOND_SELL_NET_PRICE:
                case FieldIndex.BOND_BUY_PRICE_1:
                case FieldIndex.BOND_BUY_PRICE_2:
                case FieldIndex.BOND_BUY_PRICE_3:
                case FieldIndex.BOND_BUY_PRICE_4:
                case FieldIndex.BOND_BUY_PRICE_5:
                case FieldIndex.BOND_SELL_PRICE_1:
                case FieldIndex.BOND_SELL_PRICE_2:
                case FieldIndex.BOND_SELL_PRICE_3:
                case FieldIndex.BOND_SELL_PRICE_4:
                case FieldIndex.BOND_SELL_PRICE_5:
                case FieldIndex.CB_PARITY_PRICE:
                case FieldIndex.CB_BOND_FLOOR:
                    // Bond net prices and book prices are compared with PRE_CLOSE_PRICE: higher is
                    // up, lower is down, and equal is same.
                    tempNewPrice = _Dc.GetFieldDataSingle(code, index);
                    tempPreClosePrice = _Dc.GetFieldDataSingle(code, FieldIndex.PRE_CLOSE_PRICE);
                    if (tempNewPrice > tempPreClosePrice)
                    {
                        brushColor = QuoteDrawService.BrushColorUp;
                    }
                    else if (tempNewPrice < tempPreClosePrice)
                    {
                        brushColor = QuoteDrawService.BrushColorDown;
                    }
                    else
                    {
                        brushColor = QuoteDrawService.BrushColorSame;
                    }
                    break;
                case FieldIndex.BOND_SETTLE_PRICE:
                case FieldIndex.BOND_PRE_SETTLE_PRICE:
                case FieldIndex.BOND_BUY_SETTLE_PRICE:
                case FieldIndex.BOND_SELL_SETTLE_PRICE:
                    // Settlement-style bond prices use PRE_CLOSE_PRICE_SF as their reference
                    // instead of the ordinary previous close.
                    tempNewPrice = _Dc.GetFieldDataSingle(code, index);
                    tempPreClosePrice = _Dc.GetFieldDataSingle(code, FieldIndex.PRE_CLOSE_PRICE_SF);
                    if (tempNewPrice > tempPreClosePrice)
                    {
                        brushColor = QuoteDrawService.BrushColorUp;
                    }
                    else if (tempNewPrice < tempPreClosePrice)
                    {
                        brushColor = QuoteDrawService.BrushColorDown;
                    }
                    else
                    {
                        brushColor = QuoteDrawService.BrushColorSame;
                    }
                    break;
                case FieldIndex.PRODUCT_INCOME_DESC:
                    // The income description text is coloured by the sign of the numeric
                    // PRODUCT_INCOME field. The final else also catches NaN, which here gets the
                    // down colour.
                    tempNewPrice = _Dc.GetFieldDataSingle(code, FieldIndex.PRODUCT_INCOME);
                    if (tempNewPrice > 0)
                    {
                        brushColor = QuoteDrawService.BrushColorUp;
                    }
                    else if (tempNewPrice == 0)
                    {
                        brushColor = QuoteDrawService.BrushColorSame;
                    }
                    else
                    {
                        brushColor = QuoteDrawService.BrushColorDown;
                    }
                    break;
                case FieldIndex.CB_LISTING_DATE:
                case FieldIndex.BOND_COVER_END_DATE:
                case FieldIndex.CB_PLAY_YEAR:
                case FieldIndex.PREMIUM_RATE:
                case FieldIndex.CHEAP_RATE:
                case FieldIndex.PLUS_RATE:
                case FieldIndex.BOND_DURATION:
                case FieldIndex.BOND_COUPON_RATE:
                case FieldIndex.BOND_GUARANTEE_RATE:
                case FieldIndex.BOND_PLEDGE_RATE:
                case FieldIndex.BOND_MODIFIED_DURATION:
                case FieldIndex.BOND_ISSUE_RATE:
                case FieldIndex.BOND_CONVEXITY:
                case FieldIndex.MOR_BOND_STOCKS_RATE:
                case FieldIndex.PRODUCT_CATEGORY:
                case FieldIndex.PRODUCT_STATE:
                case FieldIndex.BEN_WIN_LEVEL:
                case FieldIndex.PRODUCT_RISE:
                case FieldIndex.PRODUCT_ISSUER:
                case FieldIndex.PRODUCT_CURRENCY:
                    // Descriptive bond and product attributes always use the same colour.
                    brushColor = QuoteDrawService.BrushColorSame;                    
                    break;
                default:
                    // Any field not listed gets the normal colour, which matches the starting
                    // value.
                    brushColor = QuoteDrawService.BrushColorNormal;                  
                    break;

            }
            return brushColor;
        }
        #endregion
    }
}
