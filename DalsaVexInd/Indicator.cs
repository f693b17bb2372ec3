using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;

namespace DalsaVexInd
{
    /// <summary>公式类型（数值即公式引擎的公式类型）</summary>
    public enum Formulatype
    {
        ftConsole = 0,
        ftTechnique = 1,
        GUDUISource = 2,
        QuoteService = 3,
        MA = 4,
        Type_Block = 5,
    }

    /// <summary>指标画在哪个区域</summary>
    public enum PicLocationType
    {
        plmain = 0,
        plindepinnerwnd = 1,
        MainChart = 2,
        DownPic = 3,
        QuoteChart = 4,
    }

    /// <summary>指标用哪个坐标</summary>
    public enum CoordinateType
    {
        csMainCoordinate = 0,
        UpCoordinate = 1,
        Left = 2,
    }

    /// <summary>
    /// 指标线的画法。K 线、小 K 线与分时各用一套名字，同一画法的名字取同一个值
    /// （公式引擎的线型：线、虚线、柱、MACD 柱、3D 柱）
    /// </summary>
    public enum PicType
    {
        ptLine = 0,
        ptStick = 1,
        ptColorStick = 2,
        ptColor = 3,
        ptColor3D = 4,
        ptDrawVolumeLinePillar = 5,
        ptDrawMACDLine = 6,
        ptDrawFloatRGN = 7,
        ptStickLine = 8,
        ptPolyLine = 9,
        ptFillRGN = 10,
        ptDrawText = 11,
        ptDrawTWR = 12,
        ptDrawNumber = 13,
        ptDrawLine = 14,
        ptDrawKLine = 15,
        ptDrawIcon = 16,
        ptDrawGBK = 17,
        ptDrawBand = 18,

        Line = ptLine,
        LINE = ptLine,
        TrendLine = ptLine,
        OverlayLine = ptLine,
        IntensiveDottedLine = ptStick,
        STICK = ptStick,
        ThickLine = ptStick,
        HistogramLine = ptStick,
        DottedLine = ptColorStick,
        DOTLINE = ptColorStick,
        DotLine = ptColorStick,
        StickLine = ptColorStick,
        MACDLINE = ptDrawMACDLine,
        COLORLINE = ptColor3D,
        VOL = ptDrawVolumeLinePillar,
    }

    /// <summary>一条指标线的数据</summary>
    public class QuoteDataStru
    {
        public string QuoteName = string.Empty;
        public List<float> QuoteDataList = new List<float>();
        public PicType QuotePicType;
        public Color QuoteColor;
        public bool FlagQuoteDataSelected;
        public GraphicsPath QuoteDataStruPath = new GraphicsPath();
        public Region QuoteDataStruRegion;
        public FormulaFunctionOutput QuoteFunctionList;
    }

    /// <summary>一个指标：公式、参数与计算出的各条线</summary>
    public class Indicator
    {
        public Formulatype Formtype;
        public string IndicatorName = string.Empty;
        public PicLocationType PicLoc;
        public CoordinateType PicCor;
        public Formula Formula;
        public FormulaPara[] ParaData;
        public int ParaCount;
        public string[] ParaTipName;
        public Region IndicatorRegion;
        public bool FlagIndicatorSelected;
        public List<QuoteDataStru> QuoteData = new List<QuoteDataStru>();

        public Indicator()
        {
        }

        public Indicator(Formulatype type, string name)
        {
            Formtype = type;
            IndicatorName = name;
            Formula.name = name;
        }

        /// <summary>参数的副本（改参数对话框取消时用来还原）</summary>
        public FormulaPara[] ParaDataDeepCopy()
        {
            if (ParaData == null)
            {
                return null;
            }
            FormulaPara[] copy = new FormulaPara[ParaData.Length];
            for (int i = 0; i < ParaData.Length; i++)
            {
                copy[i] = ParaData[i];
                if (ParaData[i].uservalue != null)
                {
                    copy[i].uservalue = (double[])ParaData[i].uservalue.Clone();
                }
            }
            return copy;
        }

        public Indicator(Formula formula)
        {
            Formula = formula;
            Formtype = (Formulatype)formula.type;
            IndicatorName = formula.name;
            //画法 0 副图：独立的指标窗；1 主图叠加
            PicLoc = formula.drawtype == 0 ? PicLocationType.plindepinnerwnd : PicLocationType.plmain;
        }
    }

    /// <summary>下拉框的一项（显示 Text，带值 Value）</summary>
    public class ComboItem
    {
        public string Text;
        public object Value;

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>当前 K 线所用的公式计算服务</summary>
    public class CurrentKLineService
    {
        public static CurrentKLineService CurrentService = new CurrentKLineService();

        public void ExecuteFormula(int type, string name, int code, KLineCycle cycle, IsDivideRightType divide, ref FmFormulaOutput output)
        {
            DllImportHelper.ExecuteFormula(type, name, code, cycle, divide, ref output);
        }

        public void ExecuteFormulaWithExtraConst(int type, string name, int code, KLineCycle cycle, int market, IsDivideRightType divide, ref FmFormulaOutput output)
        {
            DllImportHelper.ExecuteFormulaWithExtraConst(type, name, code, cycle, market, divide, ref output);
        }
    }
}
