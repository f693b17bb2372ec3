using System;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    ///  Performance measures for portfolio analysis.
    /// </summary>
    /// 
    /// <remarks>
    /// PORTALPHA  The function computes performance measures: the excess alpha
    /// of Treynor and Black (1973), Jensen's alpha (1968) and the
    /// Modigliani & Modigliani measure (1997).
    ///
    /// Parameters: RASSET is a vector of (real) asset returns and RBENCH is a
    /// vector of (real) benchmark returns of the same length.
    ///
    /// The single index alpha version of the Capital Asset Pricing Model (CAPM)
    /// is such that
    /// RASSET = RRISKFREE + BETA*(RBENCH-RRISKFREE)+ALPHA + E
    /// where RRISKFREE is the risk free rate.
    ///
    /// RRISKFREE can either be a scalar or a vector of the same length.
    /// In either case the data must be in the SAME UNITS as
    /// RASSET and RBENCH (e.g., percent per month).
    /// 
    /// MEASURE selects the alpha that is computed:
    ///    'Capm'
    ///    'Jensen'     : Jensen/CAPM alpha
    ///    'M2'
    ///    'MM'
    ///    'Modigliani' : Modigliani & Modigliani
    ///    'Xs'
    ///    'Excess'     : Treynor and Black 
    /// The default is 'Xs'.
    /// 
    /// The result holds "Alpha" and "RAReturn".
    /// 
    /// Reference:
    /// [1] Jensen's alpha: H. Jensen. "Risk, the Pricing of Capital Assets,
    /// 	and the Evaluation of Investment Portfolios.  Journal of Business,
    /// 	vol. 42, 167-247, 1968, 
    /// 	or M. Hallerbach. "Decomposing Portfolio Value-at-Risk: A General
    /// 		Analysis." Tinbergen Institute Working Paper no. - 99/039/2.
    /// 
    /// [2] Treynor, J. L., and Black, F. "How to Use Security analysis to 
    /// 	Improve Portfolio Selection." Journal of Business, vol. 46, 
    /// 	66-86, 1973. 
    /// 
    /// [3] Modigliani, F., and Modigliani, L. "Risk-Adjusted Performance: 
    /// 	How to Measure It and Why," Journal of Portfolio Management, vol. 
    /// 	23, 45-54, 1997.
    /// </remarks>
    public class PORTALPHA : IAlgorithm
    {
        public System.Collections.Hashtable Run(object[] param)
        {
            // Entry point for IAlgorithm: param[0] asset returns, param[1] benchmark returns,
            // optional param[2] risk-free rate (double or double[]), optional param[3] measure
            // names.
            return portalpha(param);
        }

        #region portalpha
        /////////////////////////////////////////////////////
        /// <summary>
        /// portalpha
        /// </summary>
        //////////////////////////////////////////////////////
        private System.Collections.Hashtable portalpha(object[] param)
        {
            if (param.Length<2){
                throw new Exception("Arguments is error");
            }

            // Asset returns become a T-by-K matrix, so rows are samples and columns are assets; K
            // drives the per-asset result arrays.
            double[,] RA=MatrixOperations.VectorToMatrix(param[0] as double[],false);

            double[] RB=param[1] as double[];
            //%----Set sizes----
            int T =RA.GetLength(0); //#rows
            int K =RA.GetLength(1); //#cols
            int m = RB.Length;
            // Benchmark and asset must have the same number of samples, because every mean and
            // correlation below pairs them row by row.
            if (m != T){
                throw new Exception("Number of samples for Asset and Benchmark differ");
            }
            // Without a third argument the risk-free rate stays all zeros, so excess returns equal
            // raw returns.
            double[] RF=new double[T];//set Riskfree to zero
            if (param.Length>=3){
                if(param[2].GetType()==typeof(Double)){
                    for (int i = 0; i < RF.Length;i++ )
                    {
                        // A scalar rate is repeated for every sample, so a rate of 0.5 with T=4
                        // gives {0.5,0.5,0.5,0.5}.
                        RF[i] = System.Convert.ToDouble(param[2]);
                    }
                }
                if (param[2].GetType() == typeof(double[])){
                    // A vector rate replaces the zero array and must then match T, which is
                    // checked next.
                    RF = param[2] as double[];
                }
                
            }

            int RFW=RF.Length;
            if (RFW!=T){
                throw new Exception("Number of samples for Asset and Cash differ");
            }

            // Measure names are compared in lower case, so "XS" and "Excess" both select the
            // default.
            string[] Measure = new string[]{"xs"};
            if (param.Length >= 4)
            {
                Measure = param[3] as string[];
            }
            


            int W=Measure.Length;// How many measures needed.
            double[] ALPHA = new double[K];// %-- ALPHA init
            double[] RAR =new double[K];//%-- RAR  init

            double[] Alpha =new double[K];
            double[] RARt =new double[K];
            double[] BETA =new double[K];
            double[] TRAX =new double[K];

            //%---------------------------------------------------
            //%-------Intermediate variables---------

            double Ret = 0;//%Benchmark mean return

            
            
            foreach (var temp in RB)
            {
                Double B = (double)temp;
                Ret += B;
            }
            // Divides by the sample count; an empty benchmark gives 0/0 and a NaN mean.
            Ret /= RB.Length;



            //Volatility of benchmark
            double[,] SDObj = MatrixOperations.VectorToMatrix(RB,false);
            double[,] aa = new double[,] { {Ret}};
            double[,] bb=MatrixOperations.PointOperate(SDObj,MatrixOperations.repmat(aa,RB.Length,1),MatrixOperator.Sub);
            
            double SD = 0;
            for (int i = 0; i < bb.GetLength(0); i++)
            {
                for (int j = 0; j < bb.GetLength(1); j++)
                {
                    SD += System.Math.Pow(System.Math.Abs(bb[i, j]), 2);
                }
            }
            // Population standard deviation (divides by N, not N-1), e.g. returns {1,3} have mean
            // 2 and SD 1.
            SD = System.Math.Sqrt(SD / RB.Length);


            double RF_m = 0;
            foreach (var temp in RF)
            {
                double m1 = (double)temp;
                RF_m += m1;
            }
            RF_m /= RF.Length;

            double[,] ProAdj = MatrixOperations.VectorToMatrix(RF,false);
            double[,] CC= new double[,] { { RF_m } };
            double[,] DD=MatrixOperations.PointOperate(ProAdj,MatrixOperations.repmat(CC,RF.Length,1),MatrixOperator.Sub);
            
            double stdCash = 0;

            for (int i = 0; i < DD.GetLength(0); i++)
            {
                for (int j = 0; j < DD.GetLength(1); j++)
                {
                    stdCash += System.Math.Pow(System.Math.Abs(DD[i, j]), 2);
                }
            }
            
            

            // A constant risk-free rate gives stdCash 0, which sets every BETA to 0 below and
            // avoids dividing by a zero variance.
            stdCash = System.Math.Sqrt(stdCash/ RF.Length);



            if (SD !=0 && stdCash!=0){
                double[,] TreBl = new MatLabFun().cov(RB,new object[]{RF,true});
                TreBl[0, 1] = TreBl[0, 1] / System.Math.Sqrt(TreBl[0, 0] * TreBl[1, 1]);
            }

            //%  If either of them is zero,then Alpha is zero.
            //%
            //%   Security Characteristic Line>>> r - rf = alpha + beta*(rm - rf)
            //%
            //%   Beta= cov(r,rm)/var(rm);

            for (int i = 0; i < K; i++)
            {
                //Mean return of the asset
                for (int j = 0; j < RA.GetLength(0); j++)
                {
                    Alpha[i] += RA[j, i];
                }
                // Alpha first holds the mean return of asset column i; the measure branches
                // subtract from it.
                Alpha[i] /= RA.GetLength(0);

                double[,] TmpMatrix = RA;

                double[,] tmpObj = new double[,] { { Alpha[i] } };
                double [,] tmpBeta = MatrixOperations.PointOperate(TmpMatrix,MatrixOperations.repmat(tmpObj,RA.GetLength(0),1),MatrixOperator.Sub);


                //Volatility of the asset
                for (int j = 0; j < tmpBeta.GetLength(0); j++)
                {
                    for (int k = 0; k < tmpBeta.GetLength(1); k++)
                    {
                        RARt[i] += System.Math.Pow(System.Math.Abs(tmpBeta[j, k]), 2);
                    }
                }
                // Asset volatility is summed over the whole matrix and divided by the sample
                // count, matching the population form used for SD.
                RARt[i] = System.Math.Sqrt(RARt[i] / RF.Length);


                //----Correlation between asset and risk free rate-----

                if (stdCash == 0){
                    BETA[i] = 0;
                }
                else
                {
                 
                    double[] tmpRaSampleZero = new double[RA.GetLength(0)];
                    for (int j = 0; j < RA.GetLength(0); j++)
                    {
                        tmpRaSampleZero[j] = RA[j, 0];
                    }

                    double[,] tmpCov=new MatLabFun().cov(tmpRaSampleZero,new object[]{RF,true});
                    // Correlation coefficient: cov(a,b)/sqrt(var a * var b), always within [-1,1].
                    BETA[i] =tmpCov[0, 1] / System.Math.Sqrt(tmpCov[0, 0] * tmpCov[1, 1]);
                        
                }
                
                //----Correlation between asset and benchmark-----
                if (SD == 0){
                    TRAX[i] = 0;
                }
                else
                {
                    double[] tmpRaSample = new double[RA.GetLength(0)];
                    for (int j = 0; j < RA.GetLength(0); j++)
                    {
                        tmpRaSample[j] = RA[j, 0];
                    }

                    double[,] tmpCov = new MatLabFun().cov(tmpRaSample, new object[] {RB,true});
                    // TRAX holds the asset-benchmark correlation; times RARt/SD it gives beta =
                    // cov/var(benchmark).
                    TRAX[i] = tmpCov[0, 1] / System.Math.Sqrt(tmpCov[0, 0] * tmpCov[1, 1]);

                }
                
            }

            //%---Loop for all selected performance measure--
            for (int w = 0; w < W; w++)//   for w= 1:W
            {

                // Only Measure[0] is read, and each branch returns at once, so further names never
                // take effect.
                if (Measure[0].ToLower() == "xs" || Measure[0].ToLower() == "excess")
                {
                    //%---Alpha is given by Treynor and Black Excess--
                    ALPHA[0] = Alpha[0] - Ret;//;% [Her 1999], Treynor ratio*Beta = Ret - Cash.
                    
                    RAR[0]=Alpha[0];
                    // Excess alpha is mean asset return minus mean benchmark return; the
                    // risk-adjusted return is the plain mean.
                    return new System.Collections.Hashtable() {{"Alpha",ALPHA},{"RAReturn",RAR}};

                }
                    
                else if (Measure[0].ToLower() == "capm" || Measure[0].ToLower() == "jensen")
                {
                    //%---Alpha is given by Jensen's measur--
                    double fmax=double.MinValue;//             FMAX = max(RB);
                    double fmin = double.MaxValue; //               FMIN = min(RB);
                    foreach (var temp in RB)
                    {
                        var f = (double)temp;
                        if (f > fmax)
                        {
                            fmax = f;
                        }

                        if (f < fmin)
                        {
                            fmin = f;
                        }
                    }

                    // A benchmark with equal maximum and minimum has zero variance, so beta cannot
                    // be formed.
                    if (fmax == fmin)
                    {
                        throw new Exception("Finance:portalpha:CAPMNonExistence,CAPM measure does not exist for all assets since Benchmark risk is 0.");
                    }

                    //%----Caculation of Jensen/CAPM Alpha as follows---
                    for (int i1 = 0; i1 < K; i1++)//=1:K
                    {
                        // Jensen alpha = mean asset - mean RF - beta*(mean benchmark - mean RF),
                        // with beta = correlation*asset SD/benchmark SD.
                        ALPHA[i1] = Alpha[i1] - RF_m - TRAX[i1] * RARt[i1] / SD * (Ret - RF_m);
                        //%---There exits some estimation error---

                        RAR[i1] = Alpha[i1] - ALPHA[i1];
                    }
                    return new System.Collections.Hashtable() { { "Alpha", ALPHA }, { "RAReturn", RAR } };
                }
                else if (Measure[0].ToLower() == "mm" || Measure[0].ToLower() == "m2" || Measure[0].ToLower() == "modigliani")
                {
                   
                    //%---Alpha is given by Modigliani & Modigliani measure

                    double fmax = double.MinValue;//             FMAX = max(RB);
                    double fmin = double.MaxValue; //               FMIN = min(RB);
                    foreach (var temp in RB)
                    {
                        var f = (double)temp;
                        if (f > fmax)
                        {
                            fmax = f;
                        }

                        if (f < fmin)
                        {
                            fmin = f;
                        }
                    }

                    if (fmax == fmin)
                    {
                        throw new Exception("Finance:portalpha:MMNonExistence,MM measure does not exist for asset. Fund risk too low.'");
                    }

                    for (int i1 =0 ; i1< K ; i1++)///=1:K
                    {
                        // M2 rescales the asset's excess return to the benchmark's volatility; a
                        // zero asset volatility would divide by zero here.
                        ALPHA[i1] = SD / RARt[i1] * (Alpha[i1] - RF_m) - (Ret - RF_m);
                        //%---- There exits some estimation error---
                        RAR[i1] = ALPHA[i1] + Ret;
                    }


                    return new System.Collections.Hashtable() { { "Alpha", ALPHA }, { "RAReturn", RAR } };


                }
                

            }


            // Reached when the measure name matches none of the branches or no names are given.
            return null;
        }//portalpha

        #endregion

    }
}
