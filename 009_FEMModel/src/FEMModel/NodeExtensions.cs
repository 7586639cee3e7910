/*
 * Helpers for node sets. They chain nodes into beams, compare nodes by Y, create midpoint nodes
 * and set X on many nodes at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonT;
using System.Windows;
using System.Windows.Media.Media3D;
using MatrixT;

namespace FEMModel {
    public static class NodeExtensions {
        /// <summary>
        /// 根据节点集创建构件
        /// </summary>
        /// <param name="nodeList"></param>
        /// <returns></returns>
        public static LinkedList<Beam> BuildByNodes(this LinkedList<Node> nodeList, string nameBeam, Vector3D normal, SectionLine section) {
            var beamList = new LinkedList<Beam>();
            var nodeItem = nodeList.First;
            for (var nodeNextItem = nodeItem.Next; nodeNextItem != null; nodeNextItem = nodeNextItem.Next) {
                beamList.AddLast(new Beam() { Name = nameBeam, Start = nodeItem.Value, End = nodeNextItem.Value, Normal = normal, Section = section });
                nodeItem = nodeNextItem;
            }
            return beamList;
        }

        /// <summary>
        /// Fits the Comparison&lt;Node&gt; shape, so it can be passed to a sort to order nodes by
        /// ascending Y.
        /// </summary>
        public static int CompareByY(Node x, Node y) {
            return x.Position.Y.CompareTo(y.Position.Y);
        }

        /// <summary>
        /// 中心点
        /// </summary>
        /// <param name="node1"></param>
        /// <param name="node2"></param>
        /// <returns></returns>
        public static Node Center(this Node node1, Node node2) {
            // The new node is named from both names, for example "A~B". Its Id and Number are left
            // at their defaults.
            return new Node { Name = node1.Name + "~" + node2.Name, Position = node1.Position.Center(node2.Position) };
        }

        /// <summary>
        /// 批量设置X坐标
        /// </summary>
        /// <param name="nodes">节点集</param>
        /// <param name="x">X坐标</param>
        public static void SetX(this IEnumerable<Node> nodes, double x) {
            // Position is a field, so this writes the struct's X in place rather than on a copy.
            nodes.ForAll(node => node.Position.X = x);
        }
    }
}
