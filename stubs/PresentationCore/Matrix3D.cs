// Stands in for WPF System.Windows.Media.Media3D.Matrix3D (PresentationCore).
// As in WPF: row vectors (point * matrix), offsets in the 4th row, and default(Matrix3D) is the identity.
namespace System.Windows.Media.Media3D
{
    [Serializable]
    public struct Matrix3D
    {
        // false while the value is the untouched default, which stands for the identity (as in WPF)
        private bool _set;
        private double _m11, _m12, _m13, _m14, _m21, _m22, _m23, _m24, _m31, _m32, _m33, _m34, _offsetX, _offsetY, _offsetZ, _m44;

        public Matrix3D(double m11, double m12, double m13, double m14,
                        double m21, double m22, double m23, double m24,
                        double m31, double m32, double m33, double m34,
                        double offsetX, double offsetY, double offsetZ, double m44)
        {
            _set = true;
            _m11 = m11; _m12 = m12; _m13 = m13; _m14 = m14;
            _m21 = m21; _m22 = m22; _m23 = m23; _m24 = m24;
            _m31 = m31; _m32 = m32; _m33 = m33; _m34 = m34;
            _offsetX = offsetX; _offsetY = offsetY; _offsetZ = offsetZ; _m44 = m44;
        }

        public static Matrix3D Identity => new Matrix3D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);

        private void Materialize() { if (!_set) this = Identity; }

        public double M11 { get => _set ? _m11 : 1; set { Materialize(); _m11 = value; } }
        public double M12 { get => _m12; set { Materialize(); _m12 = value; } }
        public double M13 { get => _m13; set { Materialize(); _m13 = value; } }
        public double M14 { get => _m14; set { Materialize(); _m14 = value; } }
        public double M21 { get => _m21; set { Materialize(); _m21 = value; } }
        public double M22 { get => _set ? _m22 : 1; set { Materialize(); _m22 = value; } }
        public double M23 { get => _m23; set { Materialize(); _m23 = value; } }
        public double M24 { get => _m24; set { Materialize(); _m24 = value; } }
        public double M31 { get => _m31; set { Materialize(); _m31 = value; } }
        public double M32 { get => _m32; set { Materialize(); _m32 = value; } }
        public double M33 { get => _set ? _m33 : 1; set { Materialize(); _m33 = value; } }
        public double M34 { get => _m34; set { Materialize(); _m34 = value; } }
        public double OffsetX { get => _offsetX; set { Materialize(); _offsetX = value; } }
        public double OffsetY { get => _offsetY; set { Materialize(); _offsetY = value; } }
        public double OffsetZ { get => _offsetZ; set { Materialize(); _offsetZ = value; } }
        public double M44 { get => _set ? _m44 : 1; set { Materialize(); _m44 = value; } }

        public void SetIdentity() { this = Identity; }

        public static Matrix3D operator *(Matrix3D a, Matrix3D b)
        {
            Materialize(ref a); Materialize(ref b);
            return new Matrix3D(
                a._m11 * b._m11 + a._m12 * b._m21 + a._m13 * b._m31 + a._m14 * b._offsetX,
                a._m11 * b._m12 + a._m12 * b._m22 + a._m13 * b._m32 + a._m14 * b._offsetY,
                a._m11 * b._m13 + a._m12 * b._m23 + a._m13 * b._m33 + a._m14 * b._offsetZ,
                a._m11 * b._m14 + a._m12 * b._m24 + a._m13 * b._m34 + a._m14 * b._m44,
                a._m21 * b._m11 + a._m22 * b._m21 + a._m23 * b._m31 + a._m24 * b._offsetX,
                a._m21 * b._m12 + a._m22 * b._m22 + a._m23 * b._m32 + a._m24 * b._offsetY,
                a._m21 * b._m13 + a._m22 * b._m23 + a._m23 * b._m33 + a._m24 * b._offsetZ,
                a._m21 * b._m14 + a._m22 * b._m24 + a._m23 * b._m34 + a._m24 * b._m44,
                a._m31 * b._m11 + a._m32 * b._m21 + a._m33 * b._m31 + a._m34 * b._offsetX,
                a._m31 * b._m12 + a._m32 * b._m22 + a._m33 * b._m32 + a._m34 * b._offsetY,
                a._m31 * b._m13 + a._m32 * b._m23 + a._m33 * b._m33 + a._m34 * b._offsetZ,
                a._m31 * b._m14 + a._m32 * b._m24 + a._m33 * b._m34 + a._m34 * b._m44,
                a._offsetX * b._m11 + a._offsetY * b._m21 + a._offsetZ * b._m31 + a._m44 * b._offsetX,
                a._offsetX * b._m12 + a._offsetY * b._m22 + a._offsetZ * b._m32 + a._m44 * b._offsetY,
                a._offsetX * b._m13 + a._offsetY * b._m23 + a._offsetZ * b._m33 + a._m44 * b._offsetZ,
                a._offsetX * b._m14 + a._offsetY * b._m24 + a._offsetZ * b._m34 + a._m44 * b._m44);
        }

        private static void Materialize(ref Matrix3D m) { m.Materialize(); }

        public void Append(Matrix3D matrix) { this = this * matrix; }
        public void Prepend(Matrix3D matrix) { this = matrix * this; }

        private static Matrix3D CreateTranslation(Vector3D offset) =>
            new Matrix3D(1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, offset.X, offset.Y, offset.Z, 1);

        public void Translate(Vector3D offset) { this = this * CreateTranslation(offset); }
        public void TranslatePrepend(Vector3D offset) { this = CreateTranslation(offset) * this; }

        private static Matrix3D CreateRotation(Quaternion q, Point3D center)
        {
            double x2 = q.X + q.X, y2 = q.Y + q.Y, z2 = q.Z + q.Z;
            double xx = q.X * x2, xy = q.X * y2, xz = q.X * z2;
            double yy = q.Y * y2, yz = q.Y * z2, zz = q.Z * z2;
            double wx = q.W * x2, wy = q.W * y2, wz = q.W * z2;
            var m = new Matrix3D(
                1 - (yy + zz), xy + wz, xz - wy, 0,
                xy - wz, 1 - (xx + zz), yz + wx, 0,
                xz + wy, yz - wx, 1 - (xx + yy), 0,
                0, 0, 0, 1);
            m._offsetX = center.X - center.X * m._m11 - center.Y * m._m21 - center.Z * m._m31;
            m._offsetY = center.Y - center.X * m._m12 - center.Y * m._m22 - center.Z * m._m32;
            m._offsetZ = center.Z - center.X * m._m13 - center.Y * m._m23 - center.Z * m._m33;
            return m;
        }

        public void RotatePrepend(Quaternion quaternion) { this = CreateRotation(quaternion, new Point3D()) * this; }
        public void RotateAt(Quaternion quaternion, Point3D center) { this = this * CreateRotation(quaternion, center); }

        public Point3D Transform(Point3D point)
        {
            Materialize();
            double x = point.X, y = point.Y, z = point.Z;
            var result = new Point3D(
                x * _m11 + y * _m21 + z * _m31 + _offsetX,
                x * _m12 + y * _m22 + z * _m32 + _offsetY,
                x * _m13 + y * _m23 + z * _m33 + _offsetZ);
            double w = x * _m14 + y * _m24 + z * _m34 + _m44;
            if (w != 1)
                result = new Point3D(result.X / w, result.Y / w, result.Z / w);
            return result;
        }

        public void Transform(Point3D[] points)
        {
            // A null array throws NullReferenceException in this stub, while WPF leaves a null
            // array alone and returns.
            for (int i = 0; i < points.Length; i++)
                points[i] = Transform(points[i]);
        }

        /// <summary>Vectors take no offset.</summary>
        public Vector3D Transform(Vector3D vector)
        {
            Materialize();
            double x = vector.X, y = vector.Y, z = vector.Z;
            return new Vector3D(
                x * _m11 + y * _m21 + z * _m31,
                x * _m12 + y * _m22 + z * _m32,
                x * _m13 + y * _m23 + z * _m33);
        }

        private double[,] ToArray() => new double[,] {
            { M11, M12, M13, M14 }, { M21, M22, M23, M24 }, { M31, M32, M33, M34 }, { OffsetX, OffsetY, OffsetZ, M44 } };

        private static Matrix3D FromArray(double[,] a) => new Matrix3D(
            a[0, 0], a[0, 1], a[0, 2], a[0, 3], a[1, 0], a[1, 1], a[1, 2], a[1, 3],
            a[2, 0], a[2, 1], a[2, 2], a[2, 3], a[3, 0], a[3, 1], a[3, 2], a[3, 3]);

        /// <summary>Gauss-Jordan elimination with partial pivoting; returns the determinant and leaves the inverse in inv (when it is not 0).</summary>
        private static double Eliminate(double[,] a, double[,] inv)
        {
            double det = 1;
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++)
                    if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                if (a[p, c] == 0) return 0;
                if (p != c)
                {
                    det = -det;
                    for (int k = 0; k < 4; k++)
                    {
                        double t = a[p, k]; a[p, k] = a[c, k]; a[c, k] = t;
                        t = inv[p, k]; inv[p, k] = inv[c, k]; inv[c, k] = t;
                    }
                }
                double d = a[c, c];
                det *= d;
                for (int k = 0; k < 4; k++) { a[c, k] /= d; inv[c, k] /= d; }
                for (int r = 0; r < 4; r++)
                {
                    if (r == c) continue;
                    double f = a[r, c];
                    if (f == 0) continue;
                    for (int k = 0; k < 4; k++) { a[r, k] -= f * a[c, k]; inv[r, k] -= f * inv[c, k]; }
                }
            }
            return det;
        }

        public void Invert()
        {
            var inv = Identity.ToArray();
            if (Eliminate(ToArray(), inv) == 0)
                throw new InvalidOperationException("Matrix3D is not invertible.");
            this = FromArray(inv);
        }

        public static bool operator ==(Matrix3D a, Matrix3D b) =>
            a.M11 == b.M11 && a.M12 == b.M12 && a.M13 == b.M13 && a.M14 == b.M14 &&
            a.M21 == b.M21 && a.M22 == b.M22 && a.M23 == b.M23 && a.M24 == b.M24 &&
            a.M31 == b.M31 && a.M32 == b.M32 && a.M33 == b.M33 && a.M34 == b.M34 &&
            a.OffsetX == b.OffsetX && a.OffsetY == b.OffsetY && a.OffsetZ == b.OffsetZ && a.M44 == b.M44;
        public static bool operator !=(Matrix3D a, Matrix3D b) => !(a == b);
        public override bool Equals(object o) => o is Matrix3D m && this == m;
        /// <summary>
        /// Hashes only six of the sixteen entries, while WPF combines all sixteen, so matrices that
        /// differ only in the other entries collide here; equal matrices still get equal hashes.
        /// </summary>
        public override int GetHashCode() => M11.GetHashCode() ^ M22.GetHashCode() ^ M33.GetHashCode() ^ OffsetX.GetHashCode() ^ OffsetY.GetHashCode() ^ OffsetZ.GetHashCode();
    }
}
