/*
 * A numbered model point with identity, name and position. Displacement holds its six-component
 * values per case.
 */
using System;
using CommonT;
using System.Windows;
using System.Windows.Media.Media3D;
using MatrixT;

namespace FEMModel {
    public class Node : INumber {
        #region 索引
        public int Number { get; set; }
        #endregion
        #region 属性
        public Guid Id;
        public string Name;
        public Point3D Position;
        #endregion
        #region 物理量

        /// <summary>
        /// 位移向量
        /// </summary>
        public Effect<SixDoubleEffect> Displacement;

        #endregion
    }
}
