using System;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 牛顿迭代法
    /// </summary>
    public sealed class NewTonMethod
    {
        #region "Private Filed"
        private int iterations;
        private Formula fun;

        public delegate double Formula(double var);
        #endregion

        #region "Public Property"
        /// <summary>
        /// 迭代次数
        /// </summary>
        public int Iterations
        {
            get
            {
                return iterations;
            }
        }
        #endregion
        /// <summary>
        /// 为方程赋值
        /// </summary>
        /// <param name="func"></param>
        public void setFunction(Formula func)
        {
            fun = func;
        }
        /// <summary>
        /// 牛顿迭代运行
        /// </summary>
        /// <param name="x">输入字段</param>
        /// <returns></returns>
        public double Run(double x)
        {
            // Stop tolerance for both the step size and the size of the function value.
            double ERROR = 1E-9;

            int MAXCYCLE = 100;

            double fn = fun(x);

            double dfn = LeadFormula(fun, x);

            // Starting delta equals ERROR, so the loop always runs at least once, for any
            // starting point including 0 or a negative value.
            double delta = ERROR;

            double newX = 0;

            iterations = MAXCYCLE;

            while (delta >= ERROR && iterations != 0)
            {

                // A near-flat slope stops the run and returns 0, with Iterations set to -1 to mark
                // the failure.
                if (Math.Abs(dfn) < 1E-6)
                {
                    iterations = -1;
                    return 0;
                }

                newX = x - fn / dfn;

                fn = fun(newX);

                dfn = LeadFormula(fun, newX);

                delta = Math.Abs(newX - x);

                // Both the step and the function value must fall below ERROR before the loop ends.
                if (Math.Abs(fn) > delta)
                    delta = Math.Abs(fn);

                x = newX;

                --iterations;
            }
            // Converts the remaining count into the number of steps used; 100 means the step limit
            // was reached.
            iterations = MAXCYCLE - iterations;
            return x;
        }
        /// <summary>
        /// 求导公式
        /// </summary>
        /// <param name="calMethod">委托调用方法</param>
        /// <param name="x">计算参数</param>
        /// <returns></returns>
        private static double LeadFormula(Formula calMethod, double x)
        {
            double delta = 1E-9;

            // Backward difference with step 1e-9. Example: for f(x)=x*x at x=1 it gives about 2.
            return (calMethod(x) - calMethod(x - delta)) / delta;
        }
    }
}
