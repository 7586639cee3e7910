/*
 * A named six-component stiffness applied at each node in Positions.
 */
using System.Collections.Generic;
using MatrixT;

namespace FEMModel {
    public class Spring {
        public string Name;
        public SixDouble Stiffness;
        public IEnumerable<Node> Positions;
    }
}
