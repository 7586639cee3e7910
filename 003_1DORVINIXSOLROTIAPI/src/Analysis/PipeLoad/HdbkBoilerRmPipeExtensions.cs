using HdbkBoilerRm;

namespace Analysis.PipeLoad
{
    /// <summary>
    /// 热工设计手册管道扩展。
    /// </summary>
    static class HdbkBoilerRmPipeExtensions
    {
        /// <summary>
        /// 重力加速度。
        /// </summary>
        public const double Gravity = 9.81;

        /// <summary>
        /// 单位长度钢管自重。
        /// </summary>
        /// <param name="pipe">热工设计手册管道。</param>
        /// <returns>单位长度钢管自重，单位：N/m。</returns>
        public static double GrSelf(this Pipe pipe)
        {
            // Density must be mass per metre (kg/m) for the result to be N/m; for example, 10 kg/m
            // gives 98.1 N/m.
            return pipe.Density * Gravity;
        }

        /// <summary>
        /// 单位长度钢管装水重。
        /// </summary>
        /// <param name="pipe">热工设计手册管道。</param>
        /// <returns>单位长度钢管装水重，单位：N/m。</returns>
        public static double GrWater(this Pipe pipe)
        {
            // The same rule applies here: DensityWater in kg/m gives the water weight in N/m.
            return pipe.DensityWater * Gravity;
        }
    }
}
