/*
 * A six-component load applied directly at a node. A beam concentrated load that lands on an
 * element end is also mapped to this type.
 */
using System.Collections.Generic;
using System.Linq;
using CommonT;
using MatrixT;
using System.Windows.Media.Media3D;

namespace FEMModel {
    public class NodeLoad : IBeamElementLoadConc {
        public string Name;
        /// <summary>
        /// 作用节点
        /// </summary>
        public Node Node;
        /// <summary>
        /// 节点荷载
        /// </summary>
        public SixDouble Load;

        /// <summary>
        /// Collects each load value and passes them to SixDouble.Extreme to fill min and max.
        /// </summary>
        public static void Extreme(IEnumerable<NodeLoad> loadList, SixDouble min, SixDouble max) {
            SixDouble.Extreme(loadList.Select(nodeLoad => nodeLoad.Load), min, max);
        }
    }
}
