/*
 * Static, stateless helpers in MATLAB style over double[,] arrays indexed [row, column]:
 * element-wise and scalar arithmetic, broadcasting of one-row operands, builders for constant,
 * identity and tiled matrices, reshaping between vectors and matrices, flips, triangular masks,
 * running sums, and a symmetric eigen decomposition. Each public method allocates its result and
 * leaves its arguments unchanged; methods that start from Clone use it only to get the shape and
 * then write every cell. The eigen path runs GetEigenvalue, which copies the input, then
 * MakeSymTri, which reduces that copy to tridiagonal form in place, then ComputeEvSymTri, which
 * diagonalizes it and sorts the result.
 */
using System;
using System.Collections.Generic;

using System.Collections;

namespace RenreLin.Matlab.MatlabDepot
{
    /// <summary>
    /// 矩阵操作类
    /// </summary>
    public class MatrixOperations
    {
        /// <summary>
        /// 矩阵操作—校验
        /// </summary>
        /// <param name="basic">操作数1</param>
        /// <param name="sub">操作数2</param>
        /// <returns>是否能够运算</returns>
        static bool CheckMatrixPositive(double[,] basic, double[,] sub)
        {
            // True only when both the row and the column counts match; PointOperate uses this to
            // decide whether broadcasting must be considered.
            if ((basic.GetLength(0) != sub.GetLength(0)) || (basic.GetLength(1) != sub.GetLength(1)))
            {
                return false;
            }
            return true;
        }


        static bool CheckMatrixInverse(double[,] basic, double[,] sub)
        {
            // True when sub has the transposed shape of basic, for example a 2x3 with a 3x2.
            if ((basic.GetLength(0) != sub.GetLength(1)) || (basic.GetLength(1) != sub.GetLength(0)))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 矩阵操作---单个矩阵操作
        /// </summary>
        /// <param name="x">x操作数1</param>
        /// <param name="y">y操作数2</param>
        /// <param name="operate">操作符</param>
        /// <returns>运算的结果</returns>
        private static double? Operate(double x, double y, MatrixOperator operate)
        {
            // Any operator value outside these five cases falls through to null, which
            // PointOperate turns into an exception.
            switch (operate)
            {
                case MatrixOperator.Add:
                    return x + y;
                case MatrixOperator.Sub:
                    return x - y;
                case MatrixOperator.Mul:
                    return x * y;
                case MatrixOperator.Div:
                    return x / y;
                case MatrixOperator.Pow:
                    return Math.Pow(x, y);
            }
            return null;
        }



        /// <summary>
        /// 点运算--矩阵(对应相乘，相除之类)
        /// 查看matlab 中点运算
        /// </summary>
        /// <param name="basic">操作数据一</param>
        /// <param name="aff">操作数据二</param>
        /// <param name="operate">操作符</param>
        /// <returns>返回数据</returns>
        public static double[,] PointOperate(double[,] basic, double[,] aff, MatrixOperator operate)
        {
            // Unequal shapes are still accepted when either operand has exactly one row; that row
            // is then reused for every row of the other operand. Column counts are not compared,
            // so the one-row operand must be at least as wide as the result or indexing throws.
            if (CheckMatrixPositive(basic, aff) == false)
            {
                if ((basic.GetLength(0) != 1) && (aff.GetLength(0) != 1))
                {
                    return null;
                }
            }
            int length;
            int width;
            double[,] result;
            length = basic.GetLength(0);
            width = basic.GetLength(1);
            result = basic.Clone() as double[,];
            // When basic is the one-row operand, the result takes aff's shape instead; for example
            // basic [1, 2, 3] and a 2x3 aff with Add give a 2x3 result whose row i is [1, 2, 3]
            // plus aff's row i.
            if (basic.GetLength(0) == 1)
            {
                length = aff.GetLength(0);
                width = aff.GetLength(1);
                result = aff.Clone() as double[,];
            }
            for (int i = 0; i < length; i++)
            {
                double x = 0;
                double y = 0;
                for (int j = 0; j < width; j++)
                {
                    if (aff.GetLength(0) == 1)
                    {
                        x = aff[0, j];
                    }
                    else
                    {
                        x = aff[i, j];
                    }
                    if (basic.GetLength(0) == 1)
                    {
                        y = basic[0, j];
                    }
                    else
                    {
                        y = basic[i, j];
                    }
                    // The argument order keeps basic on the left, so Sub and Div compute basic
                    // minus or over aff, and Pow raises basic to aff.
                    double? r = Operate(y, x, operate);
                    if (!r.HasValue)
                    {
                        throw new Exception("数据有误！");
                    }
                    result[i, j] = r.Value;
                }
            }
            return result;
        }        
        /// <summary>
        /// 水平向量向垂直向量的转换
        /// </summary>
        /// <param name="a">水平向量</param>
        /// <param name="b">垂直向量</param>
        /// <returns>矩阵向量值</returns>
        public static double[,] VectorToMatrix(double[] a, double[] b)
        {
            // Outer product: rows follow b and columns follow a, with result[i, j] = b[i] * a[j];
            // a = [1, 2] and b = [3, 4, 5] give a 3x2 matrix whose first row is [3, 6].
            double[,] result = new double[b.Length, a.Length];
            for (int i = 0; i < b.Length; i++)
            {
                for (int j = 0; j < a.Length; j++)
                {
                    result[i, j] = a[j] * b[i];
                }
            }
            return result;
        }
        /// <summary>
        /// 转化为矩阵
        /// </summary>
        /// <param name="bacis">数据</param>
        /// <param name="isHorizontal">是否为水平方向</param>
        /// <returns>矩阵值</returns>
        public static double[,] VectorToMatrix(double?[] bacis, bool isHorizontal)
        {
            double[,] result;
            if (isHorizontal)
            {
                // A horizontal vector becomes one row of bacis.Length columns, otherwise one
                // column of bacis.Length rows.
                result = new double[1, bacis.Length];
            }
            else
            {
                result = new double[bacis.Length, 1];
            }
            for (int i = 0; i < bacis.Length; i++)
            {
                if (isHorizontal)
                {
                    // Null entries become 0 so the result fits a non-nullable matrix.
                    result[0, i] = bacis[i] == null ? 0 : Convert.ToDouble(bacis[i]);
                }
                else
                {
                    result[i, 0] = bacis[i] == null ? 0 : Convert.ToDouble(bacis[i]);
                }
            }
            return result;
        }
        /// <summary>
        /// 向量转化为矩阵
        /// </summary>
        /// <param name="bacis">数据源</param>
        /// <param name="isHorizontal">是否为水平方向</param>
        /// <returns>矩阵形式的数据</returns>
        public static double[,] VectorToMatrix(double[] bacis, bool isHorizontal)
        {
            double[,] result;
            if (isHorizontal)
            {
                // Same shapes as the nullable overload, with the values copied directly.
                result = new double[1, bacis.Length];
            }
            else
            {
                result = new double[bacis.Length, 1];
            }
            for (int i = 0; i < bacis.Length; i++)
            {
                if (isHorizontal)
                {
                    result[0, i] = bacis[i] ;
                }
                else
                {
                    result[i, 0] = bacis[i];
                }
            }
            return result;
        }
        /// <summary>
        /// 单位矩阵
        /// 应该是从 y=0或者 x=0的点为起始点,达到y=0或x=0的点为终止点
        /// 然后这些点的所在的连续线上的点取1
        /// </summary>
        /// <param name="z">矩阵长度</param>
        /// <returns>单位矩阵</returns>
        public static double[,] Eye(int z)
        {
            // New double arrays start at 0, so only the diagonal needs setting; z = 0 yields an
            // empty matrix.
            double[,] temp = new double[z, z];
            for (int i = 0; i < z; i++)
            {
                temp[i, i] = 1;
            }
            return temp;
        }
        /// <summary>
        /// 生成指定单位长度的数据
        /// </summary>
        /// <param name="x">长度</param>
        /// <param name="y">宽度</param>
        /// <param name="value">值</param>
        public static double?[,] CreateByValue(int x, int y, double? value)
        {
            // value may be null, which gives an all-null matrix.
            double?[,] result = new double?[x, y];
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    result[i,j] = value;
                }
            }
            return result;
        }
        /// <summary>
        /// 矩阵填充
        /// </summary>
        /// <param name="basic">长宽为准</param>
        /// <returns>矩阵值</returns>
        public static double[,] Zeros(double[,] basic)
        {
            int length = basic.GetLength(0);
            int width = basic.GetLength(1);
            // Clone only carries over the shape; every cell is then set to 0, so the caller's
            // matrix is not modified.
            double[,] result = basic.Clone() as double[,];
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    result[i, j] = 0;
                }

            }
            return result;
        }
        /// <summary>
        /// 零矩阵
        /// </summary>
        /// <param name="z">长度为宽度为指定数据</param>
        /// <returns>矩阵</returns>
        public static double[,] Zeros(int z)
        {
            // Relies on new arrays being zero-filled.
            return new double[z, z];
        }
        /// <summary>
        /// 零矩阵
        /// </summary>
        /// <param name="x">长度</param>
        /// <param name="y">宽度</param>
        /// <returns>值矩阵</returns>
        public static double[,] Zeros(int x, int y)
        {
            return new double[x, y];
        }


        /// <summary>
        /// 全一矩阵
        /// </summary>
        /// <param name="x">x长度</param>
        /// <param name="y">y长度</param>
        /// <returns>全一矩阵</returns>
        public static double[,] ones(int x, int y)
        {
            double[,] temp = new double[x, y];
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    temp[i, j] = 1;
                }

            }
            return temp;
        }
        /// <summary>
        /// 上下反转矩阵
        /// </summary>
        /// <param name="data">矩阵</param>
        /// <returns>新矩阵</returns>
        public static double[,] flipud(double[,] data)
        {
            int length = data.GetLength(0);
            int width = data.GetLength(1);
            double[,] result = data.Clone() as double[,];
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // Row i takes row length - 1 - i, so with 3 rows the new row 0 is old row 2
                    // and the middle row stays put. Reading from data rather than from result
                    // matters, since the partly overwritten copy would mirror the top half back
                    // onto itself.
                    result[i, j] = data[length - i - 1, j];
                }
            }
            return result;
        }
        /// <summary>
        /// 左右反转矩阵
        /// </summary>
        /// <param name="data">矩阵</param>
        /// <returns>新矩阵</returns>
        public static double[,] fliplr(double[,] data)
        {
            int length = data.GetLength(0);
            int width = data.GetLength(1);
            double[,] result = data.Clone() as double[,];
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // Column j takes column width - 1 - j, mirroring each row left to right; reads
                    // come from data for the same reason as in flipud.
                    result[i, j] = data[i, width - j - 1];
                }
            }
            return result;
        }

        /// <summary>
        /// 上下左右通一限制
        /// </summary>
        /// <param name="y">y坐标</param>
        /// <param name="x">x坐标</param>
        /// <param name="mixLenth">长度</param>
        /// <param name="data">值</param>
        /// <param name="dirction">限制条件</param>
        /// <returns>0或者value值</returns>
        static double dirct(int y, int x, int mixLenth, double data, Direction dirction)
        {
            // triu passes the row as y and the column as x. LeftTop keeps cells with column <=
            // row, LeftBottom keeps column >= row, RightTop keeps row + column >= mixLenth,
            // RightBottom keeps row + column <= mixLenth, and any other direction returns data
            // unchanged.
            switch (dirction)
            {
                case Direction.LeftTop:
                    if (x > y)
                    {
                        return 0;
                    }
                    break;
                case Direction.LeftBottom:
                    if (x < y)
                    {
                        return 0;
                    }
                    break;
                case Direction.RightTop:
                    // For a 3x3 matrix mixLenth is 2, so RightTop zeroes (0,0), (0,1) and (1,0)
                    // and keeps the anti-diagonal and everything below it.
                    if (mixLenth > x + y)
                    {
                        return 0;
                    }
                    break;
                case Direction.RightBottom:
                    if (mixLenth < x + y)
                    {
                        return 0;
                    }
                    break;
                default:
                    break;
            }
            return data;
        }

        /// <summary>
        /// 矩阵转化为数组
        /// </summary>
        /// <param name="data">矩阵</param>
        /// <returns>数组</returns>
        public static double[] TransMatrix(double[,] data)
        {
            if (data == null)
                return null;
            // data.Length counts every cell, so the flat array has rows times columns slots.
            double[] result = new double[data.Length];
            int length = data.GetLength(0);
            int width = data.GetLength(1);
            // Row-major order: k runs across each row before moving down, so [[1, 2], [3, 4]]
            // becomes [1, 2, 3, 4].
            for (int k = 0, i = 0; i < length; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    result[k] = data[i, j];
                    k++;
                }
            }
            return result;
        }

        /// <summary>
        /// 根据左右上下限制获取矩阵
        /// </summary>
        /// <param name="data">矩阵</param>
        /// <param name="dirction">方向</param>
        /// <returns>矩阵</returns>
        public static double[,] triu(double[,] data, Direction dirction)
        {
            int length = data.GetLength(0);
            int width = data.GetLength(1);
            double[,] result = data.Clone() as double[,];
            for (int i = 0; i < length; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // mixLenth is min(rows, columns) - 1, the index sum of the anti-diagonal of
                    // the leading square; for a 2x4 matrix it is 1. Masking happens in the clone,
                    // so the input stays intact.
                    result[i, j] = dirct(i, j, ((length > width) ? width : length) - 1, result[i, j], dirction);
                }
            }
            return result;
        }
        /// <summary>
        /// 矩阵与数的计算
        /// </summary>
        /// <param name="basic">矩阵</param>
        /// <param name="operate">符号</param>
        /// <param name="item">数</param>
        /// <returns>矩阵</returns>
        public static double[,] MatrixByDigit(double[,] basic, double item, MatrixOperator operate)
        {
            // Result cells start at 0, so an operator outside the five cases leaves the whole
            // result zero.
            double[,] result = new double[basic.GetLength(0), basic.GetLength(1)];
            for (int i = 0; i < basic.GetLength(0); i++)
            {
                for (int j = 0; j < basic.GetLength(1); j++)
                {
                    switch (operate)
                    {
                        case MatrixOperator.Add:
                            result[i, j] = basic[i, j] + item;
                            break;
                        case MatrixOperator.Sub:
                            result[i, j] = basic[i, j] - item;
                            break;
                        case MatrixOperator.Mul:
                            result[i, j] = basic[i, j] * item;
                            break;
                        case MatrixOperator.Div:
                            result[i, j] = basic[i, j] / item;
                            break;
                        case MatrixOperator.Pow:
                            result[i, j] = Math.Pow(basic[i, j], item);
                            break;
                        default:
                            break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 竖直运算矩阵
        /// </summary>
        /// <param name="basic">矩阵</param>
        /// <param name="Hori">是否按行向下累加</param>
        /// <returns>矩阵</returns>
        public static double[,] MatrixCumsum(double[,] basic, bool Hori)
        {
            double[,] result = new double[basic.GetLength(0), basic.GetLength(1)];
            // Hori true accumulates down each column, each row adding the running total above it;
            // false accumulates along each row from the left. For [[1, 2], [3, 4]] true gives [[1,
            // 2], [4, 6]] and false gives [[1, 3], [3, 7]].
            if (Hori)
            {
                // Rows go in increasing order, so row j - 1 is already filled when row j adds to
                // it.
                for (int j = 0; j < basic.GetLength(0); j++)
                {
                    for (int i = 0; i < basic.GetLength(1); i++)
                    {
                        if (j == 0)
                            result[j, i] = basic[j, i];
                        else
                            result[j, i] = basic[j, i] + result[j - 1, i];
                    }
                }
            }
            else
            {
                // Columns go in increasing order, so column i - 1 is already filled when column i
                // adds to it.
                for (int i = 0; i < basic.GetLength(1); i++)
                {
                    for (int j = 0; j < basic.GetLength(0); j++)
                    {
                        if (i == 0)
                            result[j, i] = basic[j, i];
                        else
                            result[j, i] = basic[j, i] + result[j, i - 1];
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 矩阵与矩阵的运算  矩阵符号
        /// </summary>
        /// <param name="basic">一</param>
        /// <param name="aff">二</param>
        /// <returns>矩阵</returns>
        public static double[,] MatrixOperate(double[,] basic, double[,] aff, MatrixOperator operate)
        {
            // The shape is basic's rows by aff's columns, and k runs over basic's columns, so aff
            // needs at least basic.GetLength(1) rows. Mul gives the ordinary matrix product; the
            // other operators combine the same pairs and sum them, so for basic [[1, 2]] and aff
            // [[3], [4]], Mul gives [[11]] while Add gives (1 + 3) + (2 + 4) = 10. Pow and any
            // other value leave 0.
            double[,] result = new double[basic.GetLength(0), aff.GetLength(1)];
            for (int i = 0; i < result.GetLength(0); i++)
            {
                for (int j = 0; j < result.GetLength(1); j++)
                {
                    result[i, j] = 0;
                    for (int k = 0; k < basic.GetLength(1); k++)
                    {
                        switch (operate)
                        {
                            case MatrixOperator.Add:
                                result[i, j] += (basic[i, k] + aff[k, j]);
                                break;
                            case MatrixOperator.Sub:
                                result[i, j] += (basic[i, k] - aff[k, j]);
                                break;
                            case MatrixOperator.Mul:
                                result[i, j] += (basic[i, k] * aff[k, j]);
                                break;
                            case MatrixOperator.Div:
                                result[i, j] += (basic[i, k] / aff[k, j]);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        ///  矩阵转置运算
        /// </summary>
        /// <param name="basic">矩阵</param>
        /// <returns>行列转化后的矩阵</returns>
        public static double[,] MatrixTrasport(double[,] basic)
        {
            // Cell [i, j] moves to [j, i], so an r x c matrix becomes c x r.
            double[,] result = new double[basic.GetLength(1), basic.GetLength(0)];
            for (int j = 0; j < basic.GetLength(1); j++)
            {
                for (int i = 0; i < basic.GetLength(0); i++)
                {
                    result[j, i] = basic[i, j];
                }
            }
            return result;
        }

        /// <summary>
        /// 矩阵翻倍
        /// </summary>
        /// <param name="maxtrix">矩阵</param>
        /// <param name="addRow">翻倍行数</param>
        /// <param name="addCol">翻倍列数</param>
        public static double[,] repmat(double[,] maxtrix, int addRow, int addCol)
        {
            int oringinRow = maxtrix.GetLength(0);//原有行
            int oringinCol = maxtrix.GetLength(1);//原列
            // The result holds addRow copies down by addCol copies across.
            double[,] result = new double[oringinRow * addRow, oringinCol * addCol];//新矩阵
            for (int i = 0; i < result.GetLength(0); i++)
            {
                for (int j = 0; j < result.GetLength(1); j++)
                {
                    // A 2x2 source with addRow 2 and addCol 3 gives 4x6, and result[3, 5] reads
                    // source [1, 1].
                    result[i, j] = maxtrix[i % oringinRow, j % oringinCol];//分别用对应的模来获取原有的对应的值
                }
            }
            return result;
        }
        /// <summary>
        /// 重复矩阵排列
        /// 针对用户对不可空类型进行计算，所以特意加上预算类型
        /// </summary>
        /// <param name="maxtrix">原来数据</param>
        /// <param name="addRow">行</param>
        /// <param name="addCol">列</param>
        /// <returns>返回被排列了的数据</returns>
        public static double?[,] repmat(double?[,] maxtrix, int addRow, int addCol)
        {
            int oringinRow = maxtrix.GetLength(0);//原有行
            int oringinCol = maxtrix.GetLength(1);//原列
            double?[,] result = new double?[oringinRow * addRow, oringinCol * addCol];//新矩阵
            for (int i = 0; i < result.GetLength(0); i++)
            {
                for (int j = 0; j < result.GetLength(1); j++)
                {
                    // Same tiling as the double overload; null cells are copied as null.
                    result[i, j] = maxtrix[i % oringinRow, j % oringinCol];//分别用对应的模来获取原有的对应的值
                }
            }
            return result;
        }

        //提取矩阵对角线元素
        /// <summary>
        /// 提取矩阵对角线元素
        /// </summary>
        /// <param name="maxtrix">矩阵</param>
        /// <returns>矩阵对角线数据</returns>
        public static double[] diag(double[,] maxtrix)
        {
            double[] result;
            List<double> list = new List<double>();
            // The loop is bounded by the column count and reads [i, i], so the matrix needs at
            // least as many rows as columns; a 3x2 matrix gives its two diagonal entries.
            for (int i = 0; i < maxtrix.GetLength(1); i++)
            {
                list.Add(maxtrix[i, i]);
            }
            result = list.ToArray();
            return result;
        }

        /// <summary>
        /// 求特征值
        /// </summary>
        /// <param name="OriginalMaxtrix">原矩阵</param>
        public static Hashtable GetEigenvalue(double[,] OriginalMaxtrix)
        {
            // MakeSymTri overwrites its matrix argument in place, so the caller's array is copied
            // first.
            double[,] MAXTRIX = new double[OriginalMaxtrix.GetLength(0), OriginalMaxtrix.GetLength(1)];//生成矩阵
            for (int i = 0; i < OriginalMaxtrix.GetLength(0); i++)
                for (int j = 0; j < OriginalMaxtrix.GetLength(1); j++)
                    MAXTRIX[i, j] = OriginalMaxtrix[i, j];
            // dblB receives the diagonal and finally the eigenvalues; dblC carries the
            // off-diagonal through both phases.
            double[] dblB = new double[MAXTRIX.GetLength(0)];
            double[] dblC = new double[MAXTRIX.GetLength(0)];
            double[,] oRmaxtrix = MakeSymTri(MAXTRIX, dblB, dblC);
            // Allows up to 60 sweeps per eigenvalue with relative tolerance 1e-8. The return value
            // is not read here; the results come through the in-place updates of dblB and
            // oRmaxtrix.
            ComputeEvSymTri(dblB, dblC, oRmaxtrix, 60, 0.00000001);
            // Eigenvalue holds the values in ascending order, and Eigenvectors holds the matrix
            // whose column k is paired with entry k of that array.
            return new Hashtable { { "Eigenvalue", dblB }, { "Eigenvectors", oRmaxtrix } };

        }
        /// <summary>
        /// 求特征值中间函数
        /// </summary>
        private static double[,] MakeSymTri(double[,] oRmaxtrix, double[] dblB, double[] dblC)
        {
            int nDimen, k, j, L, ll;
            double scale, H, g, f, hh;
            nDimen = oRmaxtrix.GetLength(0);//矩阵长度
            double[,] maxtrix = oRmaxtrix;
            // Both arrays must be supplied, otherwise null is returned and the matrix is left
            // untouched.
            if ((dblB != null) && (dblC != null))
            {
                // Works from the last row upward; input values are read only from the lower
                // triangle, so the matrix is treated as symmetric from its lower half, while the
                // upper triangle serves as scratch.
                for (L = nDimen - 1; L >= 1; L += -1)
                {
                    scale = 0.0;
                    if (L > 1)
                    {
                        // scale holds the squared norm of row L left of the diagonal; for L = 1 it
                        // stays 0 and the single entry maxtrix[1, 0] is taken directly as the
                        // off-diagonal value.
                        for (k = 0; k <= L - 1; k++)
                        {
                            scale += maxtrix[L, k] * maxtrix[L, k];
                        }
                    }
                    if (scale == 0.0)
                    {
                        dblC[L] = 0.0;
                        if (L == 1)
                        {
                            dblC[L] = maxtrix[L, L - 1];
                        }
                        dblB[L] = 0.0;
                    }
                    else
                    {
                        dblC[L] = Math.Sqrt(scale);
                        // The norm takes the sign opposite to maxtrix[L, L - 1], so subtracting it
                        // from the pivot adds magnitudes and avoids cancellation.
                        if (maxtrix[L, L - 1] > 0)
                        {
                            dblC[L] = -dblC[L];
                        }
                        // scale becomes the reflection's normalizer: squared norm minus pivot
                        // times signed norm, the divisor for the reflection below.
                        scale -= maxtrix[L, L - 1] * dblC[L];
                        maxtrix[L, L - 1] = maxtrix[L, L - 1] - dblC[L];
                        H = 0.0;
                        for (j = 0; j <= L - 1; j++)
                        {
                            // Column L above the diagonal stores the reflection vector divided by
                            // scale, which the accumulation phase reuses.
                            maxtrix[j, L] = maxtrix[L, j] / scale;
                            g = 0.0;
                            for (k = 0; k <= j; k++)
                                g = g + maxtrix[j, k] * maxtrix[L, k];
                            if ((j + 1) <= (L - 1))
                            {
                                for (k = j + 1; k <= L - 1; k++)
                                    g = g + maxtrix[k, j] * maxtrix[L, k];
                            }
                            // dblC[j] temporarily holds the product of the leading block and the
                            // reflection vector, divided by scale; it is replaced before the final
                            // shift.
                            dblC[j] = g / scale;
                            H = H + g * maxtrix[j, L];
                        }
                        // hh corrects that product so the rank-two update below applies the
                        // reflection to the leading L x L block.
                        hh = H / (scale + scale);
                        for (j = 0; j <= L - 1; j++)
                        {
                            H = maxtrix[L, j];
                            g = dblC[j] - hh * H;
                            dblC[j] = g;
                            for (k = 0; k <= j; k++)
                                maxtrix[j, k] = maxtrix[j, k] - H * dblC[k] - g * maxtrix[L, k];
                        }
                        // A nonzero dblB[L] marks that a reflection was applied at step L, which
                        // the accumulation loop tests.
                        dblB[L] = scale;
                    }
                }
                // Off-diagonal values were stored at the higher index of each pair; shifting left
                // makes dblC[i] couple rows i and i + 1, with the last entry 0.
                for (L = 0; L <= nDimen - 2; L++)
                    dblC[L] = dblC[L + 1];
                dblC[nDimen - 1] = 0.0;
                // Zeroing dblB[0] means row 0 never has a reflection to accumulate.
                dblB[0] = 0.0;
                for (L = 0; L <= nDimen - 1; L++)
                {
                    // Replays the stored reflections onto the identity built so far, turning
                    // maxtrix into the orthogonal matrix of the reduction.
                    if (((dblB[L]) != 0) && ((L - 1) >= 0))
                    {
                        for (j = 0; j <= L - 1; j++)
                        {
                            g = 0.0;
                            for (k = 0; k <= L - 1; k++)
                                g = g + maxtrix[L, k] * maxtrix[k, j];
                            for (k = 0; k <= L - 1; k++)
                                maxtrix[k, j] = maxtrix[k, j] - g * maxtrix[k, L];
                        }
                    }
                    // The tridiagonal diagonal is read out before row and column L are reset to
                    // the identity pattern.
                    dblB[L] = maxtrix[L, L];
                    maxtrix[L, L] = 1;
                    if ((L - 1) >= 0)
                    {
                        for (j = 0; j <= L - 1; j++)
                        {
                            maxtrix[L, j] = 0.0;
                            maxtrix[j, L] = 0.0;
                        }
                    }
                }
                return maxtrix;
            }
            return null;
        }
        /// <summary>
        /// 求特征向量
        /// </summary>
        private static double[,] ComputeEvSymTri(double[] dblB, double[] dblC, double[,] maxtrix, int nMaxIt, double eps)
        {
            int iLowIndex, iIndex, iStack, iUpIndex, iUp, iPos;
            double dblTemp, dblS, dblRatio, dblMin, dblMax, dblElem1, dblExp, dblR, dblC1, dblAry;
            int nDimError = maxtrix.GetLength(0);
            // Forcing the last off-diagonal to 0 makes the split search below stop at index n - 1
            // at the latest, since dblMin is never negative.
            dblC[nDimError - 1] = 0;
            dblMin = 0;
            dblS = 0;
            for (iIndex = 0; iIndex <= nDimError - 1; iIndex++)
            {
                iStack = 0;
                // dblMin is a running maximum of eps times the diagonal plus off-diagonal
                // magnitudes seen so far, the threshold below which a coupling counts as zero.
                dblTemp = eps * (Math.Abs(dblB[iIndex]) + Math.Abs(dblC[iIndex]));
                if (dblTemp > dblMin)
                    dblMin = dblTemp;
                iLowIndex = iIndex;
                // iLowIndex becomes the first row at or after iIndex whose coupling to the next
                // row is negligible, closing the block to iterate on.
                while ((iLowIndex <= nDimError - 1) && (Math.Abs(dblC[iLowIndex]) > dblMin))
                    iLowIndex++;
                // If dblC[iIndex] is already negligible, dblB[iIndex] only needs the accumulated
                // shift added back.
                if (iLowIndex != iIndex)
                {
                    do
                    {
                        // After nMaxIt sweeps without convergence on one eigenvalue, the
                        // computation stops with null and the arrays stay partly reduced.
                        if (iStack == nMaxIt)
                            return null;
                        iStack++;
                        dblElem1 = dblB[iIndex];
                        // The shift comes from the leading 2x2 block; dividing by 2 * dblC[iIndex]
                        // is sound because the sweep runs only while that entry exceeds dblMin.
                        // The sign test picks the larger denominator.
                        dblExp = (dblB[iIndex + 1] - dblElem1) / (2 * dblC[iIndex]);
                        dblR = Math.Sqrt(dblExp * dblExp + 1);
                        if (dblExp >= 0)
                            dblB[iIndex] = dblC[iIndex] / (dblExp + dblR);
                        else
                            dblB[iIndex] = dblC[iIndex] / (dblExp - dblR);
                        // dblTemp is the shift: it is subtracted from every later diagonal entry
                        // and added to dblS, which is restored once the eigenvalue settles.
                        dblTemp = dblElem1 - dblB[iIndex];
                        for (iUp = iIndex + 1; iUp <= nDimError - 1; iUp++)
                        {
                            dblB[iUp] = dblB[iUp] - dblTemp;
                        }
                        dblS = dblS + dblTemp;
                        dblExp = dblB[iLowIndex];
                        dblAry = 1;
                        dblC1 = 0;
                        // Rotations sweep from the bottom of the block up to iIndex; each branch
                        // divides by the larger magnitude so the ratio stays at most 1.
                        for (iUp = iLowIndex - 1; iUp >= iIndex; iUp += -1)
                        {
                            dblElem1 = dblAry * dblC[iUp];
                            dblTemp = dblAry * dblExp;
                            if (Math.Abs(dblExp) >= Math.Abs(dblC[iUp]))
                            {
                                dblAry = dblC[iUp] / dblExp;
                                dblR = Math.Sqrt(dblAry * dblAry + 1);
                                dblC[iUp + 1] = dblC1 * dblExp * dblR;
                                dblC1 = dblAry / dblR;
                                dblAry = 1 / dblR;
                            }
                            else
                            {
                                dblAry = dblExp / dblC[iUp];
                                dblR = Math.Sqrt(dblAry * dblAry + 1);
                                dblC[iUp + 1] = dblC1 * dblC[iUp] * dblR;
                                dblC1 = 1 / dblR;
                                dblAry = dblAry / dblR;
                            }
                            dblExp = dblAry * dblB[iUp] - dblC1 * dblElem1;
                            dblB[iUp + 1] = dblTemp + dblC1 * (dblAry * dblElem1 + dblC1 * dblB[iUp]);
                            // Each rotation is applied to columns iUp and iUp + 1 of maxtrix, so
                            // the columns accumulate the eigenvectors.
                            for (iPos = 0; iPos <= nDimError - 1; iPos++)
                            {
                                dblTemp = maxtrix[iPos, iUp + 1];
                                maxtrix[iPos, iUp + 1] = dblC1 * maxtrix[iPos, iUp] + dblAry * dblTemp;
                                maxtrix[iPos, iUp] = dblAry * maxtrix[iPos, iUp] - dblC1 * dblTemp;
                            }
                        }
                        // Refreshing the top coupling here is what the loop condition tests for
                        // convergence.
                        dblC[iIndex] = dblC1 * dblExp;
                        dblB[iIndex] = dblAry * dblExp;
                    } while (Math.Abs(dblC[iIndex]) > dblMin);
                }
                // dblS holds every shift applied so far, including those from earlier rows, since
                // each one also lowered this diagonal entry.
                dblB[iIndex] = dblB[iIndex] + dblS;
            }
            iUpIndex = nDimError - 1;
            // Selection sort into ascending order; eigenvector columns are swapped along with
            // their values so each pair stays matched.
            for (iIndex = 0; iIndex <= iUpIndex; iIndex++)
            {
                iLowIndex = iIndex;
                dblExp = dblB[iIndex];
                if ((iIndex + 1) <= iUpIndex)
                {
                    for (iUp = iIndex + 1; iUp <= iUpIndex; iUp++)
                    {
                        // Equal values do not skip, so among tied minima the last one is chosen.
                        if (dblB[iUp] > dblExp)
                            continue;
                        iLowIndex = iUp;
                        dblExp = dblB[iUp];
                    }
                }
                dblB[iLowIndex] = dblB[iIndex];
                dblB[iIndex] = dblExp;
                for (iPos = 0; iPos <= iUpIndex; iPos++)
                {
                    dblExp = maxtrix[iPos, iIndex];
                    maxtrix[iPos, iIndex] = maxtrix[iPos, iLowIndex];
                    maxtrix[iPos, iLowIndex] = dblExp;
                }
            }
            return maxtrix;
        }
    }
}
