using System;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 牛顿法
    /// </summary>
    public sealed class NewTonMethod
    {
        //构造物理函数

        /// <summary>
        /// 方法
        /// </summary>
        /// <param name="var">参数</param>
        /// <returns>值</returns>
        public delegate double Formula(double var);

        /// <summary>
        /// 格式
        /// </summary>
        private Formula fun;

        /// <summary>
        /// 运行
        /// </summary>
        /// <param name="x">参数</param>
        /// <returns>值</returns>
        public double Run(double x)
        {
            // The loop stops when both the step size and |f(x)| fall below 1e-9, or after 100
            // steps.
            double Accurency = 0.000000001;//精度
            int maxIterations = 100;
            // fun must have been set via setFunction first, otherwise this call fails on a null
            // delegate.
            double value = fun(x);//第一步取到目标函数的值
            double formula = LeadFormula(fun, x);          //取得目标导函数的值
            double oldValue = double.MaxValue;
            double newValue = 0;
            this.iterations = maxIterations;//迭代变量
            // oldValue starts at double.MaxValue, so the loop always runs at least once.
            while (oldValue >= Accurency && iterations != 0)
            {

                // A near-zero slope (|f'| < 1e-6) aborts and returns 0, and Iterations reads -1 as
                // the failure signal.
                if (Math.Abs(formula) < 0.000001)
                {
                    this.iterations = -1;
                    return 0;
                }

                //牛顿法 x=x-f(x)/f'(x)
                newValue = x - (value / formula);

                value = fun(newValue);   //求第N次的值
                formula = LeadFormula(fun, newValue); //求得导函数的值
                oldValue = Math.Abs(newValue - x); //获取相减之后的绝对值
                if (Math.Abs(value) > oldValue) oldValue = Math.Abs(value);//获取oldValue和value中最大的那一个
                x = newValue; //将新值赋值给原来的值，一次循环结束
                iterations--;//剩余迭代次数减1
            }
            // This converts the remaining count into the number of steps used. If the loop ran
            // out, it equals maxIterations.
            iterations = maxIterations - iterations;
            return x;
        }

        public int Iterations
        {
            get { return iterations; }
        }

        int iterations = 0;

        /// <summary>
        /// 设置计算方式
        /// </summary>
        /// <param name="func">方式</param>
        public void setFunction(Formula func)
        {
            this.fun = func;
        }

        /// <summary>
        /// 计算方式
        /// </summary>
        /// <param name="calMethod">方式</param>
        /// <param name="x">原始</param>
        /// <returns>值</returns>
        static double LeadFormula(Formula calMethod, double x)
        {
            // Backward difference with h = 1e-9. This costs two calls to calMethod, and rounding
            // error can be large when f(x) has a big magnitude.
            return (calMethod(x) - calMethod(x - 0.000000001)) / 0.000000001;
        }
    }
}
