/*
 * Computes a Treynor-style ratio from a security return series, a market return series and a
 * risk-free rate. Both series become excess returns over riskFree[0], and their means and a
 * cross-deviation sum give a beta. The mean market return minus the rate is divided by that beta,
 * and the single value is stored under the key Treynor Ratio.
 */
using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 计算与市场基金的特雷诺比率
    /// </summary>
    public class TREYNOR :IAlgorithm
    {
        #region IAlgorithm 成员

        public Hashtable Run(object[] param)
        {
            return treynor(param);
        }

        #endregion
        /// <param name="param">市场基金收益率，安全基金收益率，无风险盈利水平</param>
        private Hashtable treynor(object[] param)
        {
            Hashtable result = new Hashtable();
            if (param.Length < 3)
            {
                throw new Exception("a Parameter is lost");
            }
            else
            {
                double[] sret = param[0] as double[];
                double[] mret = param[1] as double[];
                // Only the first element of riskFree is read, as one constant rate for every
                // sample.
                double[] riskFree = param[2] as double[];
                // The two series must have equal length; a mismatch throws before any arithmetic.
                if (mret.Length != sret.Length)
                {
                    throw new Exception("the Market of return and the Security of return is not mark");
                }
                else
                {
                    int Nobse = mret.Length;
                    double[] mrfret = new double[mret.Length];
                    for (int i = 0; i < mret.Length; i++)
                    {
                        mrfret[i] = mret[i] - riskFree[0];
                    }
                    double[] srfret = new double[sret.Length];
                    for (int i = 0; i < mret.Length; i++)
                    {
                        srfret[i] = sret[i] - riskFree[0];
                    }

                    double m_muu = 0;
                    for (int i = 0; i < srfret.Length; i++)
                    {
                        // Dividing each term by Nobse inside the loop yields the mean of the
                        // excess returns.
                        m_muu = m_muu +srfret[i]/Nobse;
                    }

                    double mrf_meanu = 0;
                    for (int i = 0; i < mrfret.Length; i++)
                    {
                        mrf_meanu = mrf_meanu + mrfret[i] / Nobse;
                    }

                    double shift = 0;
                    for (int i = 0; i < Nobse; i++)
                    {
                        shift = shift + (srfret[i] - m_muu) * (mrfret[i] - mrf_meanu);
                    }

                    double Vmr = 0;
                    for (int i = 0; i < Nobse; i++)
                    {
                        Vmr = Vmr + Math.Pow(srfret[i] - m_muu,2);
                    }

                    // beta is the cross-deviation sum over the squared-deviation sum just above.
                    // Both sums lack a 1/N factor, which cancels in the ratio, and a zero
                    // denominator gives an infinite or NaN value instead of an exception.
                    double beta = shift / Vmr;

                    double s_mu = 0;
                    for (int i = 0; i < Nobse; i++)
                    {
                        s_mu = s_mu + mret[i] / Nobse;
                    }

                    double treynor = (s_mu - riskFree[0]) / beta;
                    result.Add("Treynor Ratio", treynor);
                }
            }
            return result;
        }
    }
}
