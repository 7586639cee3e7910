/*
 * Looks up the wind pressure height factor μz from a fixed table. Its rows are heights from 5 to
 * 550, and its four value columns follow roughness categories A to D. Solve binary-searches the
 * height column and returns an exact row's value directly. Heights outside the table are clamped
 * to the first or last row. Any other height passes the two bracketing rows to Extrapolate.
 */
namespace GBLoadCBS {
    using System;
    using System.Linq;
    using CommonT;
    
    /// <summary>
    /// 风压高度变化系数μ<sub>z</sub>计算类
    /// </summary>
    public class WindHeightFactors {
        /// <summary>
        /// 风压高度变化系数μ<sub>z</sub>表
        /// </summary>
        public static readonly double[][] _table = new double[][] {
            new double[] { 5, 1.09, 1.00, 0.65, 0.51 },
            new double[] { 10, 1.28, 1.00, 0.65, 0.51 },
            new double[] { 15, 1.42, 1.13, 0.65, 0.51 },
            new double[] { 20, 1.52, 1.23, 0.74, 0.51 },
            new double[] { 30, 1.67, 1.39, 0.88, 0.51 },
            new double[] { 40, 1.79, 1.52, 1.00, 0.60 },
            new double[] { 50, 1.89, 1.62, 1.10, 0.69 },
            new double[] { 60, 1.97, 1.71, 1.20, 0.77 },
            new double[] { 70, 2.05, 1.79, 1.28, 0.84 },
            new double[] { 80, 2.12, 1.87, 1.36, 0.91 },
            new double[] { 90, 2.18, 1.93, 1.43, 0.98 },
            new double[] { 100, 2.23, 2.00, 1.50, 1.04 },
            new double[] { 150, 2.46, 2.25, 1.79, 1.33 },
            new double[] { 200, 2.64, 2.46, 2.03, 1.58 },
            new double[] { 250, 2.78, 2.63, 2.24, 1.81 },
            new double[] { 300, 2.91, 2.77, 2.43, 2.02 },
            new double[] { 350, 2.91, 2.91, 2.60, 2.22 },
            new double[] { 400, 2.91, 2.91, 2.76, 2.40 },
            new double[] { 450, 2.91, 2.91, 2.91, 2.58 },
            new double[] { 500, 2.91, 2.91, 2.91, 2.74 },
            new double[] { 550, 2.91, 2.91, 2.91, 2.91 },
        };
        
        /// <summary>
        /// 表头（高度h列表）
        /// </summary>
        private static readonly double[] _rowHeads = _table
            .Select(row => row[0])
            .ToArray();

        /// <summary>
        /// 解算μ<sub>z</sub>
        /// </summary>
        /// <param name="h">高度h</param>
        /// <param name="roughness">地面粗糙度类别</param>
        public static double Solve(double h, TerrainRoughness roughness) {
            // Roughness D has the implicit value 3, so it maps to column 4, the last.
            var j = (int)roughness + 1; // 列号0为高度h
            // The row heads must stay sorted ascending for this search to be valid.
            var i = Array.BinarySearch(_rowHeads, h);

            if (i >= 0) {
                return _table[i][j];
            }

            else {
                // The complement of a negative result is the insertion index; for example, h = 12
                // gives k = 2, between the rows for 10 and 15.
                var k = ~i;

                if (k == 0) {
                    return _table.First()[j];
                }

                // A height above 550, for example 600, gives k = 21, the table length, so the top
                // row's value is used.
                if (k == _table.Length) {
                    return _table.Last()[j];
                }

                var row1 = _table[k - 1];
                var row2 = _table[k];

                // For h = 12 and roughness B, this passes (10, 1.00, 15, 1.13, 12).
                return row1.First().Extrapolate(row1[j], row2.First(), row2[j], h);
            }
        }
    }
}
