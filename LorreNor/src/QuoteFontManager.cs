/*
 * Builds two preset QuoteFont sets of GDI+ fonts once per process, stores them in a dictionary
 * keyed by each set's FontPlan, and makes the first set the current one. The static constructor
 * runs Init, which fills a set's Font members, measures the digit "8" and the glyph "赢" in many of
 * those fonts with one shared off-screen Graphics, and only then adds the set to the dictionary.
 * The public DpiPercent factor scales pixel values through the two Caculate_Dpi_PX overloads. Init
 * never reads DpiPercent, so every font is created at a fixed point size.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using LanraVel;

namespace LorreNor
{

	/// <summary>
	/// 类 <see cref="QuoteFontManager" /> 提供行情的所有字体，也提供DPI转换。
	/// </summary>
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed.")]
	public static class QuoteFontManager
	{
		#region Fields

		/// <summary>
		/// Backing field for CurrentQuoteFont. It stays null until the static constructor assigns
		/// the default set, and the setter can later replace it with any value, including null.
		/// </summary>
		private static QuoteFont _currentQuoteFont = null;

		/// <summary>
		/// Registry of prepared font sets keyed by FontPlan. Init fills it with Dictionary.Add,
		/// which throws on a duplicate key, so filling must happen only once; the static
		/// constructor guarantees this.
		/// </summary>
		private static readonly Dictionary<string, QuoteFont> QuoteFonts = new Dictionary<string, QuoteFont>();
		/// <summary>
		/// Static field initializers run before the static constructor body, so both QuoteFont
		/// instances already exist when Init starts filling them. Their FontPlan, the family name
		/// passed here, also serves as the dictionary key.
		/// </summary>
		private static readonly QuoteFont FontArial = new QuoteFont("宋体");
		private static readonly QuoteFont FontTahoma = new QuoteFont("Tahoma");

		/// <summary>
		/// The DPI percent.
		/// </summary>
		public static float DpiPercent = 1.0f;

		/// <summary>
		/// 测试字符串的Graphics.
		/// </summary>
		private static Graphics _gMeasue = null;

		#endregion  // fields

		#region Properties

		/// <summary>
		/// 当前使用的行情字体。
		/// </summary>
		public static QuoteFont CurrentQuoteFont
		{
			get
			{
				return _currentQuoteFont;
			}

			set
			{
				_currentQuoteFont = value;
			}
		}

		/// <summary>
		/// Gets Graphics.
		/// </summary>
		public static Graphics GraphicsMeasure
		{
			get
			{
				// Each read goes through CreateGraphics, so every caller gets the same cached
				// Graphics rather than a new one. Disposing what this returns would break every
				// later measurement made through this property.
				return CreateGraphics();
			}
		}
		#endregion

		#region Init AND Load Font Method

		/// <summary>
		/// 静态构造函数
		/// </summary>
		static QuoteFontManager()
		{
			try
			{
				// Init runs inside the try so a font or measurement failure is logged instead of
				// escaping here. Whatever fonts were created before the failure stay assigned.
				Init();
			}

			catch (Exception ex)
			{
				LogUtilities.LogMessage("字体创建失败：" + ex.Message);
			}

			// Picks the default by looking up the first set in QuoteFonts. If Init failed before
			// adding that set, this indexer throws KeyNotFoundException outside the try, and the
			// type fails to initialize. If Init failed only while building the second set, the
			// default still resolves but the Tahoma entry is absent.
			CurrentQuoteFont = QuoteFonts[FontArial.FontPlan];	// 默认字体
        }

		/// <summary>
		/// 初始化创建字体操作
		/// </summary>
		private static void Init()
		{
			// Create Arial Font
			FontArial.Font7 = new Font(FontArial.FontPlan, 7, FontStyle.Regular);
			FontArial.Font7B = new Font(FontArial.FontPlan, 7, FontStyle.Bold);
			FontArial.Font8 = new Font(FontArial.FontPlan, 9, FontStyle.Regular);
			FontArial.Font8B = new Font(FontArial.FontPlan, 8, FontStyle.Bold);
			FontArial.Font9 = new Font(FontArial.FontPlan, 9, FontStyle.Regular);
			FontArial.Font9B = new Font(FontArial.FontPlan, 9, FontStyle.Bold);
			// In this set the "10" members are created at 10.5 points, and Font10U is underlined
			// rather than bold.
			FontArial.Font10 = new Font(FontArial.FontPlan, 10.5F, FontStyle.Regular);
			FontArial.Font10B = new Font(FontArial.FontPlan, 10.5F, FontStyle.Bold);
			FontArial.Font10U = new Font(FontArial.FontPlan, 10.5F, FontStyle.Underline);
			FontArial.Font11 = new Font(FontArial.FontPlan, 11, FontStyle.Regular);
			FontArial.Font11B = new Font(FontArial.FontPlan, 11, FontStyle.Bold);
			FontArial.Font12 = new Font(FontArial.FontPlan, 12, FontStyle.Regular);
			FontArial.Font12U = new Font(FontArial.FontPlan, 12, FontStyle.Underline);
			FontArial.Font12B = new Font(FontArial.FontPlan, 12, FontStyle.Bold);
			FontArial.Font14 = new Font(FontArial.FontPlan, 14, FontStyle.Regular);
			FontArial.Font16 = new Font(FontArial.FontPlan, 16, FontStyle.Regular);
			FontArial.Font16B = new Font(FontArial.FontPlan, 16, FontStyle.Bold);
			FontArial.Font18 = new Font(FontArial.FontPlan, 18, FontStyle.Regular);
			FontArial.Font20 = new Font(FontArial.FontPlan, 20, FontStyle.Regular);
			FontArial.Font22 = new Font(FontArial.FontPlan, 22, FontStyle.Regular);
			FontArial.Font24 = new Font(FontArial.FontPlan, 24, FontStyle.Regular);

			// These 微软雅黑 members use a hard-coded family, not FontPlan. They cover every point
			// size from 13 to 32, each in regular and bold, which makes 40 fonts.
			FontArial.YhFont13 = new Font("微软雅黑", 13, FontStyle.Regular);
			FontArial.YhFont13B = new Font("微软雅黑", 13, FontStyle.Bold);
			FontArial.YhFont14 = new Font("微软雅黑", 14, FontStyle.Regular);
			FontArial.YhFont14B = new Font("微软雅黑", 14, FontStyle.Bold);
			FontArial.YhFont15 = new Font("微软雅黑", 15, FontStyle.Regular);
			FontArial.YhFont15B = new Font("微软雅黑", 15, FontStyle.Bold);
			FontArial.YhFont16 = new Font("微软雅黑", 16, FontStyle.Regular);
			FontArial.YhFont16B = new Font("微软雅黑", 16, FontStyle.Bold);
			FontArial.YhFont17 = new Font("微软雅黑", 17, FontStyle.Regular);
			FontArial.YhFont17B = new Font("微软雅黑", 17, FontStyle.Bold);
			FontArial.YhFont18 = new Font("微软雅黑", 18, FontStyle.Regular);
			FontArial.YhFont18B = new Font("微软雅黑", 18, FontStyle.Bold);
			FontArial.YhFont19 = new Font("微软雅黑", 19, FontStyle.Regular);
			FontArial.YhFont19B = new Font("微软雅黑", 19, FontStyle.Bold);
			FontArial.YhFont20 = new Font("微软雅黑", 20, FontStyle.Regular);
			FontArial.YhFont20B = new Font("微软雅黑", 20, FontStyle.Bold);
			FontArial.YhFont21 = new Font("微软雅黑", 21, FontStyle.Regular);
			FontArial.YhFont21B = new Font("微软雅黑", 21, FontStyle.Bold);
			FontArial.YhFont22 = new Font("微软雅黑", 22, FontStyle.Regular);
			FontArial.YhFont22B = new Font("微软雅黑", 22, FontStyle.Bold);
			FontArial.YhFont23 = new Font("微软雅黑", 23, FontStyle.Regular);
			FontArial.YhFont23B = new Font("微软雅黑", 23, FontStyle.Bold);
			FontArial.YhFont24 = new Font("微软雅黑", 24, FontStyle.Regular);
			FontArial.YhFont24B = new Font("微软雅黑", 24, FontStyle.Bold);
			FontArial.YhFont25 = new Font("微软雅黑", 25, FontStyle.Regular);
			FontArial.YhFont25B = new Font("微软雅黑", 25, FontStyle.Bold);
			FontArial.YhFont26 = new Font("微软雅黑", 26, FontStyle.Regular);
			FontArial.YhFont26B = new Font("微软雅黑", 26, FontStyle.Bold);
			FontArial.YhFont27 = new Font("微软雅黑", 27, FontStyle.Regular);
			FontArial.YhFont27B = new Font("微软雅黑", 27, FontStyle.Bold);
			FontArial.YhFont28 = new Font("微软雅黑", 28, FontStyle.Regular);
			FontArial.YhFont28B = new Font("微软雅黑", 28, FontStyle.Bold);
			FontArial.YhFont29 = new Font("微软雅黑", 29, FontStyle.Regular);
			FontArial.YhFont29B = new Font("微软雅黑", 29, FontStyle.Bold);
			FontArial.YhFont30 = new Font("微软雅黑", 30, FontStyle.Regular);
			FontArial.YhFont30B = new Font("微软雅黑", 30, FontStyle.Bold);
			FontArial.YhFont31 = new Font("微软雅黑", 31, FontStyle.Regular);
			FontArial.YhFont31B = new Font("微软雅黑", 31, FontStyle.Bold);
			FontArial.YhFont32 = new Font("微软雅黑", 32, FontStyle.Regular);
			FontArial.YhFont32B = new Font("微软雅黑", 32, FontStyle.Bold);

			// The Arial members also use a hard-coded family, and only this first set assigns
			// them.
			FontArial.FontArial7 = new Font("Arial", 7, FontStyle.Regular);
			FontArial.FontArial7B = new Font("Arial", 7, FontStyle.Bold);
			FontArial.FontArial8 = new Font("Arial", 8, FontStyle.Regular);
			FontArial.FontArial8B = new Font("Arial", 8, FontStyle.Bold);
			FontArial.FontArial9 = new Font("Arial", 9, FontStyle.Regular);
			FontArial.FontArial9B = new Font("Arial", 9, FontStyle.Bold);
			FontArial.FontArial10 = new Font("Arial", 10, FontStyle.Regular);
			FontArial.FontArial10B = new Font("Arial", 10, FontStyle.Bold);
			FontArial.FontArial11 = new Font("Arial", 11, FontStyle.Regular);
			FontArial.FontArial11B = new Font("Arial", 11, FontStyle.Bold);
			FontArial.FontArial12 = new Font("Arial", 12, FontStyle.Regular);
			FontArial.FontArial12B = new Font("Arial", 12, FontStyle.Bold);
			FontArial.FontArial16 = new Font("Arial", 16, FontStyle.Regular);
			FontArial.FontArial16B = new Font("Arial", 16, FontStyle.Bold);
			FontArial.FontArial18 = new Font("Arial", 18, FontStyle.Regular);
			FontArial.FontArial20 = new Font("Arial", 20, FontStyle.Regular);
			// Each size pairs a digit with a CJK glyph and stores the resulting SizeF, so later
			// code can read character cell sizes without measuring again. The first
			// GraphicsMeasure call here creates the shared Graphics. Sizes 14, 22 and 24 and the
			// 微软雅黑 and Arial members are never measured, and sizes 18 and 20 are measured in
			// regular style only.
			FontArial.SzCharFont7 = GraphicsMeasure.MeasureString("8", FontArial.Font7);
			FontArial.SzChsFont7 = GraphicsMeasure.MeasureString("赢", FontArial.Font7);
			FontArial.SzChsFont7B = GraphicsMeasure.MeasureString("赢", FontArial.Font7B);
			FontArial.SzCharFont7B = GraphicsMeasure.MeasureString("8", FontArial.Font7B);

			FontArial.SzCharFont8 = GraphicsMeasure.MeasureString("8", FontArial.Font8);
			FontArial.SzChsFont8 = GraphicsMeasure.MeasureString("赢", FontArial.Font8);
			FontArial.SzCharFont8B = GraphicsMeasure.MeasureString("8", FontArial.Font8B);
			FontArial.SzChsFont8B = GraphicsMeasure.MeasureString("赢", FontArial.Font8B);

			FontArial.SzCharFont9 = GraphicsMeasure.MeasureString("8", FontArial.Font9);
			FontArial.SzChsFont9 = GraphicsMeasure.MeasureString("赢", FontArial.Font9);
			FontArial.SzCharFont9B = GraphicsMeasure.MeasureString("8", FontArial.Font9B);
			FontArial.SzChsFont9B = GraphicsMeasure.MeasureString("赢", FontArial.Font9B);

			FontArial.SzCharFont10 = GraphicsMeasure.MeasureString("8", FontArial.Font10);
			FontArial.SzChsFont10 = GraphicsMeasure.MeasureString("赢", FontArial.Font10);
			FontArial.SzCharFont10B = GraphicsMeasure.MeasureString("8", FontArial.Font10B);
			FontArial.SzChsFont10B = GraphicsMeasure.MeasureString("赢", FontArial.Font10B);

			FontArial.SzCharFont11 = GraphicsMeasure.MeasureString("8", FontArial.Font11);
			FontArial.SzChsFont11 = GraphicsMeasure.MeasureString("赢", FontArial.Font11);
			FontArial.SzCharFont11B = GraphicsMeasure.MeasureString("8", FontArial.Font11B);
			FontArial.SzChsFont11B = GraphicsMeasure.MeasureString("赢", FontArial.Font11B);

			FontArial.SzCharFont12 = GraphicsMeasure.MeasureString("8", FontArial.Font12);
			FontArial.SzCharFont12B = GraphicsMeasure.MeasureString("8", FontArial.Font12B);
			FontArial.SzChsFont12 = GraphicsMeasure.MeasureString("赢", FontArial.Font12);
			FontArial.SzChsFont12B = GraphicsMeasure.MeasureString("赢", FontArial.Font12B);

			FontArial.SzCharFont16 = GraphicsMeasure.MeasureString("8", FontArial.Font16);
			FontArial.SzChsFont16 = GraphicsMeasure.MeasureString("赢", FontArial.Font16);
			FontArial.SzCharFont16B = GraphicsMeasure.MeasureString("8", FontArial.Font16B);
			FontArial.SzChsFont16B = GraphicsMeasure.MeasureString("赢", FontArial.Font16B);

			FontArial.SzChsFont18 = GraphicsMeasure.MeasureString("赢", FontArial.Font18);
			FontArial.SzCharFont18 = GraphicsMeasure.MeasureString("8", FontArial.Font18);

			FontArial.SzChsFont20 = GraphicsMeasure.MeasureString("赢", FontArial.Font20);
			FontArial.SzCharFont20 = GraphicsMeasure.MeasureString("8", FontArial.Font20);

			// A set is registered only after all of its fonts and measurements have succeeded; an
			// exception anywhere above leaves it out of QuoteFonts.
			QuoteFonts.Add(FontArial.FontPlan, FontArial);

			// Create Tahoma Font
			FontTahoma.Font7 = new Font(FontTahoma.FontPlan, 7, FontStyle.Regular);
			FontTahoma.Font7B = new Font(FontTahoma.FontPlan, 7, FontStyle.Bold);
			FontTahoma.Font8 = new Font(FontTahoma.FontPlan, 8, FontStyle.Regular);
			FontTahoma.Font8B = new Font(FontTahoma.FontPlan, 8, FontStyle.Bold);
			FontTahoma.Font9 = new Font(FontTahoma.FontPlan, 9, FontStyle.Regular);
			FontTahoma.Font9B = new Font(FontTahoma.FontPlan, 9, FontStyle.Bold);
			// Unlike the first set, Font10 and Font10B here use 10 points, while Font10U still
			// uses 10.5.
			FontTahoma.Font10 = new Font(FontTahoma.FontPlan, 10, FontStyle.Regular);
			FontTahoma.Font10B = new Font(FontTahoma.FontPlan, 10, FontStyle.Bold);
			FontTahoma.Font10U = new Font(FontTahoma.FontPlan, 10.5F, FontStyle.Underline);
			FontTahoma.Font11 = new Font(FontTahoma.FontPlan, 11, FontStyle.Regular);
			FontTahoma.Font11B = new Font(FontTahoma.FontPlan, 11, FontStyle.Bold);
			FontTahoma.Font12 = new Font(FontTahoma.FontPlan, 12F, FontStyle.Regular);
			FontTahoma.Font12B = new Font(FontTahoma.FontPlan, 12F, FontStyle.Bold);
			FontTahoma.Font12U = new Font(FontTahoma.FontPlan, 12F, FontStyle.Underline);
			FontTahoma.Font14 = new Font(FontTahoma.FontPlan, 14, FontStyle.Regular);
			FontTahoma.Font16 = new Font(FontTahoma.FontPlan, 16, FontStyle.Regular);
			FontTahoma.Font16B = new Font(FontTahoma.FontPlan, 16, FontStyle.Bold);
			FontTahoma.Font18 = new Font(FontTahoma.FontPlan, 18, FontStyle.Regular);
			FontTahoma.Font20 = new Font(FontTahoma.FontPlan, 20, FontStyle.Regular);
			FontTahoma.Font22 = new Font(FontTahoma.FontPlan, 22, FontStyle.Regular);
			FontTahoma.Font24 = new Font(FontTahoma.FontPlan, 24, FontStyle.Regular);

			// This set assigns only five 微软雅黑 sizes (16, 18, 22, 28, 32), each in regular and
			// bold, and no Arial members. This code gives the set's other Yh and Arial members no
			// value.
			FontTahoma.YhFont16 = new Font("微软雅黑", 16, FontStyle.Regular);
			FontTahoma.YhFont16B = new Font("微软雅黑", 16, FontStyle.Bold);
			FontTahoma.YhFont18 = new Font("微软雅黑", 18, FontStyle.Regular);
			FontTahoma.YhFont18B = new Font("微软雅黑", 18, FontStyle.Bold);
			FontTahoma.YhFont22 = new Font("微软雅黑", 22, FontStyle.Regular);
			FontTahoma.YhFont22B = new Font("微软雅黑", 22, FontStyle.Bold);
			FontTahoma.YhFont28 = new Font("微软雅黑", 28, FontStyle.Regular);
			FontTahoma.YhFont28B = new Font("微软雅黑", 28, FontStyle.Bold);
			FontTahoma.YhFont32 = new Font("微软雅黑", 32, FontStyle.Regular);
			FontTahoma.YhFont32B = new Font("微软雅黑", 32, FontStyle.Bold);

			FontTahoma.SzCharFont7 = GraphicsMeasure.MeasureString("8", FontTahoma.Font7);
			FontTahoma.SzChsFont7 = GraphicsMeasure.MeasureString("赢", FontTahoma.Font7);
			FontTahoma.SzChsFont7B = GraphicsMeasure.MeasureString("赢", FontTahoma.Font7B);
			FontTahoma.SzCharFont7B = GraphicsMeasure.MeasureString("8", FontTahoma.Font7B);

			FontTahoma.SzCharFont8 = GraphicsMeasure.MeasureString("8", FontTahoma.Font8);
			FontTahoma.SzChsFont8 = GraphicsMeasure.MeasureString("赢", FontTahoma.Font8);
			FontTahoma.SzCharFont8B = GraphicsMeasure.MeasureString("8", FontTahoma.Font8B);
			FontTahoma.SzChsFont8B = GraphicsMeasure.MeasureString("赢", FontTahoma.Font8B);

			FontTahoma.SzCharFont9 = GraphicsMeasure.MeasureString("8", FontTahoma.Font9);
			FontTahoma.SzChsFont9 = GraphicsMeasure.MeasureString("赢", FontTahoma.Font9);
			FontTahoma.SzCharFont9B = GraphicsMeasure.MeasureString("8", FontTahoma.Font9B);
			FontTahoma.SzChsFont9B = GraphicsMeasure.MeasureString("赢", FontTahoma.Font9B);

			FontTahoma.SzCharFont10 = GraphicsMeasure.MeasureString("8", FontTahoma.Font10);
			FontTahoma.SzChsFont10 = GraphicsMeasure.MeasureString("赢", FontTahoma.Font10);
			FontTahoma.SzCharFont10B = GraphicsMeasure.MeasureString("8", FontTahoma.Font10B);
			FontTahoma.SzChsFont10B = GraphicsMeasure.MeasureString("赢", FontTahoma.Font10B);

			FontTahoma.SzCharFont11 = GraphicsMeasure.MeasureString("8", FontTahoma.Font11);
			FontTahoma.SzChsFont11 = GraphicsMeasure.MeasureString("赢", FontTahoma.Font11);
			FontTahoma.SzCharFont11B = GraphicsMeasure.MeasureString("8", FontTahoma.Font11B);
			FontTahoma.SzChsFont11B = GraphicsMeasure.MeasureString("赢", FontTahoma.Font11B);

			FontTahoma.SzChsFont12 = GraphicsMeasure.MeasureString("赢", FontTahoma.Font12);
			FontTahoma.SzChsFont12B = GraphicsMeasure.MeasureString("赢", FontTahoma.Font12B);
			FontTahoma.SzCharFont12 = GraphicsMeasure.MeasureString("8", FontTahoma.Font12);
			FontTahoma.SzCharFont12B = GraphicsMeasure.MeasureString("8", FontTahoma.Font12B);

			FontTahoma.SzCharFont16 = GraphicsMeasure.MeasureString("8", FontTahoma.Font16);
			FontTahoma.SzChsFont16 = GraphicsMeasure.MeasureString("赢", FontTahoma.Font16);
			FontTahoma.SzCharFont16B = GraphicsMeasure.MeasureString("8", FontTahoma.Font16B);
			FontTahoma.SzChsFont16B = GraphicsMeasure.MeasureString("赢", FontTahoma.Font16B);

			FontTahoma.SzChsFont18 = GraphicsMeasure.MeasureString("赢", FontTahoma.Font18);
			FontTahoma.SzCharFont18 = GraphicsMeasure.MeasureString("8", FontTahoma.Font18);

			FontTahoma.SzChsFont20 = GraphicsMeasure.MeasureString("赢", FontTahoma.Font20);
			FontTahoma.SzCharFont20 = GraphicsMeasure.MeasureString("8", FontTahoma.Font20);

			// Registered under its own FontPlan key, alongside the first set.
			QuoteFonts.Add(FontTahoma.FontPlan, FontTahoma);
		}
		#endregion // Init AND Load Font Method

		#region DPI 计算方法

		/// <summary>
		/// 根据DPI 转换指定值
		/// </summary>
		/// <param name="px"></param>
		/// <returns></returns>
		public static int Caculate_Dpi_PX(int px)
		{
			// The cast truncates toward zero. For example, with DpiPercent 1.25, px 15 gives 18.75
			// and the method returns 18; with the default 1.0 the value comes back unchanged. A
			// product outside int range converts to an unspecified value in C#'s default unchecked
			// context.
			return (int)(px * DpiPercent);
		}

		/// <summary>
		/// 根据DPI 转换指定值
		/// </summary>
		/// <param name="px"></param>
		/// <returns></returns>
		public static int Caculate_Dpi_PX(float px)
		{
			// Scales fractional input the same way and truncates only after multiplying. For
			// example, px 10.5 with DpiPercent 1.5 gives 15.75 and returns 15, and a product of
			// -4.5 becomes -4.
			return (int)(px * DpiPercent);
		}

		/// <summary>
		/// 创建Graphics
		/// </summary>
		/// <returns></returns>
		private static Graphics CreateGraphics()
		{
			// Created lazily: the first call builds a 10×10 bitmap only to get a Graphics for
			// MeasureString, and every later call returns that same instance.
			if (_gMeasue == null)
			{
				Image bmp = new Bitmap(10, 10);
				_gMeasue = Graphics.FromImage(bmp);
			}

			return _gMeasue;
		}
		#endregion //  DPI 计算方法
	}
}
