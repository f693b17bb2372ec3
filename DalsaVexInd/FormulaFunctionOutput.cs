namespace DalsaVexInd
{
    /// <summary>公式画图函数的输出（每种画图函数一个子类）</summary>
    public class FormulaFunctionOutput
    {
        public string Name = string.Empty;
    }

    public class PolyLineOutput : FormulaFunctionOutput
    {
        public double[] Price;
    }

    public class DrawLineOutput : FormulaFunctionOutput
    {
        public double[] Price;
    }

    public class DrawKlineOutput : FormulaFunctionOutput
    {
        public double[] Open;
        public double[] High;
        public double[] Low;
        public double[] Close;
    }

    public class StickLineOutput : FormulaFunctionOutput
    {
        public double[] Price1;
        public double[] Price2;
    }

    public class DrawIconOutput : FormulaFunctionOutput
    {
        public double[] Price;
    }

    public class DrawTextOutput : FormulaFunctionOutput
    {
        public double[] Price;
    }

    public class DrawNumberOutput : FormulaFunctionOutput
    {
        public double[] Price;
    }

    public class FillRGNOutput : FormulaFunctionOutput
    {
        public double[] Price1;
        public double[] Price2;
    }

    public class DrawBandOutput : FormulaFunctionOutput
    {
        public double[] Price1;
        public double[] Price2;
    }

    /// <summary>浮动区域的一组条件：每根 K 线一个条件值（1 成立，0 不成立）和颜色</summary>
    public class FloatRGNPara
    {
        public int[] Cond;
        public System.Drawing.Color[] FloatRGNColor;
    }

    public class DrawFloatRGNOutput : FormulaFunctionOutput
    {
        public double[] Price;
        public double[] Width;
        public FloatRGNPara[] para;
        public int N;
    }
}
