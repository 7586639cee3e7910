namespace CommonT
{
    public static class MathExtensions
    {
        /// <summary>过 (x1,y1)、(x2,y2) 两点的直线在 x 处的值（线性内插/外推）</summary>
        public static double Extrapolate(this double x1, double y1, double x2, double y2, double x)
        {
            return y1 + (y2 - y1) * (x - x1) / (x2 - x1);
        }

        /// <summary>把 value 限制在 [min, max] 内</summary>
        public static double Clamp(double min, double max, double value)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }
}
