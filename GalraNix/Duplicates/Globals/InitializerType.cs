namespace GalraNix.Globals
{
    /// <summary>
    /// 程序启动时执行的动作
    /// </summary>
    public enum InitializerType
    {
        /// <summary>
        /// 应用程序设置
        /// </summary>
        Application,

        /// <summary>
        /// 身份验证
        /// </summary>
        Authenticate,

        /// <summary>
        /// 配置文件
        /// </summary>
        OfficeSettings,

        /// <summary>
        /// Configurations.castle.config
        /// </summary>
        Castle,
        /// <summary>
        /// Data and ExcelData have no descriptions and come after Castle in order.
        /// </summary>
        Data ,
        ExcelData

        
    }

}
