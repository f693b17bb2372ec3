/*
 * Evaluates a double-indicator formula call in the same way as the arithmetic expression. It
 * splits the comma-separated InputParams text, converts each piece through ConvertObjParam and
 * hands the array to the function manager's InvokeMethod. Excute then returns ReturnValue as a
 * string, so the invocation must run before that value is read.
 */
using System;

using QuateMex.ExpressionParser.Entity;
using QuateMex.CustomMath;
using QuateMex.Util;

namespace QuateMex.ExpressionParser.Expression
{
    /// <summary>
    /// 双指标公式解析类
    /// </summary>
    public class DoubleExpression:AbstractExpression
    {

        /// <summary>
        /// 双指标公式计算
        /// </summary>
        /// <param name="functionProperty"></param>
        /// <returns></returns>
        public override string Excute(FunctionProperty functionProperty)
        {
            ExcuteFunction(functionProperty);
            return functionProperty.ReturnValue.ToString();
        }

        /// <summary>
        /// 双指标公式反射调用
        /// </summary>
        /// <param name="functionProperty"></param>
        protected override  void ExcuteFunction(FunctionProperty functionProperty)
        {

            object[] inputParams = null;
            object[] methodParams = null;

            // Empty parameter text leaves methodParams null, and that null array is what
            // InvokeMethod receives.
            if (functionProperty.InputParams.Length > 0)
            {
                // A comma inside a single argument would split it in two, since no quoting or
                // nesting is recognised.
                inputParams = functionProperty.InputParams.Split(',');
            }

            if (inputParams != null)
            {
                methodParams = new object[inputParams.Length];

                for (int i = 0; i < inputParams.Length; i++)
                {
                    // The split pieces are already strings, and each converted value lands at the
                    // same index as its piece.
                    methodParams[i] = ConvertObjParam(inputParams[i].ToString());
                }
            }

            _expressionParse.FunctionManager.InvokeMethod(functionProperty, methodParams);
        }

    }
}
