/*
 * Holds the finite-element model and runs its stages. Mesh splits each beam into elements and
 * numbers nodes, elements and joints. GenerateElementLoad turns each case's beam loads into node
 * and element loads. CombineCase fills every effect's combination results from its case results,
 * so the Cases of each element, node and support effect must be filled first.
 */
using System.Collections.Generic;
using System.Linq;
using CommonT;

namespace FEMModel {
    /// <summary>
    /// 有限元模型
    /// </summary>
    public class Model {
        #region 属性
        /// <summary>
        /// 节点（划分单元后含构件内的节点）
        /// </summary>
        public IEnumerable<Node> Nodes;
        /// <summary>
        /// 节点(别名)
        /// </summary>
        public IEnumerable<Node> Vertexes { get { return Nodes; } set { Nodes = value; } }
        public IEnumerable<Support> Supports;
        /// <summary>
        /// 刚域的连结（划分单元时生成）
        /// </summary>
        public IEnumerable<Joint> Joints;
        public IEnumerable<Spring> Springs;
        public IEnumerable<Material> Materials;
        public IEnumerable<SectionLine> Sections;
        /// <summary>
        /// 杆单元（划分单元时生成）
        /// </summary>
        public IEnumerable<ElementLine> Elements;
        public IEnumerable<Beam> Beams;
        public IEnumerable<LoadCase> Cases;
        /// <summary>
        /// Defaults to an empty array, so CombineCase gives empty combination lists when no
        /// combinations are set.
        /// </summary>
        public IEnumerable<CaseComb> CaseCombs = new CaseComb[0];
        #endregion
        #region 方法
        /// <summary>
        /// 划分单元：每个构件分为 numberDivision 个杆单元，收集节点、杆单元和刚域连结并编号
        /// </summary>
        /// <param name="numberDivision"></param>
        public void Mesh(int numberDivision) {
            Beams.ForAll(beam => beam.Mesh(numberDivision));
            // Interior nodes are appended after the nodes already present, so Nodes must be
            // non-null before meshing. ToList fixes the result so later passes do not rerun the
            // query.
            Nodes = Nodes.Concat(Beams.SelectMany(beam => beam.NodesInt)).ToList();
            Elements = Beams.SelectMany(beam => beam.Elements).ToList();
            // A beam without a start or end joint gives null there, and the null is dropped.
            Joints = Beams.SelectMany(beam => new[] { beam.StartJoint, beam.EndJoint }).Where(joint => joint != null).ToList();
            // Numbering starts at 1 for each of the three lists.
            Nodes.AssignNumbers(1);
            Elements.AssignNumbers(1);
            Joints.AssignNumbers(1);
        }

        /// <summary>
        /// 各工况生成杆单元荷载
        /// </summary>
        public void GenerateElementLoad() {
            Cases.ForAll(loadCase => loadCase.GenerateElementLoad());
        }

        /// <summary>
        /// 按组合工况组合单元内力、节点位移和支座反力
        /// </summary>
        public void CombineCase() {
            Elements.ForAll(element => Combine(element.ForceInt));
            Nodes.ForAll(node => Combine(node.Displacement));
            Supports.ForAll(support => Combine(support.Reaction));
        }

        private void Combine<TEffect>(Effect<TEffect> effect) where TEffect : IEffect, new() {
            // Replaces Combs with one result per combination, in CaseCombs order, each built from
            // the case results.
            effect.Combs = CaseCombs.Select(comb => comb.Combine(effect.Cases)).ToList();
        }
        #endregion
    }
}
