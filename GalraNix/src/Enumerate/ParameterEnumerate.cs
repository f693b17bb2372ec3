/*
 * Groups related enums as nested types of one sealed class: parameter categories, data-source
 * parameter kinds, comparison operators, function kinds, date intervals and message box types.
 * Most members carry explicit numbers, so those values do not depend on declaration order.
 */
namespace GalraNix.Enumerate
{
    #region Enum--->ParameterEnumerate

    public sealed class ParameterEnumerate
    {

        /// <summary>
        /// 参数类型
        /// </summary>
        public enum ParameterCategory
        {
            None = 0,

            DataSource = 1,

            Filter = 2
        };

        /// <summary>
        /// 数据源参数类型
        /// </summary>
        public enum DataSourceParamCategoryExtension
        {
            SECURITYCODE = 193,
            //上述为与系统参数的映射为解偶化而自动生成的扩展枚举。无意义。请勿删改。

            FIELDNAME = 201,//证券简称==>字段名
            SPECIALSUBJECT = 194,
            REPORTDATE = 195,
            // RenreLin 的 EM 函数参数类型
            Category,
            Int,
            StringCode,
            DCDM
        };

        /// <summary>
        /// 函数操作符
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
            LikeVagueLeft=9,
            LikeVagueRight=10
        };

        /// <summary>
        /// 财务/个股
        /// </summary>
        public enum Function
        {
            EMH=0,
            EMS=1,
            EMM_B_S=2,
        }

        /// <summary>
        /// 日期检索方式
        /// </summary>
        public enum DateInterval
        {
            day = 0,
            week = 1,
            month = 2,
            quarter = 3,
            halfyear = 4,
            year = 5
        }

        /// <summary>
        /// No explicit values, so Confirm through Error are 0 to 3 in declaration order.
        /// </summary>
        public enum MessageBoxType
        {
            Confirm,
            Tip,
            Warning,
            Error,
        }
    }

    #endregion
}
