namespace RenreLin.Functions
{
    /// <summary>
    /// 需要远程取数的扩展函数名(行情、期间、财务、估值)
    /// </summary>
    public enum EXFUNCname
    {
        EMC_QTE,
        EMC_PRD,
        EMC_FIN,
        EMC_EVA
    }
}
