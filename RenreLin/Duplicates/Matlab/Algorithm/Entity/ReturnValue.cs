namespace RenreLin.Matlab.Algorithm.Entity
{
    /// <summary>
    /// Key names for the Hashtable returned by LinearRegression. Values are double, and S is the
    /// square root of Q/n.
    /// </summary>
    public class ReturnValue
    {
        /// <summary>
        /// 回归直线的纵坐标截距
        /// </summary>
        public static string α = "α";
        /// <summary>
        /// 自变量x的偏回归系数
        /// </summary>
        public static string β = "β";
        /// <summary>
        /// 剩余平方和
        /// </summary>
        public static string Q = "Q";
        /// <summary>
        /// 剩余标准差
        /// </summary>
        public static string S = "S";
        /// <summary>
        /// 回归平方和
        /// </summary>
        public static string P = "P";
        /// <summary>
        /// 最大剩余
        /// </summary>
        public static string UMAX = "UMAX";
        /// <summary>
        /// 最小剩余
        /// </summary>
        public static string UMIN = "UMIN";
        /// <summary>
        /// 平均绝对剩余
        /// </summary>
        public static string U = "U";
    }
}
