namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 深市 Level-2 行情的买卖盘：画法和数据同 MaimaidangLev1，面板按它的高度给出九条对齐的行
    /// </summary>
    class MaimaidangSZLv2 : MaimaidangLev1
    {
        public override string ChartName
        {
            get { return "maimaidangszlv2"; }
        }
    }
}
