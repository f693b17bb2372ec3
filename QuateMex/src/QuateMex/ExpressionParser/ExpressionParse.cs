/*
 * Evaluates a text expression by repeatedly locating the innermost reducible piece and handing it
 * to an interpreter that rewrites the shared context text. ExpressionExcute normalizes the text,
 * then loops. FindInnerFunctionProperty takes the rightmost '(' and either matches a registered
 * one-parameter method whose name ends at that bracket or classifies the bracket contents as
 * arithmetic or comparison; with no bracket left, the whole text is classified. The resulting
 * FunctionType picks the interpreter, and the loop stops when nothing more can be classified.
 */
using QuateMex.CustomMath;
using QuateMex.ExpressionParser.Entity;
using QuateMex.ExpressionParser.Expression;
using QuateMex.Util;
using System;
using System.Reflection;
namespace QuateMex.ExpressionParser
{
    /// <summary>
    /// 表达式解析类
    /// </summary>
    public class ExpressionParse
    {
        #region Attributes
        private char[] SplitChar = new char[] { ',', '(', ')' };
        /// <summary>
        /// Holds the registered methods that function names are matched against; it is created once
        /// in the constructor.
        /// </summary>
        private FunctionManager _functionManager;
        /// <summary>
        /// 函数管理类
        /// </summary>
        public FunctionManager FunctionManager
        {
            get { return _functionManager; }
        }
        /// <summary>
        /// One context is shared by every evaluation, and each ExpressionExcute call overwrites its
        /// ExpressionText, so an instance evaluates one expression at a time.
        /// </summary>
        private ExpressionContext _expressionContext;
        /// <summary>
        /// 表达式环境类
        /// </summary>
        public ExpressionContext ExpressionContext
        {
            get { return _expressionContext; }
        }
        /// <summary>
        /// 返回值字符型
        /// </summary>
        public string ReturnString
        {
            get
            {
                if (_expressionContext != null)
                {
                    return this._expressionContext.ExpressionText;
                }
                return "空表达式";
            }
        }
        /// <summary>
        /// 返回对象
        /// </summary>
        public object ReturnValue
        {
            get
            {
                if (_expressionContext != null)
                {
                    return this._expressionContext.ReturnValue;
                }
                return null;
            }
        }
        #endregion

        #region constructor
        public ExpressionParse()
        {
            _functionManager = new FunctionManager();
            // Registers the ExMath class before any evaluation, so its methods are candidates in
            // FindInnerFunctionProperty; AddFunctions can register more classes later.
            this._functionManager.AddFunctions("QuateMex", "QuateMex.CustomMath.ExMath");//添加自定义命名空间

            _expressionContext = new ExpressionContext();
        }
        #endregion

        #region fun
        public void AddFunctions(string libraryName, string className)
        {
            this._functionManager.AddFunctions(libraryName, className);
        }

        /// <summary>
        /// 得到函数类型(private)
        /// </summary>
        /// <param name="methodInfo"></param>
        /// <returns></returns>
        private FunctionType GetFunctionType(MethodInfo methodInfo)
        {
            // A null method maps to Arithmetic rather than UnKnow.
            if (methodInfo == null)
            {
                return FunctionType.Arithmetic;
            }

            if (methodInfo != null)
            {
                // Type.ToString() yields the full type name, such as System.Int32, which is
                // upper-cased here, so the cases are upper-case full names.
                switch (methodInfo.ReturnType.ToString().ToUpper())
                {
                    case "SYSTEM.DOUBLE":
                        return FunctionType.ExDouble;
                    // Integer, single and decimal returns are grouped with double, so they go to
                    // DoubleExpression.
                    case "SYSTEM.INT32":
                    case "SYSTEM.INT64":
                    case "SYSTEM.SINGLE":
                    case "SYSTEM.DECIMAL":
                        return FunctionType.ExDouble;
                    case "SYSTEM.DATETIME":
                        return FunctionType.ExDateTime;
                    case "SYSTEM.STRING":
                        return FunctionType.ExString;
                    case "SYSTEM.BOOLEAN":
                        return FunctionType.ExBoolean;
                    case "SYSTEM.OBJECT":
                        return FunctionType.ExObject;
                    // Any other return type, such as void, gives UnKnow, which ExpressionExcute
                    // rejects with an exception.
                    default:
                        return FunctionType.UnKnow;
                }
            }
            return FunctionType.UnKnow;
        }
        /// <summary>
        /// 标准化表达式(private)
        /// </summary>
        /// <param name="strExpression"></param>
        /// <returns></returns>
        private string StandardizeExpress(string strExpression)
        {
            // The whole text is upper-cased, quoted literals included, which is why method names
            // are compared in upper case later.
            string returnString = strExpression.Trim().ToUpper();

            // Collapses sign pairs until none remain. For '3---2', '--' becomes '+' and gives
            // '3+-2', and the next pass turns '+-' into '-' and gives '3-2'.
            while (returnString.IndexOf("-+") != -1 || returnString.IndexOf("+-") != -1 || returnString.IndexOf("--") != -1)
            {
                returnString = returnString.Replace("-+", "-");
                returnString = returnString.Replace("+-", "-");
                returnString = returnString.Replace("--", "+");
            }
            // Turns adjacent groups into explicit multiplication, e.g. '(1+2)(3)' becomes
            // '(1+2)*(3)'.
            while (returnString.IndexOf(")(") != -1)
            {
                returnString = returnString.Replace(")(", ")*(");
            }
            return returnString;
        }
        #endregion

        #region function methods
        public string ExpressionExcute(string strExpression)
        {
            // The normalized text goes into the shared context first because every interpreter
            // reads and rewrites ExpressionText.
            _expressionContext.ExpressionText = StandardizeExpress(strExpression);

            AbstractExpression expression = null;
            FunctionProperty functionPro = null;

            try
            {
                // A type with no case here (UnKnow, e.g. a void function) would leave the text
                // unchanged and bring the same property back on every pass, so it is refused.
                while ((functionPro = FindInnerFunctionProperty(_expressionContext.ExpressionText)) != null)
                {
                    // Each interpreter's Interpret overwrites ExpressionText, and the loop
                    // condition searches that rewritten text, so evaluation proceeds
                    // innermost-first until no property is found.
                    switch (functionPro.FunctionType)
                    {
                        case FunctionType.ExDouble:
                            expression = new DoubleExpression();
                            expression.Interpret(this, functionPro);
                            break;
                        case FunctionType.ExDateTime:
                            expression = new DateTimeExpression();
                            expression.Interpret(this, functionPro);
                            break;
                        case FunctionType.ExBoolean:
                            expression = new BoolExpression();
                            expression.Interpret(this, functionPro);
                            break;
                        case FunctionType.ExString:
                            expression = new StringExpression();
                            expression.Interpret(this, functionPro);
                            break;
                        case FunctionType.Arithmetic:
                            expression = new ArithmeticExpression();
                            expression.Interpret(this, functionPro);
                            break;
                        case FunctionType.Comparing:
                            expression = new ComparingExpression();
                            expression.Interpret(this, functionPro);
                            break;
                        case FunctionType.ExObject:
                            expression = new ObjectExpression();
                            expression.Interpret(this, functionPro);
                            break;
                        default:
                            throw new Exception("函数返回类型不受支持");
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewraps any failure, including the unsupported-type error, as a plain Exception
                // whose message is the original's full ToString text with its stack trace; the
                // original exception type is lost.
                throw new Exception(ex.ToString());
            }
            // The loop ended because nothing left in the text could be classified, e.g. a lone
            // number or a quoted string.
            return _expressionContext.ExpressionText;
        }
        /// <summary>
        /// 查找内层函数属性
        /// </summary>
        /// <param name="strExpression"></param>
        /// <returns></returns>
        public FunctionProperty FindInnerFunctionProperty(string strExpression)
        {
            FunctionProperty functionProperty = null;
            string inputFuncParams;// 输入的函数参数 
            // The last '(' is the innermost open bracket, and the first ')' after it closes it, so
            // the text between holds no nested brackets.
            int innerLeftBracket = strExpression.LastIndexOf('(');//左括号

            if (innerLeftBracket != -1)
            {
                inputFuncParams = strExpression.Substring(innerLeftBracket + 1, strExpression.Length - innerLeftBracket - 1);
                // A ')' directly after the bracket means an empty argument list.
                if (inputFuncParams.IndexOf(")") == 0)
                {
                    inputFuncParams = "";
                }
                else
                {
                    inputFuncParams = inputFuncParams.Substring(0, inputFuncParams.IndexOf(")"));
                }
                string[] inputFuncParamsArray = inputFuncParams.Split(','); //参数数组
                int realInputsParamsLen = inputFuncParamsArray.Length;//参数长度
                string expressStringWithoutBracket = strExpression.Substring(0, innerLeftBracket);//函数名称
                // Splitting the text before the bracket on operators, brackets and commas leaves
                // the candidate function name as the last token.
                string[] expressStringWithoutBracketArray = expressStringWithoutBracket.Trim().Split(new string[] { "+", "-", "*", "/", "(", ")", "==", "!=", ">", ">=", "<", "<=", "," }, StringSplitOptions.RemoveEmptyEntries);
                string funCharFollowingBracket = "";//函数名称字符串的最后一个字符
                if (expressStringWithoutBracketArray.Length > 0)
                {
                    funCharFollowingBracket = expressStringWithoutBracketArray[expressStringWithoutBracketArray.Length - 1];
                }
                int lastIndexOf = 0;
                foreach (MethodProperty mPro in _functionManager.GetMethods())
                {
                    lastIndexOf = expressStringWithoutBracket.LastIndexOf(mPro.MethodInfo.Name.ToUpper());
                    // A method matches only if its upper-cased name ends exactly at the bracket,
                    // equals that last token and takes exactly one parameter. For a registered
                    // method Round and the text '1+ROUND(2.5)', the bracket is at 7, the name
                    // starts at 2, and 2+5=7.
                    if (lastIndexOf != -1 && innerLeftBracket == lastIndexOf + mPro.MethodInfo.Name.Length && mPro.MethodInfo.GetParameters().Length == 1 && funCharFollowingBracket.ToUpper() == mPro.MethodInfo.Name.ToUpper())
                    {
                        // The recorded position is where the function name starts, not where the
                        // bracket is.
                        functionProperty = new FunctionProperty(GetFunctionType(mPro.MethodInfo), lastIndexOf, mPro, inputFuncParams);
                        break;
                    }
                }
                if (functionProperty == null)
                {
                    // With no matching method, a comma list cannot be a grouping bracket, so it is
                    // an error; a single item makes the bracket plain grouping.
                    if (realInputsParamsLen > 1)
                    {
                        throw new Exception("未找到对应的函数");
                    }
                    functionProperty = FindFunctionProperty(strExpression, inputFuncParams, innerLeftBracket);
                }

            }
            else
            {
                // With no brackets left, the whole remaining text is classified as one flat
                // expression.
                functionProperty = FindFunctionProperty(strExpression);
            }
            return functionProperty;
        }
        /// <summary>
        /// 查找函数属性
        /// </summary>
        /// <param name="expressionWithBracket"></param>
        /// <param name="inputParams"></param>
        /// <param name="innerFunctionIndex"></param>
        /// <returns></returns>
        public FunctionProperty FindFunctionProperty(string expressionWithBracket, string inputParams, int innerFunctionIndex)
        {
            FunctionProperty functionProperty = null;
            // Re-extracts the bracket contents, the same text as inputParams, so they can be
            // classified.
            expressionWithBracket = expressionWithBracket.Substring(innerFunctionIndex + 1, expressionWithBracket.Length - innerFunctionIndex - 1);
            expressionWithBracket = expressionWithBracket.Substring(0, expressionWithBracket.IndexOf(')'));
            // Only Arithmetic and Comparing produce a property. Anything else, e.g. '(5)' or '()',
            // returns null and ends the evaluation loop with that bracket still in the text.
            switch (GetFunctionType(expressionWithBracket))
            {
                case FunctionType.Arithmetic:
                    // The position is the bracket index, and the manager's arithmetic method
                    // receives the raw bracket contents as its input.
                    functionProperty = new FunctionProperty(FunctionType.Arithmetic, innerFunctionIndex, _functionManager.GetArithmeticMethod(), inputParams);
                    break;
                case FunctionType.Comparing:
                    functionProperty = new FunctionProperty(FunctionType.Comparing, innerFunctionIndex, _functionManager.GetComparingMethod(), inputParams);
                    break;
            }
            return functionProperty;
        }
        /// <summary>
        /// 查找函数属性
        /// </summary>
        /// <param name="expressionWithoutBracket"></param>
        /// <returns></returns>
        public FunctionProperty FindFunctionProperty(string expressionWithoutBracket)
        {
            FunctionProperty functionProperty = null;
            string x = "";

            switch (GetFunctionType(expressionWithoutBracket))
            {
                case FunctionType.Arithmetic:
                    x = expressionWithoutBracket;
                    // Position -1 is passed because there is no bracket; the whole text is the
                    // input.
                    functionProperty = new FunctionProperty(FunctionType.Arithmetic, -1, _functionManager.GetArithmeticMethod(), x);
                    break;
                case FunctionType.Comparing:
                    x = expressionWithoutBracket;
                    functionProperty = new FunctionProperty(FunctionType.Comparing, -1, _functionManager.GetComparingMethod(), x);
                    break;
            }


            return functionProperty;
        }
        public FunctionType GetFunctionType(string expressionWithoutBracket)
        {
            bool isDoubleQuot = true; ;
            int countQuot = 0;//记录双引号总数
            string expressIngnoreQuot = "";
            char chTemp;
            // Collects only characters outside double-quoted literals and drops the quotes
            // themselves.
            foreach (char ch in expressionWithoutBracket)
            {
                chTemp = ch;
                if (chTemp == '"')
                {
                    countQuot++;
                    // An even quote count means the scan is outside a literal. In 'A+"B-C"' only
                    // 'A+' is kept.
                    isDoubleQuot = countQuot % 2 == 0;
                    continue;
                }
                if (isDoubleQuot)
                {
                    expressIngnoreQuot += chTemp;
                }


            }
            if (expressIngnoreQuot.Length > 0)
            {
                // Comparison is tested before arithmetic, so '1+2>3' is Comparing.
                if (expressIngnoreQuot.IndexOf("==") != -1 || expressIngnoreQuot.IndexOf("!=") != -1 || expressIngnoreQuot.IndexOf('>') != -1 || expressIngnoreQuot.IndexOf(">=") != -1 || expressIngnoreQuot.IndexOf('<') != -1 || expressIngnoreQuot.IndexOf("<=") != -1)
                {
                    return FunctionType.Comparing;
                }
                else if (expressIngnoreQuot.LastIndexOf('+') > 0 || expressIngnoreQuot.LastIndexOf('-') > 0 || expressIngnoreQuot.LastIndexOf('*') > 0 || expressIngnoreQuot.LastIndexOf('/') > 0)
                {
                    // Operators count only past index 0, so a leading sign alone, as in '-5', is
                    // not arithmetic and falls through to UnKnow.
                    return FunctionType.Arithmetic;
                }
            }
            else
            {
                // Text with nothing outside quotes, whether empty or fully quoted, counts as a
                // string.
                return FunctionType.ExString;
            }
            return FunctionType.UnKnow;
        }
        #endregion
    }
}
