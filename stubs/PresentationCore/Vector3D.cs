// Stands in for WPF System.Windows.Media.Media3D.Vector3D (PresentationCore).
namespace System.Windows.Media.Media3D
{
    [Serializable]
    public struct Vector3D
    {
        public Vector3D(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public double Length => Math.Sqrt(LengthSquared);
        public double LengthSquared => X * X + Y * Y + Z * Z;

        /// <summary>
        /// Divides by Length at once, while WPF first divides by the largest absolute component, so
        /// in this stub a component near 1e155 or more overflows LengthSquared to infinity and the
        /// result becomes all zeros.
        /// </summary>
        public void Normalize() { this /= Length; }

        public static double DotProduct(Vector3D vector1, Vector3D vector2) =>
            vector1.X * vector2.X + vector1.Y * vector2.Y + vector1.Z * vector2.Z;

        public static Vector3D CrossProduct(Vector3D vector1, Vector3D vector2) => new Vector3D(
            vector1.Y * vector2.Z - vector1.Z * vector2.Y,
            vector1.Z * vector2.X - vector1.X * vector2.Z,
            vector1.X * vector2.Y - vector1.Y * vector2.X);

        /// <summary>Angle in degrees (0..180), as WPF computes it.</summary>
        public static double AngleBetween(Vector3D vector1, Vector3D vector2)
        {
            vector1.Normalize();
            vector2.Normalize();
            double theta = DotProduct(vector1, vector2) < 0
                ? Math.PI - 2.0 * Math.Asin((-vector1 - vector2).Length / 2.0)
                : 2.0 * Math.Asin((vector1 - vector2).Length / 2.0);
            return theta * (180.0 / Math.PI);
        }

        public static Vector3D operator -(Vector3D vector) => new Vector3D(-vector.X, -vector.Y, -vector.Z);
        public static Vector3D operator +(Vector3D vector1, Vector3D vector2) => new Vector3D(vector1.X + vector2.X, vector1.Y + vector2.Y, vector1.Z + vector2.Z);
        public static Vector3D operator -(Vector3D vector1, Vector3D vector2) => new Vector3D(vector1.X - vector2.X, vector1.Y - vector2.Y, vector1.Z - vector2.Z);
        public static Vector3D operator *(Vector3D vector, double scalar) => new Vector3D(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
        public static Vector3D operator *(double scalar, Vector3D vector) => vector * scalar;
        public static Vector3D operator /(Vector3D vector, double scalar) => vector * (1.0 / scalar);
        public static explicit operator Point3D(Vector3D vector) => new Point3D(vector.X, vector.Y, vector.Z);

        public static bool operator ==(Vector3D vector1, Vector3D vector2) => vector1.X == vector2.X && vector1.Y == vector2.Y && vector1.Z == vector2.Z;
        public static bool operator !=(Vector3D vector1, Vector3D vector2) => !(vector1 == vector2);
        public override bool Equals(object o) => o is Vector3D v && this == v;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        /// <summary>
        /// Invariant culture and commas here, unlike WPF's current-culture format.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"{X},{Y},{Z}");
    }
}
