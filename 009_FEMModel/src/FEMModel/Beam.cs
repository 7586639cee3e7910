/*
 * A straight member between two nodes. It has a local frame built from its start-to-end direction
 * and its web normal. The local-to-world matrix places the section outline at both ends for
 * drawing. SetLinkJoint can add rigid-end joints, and Mesh cuts the member into line elements.
 * Call SetLinkJoint before Mesh when joints are wanted, because Mesh only reads StartJoint and
 * EndJoint. Call Mesh before any load's GenerateLoadElement, which walks Elements in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MatrixT;
using System.Windows;
using System.Windows.Media.Media3D;
using CommonT;

namespace FEMModel {
    public class Beam {
        #region 属性
        public Guid Id;
        public int Number;
        public string Name;
        /// <summary>
        /// 构件起点
        /// </summary>
        public Node Start;
        /// <summary>
        /// 构件终点
        /// </summary>
        public Node End;
        /// <summary>
        /// 梁腹板的法向量
        /// </summary>
        public Vector3D Normal;
        /// <summary>
        /// 梁截面信息
        /// </summary>
        public SectionLine Section;
        /// <summary>
        /// A null joint means the element chain connects directly to Start or End. Otherwise it
        /// connects to that joint's Master node.
        /// </summary>
        public Joint StartJoint;
        public Joint EndJoint;
        /// <summary>
        /// Filled by Mesh. It holds the intermediate nodes plus any joint master nodes, but never
        /// Start or End themselves.
        /// </summary>
        public IEnumerable<Node> NodesInt;
        /// <summary>
        /// Filled by Mesh with contiguous elements in order from start to end. Load mapping relies
        /// on this order to accumulate relative positions.
        /// </summary>
        public IEnumerable<ElementLine> Elements;
        #endregion
        #region 边界属性
        /// <summary>
        /// 中心点
        /// </summary>
        public Point3D Center {
            get { return Start.Position.Center(End.Position); }
        }
        /// <summary>
        /// 向量(起点→终点)
        /// </summary>
        public Vector3D Vector {
            get {
                return End.Position - Start.Position;
            }
        }

        /// <summary>
        /// 长度
        /// </summary>
        public double Length {
            get { return Vector.Length; }
        }

        /// <summary>
        /// 坐标系局部X轴方向，沿(起点→终点)方向
        /// </summary>
        public Vector3D XAxis {
            get {
                var vecX = Vector;
                vecX.Normalize();
                return vecX;
            }
        }

        /// <summary>
        /// 坐标系局部Y轴方向，垂直于腹板方向
        /// </summary>
        public Vector3D YAxis {
            // Normal is returned as stored. The frame is orthonormal only if Normal is a unit
            // vector perpendicular to Vector.
            get { return Normal; }
        }

        /// <summary>
        /// 坐标系局部Z轴方向
        /// </summary>
        public Vector3D ZAxis {
            get {
                return Vector3D.CrossProduct(XAxis, YAxis);
            }
        }
        #endregion
        #region 局部坐标系

        /// <summary>
        /// 获取单元局部坐标系到世界坐标系的转换矩阵
        /// </summary>
        /// <returns></returns>
        public Matrix3D GetOToWCS() {
            var xAxis = XAxis;
            var yAxis = YAxis;
            var zAxis = ZAxis;
            // The rows are the local axes. Under Matrix3D's row-vector convention, a local point
            // (x, y, z) maps to x*XAxis + y*YAxis + z*ZAxis.
            var matrixTr = new Matrix3D(
                xAxis.X, xAxis.Y, xAxis.Z, 0,
                yAxis.X, yAxis.Y, yAxis.Z, 0,
                zAxis.X, zAxis.Y, zAxis.Z, 0,
                0, 0, 0, 1);
            var matrix = new Matrix3D();
            matrix.SetIdentity();
            matrix.Translate((Vector3D)Start.Position);
            // Prepending makes the rotation act before the translation by Start, so local (0,0,0)
            // lands on Start.
            matrix.Prepend(matrixTr);
            return matrix;
        }
        #endregion
        #region 简单代用
        public void GetVertex(out Point3D[] start, out Point3D[] end) {
            start = Section.VertexArray.ToPoint3DArray();
            // Transform(Point3D[]) rewrites the array in place, so the end outline needs its own
            // copy.
            end = (Point3D[])start.Clone();
            Matrix3D matrix = GetOToWCS();
            // The axis-swap matrix is prepended, so it acts on the section's own coordinates
            // before the local-to-world mapping.
            matrix.Prepend(UnitMatrix.XYZToZnYX);
            matrix.Transform(start);
            // This offset is prepended too, so the end outline is shifted by Length along the
            // section's z before the other transforms.
            matrix.TranslatePrepend(new Vector3D(0, 0, Length));
            matrix.Transform(end);
        }
        

        /// <summary>
        /// 设置刚域的连结属性
        /// </summary>
        public void SetLinkJoint() {
            // Each call replaces both joints with new master nodes. A Mesh done earlier still
            // points at the old masters.
            StartJoint = Joint.StartLink(Start);
            EndJoint = Joint.EndLink(End);
        }
        #endregion
        #region 划分单元
        /// <summary>
        /// 划分单元，生成节点和单元
        /// </summary>
        /// <param name="numberDivision"></param>
        public void Mesh(int numberDivision) {
            ICollection<Node> nodes = new LinkedList<Node>();
            ICollection<ElementLine> elements = new LinkedList<ElementLine>();
            // Fresh collections are assigned on each call, so a previous mesh is discarded.
            NodesInt = nodes;
            Elements = elements;
            var vector = Vector * (1.0 / numberDivision);//中间距离向量
            Node nodeStart;
            if (StartJoint == null) {//没有刚域
                nodeStart = Start;
            }
            else {
                nodeStart = StartJoint.Master;
                nodes.Add(nodeStart);
            }
            Node nodeEnd;
            for (int i = 0; i < numberDivision; ++i) {
                if (i == numberDivision - 1) {//最后一个单元
                    if (EndJoint == null) {
                        nodeEnd = End;
                    }
                    else {
                        nodeEnd = EndJoint.Master;
                        nodes.Add(nodeEnd);
                    }
                }
                else {
                    // Steps are measured from the previous node. A joint master shares Start's
                    // position, so the spacing is unchanged.
                    nodeEnd = new Node { Position = nodeStart.Position + vector };
                    nodes.Add(nodeEnd);
                }
                elements.Add(new ElementLine { Start = nodeStart, End = nodeEnd, OwnerBeam = this });
                nodeStart = nodeEnd;
            }
        }
        #endregion
        public Point3D GetPoint(double scale) {
            return Start.Position.ExtrapolateByScale(End.Position, scale);
        }
    }
}
