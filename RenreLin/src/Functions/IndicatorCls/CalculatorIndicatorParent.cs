/*
 * Base for indicator calculators: it keeps an expression and its pieces, while GetValue returns 0
 * until a subclass overrides it.
 */
using System;

namespace RenreLin.Functions.IndicatorCls
{
    public class CalculatorIndicatorParent : ICalculator
    {
        public string IndicatorExpress;
        public string[] Array_IndicatorParameter;

        public CalculatorIndicatorParent()
        {

        }

        public CalculatorIndicatorParent(string _indicatorExpress)
        {
            IndicatorExpress = _indicatorExpress;
            Array_IndicatorParameter = SplitExpressParameter(_indicatorExpress);
        }

        private string[] SplitExpressParameter(string _indicatorExpress)
        {
            // Splitting "MA(close,5)" gives MA, close, 5 and a trailing empty string left by the
            // closing parenthesis.
            return _indicatorExpress.Split(new char[3] { '(', ')', ',' });
        }

        public virtual object GetValue(string IndicatorExpress)
        {
            return 0d;
        }
    }
}
