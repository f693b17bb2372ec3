namespace RenreLin.Functions.Parser
{
    /// <summary>
    /// 目标函数解析器（ConvertorBase.GenerateTargetFunction 经 ParserFactory 以 FunctionType.TargetFunction 取得，类名为"类型+FunctionParser"）：
    /// 把单元格中的外部公式"=名称(参数…)"解析为映射文件中同名、同类别的函数映射，参数取公式中的值，与Excel函数解析相同
    /// </summary>
    public class TargetFunctionFunctionParser : ExcelFunctionParser
    {
    }
}
