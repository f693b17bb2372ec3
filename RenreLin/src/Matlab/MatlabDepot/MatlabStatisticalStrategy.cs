/*
 * Declares the Direction and MatrixOperator enums and IAlgorithm, whose Run takes an object array
 * and returns its results in a Hashtable.
 */
using RenreLin.Matlab.Algorithm.Entity;
using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 移动计算
    /// </summary>
    public enum Direction
    {
        LeftTop = 1,
        LeftBottom = 2,

        RightTop = 3,
        RightBottom = 4
    }
    /// <summary>
    /// 矩阵运算符
    /// </summary>
    public enum MatrixOperator
    {
        Add = 1,
        /// <summary>
        /// Counts on from Add, so Sub through Pow take the values 2 to 5.
        /// </summary>
        Sub,
        Mul,
        Div,
        Pow
    }

    /// <summary>
    /// 算法
    /// </summary>
    public interface IAlgorithm
    {
        Hashtable Run(object[] param);
    }
}   
