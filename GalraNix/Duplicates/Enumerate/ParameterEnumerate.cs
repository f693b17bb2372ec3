namespace GalraNix.Enumerate
{
    /// <summary>
    /// 用到的参数类型
    /// </summary>
    public sealed class ParameterEnumerate
    {
        /// <summary>
        /// operator 的枚举
        /// </summary>
        public enum Operator
        {
            Equals = 0, 
            NotEquals = 1, 
            Greater = 2, 
            Less = 3, 
            Like = 4, 
            GreaterOrEqual = 5, 
            LessOrEqual = 6, 
            Between = 7, 
            IN = 8,
            LikeVagueLeft = 9,//模糊查询左+%
            LikeVagueRight = 10//模糊查询右+%
        }

        public enum ParameterCategory
        {
            /// <summary>
            /// 无类型参数
            /// </summary>
            None,
            /// <summary>
            /// 数据源参数
            /// </summary>
            DataSource,
            /// <summary>
            /// 筛选条件参数
            /// </summary>
            Filter
        }


        public enum Function
        {
            EMH,
            EMS,
            EMM_B_S
        }

        public enum DataSourceParamCategoryExtension 
        {
            SECURITYCODE = 193, 
            FIELDNAME = 201, 
            SPECIALSUBJECT = 194, 
            REPORTDATE = 195
        }

       /// <summary>
        /// 表示每天、每周、每月、每年、每季度、每半年等时间间隔的枚举。
       /// </summary>
        public enum DateInterval 
        {
            /// <summary>
            /// 天
            /// </summary>
            day,
            /// <summary>
            /// 周
            /// </summary>
            week,
            /// <summary>
            /// 月
            /// </summary>
            month,
            /// <summary>
            /// 季
            /// </summary>
            quarter,
            /// <summary>
            /// 半年
            /// </summary>
            halfyear,
            /// <summary>
            /// 年
            /// </summary>
            year 
        }
        /// <summary>
        /// 提示框图标
        /// </summary>
        public enum MessageBoxType
        {
            /// <summary>
            /// 询问
            /// </summary>
            Confirm = 0,
            /// <summary>
            /// 提示
            /// </summary>
            Tip = 1,
            /// <summary>
            /// 警告
            /// </summary>
            Warning = 2,
            /// <summary>
            /// 错误
            /// </summary>
            Error = 3
        }
    }// !class
}
