// Stands in for the MiviTro CAD engine: the geometry members the DXF reader and writer (019) call. Plain point,
// vector and matrix arithmetic (the DXF records hold coordinates in object or world systems).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MiviTro.Geometry
{
    public partial class gPoint
    {
        public bool AreEqual(gPoint other, double equality)
        {
            return other != null && Math.Abs(x - other.x) <= equality && Math.Abs(y - other.y) <= equality && Math.Abs(z - other.z) <= equality;
        }

        public bool AreEqual(gPoint other)
        {
            return AreEqual(other, Globals.DefaultPointEquality);
        }

        public double Distance2D(gPoint other)
        {
            return Math.Sqrt((x - other.x) * (x - other.x) + (y - other.y) * (y - other.y));
        }

        public double Distance3D(gPoint other)
        {
            return Math.Sqrt((x - other.x) * (x - other.x) + (y - other.y) * (y - other.y) + (z - other.z) * (z - other.z));
        }

        public gPoint Polar(double angle, double distance)
        {
            return new gPoint(x + distance * Math.Cos(angle), y + distance * Math.Sin(angle), z);
        }

        public static gPoint Polar(gPoint origin, double angle, double distance)
        {
            return origin.Polar(angle, distance);
        }

        public gPoint AsgPoint()
        {
            return new gPoint(x, y, z);
        }

        public static gPoint operator +(gPoint a, gPoint b)
        {
            return new gPoint(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public partial class Vector
    {
        public double Angle2DDirection()
        {
            return Globals.FixAngle(Math.Atan2(y, x));
        }

        public static Vector CrossProduct(Vector a, Vector b)
        {
            return new Vector(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector operator +(Vector a, Vector b)
        {
            return new Vector(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public bool AreEqual(Vector other)
        {
            return AreEqual(other, Globals.DefaultPointEquality);
        }
    }

    public partial class Vertex
    {
        public Vertex(gPoint point) : base(point.x, point.y, point.z) { }

        public Vertex(Vertex other) : base(other.x, other.y, other.z)
        {
            Bulge = other.Bulge;
        }

        public Vertex(double x, double y, double z) : base(x, y, z) { }
    }

    public partial class Vertexes
    {
        public Vertexes() { }

        public Vertexes(IEnumerable<Vertex> vertexes)
        {
            foreach (var vertex in vertexes)
            {
                base.Add(new Vertex(vertex));
            }
        }

        public Vertexes(gPoints points)
        {
            foreach (var point in points)
            {
                Add(point);
            }
        }

        public bool AddItem(Vertex vertex)
        {
            base.Add(vertex);
            return true;
        }

        public int FindVertexPoint(gPoint point)
        {
            return FindIndex(v => v.AreEqual(point, Globals.DefaultPointEquality));
        }

        public bool IsClosed()
        {
            return Count > 1 && this[0].AreEqual(this[Count - 1], Globals.DefaultPointEquality);
        }

        public Vertex Last()
        {
            return Count == 0 ? null : this[Count - 1];
        }

        public gPoints GetPoints()
        {
            var points = new gPoints();
            foreach (var vertex in this)
            {
                points.Add(new gPoint(vertex));
            }
            return points;
        }
    }

    public partial class gPoints
    {
        public gPoints() { }

        public gPoints(IEnumerable<gPoint> points) : base(points) { }

        public gPoints(int capacity) : base(capacity) { }

        public bool AddItem(gPoint point)
        {
            Add(point);
            return true;
        }

        public void RemoveAll()
        {
            Clear();
        }
    }

    public partial class DoubleArray
    {
        public DoubleArray(IEnumerable<double> values) : base(values) { }

        public bool AddItem(double value)
        {
            Add(value);
            return true;
        }

        public void RemoveAll()
        {
            Clear();
        }
    }

    public partial class Int32Array
    {
        public bool AddItem(int value)
        {
            Add(value);
            return true;
        }
    }

    /// <summary>Bytes, read from and written as the hex strings of DXF binary records.</summary>
    public partial class ByteArray
    {
        public ByteArray(IEnumerable<byte> bytes) : base(bytes) { }

        public void AddHexString(string hex)
        {
            hex = hex.Trim();
            for (int i = 0; i + 1 < hex.Length; i += 2)
            {
                Add(byte.Parse(hex.Substring(i, 2), NumberStyles.HexNumber));
            }
        }

        public string ToHexString()
        {
            return ToHexString(0, Count);
        }

        public string ToHexString(int start, int count)
        {
            var text = new System.Text.StringBuilder();
            for (int i = start; i < Count && i < start + count; i++)
            {
                text.Append(this[i].ToString("X2"));
            }
            return text.ToString();
        }
    }

    public partial class Box
    {
        public Box(gPoint min, gPoint max)
        {
            AddPoint(min);
            AddPoint(max);
        }

        public gPoint UpperLeft { get { return new gPoint(Min.x, Max.y, Max.z); } }
        public gPoint LowerRight { get { return new gPoint(Max.x, Min.y, Min.z); } }
    }

    public partial class Matrix
    {
        public Matrix(Matrix other)
        {
            FromArray(other.ToArray());
        }

        public void Invert()
        {
            FromArray(GetInvertion().ToArray());
        }

        public void Transform(Vertexes points)
        {
            foreach (var point in points) TransformPt(point, point);
        }

        public Vector TransformVector(Vector vector)
        {
            double x = A00 * vector.x + A01 * vector.y + A02 * vector.z;
            double y = A10 * vector.x + A11 * vector.y + A12 * vector.z;
            double z = A20 * vector.x + A21 * vector.y + A22 * vector.z;
            vector.x = x; vector.y = y; vector.z = z;
            return vector;
        }

        /// <summary>Applies the object coordinate system of <paramref name="extrusion"/> (the DXF arbitrary axis algorithm).</summary>
        public void ApplyECS2WCS(Vector extrusion)
        {
            Multiply(ECS2WCS(extrusion));
        }

        public void ApplyWCS2ECS(Vector extrusion)
        {
            Multiply(ECS2WCS(extrusion).GetInvertion());
        }

        private static Matrix ECS2WCS(Vector extrusion)
        {
            var n = new Vector(extrusion.x, extrusion.y, extrusion.z);
            n.Normalize();
            Vector ax = Math.Abs(n.x) < 1.0 / 64 && Math.Abs(n.y) < 1.0 / 64 ? Vector.CrossProduct(new Vector(0, 1, 0), n) : Vector.CrossProduct(new Vector(0, 0, 1), n);
            ax.Normalize();
            Vector ay = Vector.CrossProduct(n, ax);
            ay.Normalize();
            var m = new Matrix();
            m.A00 = ax.x; m.A01 = ay.x; m.A02 = n.x;
            m.A10 = ax.y; m.A11 = ay.y; m.A12 = n.y;
            m.A20 = ax.z; m.A21 = ay.z; m.A22 = n.z;
            return m;
        }
    }

    public static partial class Globals
    {
        public const double DefaultLinearEquality = 1e-9;
        public const double DefaultPointEquality = 1e-9;
        public const double DefaultAngularEquality = 1e-9;

        public static bool AreEqualLength(double a, double b)
        {
            return AreEqual(a, b, DefaultLinearEquality);
        }

        public static bool AreEqualPoint(gPoint a, gPoint b)
        {
            return a.AreEqual(b, DefaultPointEquality);
        }

        public static bool AreEqualAngle(double a, double b, double equality)
        {
            return AreEqual(a, b, equality);
        }

        public static double RadiansToDegrees(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>The angle in [0, 2 pi).</summary>
        public static double FixAngle(double angle)
        {
            angle %= 2 * Math.PI;
            if (angle < 0) angle += 2 * Math.PI;
            return angle;
        }

        public static double GetAngle(gPoint from, gPoint to)
        {
            return FixAngle(Math.Atan2(to.y - from.y, to.x - from.x));
        }

        /// <summary>Intersection of the lines p1-p2 and p3-p4 in the xy plane: 1, or 0 if they are parallel.</summary>
        public static int IntersectionLL2D(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint result)
        {
            return IntersectionLL(p1, p2, p3, p4, result) ? 1 : 0;
        }

        private static bool IntersectionLL(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint result)
        {
            double d = (p2.x - p1.x) * (p4.y - p3.y) - (p2.y - p1.y) * (p4.x - p3.x);
            if (Math.Abs(d) < 1e-12) return false;
            double t = ((p3.x - p1.x) * (p4.y - p3.y) - (p3.y - p1.y) * (p4.x - p3.x)) / d;
            result.x = p1.x + t * (p2.x - p1.x);
            result.y = p1.y + t * (p2.y - p1.y);
            result.z = p1.z;
            return true;
        }
    }
}

namespace MiviTro.Geometry
{
    public partial class Vector
    {
        public static Vector operator *(Vector vector, double factor)
        {
            return new Vector(vector.x * factor, vector.y * factor, vector.z * factor);
        }
    }

    public partial class Vertexes
    {
        public Vertexes(int capacity) : base(capacity) { }

        public void AddRange(IEnumerable<gPoint> points)
        {
            foreach (var point in points) Add(point);
        }
    }

    public partial class Matrix
    {
        public Vertex Transform(Vertex vertex)
        {
            var result = new Vertex(vertex);
            TransformPt(vertex, result);
            return result;
        }
    }
}

namespace MiviTro.Generics
{
    public partial class vdArray<T>
    {
        public vdArray() { }

        public vdArray(int capacity) : base(capacity) { }
    }
}
