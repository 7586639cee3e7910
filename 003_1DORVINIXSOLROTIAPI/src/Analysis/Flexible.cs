/*
 * Decides flexibility by comparing a deflection result with a dead-load force result, both built
 * from the same rack and data.
 */
using UIData;

namespace Analysis
{
    /// <summary>
    /// 柔性判别。
    /// </summary>
    public class Flexible
    {
        public DeflectionSolver UkCheck;
        public DeadLoadForce GkCheck;

        /// <summary>
        /// 是否满足柔性条件。
        /// </summary>
        public bool Value;

        public Flexible(Rack rack, Data data)
        {
            UkCheck = new DeflectionSolver(rack, data);
            GkCheck = new DeadLoadForce(rack, data);
            // Strict comparison, so equal values count as not flexible.
            Value = UkCheck.Value < GkCheck.Value;
        }
    }
}
