/*
 * Implements four option and bond calculations behind the IAlgorithm Run entry point, each reading
 * positional arguments and returning named results in a Hashtable. OPPROFIT gives the profit of a
 * long or short call or put at expiry, and BLKIMPV passes its arguments to BLSIMPV. DISCRATE
 * divides the discount by a year fraction from MatLabFun.Yearfrac. BNDYIELD prepares cash flows
 * through Instargbond and CFAMOUNTS, nets each price into the first flow, solves for a discount
 * factor per bond with NewTonMethod, and turns that factor into a yield.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using EmSocketClient;



namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// Arguments are spot price, strike, premium, a flag of 0 for long or 1 for short, and a type
    /// of 0 for call or 1 for put; other flag or type values throw.
    /// </summary>
    public class OPPROFIT : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return opprofit(param);
        }
        private Hashtable opprofit(object[] param)
        {
            if (param.Length < 5)
            {
                throw new Exception("finance:opprofit:missingInputs,Missing one of SO, X, COST, FLAG, and TYPE.");
            }
            double SO = Convert.ToDouble(param[0]);
            double X = Convert.ToDouble(param[1]);
            double COST = Convert.ToDouble(param[2]);
            double FLAG = Convert.ToDouble(param[3]);
            double TYPE = Convert.ToDouble(param[4]);
            if (FLAG != 0 && FLAG != 1)
            {
                throw new Exception("finance:opprofit:invalidFlag,FLAG must be 0 (long) or 1 (short).");
            }
            if (TYPE != 0 && TYPE != 1)
            {
                throw new Exception("finance:opprofit:invalidType,TYPE must be 0 (call) or 1 (put).");
            }
            // The payoff counts only when strictly in the money, so at the strike a long position
            // loses the premium. Example: spot 110, strike 100 and cost 4 give a long call 6 and a
            // short call -6; spot 95 gives -4 long and 4 short.
            double P = 0;
            if (TYPE == 0)
            {
                if (FLAG == 0)
                {
                    if (SO - X > 0)
                    {
                        P = (SO - X) - COST;
                    }
                    else
                    {
                        P = -COST;
                    }
                }
                else
                {
                    if (SO - X > 0)
                    {
                        P = -((SO - X) - COST);
                    }
                    else
                    {
                        P = COST;
                    }
                }
            }
            else
            {
                // Puts mirror calls with strike minus spot; for example, spot 90, strike 100 and
                // cost 4 give a long put 6.
                if (FLAG == 0)
                {
                    if (X - SO > 0)
                    {
                        P = (X - SO) - COST;
                    }
                    else
                    {
                        P = -COST;
                    }
                }
                else
                {
                    if (X - SO > 0)
                    {
                        P = -((X - SO) - COST);
                    }
                    else
                    {
                        P = COST;
                    }
                }
            }

            return new Hashtable() { { "P", P } };
        }
    }
    public class BLKIMPV : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return blkimpv(param);
        }
        private Hashtable blkimpv(object[] param)
        {
            if (param.Length < 5)
            {
                throw new Exception("Finance:blsimpv:TooFewInputs,Specify Price, Strike, Rate, Time, and Value.");
            }
            object[] tempParam = null;
            // A sixth argument must be an object array of at least two entries, and its second
            // entry is overwritten with the rate. The as cast refers to the same array, so the
            // change travels inside param to BLSIMPV.
            if (param.Length == 6)
            {
                tempParam = param[5] as object[];
                tempParam[1] = param[2];
            }
            return new BLSIMPV().Run(param);
        }
    }

    public class DISCRATE : IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return discrate(param);
        }
        private Hashtable discrate(object[] param)
        {
            if (param.Length < 4)
            {
                throw new Exception("finance:discrate:notEnoughInputs, Too few inputs.");
            }

            DateTime sttl = Convert.ToDateTime(param[0]);
            DateTime matd = Convert.ToDateTime(param[1]);
            double P = Convert.ToDouble(param[2]);
            double FV = Convert.ToDouble(param[3]);
            double bas = 0;
            // The basis is read only with exactly five arguments; otherwise it stays 0.
            if (param.Length == 5)
            {
                bas = Convert.ToDouble(param[4]);
            }

            DateTime C = sttl;
            DateTime C3 = matd;
            // The year fraction follows the basis, as in PRDISC. Example: P 98, FV 100, 182 days
            // at basis 2 (actual/360) gives (1 - 0.98) * 360 / 182, about 0.0396. Equal dates make
            // the fraction zero, giving Infinity, or NaN when P equals FV.
            double disc = (1 - P / FV) / new MatLabFun().Yearfrac(C, C3, bas);
            List<double> D = new List<double>();
            D.Add(disc);
            // One rate comes back under "D" as a one-element array.
            return new Hashtable() { { "D", D.ToArray() } };
        }
    }
    public class BNDYIELD : IAlgorithm
    {
        /// <summary>
        /// Holds the cash-flow amounts and times for the bond being solved; bndyield fills it
        /// before each Newton run, and CalMethod appends its entries after the trial value.
        /// </summary>
        public List<object> unchangedVar = new List<object>();


        private double[] GetData(int inputCol, int intputrow, double?[,] resuorce)
        {
            double[] data = new double[resuorce.GetLength(1) - inputCol];
            for (int j = 0; j < data.Length; j++)
            {
                data[j] = Convert.ToDouble(resuorce[intputrow, j + inputCol]);
            }
            return data;
        }





        /// <summary>
        /// Sums w[i] × v^r[i], with v the first argument: the present value of amounts w at times r
        /// under discount factor v per period. Example: flows -98 at time 0 and 103 at time 1 with
        /// v 0.97 give -98 + 99.91 = 1.91.
        /// </summary>
        private double bndyieldsub(object[] param)
        {
            double volatility = Convert.ToDouble(param[0]);
            double[] w = param[1] as double[];
            double[] r = param[2] as double[];
            double result = 0;
            for (int i = 0; i < w.Length; i++)
            {
                result += w[i] * Math.Pow(volatility, r[i]);
            }
            return result;
        }




        /// <summary>
        /// Callback for NewTonMethod: it puts the trial value first, followed by the amounts and
        /// times from unchangedVar, so that list must be filled before the solver runs.
        /// </summary>
        public double CalMethod(double volatility)
        {
            List<object> param = new List<object>();
            param.Add(volatility);
            param.AddRange(unchangedVar.ToArray());
            return bndyieldsub(param.ToArray());
        }

        public Hashtable Run(object[] param)
        {
            return bndyield(param);
        }
        private Hashtable bndyield(object[] param)
        {
            if (param.Length < 4)
            {
                throw new Exception("Finance:bndprice:tooFewInputs, Too few inputs");
            }

            List<object> tempParam = new List<object>();
            for (int i = 1; i < param.Length; i++)
            {
                tempParam.Add(param[i]);
            }
            double[] bondRate = param[0] as double[];
            // A scalar price is promoted to a one-element array so prices can be indexed like a
            // vector.
            if (bondRate == null && param[0] != null && param[0].GetType() == typeof(double))
            {
                bondRate = new double[1];
                bondRate[0] = Convert.ToDouble(param[0]);
            }

            // Scalar numbers and dates among the other arguments are wrapped into one-element
            // arrays before Instargbond reads them.
            for (int i = 0; i < tempParam.Count; i++)
            {
                if (tempParam[i] != null && tempParam[i].GetType() == typeof(double))
                {
                    double[] temp = new double[1];
                    temp[0] = Convert.ToDouble(tempParam[i]);
                    tempParam[i] = temp;
                }
                if (tempParam[i] != null && tempParam[i].GetType() == typeof(DateTime))
                {
                    DateTime[] temp = new DateTime[1];
                    temp[0] = Convert.ToDateTime(tempParam[i]);
                    tempParam[i] = temp;
                }
            }
            Hashtable tempTable = new MatLabFun().Instargbond(tempParam.ToArray());
            double[] CouponRate = tempTable["CouponRate"] as double[];
            double[] Settle = tempTable["Settle"] as double[];
            double[] Maturity = tempTable["Maturity"] as double[];
            List<double> Period = new List<double>();
            Period.AddRange(tempTable["Period"] as double[]);
            double[] Basis = tempTable["Basis"] as double[];
            double[] EndMonthRule = tempTable["EndMonthRule"] as double[];
            double?[] IssueDate = tempTable["IssueDate"] as double?[];
            double?[] FirstCouponDate = tempTable["FirstCouponDate"] as double?[];
            double?[] LastCouponDate = tempTable["LastCouponDate"] as double?[];
            double?[] StartDate = tempTable["StartDate"] as double?[];
            double[] Face = tempTable["Face"] as double[];



            MatLabFun mat = new MatLabFun();
            int sizeOfBond = bondRate.Length;
            // Compounding per year defaults to 2 for each bond and becomes 1 where Isisma marks
            // the basis.
            double[,] Disc = MatrixOperations.MatrixByDigit(MatrixOperations.ones(sizeOfBond, 1), 2, MatrixOperator.Mul);
            bool[] isisma = mat.Isisma(Basis);
            for (int i = 0; i < isisma.Length; i++)
            {
                if (isisma[i])
                {
                    Disc[i, 0] = 1;
                }
            }
            // The optional bond settings travel as one object array in the fourth argument to
            // CFAMOUNTS.
            object[] paramCFAMOUNTS = new object[8] 
            { Period.ToArray(),
              Basis,
              EndMonthRule,
              IssueDate,
              FirstCouponDate,
              LastCouponDate,
              StartDate,
              Face
            };
            Hashtable tabletemp = new CFAMOUNTS().Run(new object[4] { CouponRate, Settle, Maturity, paramCFAMOUNTS });
            double?[,] CFAmounts = MatrixOperations.repmat(tabletemp["CFAmounts"] as double?[,], 3, 1);
            double?[,] CFDates = MatrixOperations.repmat(tabletemp["CFDates"] as double?[,], 3, 1);
            double?[,] CFTimes = MatrixOperations.repmat(tabletemp["CFTimes"] as double?[,], 3, 1);
            // With two prices, the modulo makes the rows take prices 0, 1, 0, 1 and so on.
            for (int i = 0; i < CFAmounts.GetLength(0); i++)
            {
                // Each row's bond price is taken from its first cash flow, so the time-zero
                // flow nets out what is paid.
                CFAmounts[i, 0] -= bondRate[i % bondRate.Length];
            }
            List<int> sizeA = new List<int>();
            for (int i = 0; i < CFAmounts.GetLength(0); i++)
            {
                int count = 0;
                for (int j = 0; j < CFAmounts.GetLength(1); j++)
                {
                    if (CFAmounts[i, j] != null)
                    {
                        count++;
                    }
                }
                sizeA.Add(count);
            }
            double?[] ZSpread = new double?[sizeOfBond];
            List<double> Yield = new List<double>();
            double[,] Guess2 = MatrixOperations.VectorToMatrix(CouponRate, false);
            Guess2 = MatrixOperations.repmat(Guess2, sizeOfBond, 1);

            // The starting discount factor is 1 / (1 + rate / compounding) per bond; a rate of
            // 0.06 with 2 per year gives 1 / 1.03, about 0.9709.
            List<double> Guess = new List<double>();
            for (int i = 0; i < Disc.GetLength(0); i++)
            {
                Guess.Add(1 / (1 + Guess2[i, 0] / Disc[i, 0]));
            }

            List<int> sizeC = new List<int>();
            int step = 0;
            // sizeC counts null cells in each column and step totals them; sizeD, the number of
            // bonds minus that total, sets how many solves run.
            for (int j = 0; j < CFAmounts.GetLength(1); j++)
            {
                int c = 0;
                for (int i = 0; i < CFAmounts.GetLength(0); i++)
                {
                    if (CFAmounts[i, j] == null)
                    {
                        c++;
                    }
                }
                step += c;
                sizeC.Add(c);
            }
            int sizeD = sizeOfBond - step;
            List<int> @out = new List<int>();
            // @out keeps the 1-based positions whose column has no null cell; each one then picks
            // the cash-flow row to solve.
            for (int i = 1; i <= sizeOfBond; i++)
            {
                if (sizeC[i - 1] == 0)
                {
                    @out.Add(i);
                }
            }
            NewTonMethod tonmethod = new NewTonMethod();
            tonmethod.setFunction(CalMethod);
            List<double> Iterationses = new List<double>();
            for (int i = 1; i <= sizeD; i++)
            {
                // Amounts must precede times, since bndyieldsub reads its second argument as
                // weights and its third as exponents.
                unchangedVar.Clear();
                double[] data = GetData(0, @out[i - 1] - 1, CFAmounts);
                double[] data2 = GetData(0, @out[i - 1] - 1, CFTimes);
                unchangedVar.Add(data);
                unchangedVar.Add(data2);

                double tonresult = tonmethod.Run(Guess[i - 1]);
                ZSpread[i - 1] = tonresult;

                // Converts the root back to a rate: (1 / 0.97 - 1) × 2 is about 0.0619.
                Yield.Add((1 / (tonresult) - 1) * Disc[i - 1, 0]);

                Iterationses.Add(tonmethod.Iterations);
            }
            // Returns yields and solver iteration counts as parallel arrays.
            return new Hashtable() { { "Yield", Yield.ToArray() }, { "Iterations", Iterationses.ToArray() } };
        }
    }
}
