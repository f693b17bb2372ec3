/*
 * Fits a least-squares line y = βx + α to paired x and y lists and reports the coefficients
 * together with residual statistics. One private routine computes everything into a Hashtable on
 * each call; the public methods either return that table, read one entry from it, or use the
 * fitted line to predict y for a given x. Nothing is cached, so every public call repeats the full
 * computation.
 */
namespace RenreLin.Matlab.Algorithm.Regression
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using RenreLin.Matlab.Algorithm.Entity;
    using RenreLin.Matlab.Algorithm.Interface;


    /// <summary>
    /// 直线（线性）回归分析
	/// 回归分析包括：线性回归分析，非线性回归分析，多变量回归，虚变量回归分析，多项式回归分析
    /// </summary>
    public class LinearRegression : ILinearRegression
    {
        #region Matlab公式
        //Matlab的回归分析函数，输出是经过优化的
        //matlab :regress 返回最小解，多元回归
        //http://www.mathworks.cn/help/toolbox/stats/regress.html
        
        //其实01最简单的直线回归的原公式
        //http://baike.baidu.com/view/1503334.htm

        //需要的中间结果集：残渣分析和预测
        #endregion
        

        private Hashtable CoreAlgorithm(List<double> yList, List<double> xList)
        {
            int i;

            double avgX = 0;
            double avgY = 0;

            // n comes from xList, so yList needs at least as many items, since both are read with
            // the same index; with n = 0 every sum stays 0 and β becomes 0/0, which is NaN.
            int n = xList.Count;

            for (i = 0; i < n; i++)
            {
                // Dividing each term by n builds the means directly; for x = 1,2,3 and y = 2,4,7
                // this gives avgX = 2 and avgY ≈ 4.333.
                avgX += xList[i] / n;
                avgY += yList[i] / n;
            }

            //Calculate the slope.
            double L = 0, L1 = 0;
            double d = 0;

            for (i = 0; i < n; i++)
            {
                d = xList[i] - avgX;
                L += Math.Pow(d, 2);
                L1 += d * (yList[i] - avgY);
            }


            double alpha;
            double beta;

            // β = Σ(x−avgX)(y−avgY) / Σ(x−avgX)²; in the example L = 2 and L1 = 5, so β = 2.5 and
            // α = 4.333 − 2.5·2 ≈ −0.667. When every x is equal L is 0 and β is infinite or NaN.
            beta = L1 / L;
            //calculate the Y intercept.
            alpha = avgY - beta * avgX;


            //Calculate the residuals


            double Q;//残差平方和
            double P;//Q1+Q2 (回归平方和 =总平方和-剩余平方和)

            //每一对数据的偏差
            double U;//Q1+E1

            // Umin starts very large so the first absolute residual replaces it.
            double Umax = 0, Umin = 1E30;
            Q = P = U = 0;

            double Y1 = 0;//实用回历方程式;

            // Q sums squared residuals, P sums squared distances of fitted values from avgY, and U
            // averages absolute residuals; in the example the residuals are 0.167, −0.333 and
            // 0.167, so Q ≈ 0.167.
            for (i = 0; i < n; i++)
            {
                Y1 = beta * xList[i] + alpha;//Y1
                Q += Math.Pow(yList[i] - Y1, 2);
                P += Math.Pow(Y1 - avgY, 2);

                // L is reused for the absolute residual; the slope has already been computed from
                // its earlier value.
                L = Math.Abs(yList[i] - Y1);
                if (L > Umax) Umax = L;
                if (L < Umin) Umin = L;
                U += L / n;
            }


            // S is the square root of Q divided by n; in the example √(0.167/3) ≈ 0.236.
            double S = Math.Sqrt(Q / n);//剩余标准偏差


            //返回所有的结果集（因为这个回归的作用不是需要得到beta和alpha的系数，而是通过这个回归计算另一个结果
            //在使用时需要返回结果集，但输出是另一给变量，因此设计一个Get函数
            return new Hashtable() { 
                { ReturnValue.α.ToString(), alpha }, 
                { ReturnValue.β.ToString(), beta }, 
                { ReturnValue.Q.ToString(), Q }, 
                { ReturnValue.S.ToString(), S }, 
                { ReturnValue.P.ToString(), P }, 
                { ReturnValue.UMAX.ToString(), Umax }, 
                { ReturnValue.UMIN.ToString(), Umin }, 
                { ReturnValue.U.ToString(), U } };
        }


        /// <summary>
        /// 根据已知数求线性方程式，然后当给定x时返回y
        /// </summary>
        /// <param name="x"></param>
        /// <param name="yList"></param>
        /// <param name="xList"></param>
        public double? Forcast(double x, List<double> yList, List<double> xList)
        {
            Hashtable rt = CoreAlgorithm(yList, xList);
            // The entries are read by the literal keys "α" and "β".
            double alpha = (double)rt["α"];
            double beta = (double)rt["β"];
            return (beta * x) + alpha;
        }


        /// <summary>
        /// 根据已知两分数据，获取回归方程的所有值
        /// </summary>
        /// <param name="yList"></param>
        /// <param name="xList"></param>
        /// <returns></returns>
        public Hashtable GetAll(List<double> yList, List<double> xList)
        {
            return CoreAlgorithm(yList, xList);
        }


        /// <summary>
        /// 根据已知两分数据，获取回归方程的交距
        /// </summary>
        /// <param name="yList"></param>
        /// <param name="xList"></param>
        /// <returns></returns>
        public double? GetIntercept(List<double> yList, List<double> xList)
        {
            return GetSwitch(yList, xList, ReturnValue.α);
        }


        /// <summary>
        /// 根据已知两分数据，获取回归方程的斜率
        /// </summary>
        /// <param name="yList"></param>
        /// <param name="xList"></param>
        /// <returns></returns>
        public double? GetSlope(List<double> yList, List<double> xList)
        {
            return GetSwitch(yList, xList, ReturnValue.β);
        }


        /// <summary>
        /// 根据已知两分数据，获数回归方程的数据
        /// </summary>
        /// <param name="yList"></param>
        /// <param name="xList"></param>
        /// <param name="returnValue"></param>
        /// <returns></returns>
        public double? GetSpecificData(List<double> yList, List<double> xList, string returnValue)
        {
            return GetSwitch(yList, xList, returnValue.ToString());
        }

        private double? GetSwitch(List<double> yList, List<double> xList, string returnValue)
        {
            Hashtable rt = CoreAlgorithm(yList, xList);
            // A key not among the eight stored entries yields null rather than an exception.
            if (rt.ContainsKey(returnValue.ToString()))
                return (double)rt[returnValue.ToString()];
            else
                return null;
        }
    }
}
