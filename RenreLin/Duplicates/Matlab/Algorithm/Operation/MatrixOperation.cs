/*
 * Matrix arithmetic on decimal values held as lists of rows: product, transpose,
 * matrix-times-vector and inverse. Mul builds each result row by scaling the right matrix's rows
 * with Mullist and summing them column-wise with Addlist. Inverse pairs the input with an identity
 * matrix from GetElementaryMatrix and runs Gauss-Jordan elimination in GetForOne, using MoveOrder
 * to rotate a row with a zero pivot out of the way. The input list is changed in place and is
 * reduced to the identity when inversion completes.
 */
using System;
using System.Collections.Generic;
using RenreLin.Matlab.Algorithm.Interface;

namespace RenreLin.Matlab.Algorithm.Operation
{
    public class MatrixOperation
    {
        /// <summary>
        /// 将列表(数组)相加
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        private List<decimal> Addlist(List<List<decimal>> matrix)
        {
            List<decimal> result = new List<decimal>();
            // The column count comes from the first list, so every list must be at least that
            // long; an empty outer list throws.
            for (int i = 0; i < matrix[0].Count; i++)
            {
                decimal temp = new decimal(0);
                for (int j = 0; j < matrix.Count; j++)
                {
                    temp = temp + matrix[j][i];
                }
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// 得到初等矩阵
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        private List<List<decimal>> GetElementaryMatrix(List<List<decimal>> matrix)
        {
            // Only the shape is read: row i of the result has as many entries as row i of matrix,
            // with 1 where j equals i.
            List<List<decimal>> result = new List<List<decimal>>();
            for (int i = 0; i < matrix.Count; i++)
            {
                result.Add(new List<decimal>());
                for (int j = 0; j < matrix[i].Count; j++)
                {
                    if (j == i)
                    {
                        result[i].Add(new decimal(1));
                    }
                    else
                    {
                        result[i].Add(new decimal(0));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 获得第一个位置为1的初等矩阵
        /// </summary>
        /// <param name="matrix"></param>
        /// <param name="elementaryMatrix"></param>
        /// <returns></returns>
        private List<List<decimal>> GetForOne(List<List<decimal>> matrix, List<List<decimal>> elementaryMatrix)
        {
            // Each pivot row is scaled so its diagonal becomes 1, then that column is cleared from
            // every other row. The same row operations applied to elementaryMatrix turn it into
            // the inverse. For example, [[2,0],[0,4]] has its rows scaled by 1/2 and 1/4, giving
            // [[0.5,0],[0,0.25]].
            MoveOrder(0, 0, matrix, elementaryMatrix);
            for (int i = 0; i < matrix[0].Count; i++)
            {
                // A zero pivot triggers a row rotation; if every remaining row is zero in this
                // column, the pivot stays zero and the decimal division below throws
                // DivideByZeroException.
                if (matrix[i][i] == new decimal(0))
                {
                    MoveOrder(i, i, matrix, elementaryMatrix);
                }

                decimal temp1 = new decimal(1) / matrix[i][i];
                for (int j = 0; j < matrix[i].Count; j++)
                {
                    matrix[i][j] = matrix[i][j] * temp1;
                    elementaryMatrix[i][j] = elementaryMatrix[i][j] * temp1;
                }
                // Rows above i are cleared too, so the left side ends fully reduced rather than
                // only triangular.
                for (int j = 0; j < matrix.Count; j++)
                {
                    if (j != i)
                    {
                        decimal temp2 = decimal.Negate(matrix[j][i]);
                        for (int k = 0; k < matrix[0].Count; k++)
                        {
                            matrix[j][k] = matrix[j][k] + temp2 * matrix[i][k];
                            elementaryMatrix[j][k] = elementaryMatrix[j][k] + temp2 * elementaryMatrix[i][k];
                        }
                    }
                }
            }
            return elementaryMatrix;
        }

        /// <summary>
        /// 求逆矩阵
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public List<List<decimal>> Inverse(List<List<decimal>> matrix)
        {
            List<List<decimal>> elementaryMatrix = GetElementaryMatrix(matrix);
            return GetForOne(matrix, elementaryMatrix);
        }

        /// <summary>
        /// 移动顺序(行(分子)  为0)
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <param name="matrix"></param>
        /// <param name="elementaryMatrix"></param>
        private void MoveOrder(int column, int row, List<List<decimal>> matrix, List<List<decimal>> elementaryMatrix)
        {
            // Removing the row and appending a copy shifts rows row..end up by one, and both
            // matrices move together so the row operations stay paired. attempts caps the
            // rotations at the number of rows from row down, so a column that is zero in all of
            // them ends the loop. For example, rows [0,1],[3,4] with row 0 become [3,4],[0,1].
            int attempts = matrix.Count - row;
            while (matrix[row][column] == new decimal(0) && attempts-- > 0)
            {
                decimal[] tempData1 = new decimal[matrix[row].Count];
                decimal[] tempData2 = new decimal[elementaryMatrix[row].Count];

                matrix[row].CopyTo(tempData1);
                elementaryMatrix[row].CopyTo(tempData2);

                matrix.RemoveAt(row);
                elementaryMatrix.RemoveAt(row);
                List<decimal> tempList1 = new List<decimal>();
                tempList1.AddRange(tempData1);

                List<decimal> tempList2 = new List<decimal>();
                tempList2.AddRange(tempData2);

                matrix.Add(tempList1);
                elementaryMatrix.Add(tempList2);
            }
        }

        /// <summary>
        /// 矩阵乘法(若矩阵1为 m*n 则乘以(右乘)矩阵列数必须为  n*k  (M2的行数))
        /// </summary>
        /// <param name="matrixLeft">正常矩阵 m*n</param>
        /// <param name="matrixRight">若矩阵1为*n 则乘以(右乘)矩阵列数 n*k</param>
        /// <returns></returns>
        public List<List<decimal>> Mul(List<List<decimal>> matrixLeft, List<List<decimal>> matrixRight)
        {
            List<List<decimal>> result = new List<List<decimal>>();//最终的乘积矩阵
            // Example: left row [1,2] with right [[3,4],[5,6]] gives 1·[3,4] + 2·[5,6] = [13,16].
            // Each left row may be no longer than the right matrix's row count.
            foreach (List<decimal> matrix1 in matrixLeft)
            {
                List<List<decimal>> tempResult = new List<List<decimal>>();
                for (int i = 0; i < matrix1.Count; i++)
                {
                    tempResult.Add(Mullist(i, matrix1[i], matrixRight));
                }
                List<decimal> temp = new List<decimal>();
                temp = Addlist(tempResult);
                result.Add(temp);
            }
            return result;
        }

        /// <summary>
        /// 列表内数据相乘
        /// </summary>
        /// <param name="index">列表所在矩阵的列位置(左乘)</param>
        /// <param name="data"></param>
        /// <param name="matrix"></param>
        /// <returns></returns>
        private List<decimal> Mullist(int index, decimal data, List<List<decimal>> matrix)
        {
            List<decimal> result = new List<decimal>();
            for (int i = 0; i < matrix[index].Count; i++)
            {
                result.Add(matrix[index][i] * data);
            }
            return result;
        }

        /// <summary>
        /// 矩阵转置
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public List<List<decimal>> Transpose(List<List<decimal>> matrix)
        {
            int i;
            List<List<decimal>> result = new List<List<decimal>>();
            // The result gets one row per entry of matrix[0], so every row is read up to the first
            // row's length; an empty outer list throws.
            for (i = 0; i < matrix[0].Count; i++)
            {
                result.Add(new List<decimal>());
            }

            for (i = 0; i < result.Count; i++)
            {
                for (int j = 0; j < matrix.Count; j++)
                {
                    result[i].Add(matrix[j][i]);
                }
            }

            return result;
        }

        /// <summary>
        /// 矩阵右乘一维矩阵   矩阵列数同一维矩阵列数相同  才可做此操作
        /// </summary>
        /// <param name="matrix"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<decimal> MulMix(List<List<decimal>> matrix, List<decimal> list)
        {
            // Each entry is the dot product of one row with list, so list needs at least as many
            // items as the longest row. For example, [[1,2],[3,4]] times [5,6] gives [17,39].
            List<decimal> result = new List<decimal>();
            int i = 0;
            foreach (List<decimal> row in matrix)
            {
                result.Add(new decimal(0));
                int j = 0;
                foreach (decimal data in row)
                {
                    result[i] = result[i] + data * list[j++];
                }
                i++;
            }
            return result;
        }
    }
}
