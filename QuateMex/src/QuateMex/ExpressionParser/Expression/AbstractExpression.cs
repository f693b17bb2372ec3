/*
 * Provides the base for function calls inside a text expression. Interpret cuts the call out of
 * the shared ExpressionContext text and replaces it with the string that the subclass's Excute
 * returns, so the expression shrinks one call at a time. ConvertObjParam turns one raw argument
 * into a typed value, according to the kind the parser reports. Arithmetic text becomes a double,
 * comparison text becomes a bool, number text is converted, and quoted text is unquoted.
 * _expressionParse is set only in Interpret, so Excute and ConvertObjParam depend on being reached
 * through it.
 */
using System;
using QuateMex.CustomMath;
using QuateMex.CustomMath.Ultility;
using QuateMex.ExpressionParser.Entity;
using QuateMex.Domain;
using QuateMex.Util;
using LanraVel;

namespace QuateMex.ExpressionParser.Expression
{
   ///<summary> 
    ///类函数表达式
   ///</summary> 
   public   abstract class AbstractExpression
    {
        /// <summary>
        /// 表达式解析
        /// </summary>
        protected ExpressionParse _expressionParse;
        /// <summary>
        /// 执行表达式
        /// </summary>
       public abstract string Excute(FunctionProperty functionProperty);
       /// <summary>
       /// 解释执行函数
       /// </summary>
       /// <param name="functionProperty"></param>
       protected abstract void ExcuteFunction(FunctionProperty functionProperty);
       /// <summary>
       /// 解析执行
       /// </summary>
       /// <param name="expressionParse"></param>
       /// <param name="functionProperty"></param>
       public void Interpret(ExpressionParse expressionParse, FunctionProperty functionProperty)
       {
           // Stored before Excute runs, so the subclass can reach the parser through
           // ConvertObjParam.
           _expressionParse = expressionParse;
           //替换字符串中的函数
           string oldStrBegin = "";
           // The text before and after the call is taken here. For example, with "1+F(-2)*3",
           // BeginIndex 2 and FunctionLength 5, the text before is "1+" and the text after is
           // "*3".
           if (functionProperty.BeginIndex > 0)
           {
               oldStrBegin = _expressionParse.ExpressionContext.ExpressionText.Substring(0, functionProperty.BeginIndex);//获得函数之前未计算的字符串
           }
           string oldStrLast = "";
           // When the call runs to the end of the text, nothing remains, and Substring is skipped.
           if (_expressionParse.ExpressionContext.ExpressionText.Length - functionProperty.BeginIndex - functionProperty.FunctionLength > 0)
           {
               oldStrLast = _expressionParse.ExpressionContext.ExpressionText.Substring(functionProperty.BeginIndex + functionProperty.FunctionLength, _expressionParse.ExpressionContext.ExpressionText.Length - functionProperty.BeginIndex - functionProperty.FunctionLength);//获得函数之后未计算的字符串 
           }
           // The surrounding pieces were taken before Excute ran. If Excute changes
           // ExpressionText, the splice still uses the earlier text.
           _expressionParse.ExpressionContext.ExpressionText = oldStrBegin + Excute(functionProperty) + oldStrLast;
       }

       /// <summary>
       /// 转换参数，将数字字符串转换为数字，时间字符串转为时间
       /// </summary>
       /// <param name="objParam">函数参数</param>
       protected object ConvertObjParam(object objParam)
       {
           object retObject = null;
           //如果参数为混合表达式，则还需要先计算参数
           FunctionType objFunType = _expressionParse.GetFunctionType(objParam.ToString());
           switch (objFunType)
           {
               case FunctionType.Arithmetic:
                   retObject = this.ExcuteArithmeticExpress(objParam.ToString());
                   break;
               case FunctionType.Comparing:
                   object[] objParts = new object[3];
                   // Operators are tried in this order, and the first one found wins.
                   // Two-character operators come before ">" and "<", so "3>=2" splits at ">="
                   // into "3" and "2". Because "==" is tried first, "a<b==c" splits at "==", and
                   // its left side is "a<b".
                   string[] operaterArray = new string[] { "==", "!=", ">=", ">", "<=", "<" };
                   int operaterIndex = -1;
                   if (objParam.ToString().Length > 0)
                   {
                       for (int i = 0; i < operaterArray.Length; i++)
                       {
                           operaterIndex = objParam.ToString().IndexOf(operaterArray[i]);
                           //包括了判断运算符
                           if (operaterIndex != -1)
                           {
                               objParts[0] = operaterArray[i];
                               string left = objParam.ToString().Substring(0, operaterIndex);
                               string right = objParam.ToString().Substring(operaterIndex + operaterArray[i].Length, objParam.ToString().Length - operaterIndex - operaterArray[i].Length);
                               //第一步拆分比较的两个参数并判断参数类型
                               if (left.IndexOf("\"") == -1)
                               {
                                   objParts[1] = this.ExcuteArithmeticExpress(left);
                               }
                               else {
                                   string leftStr = left.TrimEnd('\"');
                                   left = leftStr.TrimStart('\"');
                                   if (StringHelper.IsBool(left))
                                   {
                                       objParts[1] = Convert.ToBoolean(left);
                                   }
                                   else if (StringHelper.IsDate(left))
                                   {
                                       objParts[1] = Convert.ToDateTime(left);
                                   }
                                   else {
                                       objParts[1] = left;
                                   }
                               }
                               if (right.IndexOf("\"") == -1)
                               {
                                   objParts[2] = this.ExcuteArithmeticExpress(right);
                               }
                               else
                               {
                                   string rightStr = right.TrimEnd('\"');
                                   right = rightStr.TrimStart('\"');
                                   if (StringHelper.IsBool(right))
                                   {
                                       objParts[2] = Convert.ToBoolean(right);
                                   }
                                   else if (StringHelper.IsDate(right))
                                   {
                                       objParts[2] = Convert.ToDateTime(right);
                                   }
                                   else
                                   {
                                       objParts[2] = right;
                                   }
                               }

                               // Stops at the first operator found, so the later, shorter
                               // operators are not tried on the same text.
                               break;
                           }
                       }
                   }
                   // The operator, left value and right value go to ComparingMath, and the bool
                   // result is boxed as the converted argument.
                   retObject = this.ExcuteComparingExpress(objParts[0].ToString(), objParts[1], objParts[2]);
                   break;
               case FunctionType.ExDouble:
                   retObject = Convert.ToDouble(objParam);
                   break;
               case FunctionType.ExString:
                    // Removes every leading and trailing double quote, so "\"abc\"" becomes abc.
                    string strParam = objParam.ToString().TrimStart('\"');
                    retObject = strParam.TrimEnd('\"');
                    break;
               default:
                   // Any other kind of argument is passed on as the original object.
                   retObject = objParam;
                   break;
           }
           return retObject;
       }
       /// <summary>
       /// 执行四则运算表达式
       /// </summary>
       protected double ExcuteArithmeticExpress(string strExpression)
       {
           return ArithmeticMath.CalculateArithmeticExpress(strExpression);
       }
       /// <summary>
       /// 执行比较表达式
       /// </summary>
       protected bool ExcuteComparingExpress(string strOperator, object left, object right)
       {
           return ComparingMath.Comparing(strOperator, left, right);
       }

   }
}
