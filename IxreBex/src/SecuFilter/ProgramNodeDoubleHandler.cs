namespace IxreBex.SecuFilter
{
    /// <summary>
    /// 处理双击选股输入框列表程序节点事件
    /// </summary>
    /// <param name="programCode"></param>
    public delegate void ProgramNodeDoubleHandler(string programCode);
}
