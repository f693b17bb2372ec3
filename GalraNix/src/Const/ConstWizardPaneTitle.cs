namespace GalraNix.Const
{
    /// <summary>
    /// 窗体Titleice
    /// </summary>
    public class ConstWizardPaneTitle
    {
        /// <summary>
        /// 样式替换
        /// </summary>
        public const string StyleReplaceWizardTitle = "样式查找与替换";

        /// <summary>
        /// word 块
        /// </summary>
        public const string WordBuildingBlockWizardTitle = "文档部件";

        /// <summary>
        /// 我的模板
        /// </summary>
        public const string UserTemplateWizardTitle = "我的模板";

        /// <summary>
        /// 公司模板
        /// </summary>
        public const string CompanyTemplateWizardTitle = "公司模板";

        /// <summary>
        /// EMC
        /// </summary>
        public const string EMCWizardTitle = "函数向导";

        /// <summary>
        /// 专题
        /// </summary>
        public const string SpecialSubjectWizardTitle = "专题向导";

        /// <summary>
        /// 财务报表
        /// </summary>
        public const string FinanceReportWizardTitle = "财务报表向导";

        /// <summary>
        /// 业务组件
        /// </summary>
        public const string WizardComponentTitle = "业务组件";

        /// <summary>
        /// 函数向导
        /// </summary>
        public const string FunctionWizardTitle = "金融工程函数";

        /// <summary>
        /// 历史行情向导
        /// </summary>
        public const string HistoryQutoteWizardTitle = "历史行情向导";

        /// <summary>
        /// 实时行情向导
        /// </summary>
        public const string RealtimeQutoteWizardTitle = "实时行情向导";

        /// <summary>
        /// 自助报表
        /// </summary>
        public const string ReportSelfWizardTitle = "自助报表";
    }
}
