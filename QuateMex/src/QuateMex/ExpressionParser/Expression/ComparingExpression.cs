/*
 * Evaluates a comparison written in InputParams. It looks for an operator, splits the text into
 * left and right operands and passes [operator, left, right] to FunctionManager.InvokeMethod.
 * Quoted operands stay strings, while unquoted ones are evaluated by ExcuteArithmeticExpress.
 * Excute then wraps ReturnValue in double quotes.
 */
using QuateMex.ExpressionParser.Entity;

namespace QuateMex.ExpressionParser.Expression
{
    /// <summary>
    /// 比较表达式处理
    /// </summary>
    public class ComparingExpression : AbstractExpression
    {
        public override string Excute(FunctionProperty functionProperty)
        {
            ExcuteFunction(functionProperty);
            return "\"" + functionProperty.ReturnValue + "\"";
        }

        protected override void ExcuteFunction(FunctionProperty functionProperty)
        {
            object[] inputObject = new object[3];

            // Operators are tried in this order and the first one found anywhere in the text wins,
            // not the leftmost one. Putting ">=" before ">" and "<=" before "<" keeps "x>=3" from
            // splitting at ">" with "=3" on the right; e.g. "x<=3" misses the first four and
            // splits at index 1 into "x" and "3".
            string[] signs = new string[]
                {
                    "==", "!=", ">=", ">", "<=", "<"
                };
            int signIndex = -1;

            // With empty InputParams, or with no operator found, all three slots stay null and
            // InvokeMethod is still called.
            if (functionProperty.InputParams.Length > 0)
            {
                for (int i = 0; i < signs.Length; i++)
                {
                    signIndex = functionProperty.InputParams.IndexOf(signs[i]);
                    if (signIndex != -1)
                    {
                        inputObject[0] = signs[i];

                        string strLeft = functionProperty.InputParams.Substring(0, signIndex);
                        string strRight = functionProperty.InputParams.Substring(signIndex + signs[i].Length,
                                                                                 functionProperty.InputParams.Length -
                                                                                 signIndex - signs[i].Length);

                        // Any quote character marks the operand as text. Only leading and trailing
                        // quotes are stripped, so "\"abc\"" becomes abc and spaces around the
                        // operator are kept.
                        if (strLeft.IndexOf("\"") == -1)
                        {
                            inputObject[1] = ExcuteArithmeticExpress(strLeft);
                        }
                        else
                        {
                            inputObject[1] = strLeft.TrimStart('\"').TrimEnd('\"');
                        }

                        if (strRight.IndexOf("\"") == -1)
                        {
                            inputObject[2] = ExcuteArithmeticExpress(strRight);
                            // Stops after the first operator that matched, so later operators in
                            // the list are never tried.
                            break;
                        }
                        else
                        {
                            inputObject[2] = strRight.TrimStart('\"').TrimEnd('\"');
                            break;
                        }
                    }
                }
            }

            _expressionParse.FunctionManager.InvokeMethod(functionProperty, inputObject);
        }
    }
}
