namespace EmOfficeInterface.MainRibbon
{
    /// <summary>
    /// 主功能区：单元格内容变化时由ExcelGlobal.RibbonDo转给功能区处理
    /// </summary>
    public interface IMainRibbon
    {
        void Do(string Range, string Value, string OldValue);
    }
}
