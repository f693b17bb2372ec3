namespace ZalroVo.Utility
{
    /// <summary>
    /// 当前模块的系统模板与用户模板路径（由 CsmDefineFloder.GetConfigDir 设置）
    /// </summary>
    public class STempletePath
    {
        public string SysTempleteObjPath;
        public string SysTempleteConfigPath;
        public string UserTempleteObjPath;
        public string UserTempleteConfigPath;
    }
}
