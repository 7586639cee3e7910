/*
 * Static helpers for per-metre pipe weights, the pipe length each rack carries, filtering pipes by
 * layer, and sharing a horizontal seismic action among racks by stiffness. The tributary lengths
 * look at the rack's own spacing and the next rack's spacing in its owner list. The weight helpers
 * add steel, insulation and medium weights per metre.
 */
namespace Analysis
{
    using System;
    using System.Linq;

    using UIData;

    /// <summary>
    ///  辅助类。
    /// </summary>
    public static class Tool
    {
        /// <summary>
        /// 重力加速度。
        /// </summary>
        public const double Gravity = 9.81;

        public static Pipe[] GetPipesOn(LayerInfo layer, System.Collections.Generic.IEnumerable<Pipe> pipes)
        {
            // Pipes are matched with == against the given layer, and the order of the input is
            // kept.
            return (from pipe in pipes
                    where pipe.Layer == layer
                    select pipe).ToArray();
        }

        /// <summary>
        /// 每个支架设计计算用的管段长度（一半跨度 对双柱）。
        /// </summary>
        /// <param name="rack">支架。</param>
        /// <returns>每个支架设计计算用的管段长度。</returns>
        public static double Getld(Rack rack)
        {
            // Averages this rack's spacing with the next rack's. Spacings 6 and 8 give 7, and the
            // last rack in the list with spacing 6 gives 3.
            var result = rack.Spacing;
            var racks = rack.OwnerList;
            var index = 1 + racks.IndexOf(rack);

            if (index < racks.Count)
            { result += racks[index].Spacing; }

            result *= 0.5;

            return result;
        }

        /// <summary>
        /// 每个支架设计计算用的管段长度（一半跨度*折减系数 对双柱）。
        /// </summary>
        /// <param name="rack">支架。</param>
        /// <returns>每个支架设计计算用的管段长度。</returns>
        public static double GetldFix(Rack rack)
        {
            // Long-beam racks count a quarter of a spacing instead of half. A long-beam rack with
            // spacing 6 followed by a normal rack with spacing 8 gives 1.5 + 4 = 5.5.
            var result = rack.Spacing * (rack.IsLongBeamRack ? 0.25 : 0.5);
            var racks = rack.OwnerList;
            var index = 1 + racks.IndexOf(rack);
            if (index < racks.Count)
            {
                var other = racks[index];
                result += other.Spacing * (other.IsLongBeamRack ? 0.25 : 0.5);
            }

            return result;
        }

        /// <summary>
        /// 管道钢材自重[N/m]。
        /// </summary>
        public static double GetGrSelf(HdbkBoilerRm.Pipe pipe)
        {
            return pipe.Density * Gravity;
        }

        /// <summary>
        /// 管道装水重[N/m]。
        /// </summary>
        public static double GetGrWater(HdbkBoilerRm.Pipe pipe)
        {
            return pipe.DensityWater * Gravity;
        }

        /// <summary>
        /// 管道保温层重量[N/m]。
        /// </summary>
        public static double GetGrInsulating(Pipe pipe)
        {
            double area;
            var diameterInsulating = pipe.GetDiamWithInsulating();
            // Ring area between the insulated and bare outer diameters. With diameters in
            // millimetres, the 1e-6 factor gives square metres, so 200 and 100 give about 0.0236.
            area = 0.25 * System.Math.PI * 1e-6 * (Math.Pow(diameterInsulating, 2) - Math.Pow(pipe.Standard.DiamExt, 2));

            return Gravity * pipe.DensityInsulating * area;
        }

        /// <summary>
        /// 单位长度质量[kg]。
        /// </summary>
        public static double GetGkUnitLength(Pipe pipe)
        {
            // Steel self-weight, insulation weight and the medium weight scaled by 1000, summed
            // per metre.
            return GetGrSelf(pipe.Standard) + GetGrInsulating(pipe) + pipe.GrMedium * 1000;
        }

        /// <summary>
        /// 管道单位长度质量[kg]。
        /// </summary>
        public static double GetGkUnitLength(System.Collections.Generic.IEnumerable<Pipe> pipes)
        {
            // Sums the per-pipe value; an empty sequence gives 0.
            return pipes.Sum(pipe => GetGkUnitLength(pipe));
        }

        /// <summary>
        /// 按刚度分配水平地震作用。
        /// </summary>
        public static double DistributeFEK(Rack rack, Data data, UnityWork unityWork, double FEK)
        {
            // Share = own longitudinal stiffness over the stiffness sum of its group, times that
            // group's factor. For example, stiffness 2, FixedStiffnessSum 10, factor 0.8 and FEK
            // 100 give 16.
            var lamda = unityWork.lamdaK;
            var longStiffness = lamda.kLong;
            var isFixed = rack.IsFixedStiffness;
            var factor = lamda.EquivalentFactor.Value;
            var stiffness = BeamStiffness.Long(rack, data).Value;

            if (unityWork.EquivalentWork.Value)
            {
                if (isFixed)
                { return stiffness / longStiffness.FixedStiffnessSum * factor * FEK; }

                // With equivalent work, non-fixed racks share the remaining 1 - factor of FEK.
                return stiffness / longStiffness.OtherStiffnessSum * (1 - factor) * FEK;
            }

            if (isFixed)
            { return stiffness / longStiffness.FixedStiffnessSum * factor * FEK; }

            // Without equivalent work, only fixed racks take any part of FEK.
            return 0;
        }
    }
}
