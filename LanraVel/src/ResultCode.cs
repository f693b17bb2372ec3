namespace LanraVel
{
    /// <summary>
    /// 查询结果码。0 is success under every spelling callers use; ResultData(data, message, 1) means Error.
    /// </summary>
    public enum ResultCode
    {
        Successful = 0,
        Success = 0,
        Successfully = 0,
        OK = 0,
        Succeed = 0,
        ENone = 0,
        Error = 1,
        Failed = 2,
    }
}
