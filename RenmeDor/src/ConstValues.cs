/*
 * Holds shared string names for data columns and keys, such as the parent and primary-key field
 * names that link rows, curve fields, security code columns and fixed text labels.
 */
using System;

namespace RenmeDor
{
    public class ConstValues
    {
        public const string ParentFieldName = "PID";
        public const string PrimaryKeyFieldName = "ID";
        public const string CurveRootCode = "Id";
        public const string CurveName = "Name";
        public const string CurveType = "Type";
        public const string CurveCode = "Code";
        public const string DisplayValue = "EMCODE";

        public const string KeyColumnName = "ColumnName";
        public const string IsChecked = "IsChecked";
        /// <summary>
        /// Has the same text as BillMarketHelper.TextQuanBu, but the two are separate constants, so
        /// changing one leaves the other as it is.
        /// </summary>
        public const string Quanbu = "全部";

        public const string RootCode = "RootNode";
        public const string SecurityCode = "SECURITYCODE";
        public const string SecurityShortName = "SECURITYSHORTNAME";

        public const string Key_Zhongzhai = "中债";
    }
}
