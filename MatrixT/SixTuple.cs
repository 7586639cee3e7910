/*
 * Generic containers that group three named components, and a pair of such triples for
 * translational and rotational parts.
 */
namespace MatrixT
{
    /// <summary>
    /// 三分量（X, Y, Z）
    /// </summary>
    public class ThreeTuple<T>
    {
        public ThreeTuple()
        {
        }

        public ThreeTuple(T x, T y, T z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public T X { get; set; }
        public T Y { get; set; }
        public T Z { get; set; }
    }

    /// <summary>
    /// 六分量：平动（Axial）与转动（Rotary）各三分量
    /// </summary>
    public class SixTuple<T>
    {
        /// <summary>
        /// Creates two separate empty triples, so Axial and Rotary are never null after default
        /// construction. Their components are default(T).
        /// </summary>
        public SixTuple()
            : this(new ThreeTuple<T>(), new ThreeTuple<T>())
        {
        }

        public SixTuple(ThreeTuple<T> axial, ThreeTuple<T> rotary)
        {
            Axial = axial;
            Rotary = rotary;
        }

        public ThreeTuple<T> Axial { get; set; }
        public ThreeTuple<T> Rotary { get; set; }
    }
}
