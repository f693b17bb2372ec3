/*
 * Builds products of a matrix with its own transpose, and a vector of ones, with no shared state.
 */
namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 矢量操作
    /// </summary>
    public class VectorOperations
    {
        /// <summary>
        /// 基矩阵自乘
        /// </summary>
        /// <param name="basic">原始数据</param>
        /// <param name="direct">true为自乘列数</param>
        /// <returns>转置后元素</returns>
        public static double[,] VectorSelfMul(double[,] basic, bool direct)
        {
            // direct true gives basic times its transpose (rows x rows), false the transpose times
            // basic (columns x columns); for [[1, 2], [3, 4]], cell [0, 1] is 1*3 + 2*4 = 11 when
            // true and 1*2 + 3*4 = 14 when false.
            int jishu = direct ? basic.GetLength(0) : basic.GetLength(1);
            double[,] result = new double[jishu, jishu];
            for (int i = 0; i < jishu; i++)
            {
                for (int j = 0; j < jishu; j++)
                {
                    double stmp = 0;
                    for (int k = 0; k < (direct ? basic.GetLength(1) : basic.GetLength(0)); k++)
                    {
                        if (direct)
                        {
                            stmp += basic[i, k] * basic[j, k];
                        }
                        else
                        {
                            stmp += basic[k, i] * basic[k, j];
                        }
                    }
                    result[i, j] = stmp;
                }
            }
            return result;
        }
        /// <summary>
        /// 全一序列
        /// </summary>
        /// <param name="N">数据长度</param>
        /// <returns>全一序列</returns>
        public static double[] ones(int N)
        {
            // N = 0 gives an empty array.
            double[] result = new double[N];
            for (int i = 0; i < N; i++)
            {
                result[i] = 1;
            }
            return result;
        }
    }
}
