/*
 * A line member's cross-section with area, section constants, a material and a 2D outline used
 * only for drawing.
 */
using System;

namespace FEMModel {
    public class SectionLine {
        #region 属性
        public Guid Id;
        public string Name;
        public double Area;
        public double Iyy;
        public double Izz;
        public double Jxx;
        public double Asy;
        public double Asz;
        public Material Material;

        /// <summary>
        /// 线密度 = 密度 * 面积
        /// </summary>
        public double MessUnitLenth {
            get {
                // Needs Material to be set. For example, density 7850 and area 0.01 give 78.5.
                return Material.Density * Area;
            }
        }

        /// <summary>
        /// 截面边缘点的二维坐标序列，仅用于显示，节省资源
        /// </summary>
        public System.Windows.Point[] VertexArray;

        public bool IsValidVertexArray {
            // At least two points are needed before Beam.GetVertex output is worth drawing.
            get { return VertexArray != null && VertexArray.Length > 1; }
        }
        #endregion
    }
}
