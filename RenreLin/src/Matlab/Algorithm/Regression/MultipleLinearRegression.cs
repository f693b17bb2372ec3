/*
 * Fits a least-squares linear model y = α + Σ βk·xk with an intercept. CoreAlgorithm builds the
 * normal equations from the data, with the intercept as the last unknown. It hands them to chlk,
 * which factors the matrix in place and overwrites the right-hand side with the solution.
 * CoreAlgorithm then derives fit statistics from the solved coefficients. Each public getter
 * reruns the whole fit and reads one entry of the returned Hashtable, which is empty when the
 * matrix cannot be factored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RenreLin.Matlab.Algorithm.Entity;

namespace RenreLin.Matlab.Algorithm.Regression
{
    public class MultipleLinearRegression
    {
        /// <summary>
        /// 对矩阵A作cholesky定解
        /// </summary>
        /// <param name="a">存储矩阵A的数组</param>
        /// <param name="n">矩阵A的阶数</param>
        /// <param name="m">方程组中向量B的个数</param>
        /// <param name="d">存储向量B的数组</param>
        /// <returns>2为问题解决，－2为矩阵非正定或接近奇异</returns>
        private int chlk(List<List<double>> a, int n, int m, List<double> d)
        {
            int i, j, k;
            // Fails with -2 when a pivot is negative or so small that adding it to 1 still gives
            // 1; the same test guards every later pivot, and on failure a is left partly factored.
            if (1 + a[0][0] == 1 || a[0][0] < 0)
                return (-2);
            a[0][0] = Math.Sqrt(a[0][0]);
            // Factors A = Rᵀ·R and writes R into the upper triangle of a; entries below the
            // diagonal are never read, so only the upper half of the symmetric input matters.
            for (j = 1; j <= n - 1; j++)
            {
                a[0][j] = a[0][j] / a[0][0];
            }
            for (i = 1; i <= n - 1; i++)
            {
                for (j = 1; j <= i; j++)
                {
                    // Subtracts the squares of the column entries above the diagonal, leaving the
                    // squared pivot of row i.
                    a[i][i] = a[i][i] - a[j - 1][i] * a[j - 1][i];
                }

                if (1 + a[i][i] == 1 || a[i][i] < 0)
                    return (-2);
                a[i][i] = Math.Sqrt(a[i][i]);
                if (i != n - 1)
                {
                    // Completes the rest of row i of R from the rows already finished.
                    for (j = i + 1; j <= n - 1; j++)
                    {
                        for (k = 1; k <= i; k++)
                            a[i][j] = a[i][j] - a[k - 1][i] * a[k - 1][j];
                        a[i][j] = a[i][j] / a[i][i];
                    }
                }
            }

            // Forward substitution Rᵀ·y = b for each of the m right-hand sides; d stores them
            // interleaved, with entry i of vector j at i*m + j.
            for (j = 0; j <= m - 1; j++)
            {
                d[j] = d[j] / a[0][0];
                for (i = 1; i <= n - 1; i++)
                {
                    for (k = 1; k <= i; k++)
                        d[i * m + j] = d[i * m + j] - a[k - 1][i] * d[(k - 1) * m + j];
                    d[i * m + j] = d[i * m + j] / a[i][i];
                }
            }
            // Back substitution R·x = y, leaving the solution in d in the same interleaved layout.
            for (j = 0; j <= m - 1; j++)
            {
                d[(n - 1) * m + j] = d[(n - 1) * m + j] / a[n - 1][n - 1];
                for (k = n - 1; k >= 1; k--)
                {
                    for (i = k; i <= n - 1; i++)
                        d[(k - 1) * m + j] = d[(k - 1) * m + j] - a[k - 1][i] * d[i * m + j];
                    d[(k - 1) * m + j] = d[(k - 1) * m + j] / a[k - 1][k - 1];
                }
            }
            return (2);
        }

        /// <summary>
        /// 核心算法
        /// </summary>
        /// <param name="xlist">x参数列表</param>
        /// <param name="ylist">y参数列表</param>
        /// <returns></returns>
        private Hashtable CoreAlgorithm(List<List<double>> xlist, List<double> ylist)
        {
            int i;
            double ybar;
            // j is the number of unknowns: one coefficient per x variable plus the intercept at
            // the last index. It is also the row stride of the flattened matrix x.
            int j = xlist.Count + 1;
            List<double> beita = new List<double>();
            for (i = 0; i < j; i++)
                beita.Add(0);
            List<double> s = new List<double>();
            for (i = 0; i < xlist.Count; i++)
                s.Add(0);
            // x holds the (p+1)×(p+1) normal matrix XᵀX row by row; its last diagonal entry is the
            // observation count.
            List<double> x = new List<double>();
            for (int k = 0; k < Math.Pow(xlist.Count + 1, 2); k++)
                x.Add(0);
            x[(int)Math.Pow(xlist.Count + 1, 2) - 1] = ylist.Count;
            // The last row and column hold the sum of each variable, which are the intercept cross
            // terms; each xlist[k] needs at least ylist.Count values.
            for (int k = 0; k <= xlist.Count - 1; k++)
            {
                ybar = 0;
                for (i = 0; i <= ylist.Count - 1; i++)
                {
                    ybar = ybar + xlist[k][i];
                }
                x[xlist.Count * j + k] = ybar;
                x[k * j + xlist.Count] = ybar;
            }
            // Fills the symmetric cross-product block Σ xi·xk at both (i,k) and (k,i).
            for (i = 0; i <= xlist.Count - 1; i++)
            {
                for (int k = i; k <= xlist.Count - 1; k++)
                {
                    ybar = 0;
                    for (int t = 0; t < ylist.Count; t++)
                    {
                        ybar = ybar + xlist[i][t] * xlist[k][t];
                    }
                    x[k * j + i] = ybar;
                    x[i * j + k] = ybar;
                }
            }
            // Right-hand side: Σy in the intercept slot and Σ xi·y for each coefficient.
            beita[xlist.Count] = 0;
            for (i = 0; i < ylist.Count; i++)
                beita[xlist.Count] = beita[xlist.Count] + ylist[i];
            for (i = 0; i < xlist.Count; i++)
            {
                beita[i] = 0.0;
                for (int k = 0; k < ylist.Count; k++)
                {
                    beita[i] = beita[i] + xlist[i][k] * ylist[k];
                }
            }
            // chlk overwrites its matrix, so the flat array is copied into rows. For x = [1,2,3]
            // and y = [2,4,6] the system is [[14,6],[6,3]]·[β,α] = [28,12], and chlk turns beita
            // into [2, 0].
            List<List<double>> dem = new List<List<double>>();
            for (int k = 0; k < xlist.Count + 1; k++)
            {
                dem.Add(new List<double>());
                for (int n = 0; n < xlist.Count + 1; n++)
                {
                    dem[dem.Count - 1].Add(x[k * j + n]);
                }
            }

            // On a singular system, beita keeps a partly solved state, so an empty table is
            // returned.
            if (chlk(dem, j, 1, beita) == -2)
                return new Hashtable();
            double F, T, S;
            // Mean of y, accumulated as the sum of y_i/n.
            ybar = 0;
            for (i = 0; i <= ylist.Count - 1; i++)
                ybar = ybar + ylist[i] / ylist.Count;
            F = 0;
            S = 0;
            T = 0;
            // F sums squared residuals, S sums squared deviations of y from its mean, and T sums
            // squared deviations of the fitted values from the mean; for the example above F = 0
            // and S = 8.
            for (i = 0; i <= ylist.Count - 1; i++)
            {
                double yi = beita[xlist.Count];
                for (int k = 0; k <= xlist.Count - 1; k++)
                    yi = yi + beita[k] * xlist[k][i];
                F = F + (ylist[i] - yi) * (ylist[i] - yi);
                S = S + (ylist[i] - ybar) * (ylist[i] - ybar);
                T = T + (ybar - yi) * (ybar - yi);
            }
            double P, Q, U;
            // Q is the root mean squared residual √(F/n); P is √(1 − F/S), which is 1 for a
            // perfect fit as in the example.
            Q = Math.Sqrt(F / ylist.Count);
            P = Math.Sqrt(1 - F / S);
            // For each variable k, ybar is reused as the residual sum of squares with term k left
            // out and the other coefficients kept as fitted. s[k] is then √(1 − F/that sum). j is
            // reused as a loop index because its earlier value is no longer needed.
            for (int k = 0; k <= xlist.Count - 1; k++)
            {
                ybar = 0.0;
                for (i = 0; i <= ylist.Count - 1; i++)
                {
                    U = beita[xlist.Count];
                    for (j = 0; j <= xlist.Count - 1; j++)
                    {
                        if (j != k)
                            U = U + beita[j] * xlist[j][i];
                    }
                    ybar = ybar + (ylist[i] - U) * (ylist[i] - U);
                }
                s[k] = Math.Sqrt(1 - F / ybar);
            }
            // Keys differ from the local names: "Q" holds the residual sum F, "S" holds √(F/n),
            // "P" holds P and "U" holds the regression sum T.
            Hashtable result = new Hashtable();
            result.Add("α", beita[beita.Count - 1]);
            // Removing the intercept leaves β with one coefficient per x variable, in xlist order.
            beita.RemoveAt(beita.Count - 1);
            result.Add("β", beita);
            result.Add("Q", F);
            result.Add("S", Q);
            result.Add("P", P);
            result.Add("U", T);
            return result;
        }

        /// <summary>
        /// 获取所有计算结果
        /// </summary>
        /// <param name="xlist"></param>
        /// <param name="ylist"></param>
        /// <returns></returns>
        public Hashtable GetAll(List<List<double>> xlist, List<double> ylist)
        {
            return CoreAlgorithm(xlist, ylist);
        }
        /// <summary>
        /// 获取Alpha
        /// </summary>
        /// <param name="xlist"></param>
        /// <param name="ylist"></param>
        /// <returns>Alpha值</returns>
        public double? GetAlpha(List<List<double>> xlist, List<double> ylist)
        {
            // On a singular system the table is empty, so the lookup gives null.
            return (double?)this.CoreAlgorithm(xlist, ylist)[ReturnValue.α];
        }
        /// <summary>
        /// 获取Beta
        /// </summary>
        /// <param name="xlist"></param>
        /// <param name="ylist"></param>
        /// <returns>Beta数组</returns>
        public List<double?> GetBetas(List<List<double>> xlist, List<double> ylist)
        {
            // The as cast gives null when the key is missing, so a singular system returns null
            // rather than an empty list.
            List<double> betas = this.CoreAlgorithm(xlist, ylist)[ReturnValue.β] as List<double>;
            return betas == null ? null : betas.ConvertAll(beta => (double?)beta);
        }
        /// <summary>
        /// 获取某个返回值
        /// </summary>
        /// <param name="xlist"></param>
        /// <param name="ylist"></param>
        /// <param name="returnValue">返回值名称</param>
        /// <returns></returns>
        public object GetBetas(List<List<double>> xlist, List<double> ylist, string returnValue)
        {
            // Expects one of "α", "β", "Q", "S", "P" or "U"; an unknown name or a singular system
            // gives null.
            return CoreAlgorithm(xlist, ylist)[returnValue];
        }
    }
}
