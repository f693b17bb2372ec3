/*
 * Fits a least-squares line y = α + βx to paired lists and reports fit statistics keyed by the
 * ReturnValue names. CoreAlgorithm does all the work and returns a Hashtable of boxed doubles.
 * Every public method calls it afresh and then picks values out, so asking for the slope and then
 * the intercept fits the line twice.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using RenreLin.Matlab.Algorithm.Interface;
using RenreLin.Matlab.Algorithm.Entity;

namespace RenreLin.Matlab.Algorithm.Regression
{
    public class LinearRegression : ILinearRegression
    {
        private Hashtable CoreAlgorithm(List<double> yList, List<double> xList)
        {
            int i;
            double mx = 0, my = 0;

            // n comes from xList, so yList must hold at least as many items; each mean is built by
            // adding value/n per item.
            int n = xList.Count;
            for (i = 0; i < n; i++)
            {
                mx += xList[i] / n;
                my += yList[i] / n;
            }
            double num1 = 0;
            double num2 = 0;
            double temp=0;
            for (i = 0; i < n; i++)
            {
                temp = xList[i] - mx;
                num1 += Math.Pow(temp, 2);
                num2 += temp * (yList[i] - my);
            }
            double α= 0;
            double β = 0;          

            // The slope is Sxy/Sxx. When every x is equal, num1 is 0 and β becomes NaN or infinity
            // in double arithmetic instead of throwing. For example, x = 1,2,3 and y = 2,4,6 give
            // mx 2, my 4, num1 2, num2 4, β 2 and α 0.
            β = num2 / num1;
            α = my - β * mx;

            //计算回归方程的剩余标准差
            double Q = 0;
            double U = 0;
            double P = 0;
            double UMAX = 0;
            // Start value for the smallest absolute residual; any smaller residual replaces it.
            double UMIN = 1e30;
            double temp2 = 0;

            // Q sums squared residuals, P sums squared distances of fitted values from the mean of
            // y, and U averages absolute residuals. For the example above, Q is 0, P is 8 and U is
            // 0.
            for (i = 0; i < n; i++)
            {
                temp2 = β * xList[i] + α;
                Q += Math.Pow(yList[i] - temp2, 2);
                P += Math.Pow(temp2 - my, 2);
                temp = Math.Abs(yList[i] - temp2);

                if (temp > UMAX)
                {
                    UMAX = temp;
                }
                if (temp < UMIN)
                {
                    UMIN = temp;
                }
                U += temp / n;
            }

            // The residual standard deviation divides by n.
            temp2 = Math.Sqrt(Q / n);

            Hashtable returnData = new Hashtable()
            {
                {ReturnValue.α, α }, 
                {ReturnValue.β, β }, 
                {ReturnValue.Q, Q }, 
                {ReturnValue.S, temp2 }, 
                {ReturnValue.P, P }, 
                {ReturnValue.UMAX, UMAX }, 
                {ReturnValue.UMIN, UMIN }, 
                {ReturnValue.U, U }, 
            };

            return returnData;
        }

        #region Inplements of ILinearRegression
        public double? Forcast(double x, List<double> yList, List<double> xList)
        {
            Hashtable data = CoreAlgorithm(yList, xList);
            double α = (double)data[ReturnValue.α];
            double β = (double)data[ReturnValue.β];

            return β * x + α;
        }

        public Hashtable GetAll(List<double> yList, List<double> xList)
        {
            return CoreAlgorithm(yList, xList);
        }

        public double? GetIntercept(List<double> yList, List<double> xList)
        {
            return GetSwitch(yList, xList, ReturnValue.α.ToString());
        }

        public double? GetSlope(List<double> yList, List<double> xList)
        {
            return GetSwitch(yList, xList, ReturnValue.β.ToString());
        }

        public double? GetSpecificData(List<double> yList, List<double> xList, string returnValue)
        {
            return GetSwitch(yList, xList, returnValue.ToString());
        }

        /// <summary>
        /// Returns null only when the key is absent from the table; a present key always yields a
        /// double, which may be NaN.
        /// </summary>
        private double? GetSwitch(List<double> yList, List<double> xList, string returnValue)
        {
            Hashtable data = CoreAlgorithm(yList, xList);
            if (data.ContainsKey(returnValue.ToString()))
            {
                return (double)data[returnValue.ToString()];
            }
            return null;
        }
        #endregion
    }
}
