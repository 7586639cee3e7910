// Stands in for WPF System.Windows.Media.Media3D.Point3D (PresentationCore).
namespace System.Windows.Media.Media3D
{
    [Serializable]
    public struct Point3D
    {
        public Point3D(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public static Point3D operator +(Point3D point, Vector3D vector) => new Point3D(point.X + vector.X, point.Y + vector.Y, point.Z + vector.Z);
        public static Point3D operator -(Point3D point, Vector3D vector) => new Point3D(point.X - vector.X, point.Y - vector.Y, point.Z - vector.Z);
        public static Vector3D operator -(Point3D point1, Point3D point2) => new Vector3D(point1.X - point2.X, point1.Y - point2.Y, point1.Z - point2.Z);
        public static explicit operator Vector3D(Point3D point) => new Vector3D(point.X, point.Y, point.Z);

        public static bool operator ==(Point3D point1, Point3D point2) => point1.X == point2.X && point1.Y == point2.Y && point1.Z == point2.Z;
        public static bool operator !=(Point3D point1, Point3D point2) => !(point1 == point2);
        public override bool Equals(object o) => o is Point3D p && this == p;
        public override int GetHashCode() => X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        /// <summary>
        /// Always uses the invariant culture and commas in this stub, while WPF uses the current
        /// culture and puts ';' between values where that culture's decimal separator is ','.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"{X},{Y},{Z}");
    }
}
