/*
 * Runs a date function call found in an expression. The argument text is split on every comma,
 * including commas inside quotes or nested calls. Each piece goes through ConvertObjParam, and the
 * resulting values are handed to the parser's FunctionManager. The function's ReturnValue is then
 * wrapped in double quotes, so the spliced result is read as a quoted string when the expression
 * is next parsed.
 */
using System;
using QuateMex.ExpressionParser.Entity;
using QuateMex.CustomMath;

namespace QuateMex.ExpressionParser.Expression
{
    ///<summary> 
    ///日期函数
    ///</summary> 
    public  class DateTimeExpression:AbstractExpression
    {
        ///<summary> 
        ///执行函数
        ///</summary> 
        public override string Excute(FunctionProperty functionProperty)
        {
            this.ExcuteFunction(functionProperty);
            // ReturnValue is read after ExcuteFunction has passed the call to InvokeMethod, and
            // the quotes are added around it.
            return "\"" + functionProperty.ReturnValue + "\"" ;
        }
        ///<summary> 
        ///解释执行函数
        ///</summary> 
        protected override void ExcuteFunction(FunctionProperty functionProperty)
        {
            object[] objArrayParam = null;
            object[] objarrayNewParam = null;
            // Empty argument text leaves the array null, so InvokeMethod receives null instead of
            // an empty array.
            if (functionProperty.InputParams.Length > 0)
            {
                objArrayParam = functionProperty.InputParams.Split(',');//参数为字符串数组
            }
            if (objArrayParam != null)
            {
                objarrayNewParam = new Object[objArrayParam.Length];
                for (int i = 0; i < objArrayParam.Length; i++)
                {
                    objarrayNewParam[i] = this.ConvertObjParam(objArrayParam[i].ToString());
                }
            }
            //函数计算
            _expressionParse.FunctionManager.InvokeMethod(functionProperty, objarrayNewParam);
        }
    }
}
