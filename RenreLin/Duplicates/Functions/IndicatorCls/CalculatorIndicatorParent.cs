/*
 * Provides a default ICalculator that keeps an indicator expression and its pieces, split at
 * parentheses and commas, for subclasses to use.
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
            // For "F(a,b)" the pieces are ["F","a","b",""], where the trailing empty piece follows
            // ")". A null expression throws.
            Array_IndicatorParameter = SplitExpressParameter(_indicatorExpress);

        }
        private string[] SplitExpressParameter(string _indicatorExpress)
        {
            char[] _temp = { '(', ')', ',' };
            return _indicatorExpress.Split(_temp);
        }

        #region ICalculator 成员

        /// <summary>
        /// Returns 0 as a boxed double, whatever the argument.
        /// </summary>
        public virtual object GetValue(string IndicatorExpress)
        {
            return 0d;
        }

        #endregion
    }
}
