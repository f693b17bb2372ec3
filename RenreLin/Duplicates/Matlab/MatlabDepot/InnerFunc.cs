/*
 * Finds the input at which a caller's formula reaches a target value, and provides
 * normal-distribution helpers. DichotomyIteration.Run evaluates the formula at two start points.
 * It then asks DichotomyCalCurVar for a new trial point, which is the midpoint when the two errors
 * differ in sign and otherwise a step past the better point. IsReplaceVarOne then decides which
 * held point the trial replaces, and this repeats until the error is within precision or the pass
 * limit is hit. InnerFunc holds a piecewise rational approximation chosen by a mode flag, the
 * standard normal density, a cumulative distribution built by Romberg integration, an inverse
 * normal from rational approximations and a parameterised normal density.
 */
using System;
using System.Collections.Generic;



namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// A bracket-and-step search. It holds two abscissas with their errors (target minus formula
    /// value) and narrows or widens toward the target, keeping no state between calls.
    /// </summary>
    public sealed class DichotomyIteration
    {
        /// <summary>
        /// Private so the class cannot be created; all work goes through the static Run.
        /// </summary>
        private DichotomyIteration()
        {
        }

        #region IterationSort 根据两个变量和函数值的关系以及迭代的输入值变量的范围，返回一个根据这两个变量得到的目标值
        /// <summary>
        /// 根据两个变量和函数值的关系以及迭代的输入值变量的范围，返回一个根据这两个变量得到的目标值
        /// </summary>
        /// <param name="p1">迭代计算函数自变量的第一个值，默认为迭代函数的起点</param>
        /// <param name="pd1">迭代计算函数自变量的第一个值计算的函数值与目标值的差</param>
        /// <param name="dif1">自变量所带入计算公式的计算结果</param>
        /// <param name="p2">迭代计算函数自变量的第二个值，默认为迭代函数起点的下一位值</param>
        /// <param name="pd2">迭代计算函数自变量的第二个值计算的函数值与目标值的差</param>
        /// <param name="dif2">自变量二所带入计算公式的计算结果</param>
        /// <param name="basicStep">迭代的基础变化（可以以此为变化单位，也可以根据此变化制定更加精准的变化）</param>
        private static double DichotomyCalCurVar(double p1, double pd1, double dif1, double p2, double pd2, double dif2, double basicStep)
        {
            double Variable3;
            // Only the signs and sizes of dif1 and dif2 choose the case, and a negative product
            // means the target lies between p1 and p2. For example, p1=0, p2=1, dif1=2 and dif2=-1
            // give a product of -2 and the midpoint 0.5.
            double temvalue = dif1 * dif2;

            //当计算得到的两个函数差相乘小于0时（即相异时），两个变量的中值水岸变量
            if (temvalue < 0)
                Variable3 = (p1 + p2) / 2;

            //当计算得到的两个函数差值相乘大于0时（即同号），判断两者哪一个更接近目标值，或者说在方程计算过程中哪一个变量更加好，
            //根据好的变量的下一个变量的方向即循环开始的方向，得到新一次循环中的自变量二，其中的迭代过程所加减的参数为变量的步长，与精度无关
            else if (temvalue > 0)
            {
                // With equal signs the new point is one basicStep outward from whichever point has
                // the smaller error. For example, p1=0, p2=1, dif1=3 and dif2=1 give 1+basicStep,
                // while dif1=1 and dif2=3 give 0-basicStep.
                if (p2 > p1)
                {
                    if (Math.Abs(dif2) > Math.Abs(dif1))
                        Variable3 = p1 - basicStep;
                    else
                        Variable3 = p2 + basicStep;
                }
                else if (p2 < p1)
                {
                    // This is the mirror case with p2 below p1, so the step direction flips and
                    // the new point still lies outward from the better one.
                    if (Math.Abs(dif2) > Math.Abs(dif1))
                        Variable3 = p1 + basicStep;
                    else
                        Variable3 = p2 - basicStep;
                }
                else
                    throw new ArgumentOutOfRangeException("传入的p1和p2两个变量是一样的，没有计算意义");
            }
            else
            {
                // A zero product means one error is exactly zero, and that point is returned. With
                // a non-negative precision Run never gets here, because a zero error returns or
                // ends the loop first.
                if (dif1 == 0)
                    Variable3 = p1;
                else
                    Variable3 = p2;
            }
            return Variable3;
        }
        #endregion



        #region HowToReplaceVar 用于判断通过DichotomyCalCurVar 方法，返回的用来计算但不确定是否是目标值的自变量替换得到的两个变量中的某一个
        /// <summary>
        /// 用于判断通过DichotomyCalCurVar 方法，返回的用来计算但不确定是否是目标值的自变量替换得到的两个变量中的某一个
        /// </summary>
        /// <param name="difCur">函数的返回值与目标值的差（当前正在计算的）</param>
        /// <param name="dif1">变量一（正在计算的第一个变量）所带入计算公式的计算结果</param>
        /// <param name="dif2">变量二（正在计算的第二个变量）所带入计算公式的计算结果</param>
        /// <returns>是否用通过第三个变量传入</returns>
        private static bool IsReplaceVarOne(double difCur, double dif1, double dif2)
        {
            // Returns true when the new trial point should overwrite point one and false for point
            // two. Run calls it right after each new evaluation.
            bool IsReplaced=false;
            double caldel = dif1 * dif2;

            //相异
            if (caldel < 0)
            {
                // In the bracketing case the new error has point one's sign, so replacing point
                // one keeps a sign change inside the pair. For example, dif1=2, dif2=-1 and
                // difCur=0.5 give 0.5*2>0, so point one is replaced and the bracket shrinks.
                if (dif1 * difCur > 0)
                    IsReplaced = true;
            }
            //同号，两个数，较好的变量的接近越是符合目标值
            else if (caldel > 0)
            {
                // With equal signs point one is replaced when point two is nearer the target, so
                // the worse of the pair is dropped.
                if (Math.Abs(dif2) < Math.Abs(dif1))
                    IsReplaced = true;
            }
            else
            {
                // When one error is zero, point one is overwritten only if it is that zero point.
                if (dif1 == 0)
                    IsReplaced = true;
            }
            return IsReplaced;
        }
        #endregion

        /// <summary>
        /// The formula whose output Run drives toward the target. It is called once per trial
        /// point.
        /// </summary>
        public delegate double CalculateFormula(double var);

        /// <summary>
        /// 通过此方法计算得到目标函数值的自变量
        /// </summary>
        /// <param name="targetValue">目标函数值</param>
        /// <param name="startV1">计算的开始变量的第一个（即开始函数的参数）</param>
        /// <param name="startV2">计算的变量的第二个</param>
        /// <param name="basicStep">迭代的步长（基础倍数）</param>
        /// <param name="calPrecision">计算的精度</param>
        /// <param name="calMethod">计算的方法（用委托表示）</param>
        /// <returns>得到的目标函数的自变量</returns>
        public static double Run(double targetValue, double startV1, double startV2, double basicStep, double calPrecision, CalculateFormula calMethod)
        {
            // Counts formula evaluations. Three happen before the loop, and the loop stops once
            // the count reaches 50, so at most 47 passes run and the last trial point is returned
            // even if it never met calPrecision.
            int sigCount = 3;
            double varCurCal, val1, val2, resVal1, resVal2, difVal1, difVal2, resCurCal, difResCur;

            #region Step1:伪迭代开始，取两个参数(变量)的值分别带入计算公式，确定是否落在了目标状态的方向，或者是符合目标的值-------------
            // Each start point is evaluated and returned at once if its error is already within
            // calPrecision.
            val1 = startV1; val2 = startV2;
            resVal1 = calMethod(val1);
            difVal1 = targetValue - resVal1;

            //较好的值直接返回
            if (Math.Abs(difVal1) <= calPrecision)
            {
                return val1;
            }

            resVal2 = calMethod(val2);
            difVal2 = targetValue - resVal2;
            //较好的值直接返回
            if (Math.Abs(difVal2) <= calPrecision)
            {
                return val2;
            }

            //通过两个值（参数）的值，判断新一次的计算中心横坐标
            varCurCal = DichotomyCalCurVar(val1, resVal1, difVal1, val2, resVal2, difVal2, basicStep);
            // The first trial point comes from the two start points, so the loop always begins
            // with three evaluated points.
            resCurCal = calMethod(varCurCal);
            difResCur = targetValue - resCurCal;
            //较好的值直接返回
            if (Math.Abs(difResCur) <= calPrecision)
                return varCurCal;

            #endregion Step1

            #region Step2: 没有落在状态上进行多值迭代--------------
            // Each pass overwrites one held point with the latest trial point, then derives and
            // evaluates the next trial point from the updated pair.
            do
            {
                /*判断当前新算到的值与参数的值及相异等情况，如较好的变量值与当前的值不符合，
                 则替换较好的值，替换掉的参数(变量)的值所对应的y值*/
                if (IsReplaceVarOne(difResCur, difVal1, difVal2))
                {
                    // The point, its value and its error are replaced together so they stay
                    // consistent for the next DichotomyCalCurVar call.
                    val1 = varCurCal;
                    resVal1 = resCurCal;
                    difVal1 = difResCur;
                }
                else
                {
                    val2 = varCurCal;
                    resVal2 = resCurCal;
                    difVal2 = difResCur;
                }

                /*用另一值与新替换的变量的值参数进行计算得出新的参数（进入循环）*
                 * 直到两者的值 相异（用相异判断中心值所在的方向）；同号（判断哪一个更加好）
                 * 最后在两者的差值经比较达到或者超出迭代循环的精度后，新一次的快速迭代产生出新的自变量，得到的新的函数值*/
                varCurCal = DichotomyCalCurVar(val1, resVal1, difVal1, val2, resVal2, difVal2, basicStep);
                resCurCal = calMethod(varCurCal);
                difResCur = targetValue - resCurCal;
                sigCount++;
            } while (Math.Abs(difResCur) > calPrecision && sigCount < 50);
            #endregion Step2

            // Returned whether the loop ended on precision or on the pass limit; the caller cannot
            // tell which.
            return varCurCal;
        }
    }

    //------------------------------------------------
    // 类名： InnerFunc
    // 功能： 将一些计算函数和显示信息的自定义函数归口到这里来，这样在其他方法中就不需要再重复声明定义了
    //------------------------------------------------

    public class InnerFunc
    {
        /// <summary>
        /// 按KIND不同，返回不同函数的计算
        /// </summary>
        /// <param name="x">double</param>
        /// <param name="jint">int</param>
        private double erfcore(double x, int jint)
        {
            // The three range tests below are disjoint, so for any finite x exactly one
            // approximation block runs.
            double threshold = 0.46875;
            double erfcoreRes = 0;
            double[] a, b;
            double y, xsq,xnum,xden;
            int i;
          
            // jint selects the output: 0 keeps the ratio, 1 takes one minus it, and 2 also
            // multiplies that by exp(x*x).
            if (Math.Abs(x) <= threshold)
            {
                a=new double[] { 0,
	                               3.16112374387057e+00, 1.13864154151050e+02,
	                               3.77485237685302e+02, 3.20937758913847e+03,
	                               1.85777706184603e-01};
                  
                  b=new double[] {  0, 
	                               2.36012909523441e+01,  2.44024637934444e+02,
	                               1.28261652607737e+03,  2.84423683343917e+03};
		 
                  y=Math.Abs(x);
                  xsq=y*y;
                  // The tables are indexed from 1 with slot 0 unused. The loop builds numerator
                  // and denominator polynomials in x squared by Horner's rule.
                  xnum=a[5]*xsq;
                  xden=xsq;
                  for (i=1;i<=3;i++)
                  {
		              xnum=(xnum+a[i])*xsq;
		              xden=(xden+b[i])*xsq;
                  }
		
                  // This range multiplies by x itself and so keeps its sign, while the wider
                  // ranges work on |x|.
                  erfcoreRes = x*(xnum+a[4])/(xden+b[4]);
                  if (jint!=0)
                  {
                      erfcoreRes = 1-erfcoreRes;
                  }
                  if (jint==2)
                  {
                      erfcoreRes = Math.Exp(xsq)*erfcoreRes;
                  }
            }
            double[] c, d;
            double delxh, xh;
           
            // The middle range evaluates a ratio of polynomials in y=|x|. For jint other than 2
            // the result is then scaled by an exponential split into two factors.
            if (Math.Abs(x) > threshold && Math.Abs(x) <= 4.0)
            {
                c = new double[]{0, 
	                              5.64188496988670e-01, 8.88314979438838e+00,  
		                          6.61191906371416e+01, 2.98635138197400e+02, 
	                              8.81952221241769e+02, 1.71204761263407e+03, 
		                           2.05107837782607e+03, 1.23033935479800e+03,
	                              2.15311535474404e-08};
          
                d = new double[]{0,
	                              1.57449261107098e+01, 1.17693950891312e+02, 
		                         5.37181101862010e+02, 1.62138957456669e+03, 
	                              3.29079923573346e+03, 4.36261909014325e+03, 
	                              3.43936767414372e+03, 1.23033935480375e+03};
         
	            y=Math.Abs(x);
                xnum=c[9]*y;
                xden=y;
	            for (i=1;i<=7;i++)
	            {
                    xnum=(xnum+c[i])*y;
                    xden=(xden+d[i])*y;
	            }
	            erfcoreRes = (xnum+c[8])/(xden+d[8]);
	            if (jint!=2)
	            {
                  xsq=(int)(y*16)/16;
                  delxh=(y-xsq)*(y+xsq);
                  erfcoreRes = Math.Exp(-xsq*xsq)*Math.Exp(-delxh)*erfcoreRes;
	            }
            }
            // Beyond 4 the ratio is in 1/y squared, and that ratio is subtracted from 1/sqrt(pi)
            // and divided by y.
            if (Math.Abs(x)>4.0)
   
            {
                double[] g = new double[]{ 0, 
		                       3.05326634961232e-01, 3.60344899949804e-01, 
		                       1.25781726111229e-01, 1.60837851487423e-02, 
		                       6.58749161529838e-04, 1.63153871373021e-02, 
		                       2.56852019228982e+00, 1.87295284992346e+00, 
		                       5.27905102951428e-01, 6.05183413124413e-02, 
		                       2.33520497626869e-03};
                y=Math.Abs(x);
                xsq=1/(y*y);
                xnum=g[6]*xsq;
                xden=xsq;
                for (i=1;i<=4;i++)
	            {
                    xnum=(xnum+g[i])*xsq;
                    xden=(xden+g[i+6])*xsq;
	            }
	            erfcoreRes = xsq*(xnum+g[5])/(xden+g[11]);
	            erfcoreRes = (1/Math.Sqrt(Math.PI) - erfcoreRes)/y;

                    if (jint!=2)
                    {
                      xsq=(int)(y*16)/16;
	                  delxh=(y-xsq)*(y+xsq);
	                  erfcoreRes = Math.Exp(-xsq*xsq)*Math.Exp(-delxh)*erfcoreRes;
                      erfcoreRes = 0;
                    }
  

            }
              // The wider ranges used |x|, and this switch restores the sign or complement. Inputs
              // inside the threshold are left as they are because the first block already handled
              // them.
              switch(jint)
              {
                  case  0:
                         // For jint 0, x above the threshold becomes one minus the value, and x
                         // below minus the threshold becomes the negative of that.
                         if (x>threshold)
                         {
                             erfcoreRes = 0.5-erfcoreRes+0.5;
                         }
                         if (x<-threshold)
                         {
                             erfcoreRes = -0.5+erfcoreRes-0.5;
                         }
                          break;
                  case  1:
                         // jint 1 reflects negative inputs as 2 minus the value.
                         if (x<-threshold)
                         {
                             erfcoreRes = 2-erfcoreRes;
                         }
                          break;
                  case  2:
                         // jint 2 reflects negative inputs as twice an exponential term minus the
                         // value.
                         if (x<-threshold)
                         {
                             xsq=(int)(x*16)/16;
                             delxh=(x-xsq)*(x+xsq);
                             y=Math.Exp(xsq*xsq)*Math.Exp(delxh);
                             erfcoreRes = y+y-erfcoreRes;
                         }
                  break;
             }

            return erfcoreRes;
        }
        /// <summary>
        /// 计算标准正态分布的密度函数
        /// </summary>
        /// <param name="x">自变量参数</param>
        private double f(double x)
        {
            // This matches normpdf with mean 0 and sigma 1, and normcdf integrates it. For
            // example, f(0) = 1/sqrt(2π) ≈ 0.3989.
            double result = Math.Exp(-x * x / 2) / Math.Sqrt(2 * Math.PI);
            return result;
        }
        /// <summary>
        /// 得到标准正态分布函数
        /// </summary>
        /// <param name="baisc">基础参数</param>
        /// <returns>标准正态分布函数值</returns>
        public double normcdf(double baisc)
        {
            // The integral of the density is summed leftward in width-doubling intervals: first
            // [x-2, x], then 4 more, and so on. It stops when a segment lying below zero
            // contributes less than 1e-14.
            int _s = 2;//n代表次数;
            // A running sum of segment integrals. The argument baisc is reused as the moving right
            // end.
            double tempresult = 0;

            while (true)
            {
                GC.Collect();//释放掉自动回收
                // The segments join end to end because baisc moves to _down afterwards. With
                // baisc=0 they are [-2,0], then [-6,-2], then [-14,-6].
                double _down = baisc - _s;
                int k = 1;
                int m = 1;
                int n = 1;
                int p = 1;
                double _epsilon = 1e-14;
                double T, s;
                double h = baisc - _down;
                double d = (f(_down) + f(baisc)) / 2;
                s = h * d;
                // This is the Romberg table, indexed from 1. Row n+1, column 1 holds the trapezoid
                // sum with 2^n subintervals, and the later columns extrapolate it.
                List<double[]> T_list = new List<double[]>();
                for (int x = 0; x < 5000; x++)
                    T_list.Add(new double[5000]);
                T_list[1][1] = s;
                while (true)
                {
                    GC.Collect();//释放掉自动回收
                    // m new midpoints are added per halving. More than 5000 of them, first reached
                    // at the fourteenth halving, throws.
                    m = (int)Math.Pow(2, n - 1);
                    if (m > 5000)
                        throw new Exception("要求精度过大！");
                    // Halving h and s and then adding h times the new midpoint values gives the
                    // refined trapezoid sum without recomputing old points.
                    h = h / 2;
                    s = s / 2;
                    for (int x = 1; x <= m; x++)
                        s += h * f(_down + (2 * x - 1) * h);
                    T_list[n + 1][1] = s;
                    k = 2 * m;
                    p = 1;
                    // Each pass fills one more extrapolated column with weight 4^p, covering
                    // columns 2 to n+1 of row n+1. The loop ends with p one past the last filled
                    // column, so T_list[p][p] is the newest diagonal entry.
                    while (k > 1)
                    {
                        T_list[n + 1][p + 1] = (Math.Pow(4, p) * T_list[n + 1][p] - T_list[n][p]) / (Math.Pow(4, p) - 1);
                        k = k / 2;
                        p++;
                    }
                    // Refinement stops when successive diagonal entries differ by less than 1e-14.
                    if (Math.Abs(T_list[p][p] - T_list[p - 1][p - 1]) < _epsilon)
                        break;
                    n++;
                }
                s = T_list[p][p];
                tempresult += s;
                // Requiring _down below zero keeps the loop going while a segment still touches
                // the origin or lies to its right.
                if (Math.Abs(s) < _epsilon && _down < 0)
                    break;
                baisc = _down;
                _s = 2 * _s;
            }


            return tempresult;


        }
        /// <summary>
        /// 通过概率返回正态分布横坐标值
        /// </summary>
        /// <param name="probability">目标值（概率）</param>
        /// <param name="mean">偏移</param>
        /// <param name="sigma">y轴拉伸系数</param>
        /// <returns>横坐标</returns>
        public double normInv(double probability, double mean, double sigma)
        {
            // The tail and central approximations meet at this split, and the upper tail begins
            // symmetrically at 1-0.02425.
            double xLow = 0.02425;
            double xHigh = 1 - xLow;
            double q, r, nVal = 0;
            // Clamping keeps Math.Log off zero; the smallest positive double yields a very large q
            // in the lower tail.
            if (probability <= 0) probability = double.Epsilon;
            if (probability >= 1) probability = 1;
            if (probability < xLow)
            {
                // The lower tail is a rational function of q = sqrt(-2 ln p).
                q = Math.Sqrt(-2 * Math.Log(probability));
                nVal = ((((((-0.007784894002430293 * q + -0.3223964580411365) * q + -2.400758277161838) * q + -2.549732539343734) * q + 4.374664141464968) * q + 2.938163982698783) / ((((0.007784695709041462 * q + 0.3224671290700398) * q + 2.445134137142996) * q + 3.754408661907416) * q + 1));
            }
            else
            {
                if (probability <= xHigh)
                {
                    // The central region is q times a ratio in r = q squared. For example, p=0.5
                    // gives q=0 and nVal=0, so the result is mean.
                    q = probability - 0.5;
                    r = q * q;
                    nVal = (((((-39.69683028665376 * r + 220.9460984245205) * r + -275.9285104469687) * r + 138.357751867269) * r + -30.66479806614716) * r + 2.506628277459239) * q / (((((-54.47609879822406 * r + 161.5858368580409) * r + -155.6989798598866) * r + 66.80131188771972) * r + -13.28068155288572) * r + 1);
                }
                else
                {
                    if (probability < 1)
                    {
                        // The upper tail mirrors the lower tail using 1-p, with the sign flipped.
                        q = Math.Sqrt(-2 * Math.Log(1 - probability));
                        nVal = -(((((-0.007784894002430293 * q + -0.3223964580411365) * q + -2.400758277161838) * q + -2.549732539343734) * q + 4.374664141464968) * q + 2.938163982698783) / ((((0.007784695709041462 * q + 0.3224671290700398) * q + 2.445134137142996) * q + 3.754408661907416) * q + 1);
                    }
                }
            }
            // Converts the standard quantile to the requested mean and spread.
            return nVal * sigma + mean;
        }
        /// <summary>
        /// 正态分布函数
        /// </summary>
        /// <param name="param">参数参数（double[1]「X」; double[2]「μ」; double[3]「σ」）</param>
        public double normpdf(object[] param)
        {
            if (param.Length < 1)
                throw new Exception("stats:normpdf:TooFewInputs ,Input argument X is undefined.");

            double x = Convert.ToDouble(param[0]);
            double u;
            if (param.Length < 2)
                u = 0;
            else
                u = Convert.ToDouble(param[1]);


            double delt;
            if (param.Length < 3)
                delt = 1;
            else
                delt = Convert.ToDouble(param[2]);

            // sigma scales both the standardized distance and the divisor, so sigma 2 halves the
            // peak height.
            double result = Math.Exp(-0.5 * Math.Pow((x - u) / delt, 2)) / (Math.Sqrt(2 * Math.PI)*delt);
            return result;
        }
    }
}//------End
