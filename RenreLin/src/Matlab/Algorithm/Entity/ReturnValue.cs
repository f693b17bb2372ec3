/*
 * Holds public static string fields whose values equal their own field names, intended as key
 * constants for entries stored in a Hashtable.
 */
namespace RenreLin.Matlab.Algorithm.Entity
{
    /// <summary>
    /// 存储在Hashtable中的键值常量
    /// </summary>
    public class ReturnValue
    {

        public ReturnValue()
        { }

        public static string P = "P";
        public static string Q = "Q";
        public static string S = "S";
        public static string U = "U";
        public static string UMAX = "UMAX";
        public static string UMIN = "UMIN";
        public static string α = "α";
        public static string β = "β";
    }
}
