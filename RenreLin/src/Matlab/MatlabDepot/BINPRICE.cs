/*
 * Prices an American call or put on a recombining binomial tree. The inputs fix the step count,
 * the up and down factors and the risk-neutral probability. A matrix of stock prices is laid out
 * with one column per time step. Optional cash dividends are taken out of the spot, and their
 * discounted values are added back at the nodes before each ex-dividend step. Option values are
 * then rolled back from the last column, and early exercise is checked at each node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace RenreLin.Matlab.MatlabDepot
{
    public class BINPRICE : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return binprice(param);
        }

        /// <summary>
        /// Expects param[0..6] as spot, strike, rate, maturity, step length, volatility and flag,
        /// each convertible to double. param[7] is a continuous dividend rate, and param[8] and
        /// param[9] are arrays of cash dividends and their ex-dividend step numbers.
        /// </summary>
        private Hashtable binprice(object[] param)
        {
            if (param.Length < 7)
            {
                throw new Exception(
                    "finance:binprice:missingInputs','Missing one of SO, X, R, T, DT, SIG, and FLAG.");
            }
            double so = Convert.ToDouble(param[0]);
            double x = Convert.ToDouble(param[1]);
            double r = Convert.ToDouble(param[2]);
            double t = Convert.ToDouble(param[3]);

            double dt = Convert.ToDouble(param[4]);
            double sig = Convert.ToDouble(param[5]);
            double flag = Convert.ToDouble(param[6]);
            double q = 0;
            if (param.Length >= 8)
            {
                q = Convert.ToDouble(param[7]);
            }
            // A missing or null dividend array becomes a single zero, which switches off the
            // cash-dividend branch below and passes the maturity check.
            double[] div = (param.Length > 8 && param[8] != null) ? param[8] as double[] : new double[1];
            double[] exDiv = (param.Length > 9 && param[9] != null) ? param[9] as double[] : new double[1];

            if (flag != 0 && flag != 1)
            {
                throw new Exception("finance:binprice:invalidFlag','FLAG must be 1 for call option or 0 put option.");
            }
            if (q != 0 && div[0] != 0)
            {
                throw new Exception(
                    "finance:binprice:invalidDivExDiv','DIV and EXDIV must be zero for non-zero dividend rate, Q.");
            }
            // The step count is rounded and the step length recomputed so that N steps span t
            // exactly: t = 1 and dt = 0.3 give N = 3 and dt = 1/3.
            double N = Math.Round(t / dt);
            dt = t / N;
            double m = N + 1;
            if (exDiv[0] > N)
            {
                throw new Exception(
                    "finance:binprice:invalidDivPayment','Dividend payments may not occur after instrument maturity.");
            }
            // An up move followed by a down move returns to the same price. With sig = 0.2, dt =
            // 0.25, r = 0.1 and q = 0, this gives u ≈ 1.1052, d ≈ 0.9048 and p ≈ 0.6014.
            double u = Math.Exp(sig * Math.Sqrt(dt));
            double d = 1 / u;
            double p = (Math.Exp((r - q) * dt) - d) / (u - d);
            // Since t/dt now equals N, mult is N mod 2. i0 and mult shift the exponent ranges so
            // that the flipped matrix below carries the right powers of u for both even and odd N.
            double i0 = -Math.Floor(N * 0.5);
            double mult = Math.Round(t / dt) % 2;
            
            List<double> ii = new List<double>();
            for (double j = mult; j <= N + mult; j++)
            {
                ii.Add(j);
            }
            double[] i = ii.ToArray();
            ii.Clear();
            for (double j = i0; j <= N + i0; j++)
            {
                ii.Add(j);
            }
           
            double[] j1 = ii.ToArray();

            double[,] UiDj = new double[i.Length, j1.Length];
            for (int k = 0; k < j1.Length; k++)
            {
                for (int j = 0; j < i.Length; j++)
                {
                    UiDj[k, j] = i[j];
                }
            }

            double[,] DiUj = new double[j1.Length, i.Length];

            for (int k = 0; k < i.Length; k++)
            {
                for (int j = 0; j < j1.Length; j++)
                {
                    
                    DiUj[k, j] = j1[k];
                }
            }
           
            // Each dividend is discounted from its ex-dividend step to time zero, pairing div[h]
            // with exDiv[h]. The sum of these values is taken off the spot.
            double[] discountFacts = exDiv.Clone() as double[];
            for (int k = 0; k < discountFacts.Length; k++)
                discountFacts[k] = Math.Exp(-1 * discountFacts[k] * dt * r);
            double divtDiv = 0;
            double[,] multyDis =new double[div.Length,discountFacts.Length];
            for (int h = 0; h < div.Length;h++ )
                for (int k = 0; k < discountFacts.Length; k++)
                {
                    if (k != h) continue;
                    multyDis[h,k] = div[h] * discountFacts[k];
                    divtDiv += div[h] * discountFacts[k];
                }
            so -= divtDiv;
            double[,] tmp = new double[1, 1];
            tmp[0, 0] = u;
            double[,] stockMat1 = MatrixOperations.PointOperate(tmp, DiUj, MatrixOperator.Pow);
            tmp = new double[1, 1];
            tmp[0, 0] = so;
            double[,] stockMat = MatrixOperations.PointOperate(tmp, stockMat1, MatrixOperator.Mul);

            double[,] dunMat = MatrixOperations.PointOperate(UiDj, DiUj, MatrixOperator.Sub);
            tmp = new double[1, 1];
            tmp[0, 0] = d;
            dunMat = MatrixOperations.PointOperate(tmp, dunMat, MatrixOperator.Pow);
            // Before flipping, cell (k, j) is so·u^(2·j1[k] − i[j]). After both flips and the
            // triangle cut, row g of column t holds so·u^(t − 2g) for g ≤ t. Column t is therefore
            // time step t, and row g counts down moves. For N = 2 the exponents become [0 1 2; ·
            // −1 0; · · −2].
            stockMat = MatrixOperations.triu(MatrixOperations.fliplr(MatrixOperations.flipud(
                MatrixOperations.PointOperate(
                stockMat,dunMat, MatrixOperator.Mul))), Direction.LeftBottom);

            var divStockMat = 0;
            if (div[0] != 0)
            {
                divStockMat = div.Length;
                var exLength = exDiv.Length;
                if (divStockMat != exLength) throw new Exception("finance:binprice:mismatchDivExDiv','Number of dividend and ex-dividend entries must be equal");
                // For a dividend at step e, each row gets div·exp(−(e − h)·dt·r) at column h for h
                // < e, and later columns stay zero. For e = 2 that is div·e^(−2·dt·r) at column 0
                // and div·e^(−dt·r) at column 1.
                double[,] divDF = MatrixOperations.Zeros((int)m);
                for (var k = 0; k < exLength; k++)
                {
                    List<double> numbers = new List<double>();
                    for (int g = 0; g < exDiv[k]; g++)
                    {
                        numbers.Add(exDiv[k] - g);
                    }
                    List<double> mm = new List<double>();
                    for (int g = 0; g < numbers.Count; g++)
                    {
                        mm.Add(div[k] * Math.Exp(-numbers[g] * dt * r));
                    }
                    double[,] discoutnogMatrix = MatrixOperations.Zeros((int)m);
                    for (int g = 0; g < m; g++)
                    {
                        for (int h = 0; h < mm.Count; h++)
                        {
                            discoutnogMatrix[g, h] =
                                mm[h];
                        }
                        for (int h = mm.Count; h < m - mm.Count; h++)
                        {
                            discoutnogMatrix[g, h] = 0;
                        }
                    }
                    divDF = MatrixOperations.PointOperate(divDF, discoutnogMatrix, MatrixOperator.Add);
                }
                // Only nonzero cells, which are the tree nodes, receive the dividend values.
                for (int j = 0; j < stockMat.GetLength(0); j++) 
                    for(int k=0; k<stockMat.GetLength(1); k++)
                        if (stockMat[k, j] != 0)
                        {
                            stockMat[k, j] =stockMat[k,j] +divDF[k,j];
                        }
                
            }
            // A negative node price aborts pricing, for example when the discounted dividends
            // exceed the spot.
            for (int k = 0; k < stockMat.GetLength(0); k++)
                for (int g = 0; g < stockMat.GetLength(1); g++)
                {
                    if (stockMat[g, k] < 0)
                    {
                        throw new Exception(
                        "finance:binprice:invalidDivPayment");
                    }
                }
           var optionMat= MatrixOperations.Zeros(stockMat);
            if (flag == 1) //看涨期权
            {
                // The last column holds the payoff at maturity, max(S − x, 0), in every row.
                for(int k=0; k<stockMat.GetLength(1);k++)
                {
                    var array = stockMat[k, stockMat.GetLength(0) - 1] - x;
                    if (array < 0) optionMat[k, stockMat.GetLength(0) - 1] = 0;
                    else optionMat[k, stockMat.GetLength(0) - 1] = array;
                }
                // Each node (g, k−1) takes the larger of immediate exercise and exp(−r·dt)·(p·V(g,
                // k) + (1 − p)·V(g+1, k)). Here row g is the up successor and row g+1 the down
                // successor, so column k−1 needs only its first k rows.
                for (int k = (int)N; k > 0;k-- )
                {
                    List<int> numbers = new List<int>();
                    for (int g = 0; g < k; g++)
                    {
                        numbers.Add(g);
                    }
                    List<double> mat1 = new List<double>();
                    for(int g=0;g<numbers.Count;g++)
                    {
                        double mat12 = p * optionMat[numbers[g], k];
                        double mat2 = (1 - p) * optionMat[numbers[g]+1, k];
                        mat12 = (mat12 + mat2) * Math.Exp(-r * dt);
                        mat1.Add(mat12);
                    }
                    for (int g=0;g<k;g++)
                    {
                        double jamount = stockMat[g, k-1] -x;
                        if(jamount>mat1[g])
                            optionMat[g, k - 1]=jamount;
                        else
                            optionMat[g, k - 1] = mat1[g];
                    }
                    for (int g = k; g < optionMat.GetLength(1) - k;g++ )
                    {
                        optionMat[g, k - 1] = 0;
                    }
                }
            }
            else if (flag==0)   //看跌期权
            {
                // Same roll-back as the call branch, with payoff x − S.
                for (int k = 0; k < stockMat.GetLength(1); k++)
                {
                    var array = x - stockMat[k, stockMat.GetLength(0) - 1];
                    if (array < 0) optionMat[k, stockMat.GetLength(0) - 1] = 0;
                    else optionMat[k, stockMat.GetLength(0) - 1] = array;
                }
                for (int k = (int)N; k > 0;k-- )
                {
                    List<int> numbers = new List<int>();
                    for (int g = 0; g < k; g++)
                    {
                        numbers.Add(g);
                    }
                    List<double> mat1 = new List<double>();
                    for (int g = 0; g < numbers.Count; g++)
                    {
                        double mat12 = p * optionMat[numbers[g], k];
                        double mat2 = (1 - p) * optionMat[numbers[g] + 1, k];
                        mat12 = (mat12 + mat2) * Math.Exp(-r * dt);
                        mat1.Add(mat12);
                    }
                    for (int g = 0; g < k; g++)
                    {
                        double jamount = x-stockMat[g, k-1] ;
                        if (jamount > mat1[g])
                            optionMat[g, k - 1] = jamount;
                        else
                            optionMat[g, k - 1] = mat1[g];
                    }
                    for (int g = k; g < optionMat.GetLength(1) - k; g++)
                    {
                        optionMat[g, k - 1] = 0;
                    }
                }
            }
            
                // PR is the dividend-adjusted price tree and OPT the option tree; OPT[0, 0] is the
                // value at time zero.
                return new Hashtable { { "PR", stockMat },{ "OPT", optionMat} };
        }
    }
}
