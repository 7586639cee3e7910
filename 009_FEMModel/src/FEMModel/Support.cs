/*
 * A named support at one node with six conditions and per-case reactions.
 */
using MatrixT;

namespace FEMModel {
    public class Support {
        public string Name;
        public SixTuple<SupportCondition> Condition;
        public Node Node;
        public Effect<SixDoubleEffect> Reaction;
    }
}
