/*
 * Holds a six-component quantity as two Vector3D values, translational Axial and rotational
 * Rotary. It supports component lookup, component-wise minimum, maximum and absolute maximum, and
 * scaling and addition. Extreme drives SetMinRelWith and SetMaxRelWith over a sequence, and
 * ExtremeComponent wraps it to return new min and max objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace MatrixT
{
    /// <summary>
    /// 六分量（力 N,Q2,Q3 / 力矩 T,M2,M3，或位移 UX..RZ）：平动 Axial，转动 Rotary
    /// </summary>
    public class SixDouble
    {
        #region Fields
        /// <summary>
        /// Vector3D is a struct, so assigning one SixDouble's Axial or Rotary to another copies the
        /// components.
        /// </summary>
        public Vector3D Axial;
        public Vector3D Rotary;
        #endregion

        #region Ctor
        /// <summary>
        /// Both vectors start at zero.
        /// </summary>
        public SixDouble()
        {
        }

        public SixDouble(double n, double q2, double q3, double t1, double m2, double m3)
        {
            Axial = new Vector3D(n, q2, q3);
            Rotary = new Vector3D(t1, m2, m3);
        }

        private SixDouble(Vector3D axial, Vector3D rotary)
        {
            Axial = axial;
            Rotary = rotary;
        }
        #endregion

        #region Components
        /// <summary>
        /// Follows the order of SixTupleComponent: Axial X, Y, Z, then Rotary X, Y, Z. Any other
        /// value throws ArgumentException.
        /// </summary>
        public double GetComponent(SixTupleComponent component)
        {
            switch (component)
            {
                case SixTupleComponent.Nx: return Axial.X;
                case SixTupleComponent.Qy: return Axial.Y;
                case SixTupleComponent.Qz: return Axial.Z;
                case SixTupleComponent.Msx: return Rotary.X;
                case SixTupleComponent.Mty: return Rotary.Y;
                case SixTupleComponent.Mzy: return Rotary.Z;
                default: throw new ArgumentException();
            }
        }

        private static Vector3D Min(Vector3D a, Vector3D b) => new Vector3D(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
        private static Vector3D Max(Vector3D a, Vector3D b) => new Vector3D(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
        private static Vector3D Abs(Vector3D a) => new Vector3D(Math.Abs(a.X), Math.Abs(a.Y), Math.Abs(a.Z));
        #endregion

        #region Extreme
        /// <summary>
        /// 逐分量取较小值
        /// </summary>
        public void SetMinRelWith(SixDouble other)
        {
            Axial = Min(Axial, other.Axial);
            Rotary = Min(Rotary, other.Rotary);
        }

        /// <summary>
        /// 逐分量取较大值
        /// </summary>
        public void SetMaxRelWith(SixDouble other)
        {
            Axial = Max(Axial, other.Axial);
            Rotary = Max(Rotary, other.Rotary);
        }

        /// <summary>
        /// 逐分量的最小值、最大值写入 min、max（items 为空时不变）
        /// </summary>
        public static void Extreme(IEnumerable<SixDouble> items, SixDouble min, SixDouble max)
        {
            bool first = true;
            foreach (var item in items)
            {
                // The first item seeds both min and max, so an empty sequence leaves min and max
                // as they were.
                if (first)
                {
                    min.Axial = max.Axial = item.Axial;
                    min.Rotary = max.Rotary = item.Rotary;
                    first = false;
                    continue;
                }
                // Later items only narrow min and widen max per component. For example, Axial.X
                // values 4, −2 and 7 end with min −2 and max 7.
                min.SetMinRelWith(item);
                max.SetMaxRelWith(item);
            }
        }

        /// <summary>
        /// 逐分量绝对值的较大值
        /// </summary>
        public static SixDouble MixMaxAbsComponent(SixDouble value1, SixDouble value2)
        {
            // Signs are dropped before comparing. For example, N = −5 and N = 3 give N = 5.
            return new SixDouble(Max(Abs(value1.Axial), Abs(value2.Axial)), Max(Abs(value1.Rotary), Abs(value2.Rotary)));
        }
        #endregion

        #region Operators
        /// <summary>
        /// Each operator returns a new instance and leaves its operands unchanged.
        /// </summary>
        public static SixDouble operator +(SixDouble value1, SixDouble value2)
        {
            return new SixDouble(value1.Axial + value2.Axial, value1.Rotary + value2.Rotary);
        }

        public static SixDouble operator *(SixDouble value, double scale)
        {
            return new SixDouble(value.Axial * scale, value.Rotary * scale);
        }

        public static SixDouble operator *(double scale, SixDouble value)
        {
            return value * scale;
        }

        public static SixDouble operator /(SixDouble value, double scale)
        {
            // Dividing by zero follows double arithmetic and gives infinities or NaN.
            return new SixDouble(value.Axial / scale, value.Rotary / scale);
        }
        #endregion
    }

    public static class SixDoubleExtensions
    {
        /// <summary>
        /// 逐分量极值 (最小, 最大)；无元素时为 null
        /// </summary>
        public static Tuple<SixDouble, SixDouble> ExtremeComponent(this IEnumerable<SixDouble> items)
        {
            // Returns null for an empty sequence instead of two zero vectors.
            if (!items.Any()) return null;
            var min = new SixDouble();
            var max = new SixDouble();
            SixDouble.Extreme(items, min, max);
            return Tuple.Create(min, max);
        }
    }
}
