/*
 * Evaluates a located function whose registered method returns a string. It splits the raw
 * argument text on commas, converts each piece, invokes the method through the parser's
 * FunctionManager and returns the result wrapped in double quotes.
 */
using QuateMex.ExpressionParser.Entity;
using System;
namespace QuateMex.ExpressionParser.Expression
{

    /// <summary>
    /// StringFunction解释类
    /// </summary>
    public class StringExpression : AbstractExpression
    {
        #region function methods
        public override string Excute(FunctionProperty functionProperty)
        {
            this.ExcuteFunction(functionProperty);
            // The quotes make the value a string literal, so the parser's classification skips its
            // contents.
            return "\"" + functionProperty.ReturnValue + "\"";
        }
        protected override void ExcuteFunction(FunctionProperty functionProperty)
        {
            object[] tempBaseVariate = null;
            object[] m_objParams = null;
            // An empty argument text leaves the argument array null rather than a one-element
            // array holding an empty string.
            if (functionProperty.InputParams.Length > 0)
            {
                m_objParams = functionProperty.InputParams.Split(',');
            }
            if (m_objParams != null)
            {
                tempBaseVariate = new object[m_objParams.Length];
                for (int i = 0, n = m_objParams.Length; i < n; i++)
                {
                    tempBaseVariate[i] = ConvertObjParam(m_objParams[i]);
                }
            }
            _expressionParse.FunctionManager.InvokeMethod(functionProperty, tempBaseVariate);
            //到此已经完成了对某个函数对象的赋值，并用functionPropery.returnValue保存了函数执行结果
        }
        #endregion
    }

}
