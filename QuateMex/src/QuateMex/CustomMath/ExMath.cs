using System;

namespace QuateMex.CustomMath
{
    /// <summary>
    /// 表达式函数库：ExpressionParse 按程序集名 "QuateMex"、类名 "QuateMex.CustomMath.ExMath" 反射加载，
    /// 每个函数只有一个参数（已转换好的参数数组）
    /// </summary>
    public class ExMath
    {
        /// <summary>
        /// 四则运算：括号内的算式已由表达式计算为数值，取其值
        /// </summary>
        public double Arithmetic(object[] inputParams)
        {
            if (inputParams == null || inputParams.Length == 0)
            {
                throw new ArgumentException("四则运算缺少参数");
            }
            return Convert.ToDouble(inputParams[0]);
        }

        /// <summary>
        /// 比较运算：参数为 运算符、左值、右值
        /// </summary>
        public bool Comparing(object[] inputParams)
        {
            if (inputParams == null || inputParams.Length < 3 || inputParams[0] == null)
            {
                throw new ArgumentException("比较运算需要运算符和两个值");
            }
            return ComparingMath.Comparing(inputParams[0].ToString(), inputParams[1], inputParams[2]);
        }

        /// <summary>
        /// 转为布尔值（"true"/"false" 或数值，非0为真）
        /// </summary>
        public bool ToBoolean(object[] inputParams)
        {
            if (inputParams == null || inputParams.Length == 0)
            {
                throw new ArgumentException("缺少参数");
            }
            return Convert.ToBoolean(inputParams[0]);
        }
    }
}
