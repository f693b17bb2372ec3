/*
 * Prices bonds from yields by discounting their cash flows and returns a Hashtable with "Price"
 * and "AccruedInt" arrays. The inputs come as an object array: yield, coupon rate, settlement date
 * and maturities, then optional period and basis. Scalar inputs are wrapped into one-element
 * arrays. MatLabFun.Instargbond normalizes these into argument arrays, and CFAMOUNTS turns them
 * into cash-flow amounts and times. Each price is the sum of each amount times the discount factor
 * raised to its cash-flow time. Accrued interest is the first amount column, negated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    public class BNDPRICE:IAlgorithm
    {
        public Hashtable Run(object[] param)
        {
            return bndprice(param);
        }
        /// <summary>
        /// 根据收益率计算债券价格
        /// </summary>
        private Hashtable bndprice(params object[] param)
        {
            // Only four inputs are required; Period and Basis are read from indexes 4 and 5 when
            // present.
            if (param.Length < 4)
            {
                throw (new Exception("Finance:bndprice:tooFewInputs, Too few inputs"));
            }
            // The as casts give null when a scalar is passed instead of an array; the checks below
            // wrap such scalars.
            double[] yld = param[0] as double[];
            double[] CouponRate = param[1] as double[];
            DateTime Settle = Convert.ToDateTime(param[2]);
            DateTime[] Maturity = param[3] as DateTime[];
            double[] Period = param.Length > 4 ? param[4] as double[] : null;
            double[] Basis = param.Length > 5 ? param[5] as double[] : null;

            //允许输入为单个值
            if (yld == null && param[0] != null && param[0].GetType() == typeof(double))
            {
                yld = new double[] { Convert.ToDouble(param[0]) };
            }
            if (CouponRate == null && param[1] != null && param[1].GetType() == typeof(double))
            {
                CouponRate = new double[] { Convert.ToDouble(param[1]) };
            }
            // Maturity must not be null, because its type is read directly without a null check.
            if (param[3].GetType() == typeof(DateTime))
            {
                Maturity = new DateTime[1];
                Maturity[0] = Convert.ToDateTime(param[3]);
            }
            if (Period == null && param.Length > 4 && param[4] != null && param[4].GetType() == typeof(double))
            {
                Period = new double[] { Convert.ToDouble(param[4]) };
            }
            if (Basis == null && param.Length > 5 && param[5] != null && param[5].GetType() == typeof(double))
            {
                Basis = new double[] { Convert.ToDouble(param[5]) };
            }
            // Instargbond returns its normalized inputs keyed by name. Period is copied with
            // AddRange, which throws if that entry is missing.
            Hashtable hstOut = new MatLabFun().Instargbond(CouponRate, Settle, Maturity, Period, Basis);
            double[] CouponRate2 = hstOut["CouponRate"] as double[];
            double[] Settle2 = hstOut["Settle"] as double[];
            double[] Maturity2 = hstOut["Maturity"] as double[];
            List<double> Period2 = new List<double>();
            Period2.AddRange((double[])hstOut["Period"]);
            double[] Basis2 = hstOut["Basis"] as double[];
            double[] EndMonthRule = hstOut["EndMonthRule"] as double[];
            double?[] IssueDate = hstOut["IssueDate"] as double?[];
            double?[] FirstCouponDate = hstOut["FirstCouponDate"] as double?[];
            double?[] LastCouponDate = hstOut["LastCouponDate"] as double?[];
            double?[] StartDate = hstOut["StartDate"] as double?[];
            double[] Face = hstOut["Face"] as double[];


            MatLabFun fun = new MatLabFun();
            // CFAMOUNTS takes coupon, settlement and maturity as separate arguments. The remaining
            // optional arguments are packed as one nested object array, in this order.
            object[] objs = { Period2.ToArray(), Basis2, EndMonthRule, IssueDate, FirstCouponDate, LastCouponDate, StartDate, Face };
            Hashtable hstOut2 = new CFAMOUNTS().Run(new object[] { CouponRate2, Settle2, Maturity2, objs });
            double? [,] CFAmounts = hstOut2["CFAmounts"] as double?[,];

            double?[,] CFTimes = hstOut2["CFTimes"] as double?[,];

            int num = yld.Length;
            // na is the number of cash-flow columns. It is used below to widen the discount
            // factors to the same width.
            int na = CFAmounts.GetLength(1);
            List<double?> firstCol = new  List<double?>();
            for (int i = 0; i < CFAmounts.GetLength(0); i++)
            {
                firstCol.Add(CFAmounts[i, 0]);
            }

            //Sn3×1×m = ones(num,1)*2;
             double[,] Sn3_1_m = MatrixOperations.MatrixByDigit(MatrixOperations.ones(num,1), 2, MatrixOperator.Mul);
            //Sn3×1×m(isma,:,:) = 1;
             bool[] isma=fun.Isisma(Basis2);
             for (int i = 0; i < num && isma.Length > 0; i++)
             {
                 if (isma[i % isma.Length])
                 {
                     Sn3_1_m[i, 0] = 1;
                 }
             }

            //Bn3×a×b = 1 + yldn3×1×m(:,ones(1,na),:)/Sn3×1×m;
            List<double> dd_1 = new List<double>();
            // Each yield becomes a one-period discount factor 1/(1+y/S). For example, y = 0.06
            // with S = 2 gives 1/1.03 ≈ 0.9709.
            for (int i = 0; i < yld.Length; i++)
            {
                dd_1.Add(1 / (1.0 + yld[i] / Sn3_1_m[i, 0]));
            }

            // Missing cash-flow times become 0, so their discount factor works out to 1.
            double[,] CFTmat=new double[CFTimes.GetLength(0), CFTimes.GetLength(1)];
            for (int i = 0; i < CFTimes.GetLength(0); i++)
            {
                for (int j = 0; j < CFTimes.GetLength(1); j++)
                {
                    if (CFTimes[i, j] == null)
                    {
                        CFTmat[i, j] = 0;
                        continue;
                    }
                    CFTmat[i, j] = Convert.ToDouble(CFTimes[i, j]);
                }
            }

            // The time matrix is repeated yld.Length times vertically, and then combined
            // elementwise with dd_2, which has one row per yield and na columns.
            CFTmat = MatrixOperations.repmat(CFTmat, yld.Length, 1);


            // The factor vector becomes a matrix and is repeated across na columns, so every
            // cash-flow column in a row shares that row's factor.
            double[,] dd_2 = MatrixOperations.VectorToMatrix(dd_1.ToArray(), false);
            dd_2= MatrixOperations.repmat(dd_2, 1, na);
            // BcfMat[i,j] is factor i raised to time ij. For example, 0.9709 at time 2 gives about
            // 0.9426.
            double[,] BcfMat=MatrixOperations.PointOperate(dd_2,CFTmat ,MatrixOperator.Pow);

            double[,] CFAmounts2 = new double[CFAmounts.GetLength(0), CFAmounts.GetLength(1)];
            for (int i = 0; i < CFAmounts.GetLength(0); i++)
            {
                for (int j = 0; j < CFAmounts.GetLength(1); j++)
                {
                    if (CFAmounts[i, j] == null)
                    {
                        CFAmounts2[i, j] = 0;
                        continue;
                    }
                    CFAmounts2[i, j] = Convert.ToDouble(CFAmounts[i, j]);
                }
            }

            // Null amounts were zeroed above. The amounts are stacked the same way as the times,
            // so each row pairs with its discount factors.
            double[,] CFAmounts3 = MatrixOperations.repmat(CFAmounts2, yld.Length, 1);
            double[,] out6=MatrixOperations.PointOperate(CFAmounts3, BcfMat, MatrixOperator.Mul);

            // Each price is the row sum of amount × factor. For example, amounts 3 and 103 at
            // times 1 and 2 with factor 0.9709 give 2.913 + 97.093 ≈ 100.0.
            List<double> price = new List<double>();
            for (int i = 0; i < out6.GetLength(0); i++)
            {
                double sum=0;
                for (int j = 0; j < out6.GetLength(1); j++)
                {
                    sum = sum + out6[i, j];
                }
                price.Add(sum);
            }

            Hashtable hstReturn = new Hashtable();
            hstReturn.Add("Price",price.ToArray());
            // Accrued interest comes from the untouched nullable first column, so a null amount
            // stays null after negation.
            hstReturn.Add("AccruedInt", firstCol.ConvertAll(d => -d).ToArray());
            return hstReturn;
        }
    }
}
