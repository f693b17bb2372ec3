using System.Collections;
using System.Collections.Generic;
using RenreLin.Matlab.Algorithm.Entity;

namespace RenreLin.Matlab.Algorithm.Interface
{
    /// <summary>
    /// Simple one-variable least-squares regression of Y on X; yList and xList are paired by index.
    /// </summary>
    public interface ILinearRegression
    {
        /// <summary>
        /// 获取常数项β0
        /// β0=Avg(Y)-βAvg(X)
        /// </summary>
        /// <param name="yList">Y序列</param>
        /// <param name="xList">X序列</param>
        /// <returns></returns>
        double? GetIntercept(List<double> yList, List<double> xList);

        /// <summary>
        /// 获取常数项β1
        /// β1=ΣΣ[(X-Avg(X))(Y-Avg(Y))]/ΣΣ(X-Avg(X))^2
        /// </summary>
        /// <param name="yList">Y序列</param>
        /// <param name="xList">X序列</param>
        /// <returns></returns>
        double? GetSlope(List<double> yList, List<double> xList);

        /// <summary>
        ///预测Y的估计值
        /// </summary>
        /// <param name="x"></param>
        /// <param name="yList"></param>
        /// <param name="xList"></param>
        /// <returns></returns>
        double? Forcast(double x, List<double> yList, List<double> xList);
        /// <summary>
        /// 获取全部的回归指标
        /// </summary>
        /// <param name="yList"></param>
        /// <param name="xList"></param>
        /// <returns></returns>
        Hashtable GetAll(List<double> yList, List<double> xList);

        /// <summary>
        /// 回归获取特定的数值
        /// </summary>
        /// <param name="yList"></param>
        /// <param name="xList"></param>
        /// <param name="returnValue">ReturnValue 中的键名，如 ReturnValue.S</param>
        /// <returns></returns>
       double? GetSpecificData(List<double> yList, List<double> xList, string returnValue);
    }
}
