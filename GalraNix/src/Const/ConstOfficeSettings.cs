namespace GalraNix.Const
{
    /// <summary>
    /// Office配置文件Key值设置
    /// </summary>
    public static class ConstOfficeSettings
    {
        /// <summary>
        /// 函数计算设置
        /// </summary>
        public static string CalculateSettingKey = "CalculateSetting";

        /// <summary>
        /// 系统设置
        /// </summary>
        public static string SystemSettingKey = "SystemSetting";
        /// <summary>
        ///  Excel设置
        /// </summary>
        public static string ExcelSystemKey = "ExcelSetting";
        /// <summary>
        /// Excel设置，多线程开启
        /// </summary>
        public static string MultiThreadedCalculationKey = "MultiThreadedCalculation";
        /// <summary>
        ///  最新的模版Id
        /// </summary>
        public static string TemplateVersion = "TemplateVersion";
        /// <summary>
        /// 保存用户名与密码
        /// </summary>
        public static string OfficeUserInfoKey = "OfficeUserInfo";

        /// <summary>
        /// Excel模版Id
        /// </summary>
        public static string TemplateId = "TemplateId";

        /// <summary>
        /// Excel文档刷新时间
        /// </summary>
        public static string DocumentProperty_LatestedRefreshTimeKey = "LatestedRefreshTime";

    }
}
