using System;
using System.Collections.Generic;
using System.Collections;
using RenreLin.Matlab.Algorithm.Regression;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// T-M 择时能力评价方法
    /// <remarks>
    /// 计算的量有：Alpha Beta1 Beta2
    /// </remarks>
    /// </summary>
    public class TM:IAlgorithm
    {
        #region Run
        public System.Collections.Hashtable Run(object[] param)
        {
            // Entry point: param[0] market returns, param[1] portfolio returns, param[2] risk-free
            // rate as double or double[] (null: 0).
            return tm(param);
        }
        #endregion

        #region tm
        /////////////////////////////////////////////////////
        /// <summary>
        /// tm
        /// </summary>
        //////////////////////////////////////////////////////
        private System.Collections.Hashtable tm(object[] param)
        {
            if (param.Length<3){
                throw new Exception("a Parameter is lost");
            }
            
            #region 参数解析与检查
            //	此处要求市场回报率的样本数量与证券回报率的样本数量要一致。
            double[] ProAre=param[0] as double[];//Market(Market Return)
            double[] RPortfolios=param[1] as double[];//Security(Security Return)
            if (ProAre.Length != RPortfolios.Length){
                // Market and portfolio series must have equal length since they are paired sample
                // by sample.
                throw new Exception("the Market of return and the Security of return is not mark");
            }
            List<double> liRiskFree = new List<double>();
            if (param[2] is double[])
            {
                liRiskFree.AddRange(param[2] as double[]);
            }
            else if(param[2] == null || param[2].GetType() == typeof(double))
            {
                foreach (var temp in RPortfolios)
                {
                    // A scalar rate is copied once per portfolio sample so the list has the same
                    // length either way.
                    liRiskFree.Add(System.Convert.ToDouble(param[2]));
                }
            }else{
                throw new Exception("the Risk-free rate of return is lost");
            }
            #endregion
            #region 计算回归
            //超额收益率（Pi-Pf）
            List<double> ExcessYield = new List<double>();

            //自变量的矩阵表示
            //横向：1列为市场超额收益率，2列为市场超额收益率的平方
            //纵向：样本数量长度
            List<List<double>> XMatrix=new List<List<double>>();
            XMatrix.Add(new List<double>());
            XMatrix.Add(new List<double>());
            for (int i = 0; i < ProAre.Length; i++)
            {
                // Each sample uses the risk-free value at the same position, so a varying rate
                // vector is applied sample by sample; a one-cell rate applies to every sample.
                double rf = liRiskFree.Count == ProAre.Length ? liRiskFree[i] : liRiskFree[0];
                XMatrix[0].Add(ProAre[i]-rf);
                XMatrix[1].Add(ProAre[i] - rf);
                // Second regressor is the squared market excess return; e.g. excess 0.02 gives
                // 0.0004, and a positive coefficient on it signals timing skill.
                XMatrix[1][i] = System.Math.Pow(XMatrix[1][i], 2);
                ExcessYield.Add(RPortfolios[i]-rf);
            }

            //调用回归函数

            
            MultipleLinearRegression rep = new MultipleLinearRegression();
            Hashtable tRet = rep.GetAll(XMatrix, ExcessYield);
            Hashtable jugement = new Hashtable();
            jugement.Add("α",tRet["α"]);
            List<double> list_temp = tRet["β"] as List<double>;
            double[] f=list_temp.ToArray();
            for (int i = 0; i < f.Length;i++ )
            {
                // Coefficients are keyed "β1" for the market excess return and "β2" for its
                // square, in regressor order.
                jugement.Add("β" + (i + 1).ToString(), f[i]);
            }

            #endregion
            return jugement;
        }
        #endregion

    }
}
