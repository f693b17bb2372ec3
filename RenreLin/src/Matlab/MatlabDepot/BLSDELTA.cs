/*
 * Computes Black–Scholes call and put deltas with a continuous dividend yield from positional
 * arguments and returns them in a Hashtable under "CD" and "PD".
 */
namespace RenreLin.Matlab.MatlabDepot
{
    using System;
    using System.Collections;

    public class BLSDELTA : IAlgorithm
    {
        /// <summary>
        /// 根据柏松模型矩阵算法的未来走势 对应matlab的blsdelta函数
        /// http://www.mathworks.cn/help/toolbox/finance/blsdelta.html
        /// [CD,PD] = blsdelta(SO,X,R,T,SIG,Y)
        /// </summary>
        /// <param name="SO">视同现时价</param>
        /// <param name="X">行权价</param>
        /// <param name="R">年利率</param>
        /// <param name="T">离到期日剩余时间</param>
        /// <param name="SIG">波动率</param>
        /// <param name="Y">年红利收益率 可选参数</param>
        /// <returns></returns>
        public Hashtable Run(object[] param)
        {
            return blsdelta(param);
        }

        private Hashtable blsdelta(object[] param)
        {
            // Arguments are positional: SO, X, R, T, SIG, then an optional yield Y; fewer than
            // five throws.
            if (param.Length < 5)
            {
                throw new Exception("finance:blsdelta:missingInputs,Missing one of SO, X, R, T, and SIG.");
            }

            double SO = Convert.ToDouble(param[0]);
            double X = Convert.ToDouble(param[1]);
            double R = Convert.ToDouble(param[2]);
            double T = Convert.ToDouble(param[3]);
            double SIG = Convert.ToDouble(param[4]);

            //Check inputs.
            if (SO <= 0 || X <= 0 || R < 0 || T <= 0 || SIG < 0)
            {
                throw new Exception("finance:blsdelta:invalidInputs,Enter SO, X, and T > 0. Enter R and S >= 0.");
            }


            double Y;
            // Y defaults to 0 when only five values are given.
            if (param.Length < 6)
            {
                Y = 0;
            }
            else
            {
                Y = Convert.ToDouble(param[5]);
            }

	        //Calculate d1.
            double d1 = (Math.Log(SO / X) + (R - Y + Math.Pow(SIG, 2) / 2) * T)/(SIG * Math.Sqrt(T));

            // Example: SO = X = 100, R = 0, T = 1, SIG = 0.2, Y = 0 gives d1 = (0 + 0.02)/0.2 =
            // 0.1; SIG = 0 passes the input check but makes the d1 divisor 0.
            InnerFunc func = new InnerFunc();
            //Calculate call delta.
            double CD = Math.Exp(-Y * T) * func.normcdf(d1);

            //Calculate put delta.
            double PD = CD - Math.Exp(-Y * T);

            // With Y = 0 the put delta is the call delta minus 1.
            return new Hashtable() { { "CD", CD }, { "PD", PD } };
        }


    }
}
