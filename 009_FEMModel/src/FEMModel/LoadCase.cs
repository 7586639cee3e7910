/*
 * Holds the loads of one load case and turns loads placed on beams into loads on the meshed nodes
 * and elements. GenerateElementLoad reads the beam load lists and writes the node and element load
 * lists from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonT;

namespace FEMModel {
    /// <summary>
    /// 荷载工况
    /// </summary>
    public class LoadCase : ICase {
        public Guid Id;
        public string Name;
        /// <summary>
        /// 节点荷载
        /// </summary>
        public IEnumerable<NodeLoad> NodeLoads;
        /// <summary>
        /// 节点荷载(别名)
        /// </summary>
        public IEnumerable<NodeLoad> VertexLoads { get { return NodeLoads; } set { NodeLoads = value; } }
        /// <summary>
        /// 构件上的集中荷载
        /// </summary>
        public IEnumerable<BeamLoadConc> BeamLoadsConc;
        /// <summary>
        /// 构件上的分布荷载
        /// </summary>
        public IEnumerable<BeamLoadDistr> BeamLoadsDistr;
        /// <summary>
        /// 杆单元上的集中荷载
        /// </summary>
        public IEnumerable<ElementLineLoadConc> ElementConcLoads;
        /// <summary>
        /// 杆单元上的分布荷载
        /// </summary>
        public IEnumerable<ElementLineLoadDistr> ElementDistrLoads;

        /// <summary>
        /// 生成杆单元荷载：构件荷载落在节点上的归入节点荷载，其余归入杆单元荷载
        /// </summary>
        public void GenerateElementLoad() {
            // Missing beam load lists count as empty, so a case with only node loads still runs.
            var loadsConc = BeamLoadsConc ?? Enumerable.Empty<BeamLoadConc>();
            var loadsDistr = BeamLoadsDistr ?? Enumerable.Empty<BeamLoadDistr>();
            // Each beam load must build its element loads here, before LoadElement and
            // LoadsElement are read below.
            loadsConc.ForAll(load => load.GenerateLoadElement());
            loadsDistr.ForAll(load => load.GenerateLoadElement());
            var loadsElement = loadsConc.Select(load => load.LoadElement).ToList();
            // A concentrated load's single result is either a NodeLoad or an ElementLineLoadConc,
            // and OfType sorts it into the matching list. Node loads are appended to the existing
            // ones, while both element load lists are replaced.
            NodeLoads = (NodeLoads ?? Enumerable.Empty<NodeLoad>()).Concat(loadsElement.OfType<NodeLoad>()).ToList();
            ElementConcLoads = loadsElement.OfType<ElementLineLoadConc>().ToList();
            ElementDistrLoads = loadsDistr.SelectMany(load => load.LoadsElement).ToList();
        }
    }
}
