namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 画线工具关键点的交易时间和价格（保存画线时按它记录，重画时按它找回位置）
    /// </summary>
    public class TimePriceType
    {
        public int Date;
        public int Time;
        public float Price;
    }
}
