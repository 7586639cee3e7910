/*
 * Computes a horizontal seismic action as alpha1.Value times an equivalent weight, with static
 * helpers that choose the coefficient and weight for the transverse or the longitudinal direction.
 */
using CommonT;
using UIData;
using MatrixT.Graphics;
using FENVORIX;

namespace Analysis
{
    /// <summary>
    /// 水平地震作用 FEK = alpha1 * Geq。
    /// </summary>
    public class SeismicForce
    {
        /// <summary>
        /// 多遇地震时水平地震影响系数最大值
        /// </summary>
        public alpha1 alpha1;

        /// <summary>
        /// 管系等效总重量
        /// </summary>
        public double EquivalentLoad;

        /// <summary>
        /// 地震作用值。
        /// </summary>
        public double Value;

        public SeismicForce(alpha1 alpha1, double Geq)
        {
            this.alpha1 = alpha1;
            this.EquivalentLoad = Geq;
            // Value is fixed at construction; for example alpha1.Value 0.08 with Geq 50.0 gives
            // 4.0.
            this.Value = alpha1.Value * this.EquivalentLoad;
        }

        ///<summary>
        /// 横向地震作用.
        ///</summary>
        public static SeismicForce Trans(Rack rack, LayerInfo layer,  Data data)
        {
            var geq = new EquivalentLoad(rack, data);
            // A layer equal to the first entry of data.LayerInfoList takes Layer1Load; every other
            // layer takes Layer2Load.
            var layerI = layer == data.LayerInfoList[0] ? geq.Layer1Load : geq.Layer2Load;
            var ret = new Analysis.SeismicForce(alpha1.Trans(rack, data), layerI);
            return ret;
        }

        ///<summary>
        /// 纵向地震作用.
        ///</summary>
        public static SeismicForce Long(Data data)
        {
            // The longitudinal case has no layer and uses the whole EquivalentLoad(data).Value.
            return new SeismicForce(alpha1.Long(data), new EquivalentLoad(data).Value);
        }

    }
}
