/*
 * Computes the accrued interest of a discount security from settlement date, maturity date, rate,
 * face and note rate, returning it as an array under "Int". Both dates become serial day numbers,
 * and Instargbond turns the arguments into per-maturity arrays. For each maturity, the interest is
 * the days from settlement to maturity over the days in the coupon period, scaled by face, note
 * rate and rate. Entries whose basis Isisma flags are then recomputed with a year fraction
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;


namespace RenreLin.Matlab.MatlabDepot
{
    public class ACRUDISC : IAlgorithm
    {

        public Hashtable Run(params Object[] param)
        {
            return acrudisc(param);
        }

        Hashtable acrudisc(object[] param)
        {
            // Five values are required. param[5] is read only when exactly six are given;
            // otherwise CD stays 1.0.
            if (param.Length < 5)
            {
                throw new Exception("'Finance:acrudisc:missingInputs, Too few inputs.");
            }
            double Settle = new MatLabFun().datenum(Convert.ToDateTime(param[0]));
            double Maturity = new MatLabFun().datenum(Convert.ToDateTime(param[1]));
            double Coupon = Convert.ToDouble(param[2]);
            double Face = Convert.ToDouble(param[3]);
            double NoteRate = 2.0;
            if (param.Length >= 5)
            {
                NoteRate = Convert.ToDouble(param[4]);
            }

            double CD = 1.0;
            if (param.Length == 6)
            {
                CD = Convert.ToDouble(param[5]);
            }
            MatLabFun matlabfun = new MatLabFun();
            // The sixth value, or 1.0, goes to Instargbond with the maturity and rate. The
            // returned hashtable supplies the settle, maturity, period and basis arrays used
            // below.
            Hashtable htable = matlabfun.Instargbond(null, Settle, new double[] { Maturity }, null, new double[] { CD },
                  null, null, null, null, null, new double[] { Coupon });
            var CouponRate = htable["CouponRate"];
            double[] sd = htable["Settle"] as double[];
            double[] md = htable["Maturity"] as double[];//到期日期
            List<double> pd = new List<double>();
            pd.AddRange(htable["Period"] as double[]);
            double[] bs = htable["Basis"] as double[];
            var eomd = htable["EndMonthRule"];
            var issd = htable["IssueDate"];
            var fcd = htable["FirstCouponDate"];
            var lcd = htable["LastCouponDate"];
            var sds = htable["StartDate"];
            var fv = htable["Face"];
            List<double> Int = new List<double>();
            MatLabFun mfun = new MatLabFun();
            List<double> Coupon1 = new List<double>();
            for (int i = 0; i < md.Length; i++)
            {
                double ds = mfun.daysdif(sd[i], md[i], bs[i]);

                double cpnpersz = mfun.cpnpersz(sd[i], new double[] { md[i] }, bs[i])[0];
                // Evaluated left to right: with ds 90, cpnpersz 360, Face 100, NoteRate 2 and
                // Coupon 0.05, the result is 90/360*100/2*0.05 = 0.625.
                double sd1 = ds / cpnpersz * Face / NoteRate * Coupon;
                Int.Add(sd1);
            }
            // Int is indexed by basis position, so this relies on bs having no more entries than
            // md; otherwise Int[i] is out of range.
            bool[] isisma = mfun.Isisma(bs);
            for (int i = 0; i < isisma.Length; i++)
            {
                if (isisma[i])
                {
                    Int[i] = mfun.Yearfrac(mfun.datevec(sd[i]), mfun.datevec(md[i]), bs[i]) * Face / NoteRate * Coupon;
                }
            }
             return new Hashtable { { "Int", Int.ToArray() } };
        }
    }
}
