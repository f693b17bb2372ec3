/*
 * Matrix arithmetic on lists of decimal rows: multiplication, matrix-by-vector multiplication,
 * transposition and inversion. Mul builds each result row as a sum of right-hand rows scaled by
 * the left row's entries, using Mullist and Addlist. Inverse runs Gauss-Jordan elimination:
 * GetElementaryMatrix makes an identity of the input's shape, and GetForOne applies each row
 * scaling, subtraction and MoveOrder rotation to both matrices. The identity thereby turns into
 * the inverse while the input, changed in place, turns into the identity.
 */
using System;
using System.Collections.Generic;

namespace RenreLin.Matlab.Algorithm.Operation
{
    public class MatrixOperation
    {
        /// <summary>
        /// Sums rows column by column, with the column count taken from the first row, so every row
        /// needs at least that many entries. For example, [[3,4],[10,12]] gives [13,16].
        /// </summary>
        List<decimal> Addlist(List<List<decimal>> matrix)
        {
            List<decimal> add = new List<decimal>();
            for (int j = 0; j < matrix[0].Count; j++)
            {
                decimal data = 0;
                for (int i = 0; i < matrix.Count; i++)
                {
                    data += matrix[i][j];
                }
                add.Add(data);
            }
            return add;
        }
        /// <summary>
        /// 初等矩阵
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        private List<List<decimal>> GetElementaryMatrix(List<List<decimal>> matrix)
        {
            // Puts 1 where the column index equals the row index and 0 elsewhere, matching the
            // input's row and column counts, so it can receive the same row operations as the
            // input.
            List<List<decimal>> result = new List<List<decimal>>();
            for (int i = 0; i < matrix.Count; i++)
            {
                result.Add(new List<decimal>());
                for (int j = 0; j < matrix[i].Count; j++)
                {
                    if (j == i)
                    {
                        result[i].Add(1);
                    }
                    else
                    {
                        result[i].Add(0);
                    }
                }
            }
            return result;


        }
        /// <summary>
        /// 变换
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        private List<List<decimal>> GetForOne(List<List<decimal>> matrix, List<List<decimal>> elementaryMatrix)
        {
            // Because it reads matrix[i][i] for each column index, the matrix must be square.
            // Every row operation below is repeated on elementaryMatrix so the two stay in step.
            MoveOrder(0, 0, matrix, elementaryMatrix);
            for (int i = 0; i < matrix[0].Count; i++)
            {
                // A zero pivot is replaced by rotating the rows below it. If every candidate row
                // is zero in this column, the pivot stays zero and the division that follows
                // throws DivideByZeroException.
                if (matrix[i][i] == 0)
                {
                    MoveOrder(i, i, matrix, elementaryMatrix);
                }
                // Scales the pivot row so the pivot becomes 1. For example, [[2,0],[0,4]] yields
                // rows [1,0] and [0,1], while the identity rows become [0.5,0] and [0,0.25], the
                // inverse.
                decimal mul = 1 / matrix[i][i];
                for (int j = 0; j < matrix[i].Count; j++)
                {
                    matrix[i][j] = matrix[i][j] * mul;
                    elementaryMatrix[i][j] = elementaryMatrix[i][j] * mul;

                }
                for (int k = 0; k < matrix.Count; k++)
                {
                    if (k != i)
                    {
                        // Adding the negated column-i entry times the pivot row clears column i in
                        // every other row, above and below, which leaves an identity rather than a
                        // triangular form.
                        decimal sub = decimal.Negate(matrix[k][i]);
                        for (int m = 0; m < matrix[0].Count; m++)
                        {
                            matrix[k][m] = matrix[k][m] + sub * matrix[i][m];
                            elementaryMatrix[k][m] = elementaryMatrix[k][m] + sub * elementaryMatrix[i][m];
                        }

                    }
                }
            }
            return elementaryMatrix;
        }
        /// <summary>
        /// 计算逆矩阵
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public List<List<decimal>> Inverse(List<List<decimal>> matrix)
        {
            // The input list and its rows are modified in place and end up holding the reduced
            // matrix, so callers needing the original must pass a copy.
            List<List<decimal>> elementaryMatrix = GetElementaryMatrix(matrix);
            return GetForOne(matrix, elementaryMatrix);
        }
        /// <summary>
        /// 改变顺序
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <param name="matrix"></param>
        private void MoveOrder(int column, int row, List<List<decimal>> matrix, List<List<decimal>> elementaryMatrix)
        {
            int moves = 0;
            // Moves the row at position row to the end and shifts the rows below it up; rows above
            // are untouched. It tries at most matrix.Count - row times, so each remaining row gets
            // one turn. For example, [[0,1],[1,0]] becomes [[1,0],[0,1]], and the identity becomes
            // [[0,1],[1,0]], already the inverse.
            while (matrix[row][column] == 0 && moves < matrix.Count - row)
            {
                decimal[] theday = new decimal[matrix[row].Count];
                decimal[] theday2 = new decimal[elementaryMatrix[row].Count];

                // The row values are copied into fresh lists before removal, and the identical
                // reordering on elementaryMatrix keeps the rows of both matrices matched.
                matrix[row].CopyTo(theday);
                elementaryMatrix[row].CopyTo(theday2);

                matrix.RemoveAt(row);
                elementaryMatrix.RemoveAt(row);
                List<decimal> temp = new List<decimal>();
                temp.AddRange(theday);
                List<decimal> temp2 = new List<decimal>();
                temp2.AddRange(theday2);
                matrix.Add(temp);
                elementaryMatrix.Add(temp2);
                moves++;
            }
            
        }
        /// <summary>
        /// 矩阵相乘
        /// </summary>
        /// <param name="matrixLeft"></param>
        /// <param name="matrixRight"></param>
        /// <returns></returns>
        public List<List<decimal>> Mul(List<List<decimal>> matrixLeft, List<List<decimal>> matrixRight)
        {
            // matrixRight needs at least as many rows as each left row has entries. For example,
            // left row [1,2] with [[3,4],[5,6]] sums [3,4] and [10,12] to give [13,16].
            List<List<decimal>> mul = new List<List<decimal>>();
            foreach (List<decimal> Item in matrixLeft)
            {
                List<List<decimal>> mullist = new List<List<decimal>>();
                for (int i = 0; i < Item.Count; i++)
                {
                    mullist.Add(Mullist(i, Item[i], matrixRight));
                }
                List<decimal> result = new List<decimal>();
                result = Addlist(mullist);

                mul.Add(result);

            }
            return mul;
        }
        /// <summary>
        /// 将右侧矩阵指定行数乘以指定数据
        /// </summary>
        /// <param name="index"></param>
        /// <param name="data"></param>
        /// <param name="matrix"></param>
        /// <returns></returns>
        List<decimal> Mullist(int index, decimal data, List<List<decimal>> matrix)
        {
            // Returns a new list holding that row multiplied by data and leaves the matrix
            // unchanged.
            List<decimal> result = new List<decimal>();
            for (int i = 0; i < matrix[index].Count; i++)
            {
                result.Add(matrix[index][i] * data);
            }
            return result;
        }
        /// <summary>
        /// 矩阵乘以列向量
        /// </summary>
        /// <param name="matrix"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public List<decimal> MulMix(List<List<decimal>> matrix, List<decimal> list)
        {
            // Each entry is the dot product of one matrix row with list, so list needs at least as
            // many entries as the longest row. For example, [[1,2],[3,4]] times [5,6] gives
            // [17,39].
            List<decimal> mul = new List<decimal>();
            int k = 0;
            foreach (List<decimal> Item in matrix)
            {
                mul.Add(0);
                int j = 0;
                foreach (decimal data in Item)
                {
                    mul[k] += data * list[j];
                    j++;
                }
                k++;
            }
            return mul;
        }
        /// <summary>
        /// 矩阵转置
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public List<List<decimal>> Transpose(List<List<decimal>> matrix)
        {
            // The result's row count is the first row's length, so a 2 by 3 input gives a 3 by 2
            // output, and every input row needs at least that many entries.
            List<List<decimal>> tranpose = new List<List<decimal>>();
            int i = 0;
            for (i = 0; i < matrix[0].Count; i++)
            {
                tranpose.Add(new List<decimal>());
            }
            for (i = 0; i < tranpose.Count; i++)
            {
                for (int j = 0; j < matrix.Count; j++)
                {
                    tranpose[i].Add(matrix[j][i]);
                }
            }
            return tranpose;
        }

    }
}
