/*
 * Builds a gravity load for one pipe, for a layer's main pipe or for the whole pipe list, as
 * Tool.GetGkUnitLength times Tool.Getld(rack), and pairs it with a PipeFactor made from the same
 * layer or data. Each constructor sets Factor and DeadLoad first and then calls Solve, which
 * stores in Value the result of FENVORIX.FrictionForce.Solve on the factor's value and that load,
 * so Value is ready once construction ends.
 */
using FENVORIX;
using UIData;

namespace Analysis
{
    public class DeadLoadForce
    {
        #region 构造方法

        /// <summary>
        /// 设置管道系统计算Fgk等值集中力的参数。
        /// </summary>
        /// <param name="pipe">管道。不为空。</param>
        /// <param name="rack">钢结构数据。不为空。</param>
        /// <param name="data">工程数据。不为空。</param>
        public DeadLoadForce(Pipe pipe, Rack rack, Data data)
        {
            this.Factor = new PipeFactor(pipe.Layer, data);
            // The load per unit length is scaled by the length from Tool.Getld; for example 2.0
            // per unit length over 6.0 gives a DeadLoad of 12.0.
            DeadLoad = Tool.GetGkUnitLength(pipe) * Tool.Getld(rack);
            Solve();
        }

        /// <summary>
        /// 设置管道系统计算Fgk等值集中力的参数。
        /// </summary>
        /// <param name="layer">层数据。不为空。</param>
        /// <param name="rack">钢结构数据。不为空。</param>
        /// <param name="data">工程数据。不为空。</param>
        public DeadLoadForce(LayerInfo layer, Rack rack, Data data)
        {
            this.Factor = new PipeFactor(layer, data);
            DeadLoad = Tool.GetGkUnitLength(layer.PipeMain) * Tool.Getld(rack);
            Solve();
        }

        /// <summary>
        /// 设置管道系统计算Fgk等值集中力的参数。
        /// </summary>
        /// <param name="rack">钢结构数据。不为空。</param>
        /// <param name="data">工程数据。不为空。</param>
        public DeadLoadForce(Rack rack, Data data)
        {
            this.Factor = new PipeFactor (data);
            DeadLoad = Tool.GetGkUnitLength(data.PipeList) * Tool.Getld(rack);
            Solve();
        }

        #endregion
        /// <summary>
        /// 计算Fgk系数
        /// </summary>
        public Analysis.PipeFactor Factor;

        /// <summary>
        /// 管道重力荷载。
        /// </summary>
        public double DeadLoad;

        public double Value;

        /// <summary>
        /// Reads Factor and DeadLoad, so it must run after both are set; because the fields are
        /// public, changing them later leaves Value as it was.
        /// </summary>
        private void Solve()
        {
            this.Value = FENVORIX.FrictionForce.Solve(this.Factor.Value, this.DeadLoad);
        }
    }
}
