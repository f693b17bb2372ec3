/*
 * Runs one function call through the FunctionManager and returns its result as text inside double
 * quotes.
 */
using System;
using QuateMex.ExpressionParser.Entity;
namespace QuateMex.ExpressionParser.Expression
{
    public class BoolExpression : AbstractExpression
    {
        #region AbstractExpression 成员

        public override string Excute(FunctionProperty functionProperty)
        {
            ExcuteFunction(functionProperty);

            // The return value is turned into text by concatenation: true becomes "True" with
            // quotes around it, and a null result arrives here as FunctionManager's error text.
            return "\"" + functionProperty.ReturnValue + "\"";
        }

        #endregion

        protected override void ExcuteFunction(FunctionProperty functionProperty)
        {
            object[] paramsList = null;
            object[] inputParams = null;
            // Empty InputParams leaves inputParams null, and null is what InvokeMethod receives.
            // Otherwise the text is split at every comma, including commas inside an argument.
            if (functionProperty.InputParams.Length > 0)//存已经转换完的参数
            {
                paramsList = functionProperty.InputParams.Split(',');
            }
            if (paramsList != null)
            {
                inputParams = new object[paramsList.Length];
                for (int i = 0; i < paramsList.Length; i++)
                {
                    inputParams[i] = this.ConvertObjParam(paramsList[i].ToString());
                }
            }
                _expressionParse.FunctionManager.InvokeMethod(functionProperty, inputParams);
        }

    }
}
