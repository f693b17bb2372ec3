/*
 * Finds an input value whose formula result, from a caller-supplied delegate, comes within a
 * precision of a target value, starting from two points. While the two residuals have opposite
 * signs, the next guess is their midpoint. While the residuals share a sign, the guess steps a
 * fixed basic step outward past the point with the smaller residual. Run evaluates each guess,
 * IsReplaceVarOne picks which kept point the guess replaces, and DichotomyCalCurVar produces the
 * next guess, until the precision is met or the evaluation budget runs out.
 */
using System;

namespace RenreLin.Matlab.MatlabDepot
{

    /// <summary>
    /// 二分迭代法
    /// </summary>
    public sealed class DichotomyIteration
    {

        /// <summary>
        /// The class holds only static members, so the private constructor prevents instances.
        /// </summary>
        private DichotomyIteration()
        {
        }

        /// <summary>
        /// 计算变量
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="pd1"></param>
        /// <param name="dif1"></param>
        /// <param name="p2"></param>
        /// <param name="pd2"></param>
        /// <param name="dif2"></param>
        /// <param name="basicStep"></param>
        /// <returns></returns>
        private static double DichotomyCalCurVar(double p1, double pd1, double dif1, double p2, double pd2, double dif2, double basicStep)
        {
            double newP;
            // The sign of the residual product picks the case: negative means the target lies
            // between the points, positive means both miss on the same side, and zero means one
            // hits exactly.
            double temp = dif1 * dif2;

            if (temp < 0)
            { 
               // Bracketed case, so bisect: p1 = 1 with dif1 = 2 and p2 = 3 with dif2 = -1 gives
               // 2.
               newP = (p1 + p2) / 2;
            }
            else if (temp > 0)
            { 
               // Same-sign case: step basicStep beyond the point with the smaller residual, away
               // from the other point. With p1 = 1, dif1 = 2, p2 = 3, dif2 = 5 and basicStep =
               // 0.5, |5| > |2|, so the guess is 1 - 0.5 = 0.5.
               if (p2 > p1)
              {
                  if (Math.Abs(dif2) > Math.Abs(dif1))
                { 
                  newP = p1 - basicStep;
                 }
                else
              { 
                  newP = p2 + basicStep;
                 }
               }
                else if (p2 < p1)
              { 
                  // Mirror of the branch above with p2 left of p1, so the outward step changes
                  // direction.
                  if (Math.Abs(dif2) > Math.Abs(dif1))
              { 
                  newP = p1 + basicStep;
                 }
                 else
               { 
                    newP = p2 - basicStep;
                 }
               }
                else
            { 
                    // Equal points give no direction to step in, so the call throws instead of
                    // returning a guess.
                    throw new ArgumentOutOfRangeException("传入的p1和p2两个变量是一样的，没有计算意义");
              }
           }
            else if (dif1 == 0)
              { 
                // Zero product: return the point whose residual is exactly zero, checking p1
                // first.
                newP = p1;
             }
            else
             { 
               newP = p2;
              }

            return newP;
        }



        /// <summary>
        /// 判断是否是替换第一个变量
        /// </summary>
        /// <param name="difCur"></param>
        /// <param name="dif1"></param>
        /// <param name="dif2"></param>
        /// <returns></returns>
        private static bool IsReplaceVarOne(double difCur, double dif1, double dif2)
        {
            bool bReplaceVarOne = false;

            double temp = dif1 * dif2;
            if (temp < 0)
            {
               // Replacing p1 only when the new residual shares dif1's sign keeps the pair's signs
               // opposite, so the target stays bracketed.
               if (dif1 * difCur > 0)
                { 
                   bReplaceVarOne = true;
                }
          }
           else if (temp > 0)
            { 
               // Drops the point with the larger residual; p1 is replaced only when p2 is strictly
               // closer, so ties replace p2.
               if (Math.Abs(dif2) < Math.Abs(dif1))
           { 
                 bReplaceVarOne = true;
                }
           }
          else if (dif1 == 0)
           { 
                // When only dif2 is zero, the default false means p2 is replaced instead.
                bReplaceVarOne = true;
             }

             return bReplaceVarOne;
        }

        /// <summary>
        /// 执行方法
        /// </summary>
        /// <param name="targetValue">目标值</param>
        /// <param name="startV1">起始参数1</param>
        /// <param name="startV2">起始参数2</param>
        /// <param name="basicStep">基本步长</param>
        /// <param name="calPrecision">计算精度</param>
        /// <param name="calMethod">计算函数</param>
        /// <returns></returns>
        public static double Run(double targetValue, double startV1, double startV2, double basicStep, double calPrecision, CalculateFormula calMethod)
        {
            // Counts formula evaluations; the two start points and the first guess make three
            // before the loop.
            int times = 3;

            double p1 = startV1;
            double pd1 = calMethod(p1);
            double dif1 = targetValue - pd1;

            if (Math.Abs(dif1) <= calPrecision)
            {
                return p1;
            }

            double p2 = startV2;
            double pd2 = calMethod(p2);
            double dif2 = targetValue - pd2;

            if (Math.Abs(dif2) <= calPrecision)
            {
                return p2;
            }

            // DichotomyCalCurVar throws here if startV1 equals startV2 and both residuals share a
            // sign.
            double curP = DichotomyCalCurVar(p1, pd1, dif1, p2, pd2, dif2, basicStep);
            double curV = calMethod(curP);
            double temp = targetValue - curV;

            if (Math.Abs(temp) <= calPrecision)
            {
                return curP;
            }

            do
            { 
             if (IsReplaceVarOne(temp, dif1, dif2))
              {
                p1 = curP;
                pd1 = curV;
                dif1 = temp;
               }
            else
             {
                p2 = curP;
                pd2 = curV;
                dif2 = temp;
               }

               curP = DichotomyCalCurVar(p1, pd1, dif1, p2, pd2, dif2, basicStep);
               curV = calMethod(curP);

               temp = targetValue - curV;

               // The loop stops once times reaches 50, so at most 47 iterations follow the first
               // guess.
               times = times + 1;
            }
            while (Math.Abs(temp) > calPrecision && times < 50);

            // The last guess is returned even when it is still outside the precision, so callers
            // cannot tell convergence from an exhausted budget.
            return curP;
        }

        /// <summary>
        /// 计算函数代理
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        public delegate double CalculateFormula(double var);
    }
}
