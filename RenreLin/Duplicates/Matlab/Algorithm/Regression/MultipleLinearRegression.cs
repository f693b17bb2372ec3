/*
 * Fits an ordinary least-squares linear model with an intercept. CoreAlgorithm builds the normal
 * equations from the predictor series and the response and hands them to chlk, which factors the
 * matrix by Cholesky decomposition and solves the system in place. CoreAlgorithm then derives fit
 * statistics from the coefficients and returns everything in a Hashtable. Each public getter
 * reruns the whole fit and picks one entry, so calling several of them repeats the work.
 */
using System;
using System.Collections.Generic;
using RenreLin.Matlab.Algorithm.Entity;
using System.Collections;

namespace RenreLin.Matlab.Algorithm.Regression
{
    /// <summary>
    /// 多元线性回归
    /// </summary>
    public class MultipleLinearRegression
    {
        /// <summary>
        /// 矩阵的Cholesky分解算法
        /// </summary>
        /// <param name="a">n行n列的矩阵，分解后上三角矩阵将存储其中</param>
        /// <param name="n">矩阵的阶数</param>
        /// <param name="m">矩阵行数</param>
        /// <param name="d">矩阵m行列，里面存储了矩阵M的分解结果，存储顺序为从上到下，从左到右。</param>
        /// <returns>
        /// 正常   返回2
        /// 不是正定矩阵   返回-2
        /// </returns>
        private int chlk(List<List<double>> a, int n,int m, List<double> d)
        {
            // A pivot that is negative, or so small that adding it to 1 leaves 1, means the matrix
            // is not positive definite, so the method returns -2 before taking a square root.
            if (a[0][0] + 1 == 1 || a[0][0] < 0)
            {
                return -2;
            }
            // The factor U, with a = Uᵀ·U, overwrites the upper triangle of a row by row, and the
            // lower triangle is never read. For a = [[4,2],[2,5]] this gives a00 = 2 and a01 = 2/2
            // = 1, then a11 = sqrt(5 - 1·1) = 2.
            a[0][0] = Math.Sqrt(a[0][0]);
            
            //a矩阵的表头索引，即为k矩阵的表头索引。
            int i;

            //即为a矩阵的元素横坐标索引，即为k矩阵的元素横坐标索引。
            int j = 1;
            //即为a矩阵的元素纵坐标索引。
            int k;
            while (!(j > n - 1))
            {
                a[0][j] = a[0][j] / a[0][0];
                j++;
            }
            // 即为a矩阵的元素纵坐标索引，即为k矩阵的元素纵坐标索引。
            k = 1;
            while (!(k > n - 1))
            {
                j = 1;
                while (!(j > k))
                {
                    // Subtracts the squares of the U entries above the diagonal in column k, which
                    // earlier rows have already written.
                    a[k][k] = a[k][k] - a[j - 1][k] * a[j - 1][k];
                    j++;
                }
                if (a[k][k] + 1 == 1 || a[k][k] < 0)
                {
                    return -2;
                }
                a[k][k] = Math.Sqrt(a[k][k]);
                if (k != n - 1)
                {
                    j = k + 1;
                    while (!(j > n - 1))
                    {
                        i = 1;
                        while (!(i > k))
                        {
                            // U[k][j] is a[k][j] minus the dot product of U's columns k and j over
                            // the rows above k, divided by the new diagonal.
                            a[k][j] = a[k][j] - a[i - 1][k] * a[i - 1][j];
                            i++;
                        }
                        a[k][j] = a[k][j] / a[k][k];
                        j++;
                    }
                }
                k++;
            }
            // Forward substitution solves Uᵀ·y = d for each of the m right-hand sides. d is an
            // n-by-m block stored row-major, so row k, column j sits at k*m + j, and y overwrites
            // d.
            for (j = 0; !(j > m - 1); j++)
            {
                d[j] = d[j] / a[0][0];
                k = 1;
                while (!(k > n - 1))
                {
                    i = 1;
                    while (!(i > k))
                    {
                        d[k * m + j] = d[k * m + j] - a[i - 1][k] * d[(i - 1) * m + j];
                        i++;
                    }
                    d[k * m + j] = d[k * m + j] / a[k][k];
                    k++;
                }
            }
            // Back substitution then solves U·x = y from the last row upward and leaves the
            // solution in d.
            for (j = 0; !(j > m - 1); j++)
            {
                d[(n - 1) * m + j] = d[(n - 1) * m + j] / a[n - 1][n - 1];
                i = n - 1;
                while (!(i < 1))
                {
                    k = i;
                    while (!(k > n - 1))
                    {
                        d[(i - 1) * m + j] = d[(i - 1) * m + j] - a[i - 1][k] * d[k * m + j];
                        k++;
                    }
                    d[(i - 1) * m + j] = d[(i - 1) * m + j] / a[i - 1][i - 1];
                    i--;
                }
            }

            return 2;
        }

        /// <summary>
        ///核心算法，返回计算结果
        /// </summary>
        private Hashtable CoreAlgorithm(List<List<double>> xlist, List<double> ylist)
        {
            int i;
            double tmp;
            int j;
            // Each entry of xlist is one predictor's series. ylist.Count is used as the number of
            // observations, so every series needs at least that many values. np counts the
            // predictors plus the intercept.
            int np = xlist.Count + 1;
           //增广矩阵
            List<double> x = new List<double>();
            // x holds the right-hand side of the normal equations, and after chlk it holds the
            // coefficients.
            for (i = 0; i < np; i++)
            {
                x.Add(0);
            }
            List<double> c = new List<double>();
            i = 0;
            while (i < xlist.Count)
            {
                c.Add(0);
                i++;
            }     
        //矩阵
            List<double> m = new List<double>();
            // m is the row-major np-by-np matrix XᵀX, where X has a trailing column of ones. Its
            // last diagonal entry is the observation count, and its last row and column hold each
            // predictor's sum.
            for (i = 0; i < Math.Pow(xlist.Count + 1, 2); i++)
            {
                m.Add(0);
            }
            m[(int)Math.Pow(xlist.Count + 1, 2) - 1] = ylist.Count;
            i = 0;
            while(!(i>xlist.Count-1))
            {
                tmp = 0;
                j = 0;
                while (!(j > ylist.Count - 1))
                {
                    tmp = tmp + xlist[i][j];
                    j++;
                }
                m[xlist.Count * np + i] = tmp;
                m[i * np + xlist.Count] = tmp;
                i++;
            }
            for (i = 0; !(i > xlist.Count - 1); i++)
            {
                j = i;
                while (!(j > xlist.Count - 1))
                {
                    tmp = 0;
                    for (int k = 0; k < ylist.Count; k++)
                    {
                        tmp = tmp + xlist[i][k] * xlist[j][k];
                    }
                    m[j * np + i] = tmp;
                    m[i * np + j] = tmp;
                    j++;
                }
            }
            x[xlist.Count] = 0;
            // The last right-hand-side entry is Σy and the others are Σx_i·y. Example: x = [1,2,3]
            // and y = [2,4,6] give m = [[14,6],[6,3]] and x = [28,12], which solve to slope 2 and
            // intercept 0.
            for (i = 0; i < ylist.Count; i++)
            {
                x[xlist.Count] = x[xlist.Count] + ylist[i];
            }       
            for (i = 0; i < xlist.Count; i++)
            {
                x[i] = 0;
                for (j = 0; j < ylist.Count; j++)
                {
                    x[i] = x[i] + xlist[i][j] * ylist[j];
                }
            }
           // chlk takes nested lists and overwrites them, so the flat m is copied into that shape.
           List<List<double>> l = new List<List<double>>();
            for (int ii = 0; ii < xlist.Count + 1; ii++)
            {
                l.Add(new List<double>());
                for (int jj = 0; jj < xlist.Count + 1; jj++)
                {
                    l[l.Count - 1].Add(m[ii * np + jj]);
                }
            }
            // Solves the normal equations in place, so afterwards x holds the slopes followed by
            // the intercept. A singular system yields an empty result.
            if (chlk(l, np, 1, x) != 2)
            {
                return new Hashtable();
            }
            double avey = 0;
            for (i = 0; !(i > ylist.Count - 1); i++)
            {
                avey = avey + ylist[i] / ylist.Count;
            }
            double dr = 0;
            double dr1 = 0;
            double dr2 = 0;
            i = 0;
            // For each observation tmp is the fitted value. dr sums the squared residuals, dr1 the
            // squared deviations of y from its mean, and dr2 the squared deviations of the fitted
            // values from that mean.
            while (!(i > ylist.Count - 1))
            {
                tmp = x[xlist.Count];
                j = 0;
                while (!(j > xlist.Count - 1))
                {
                    tmp = tmp + x[j] * xlist[j][i];
                    j++;
                }
                dr = dr + (ylist[i] - tmp) * (ylist[i] - tmp);
                dr1 = dr1 + (ylist[i] - avey) * (ylist[i] - avey);
                dr2 = dr2 + (avey - tmp) * (avey - tmp);
                i++;
            }
            // When every y is equal, dr1 is zero and dp comes out as NaN instead of an exception.
            double ds = Math.Sqrt(dr / ylist.Count);
            double dp = Math.Sqrt(1 - dr / dr1);
            // For each predictor j, tmp is the residual sum of squares with j's term left out of
            // the fitted values, without refitting.
            for (j = 0; !(j > xlist.Count - 1); j++)
            {
                tmp = 0;
                i = 0;
                while (!(i > ylist.Count - 1))
                {
                    double tmpr = x[xlist.Count];
                    for (int k = 0; k < xlist.Count; k++)
                    {
                        if (k != j)
                        {
                            tmpr = tmpr + x[k] * xlist[k][i];
                        }
                    }
                    tmp = tmp + (ylist[i] - tmpr) * (ylist[i] - tmpr);
                    i++;
                }
                c[j] = Math.Sqrt(1 - dr / tmp);
            }
            Hashtable result = new Hashtable();
            // The intercept is read from the last slot and then removed, so "β" refers to the same
            // list, now holding only the slopes in predictor order.
            result.Add("α", x[x.Count - 1]);
            x.RemoveAt(x.Count - 1);
            result.Add("β", x);
            result.Add("Q", dr);
            result.Add("S", ds);
            result.Add("P", dp);
            result.Add("U", dr2);
            return result;
        }

        /// <summary>
        /// 对外公开的方法，返回结果Hashtable对象
        /// </summary>
        public Hashtable GetAll(List<List<double>> xlist, List<double> ylist)
        {
            return CoreAlgorithm(xlist, ylist);
        }

        /// <summary>
        /// 返回结果中的α参数
        /// </summary>
        public double? GetAlpha(List<List<double>>xlist, List<double>ylist)
        {
            // A failed fit leaves the table empty, so the lookup yields null and so does this
            // method.
            return (double?)CoreAlgorithm(xlist,ylist)[ReturnValue.α];
        }

        /// <summary>
        /// 返回β参数
        /// </summary>
        public List<double?> GetBetas(List<List<double>>xlist, List<double>ylist)
        {
            // A missing entry makes the as-cast null, and null is returned; otherwise the slopes
            // are copied into a new nullable list.
            List<double> betas = CoreAlgorithm(xlist, ylist)[ReturnValue.β] as List<double>;
            return betas == null ? null : betas.ConvertAll(beta => (double?)beta);
        }

        /// <summary>
        /// 公开方法，返回指定的结果参数
        /// </summary>
        /// <param name="returnValue">返回值参数，<see cref="ReturnValue"/></param>
        public object GetBetas(List<List<double>> xlist, List<double> ylist,string returnValue)
        {
            // Hashtable returns null for an absent key, and every key is absent when the fit
            // failed.
            return CoreAlgorithm(xlist,ylist)[returnValue];
        }
    }
}
