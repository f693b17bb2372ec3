/*
 * Calls a general function from InputParams. It splits the parameters on commas, converts each
 * piece with ConvertObjParam and passes them to FunctionManager.InvokeMethod, or passes null when
 * there are no parameters. Excute returns ReturnValue as bare text only when its exact runtime
 * type is object, and in double quotes otherwise.
 */
using QuateMex.ExpressionParser.Entity;

namespace QuateMex.ExpressionParser.Expression
{
    /// <summary>
    /// 一般对象表达式处理
    /// </summary>
    public class ObjectExpression : AbstractExpression
    {
        public override string Excute(FunctionProperty functionProperty)
        {
            ExcuteFunction(functionProperty);
            // GetType() matches only a plain object instance; subclasses such as string or boxed
            // numbers take the quoted branch.
            if (functionProperty.ReturnValue.GetType() == typeof(object))
            {
                return functionProperty.ReturnValue.ToString();
            }
            return "\"" + functionProperty.ReturnValue + "\"";

        }

        protected override void ExcuteFunction(FunctionProperty functionProperty)
        {
            object[] splitParam = null;
            object[] inputObject = null;

            if (functionProperty.InputParams.Length > 0)
            {
                // Splits at every comma, including commas inside quoted text, so "a,\"b,c\"" gives
                // three pieces.
                splitParam = functionProperty.InputParams.Split(new char[1] {','});
            }

            if (splitParam != null)
            {
                inputObject = new object[splitParam.Length];

                for (int i = 0; i < splitParam.Length; i++)
                {
                    inputObject[i] = ConvertObjParam(splitParam[i]);
                }
            }

            _expressionParse.FunctionManager.InvokeMethod(functionProperty, inputObject);
        }
    }
}
