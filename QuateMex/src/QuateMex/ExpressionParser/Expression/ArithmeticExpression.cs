/*
 * Evaluates an arithmetic formula call by splitting the comma-separated parameter text in
 * FunctionProperty.InputParams, converting each piece with the base class's ConvertObjParam, and
 * passing the resulting array to the shared function manager's InvokeMethod. Excute runs that step
 * first and then returns the property's ReturnValue as text, so the result is read only after the
 * invocation has run.
 */
using System;

using QuateMex.ExpressionParser.Entity;

namespace QuateMex.ExpressionParser.Expression
{
    /// <summary>
    /// 数学表达式解析类
    /// </summary>
    public class ArithmeticExpression : AbstractExpression
    {

        public ArithmeticExpression() : base() { }

        /// <summary>
        /// 数学表达式计算
        /// </summary>
        /// <param name="functionProperty"></param>
        /// <returns></returns>
        public override string Excute(FunctionProperty functionProperty)
        {
            ExcuteFunction(functionProperty);
            return functionProperty.ReturnValue.ToString();
        }

        /// <summary>
        /// 解析公式
        /// </summary>
        /// <param name="functionProperty"></param>
        protected override void ExcuteFunction(FunctionProperty functionProperty)
        {

            object[] inputParams = null;
            object[] methodParams = null;

            // When InputParams is empty, methodParams stays null, so InvokeMethod gets a null
            // argument array rather than an empty one.
            if (functionProperty.InputParams.Length > 0)
            {
                // The text is split on commas only and the pieces are not trimmed, so "1, 2"
                // yields "1" and " 2" before conversion.
                inputParams = functionProperty.InputParams.Split(',');
            }

            if (inputParams != null)
            {
                methodParams = new object[inputParams.Length];

                for (int i = 0; i < inputParams.Length; i++)
                {
                    // Each converted value keeps the position of its source piece, so argument
                    // order follows the order written in the formula.
                    methodParams[i] = ConvertObjParam(inputParams[i]);
                }
            }

            _expressionParse.FunctionManager.InvokeMethod(functionProperty, methodParams);
        }





    }
}
