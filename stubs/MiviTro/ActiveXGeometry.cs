// Stands in for the MiviTro CAD engine: the geometry members that 013 (the ActiveX object model) calls. Points,
// vectors, matrices and boxes do their plain math; nothing here is computed for display.
using System;
using System.Collections.Generic;

namespace MiviTro.Geometry
{
    public partial class gPoint
    {

        public void CopyFrom(gPoint point)
        {
            x = point.x;
            y = point.y;
            z = point.z;
        }





        public static double Distance3D(gPoint p1, gPoint p2)
        {
            return Math.Sqrt((p2.x - p1.x) * (p2.x - p1.x) + (p2.y - p1.y) * (p2.y - p1.y) + (p2.z - p1.z) * (p2.z - p1.z));
        }

        public static gPoint MidPoint(gPoint p1, gPoint p2)
        {
            return new gPoint((p1.x + p2.x) / 2, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
        }
    }

    public partial class Vector : gPoint
    {

        /// <summary>The unit normal of the plane through three points; false if they are on one line.</summary>
        public static bool CalculateNormal3P(gPoint p1, gPoint p2, gPoint p3, out Vector normal)
        {
            gPoint a = p2 - p1, b = p3 - p1;
            normal = new Vector(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
            if (normal.x == 0 && normal.y == 0 && normal.z == 0)
                return false;
            normal.Normalize();
            return true;
        }
    }

    public partial class Vertex
    {

    }

    public partial class Vertexes
    {

        public Vertexes(IEnumerable<gPoint> points)
        {
            AddRange(points);
        }

    }

    public partial class gPoints
    {



        public void RemoveLast() { RemoveAt(Count - 1); }

        public gPoint Last() { return this[Count - 1]; }

    }

    public partial class DoubleArray
    {
    }

    public partial class Int32Array
    {
    }

    public partial class ByteArray
    {
    }

    public partial class Box
    {



        public double ZMin { get { return Min.z; } }
        public double ZMax { get { return Max.z; } }



        public bool Contains(gPoint p)
        {
            return !IsEmpty && p.x >= Min.x && p.x <= Max.x && p.y >= Min.y && p.y <= Max.y;
        }

        public Box ToBox() { return this; }
    }

    public partial class Matrix
    {

        public void CopyFrom(Matrix matrix) { FromArray(matrix.ToArray()); }


        /// <summary>The direction the matrix maps the Z axis to.</summary>
        public Vector Zdir
        {
            get
            {
                Vector v = new Vector(A02, A12, A22);
                v.Normalize();
                return v;
            }
        }

        public System.Drawing.Point Transform2GDIPoint(gPoint point)
        {
            gPoint p = Transform(point);
            return new System.Drawing.Point((int)Math.Round(p.x), (int)Math.Round(p.y));
        }








        private static double[] Cross(double[] a, double[] b)
        {
            return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        }
    }

    /// <summary>Scales, rotations, Z direction and offset read off a matrix.</summary>
    public partial class MatrixParts
    {
        public MatrixParts(Matrix matrix)
        {
            Scales = new gPoint(Math.Sqrt(matrix.A00 * matrix.A00 + matrix.A10 * matrix.A10 + matrix.A20 * matrix.A20),
                Math.Sqrt(matrix.A01 * matrix.A01 + matrix.A11 * matrix.A11 + matrix.A21 * matrix.A21),
                Math.Sqrt(matrix.A02 * matrix.A02 + matrix.A12 * matrix.A12 + matrix.A22 * matrix.A22));
            MatrixProperties.getRotations(matrix, out double rx, out double ry, out double rz);
            Rotations = new gPoint(rx, ry, rz);
            Zangle = rz;
            Zdir = matrix.Zdir;
            Offset = matrix.Offset;
        }

        public double Zangle { get; private set; }
        public Vector Zdir { get; private set; }
        public gPoint Offset { get; private set; }
        public gPoint Scales { get; private set; }
        public gPoint Rotations { get; private set; }

    }

    public partial class OsnapPoints : gPoints
    {
    }

    public partial class gPoly
    {
    }

    public partial class GpcWrapper
    {
    }

    public partial class LUnits
    {
        public LUnits() { }

        public LUnits(LUnitType unitType, short precision, LZeroSuppression zeroSuppression)
        {
            UType = unitType;
            Precision = precision;
        }

        public string FormatLength(double value)
        {
            return value.ToString("F" + Precision, System.Globalization.CultureInfo.InvariantCulture);
        }

        public double LengthFromString(string value)
        {
            return double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public partial class AUnits
    {
        public AUnits() { }

        public AUnits(AUnitType unitType, short precision, AZeroSuppression zeroSuppression)
        {
            UType = unitType;
            Precision = precision;
        }

        /// <summary>Formats an angle given in radians as decimal degrees.</summary>
        public string FormatAngle(double value)
        {
            return Globals.RadiansToDegrees(value).ToString("F" + Precision, System.Globalization.CultureInfo.InvariantCulture);
        }

        public double AngleFromString(string value)
        {
            return Globals.DegreesToRadians(double.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public static partial class Globals
    {
        public const double VD_TWOPI = 2 * Math.PI;




        public static bool PointOnLine3d(gPoint p1, gPoint p2, gPoint p)
        {
            double len = gPoint.Distance3D(p1, p2);
            return Math.Abs(gPoint.Distance3D(p1, p) + gPoint.Distance3D(p, p2) - len) <= 1e-9 * Math.Max(1, len);
        }

        /// <summary>Intersection of the lines p1-p2 and p3-p4 in the XY plane into <paramref name="result"/>: 1 if they meet, 0 if parallel.</summary>
        public static int IntersectionLL3D(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint result)
        {
            double d = (p2.x - p1.x) * (p4.y - p3.y) - (p2.y - p1.y) * (p4.x - p3.x);
            if (Math.Abs(d) < 1e-12)
                return 0;
            double t = ((p3.x - p1.x) * (p4.y - p3.y) - (p3.y - p1.y) * (p4.x - p3.x)) / d;
            result.CopyFrom(new gPoint(p1.x + t * (p2.x - p1.x), p1.y + t * (p2.y - p1.y), p1.z + t * (p2.z - p1.z)));
            return 1;
        }

        /// <summary>Centre of the circle through three points (XY plane); null if they are on one line.</summary>
        public static gPoint getCircleCenFrom3Pts(gPoint a, gPoint b, gPoint c)
        {
            double d = 2 * (a.x * (b.y - c.y) + b.x * (c.y - a.y) + c.x * (a.y - b.y));
            if (Math.Abs(d) < 1e-12)
                return null;
            double a2 = a.x * a.x + a.y * a.y, b2 = b.x * b.x + b.y * b.y, c2 = c.x * c.x + c.y * c.y;
            return new gPoint((a2 * (b.y - c.y) + b2 * (c.y - a.y) + c2 * (a.y - b.y)) / d,
                (a2 * (c.x - b.x) + b2 * (a.x - c.x) + c2 * (b.x - a.x)) / d, a.z);
        }

        /// <summary>Segments for an arc of the radius so that each chord deviates at most <paramref name="pixelSize"/> (at least <paramref name="resolution"/> on a full circle).</summary>
        public static int getArcNumSegments(int resolution, double pixelSize, double radius, double angle)
        {
            double sweep = angle <= 0 ? VD_TWOPI : angle;
            int n = resolution;
            if (pixelSize > 0 && radius > pixelSize)
                n = Math.Max(n, (int)Math.Ceiling(VD_TWOPI / (2 * Math.Acos(1 - pixelSize / radius))));
            return Math.Max(1, (int)Math.Ceiling(n * sweep / VD_TWOPI));
        }

        public static gPoints GetArcSamplePoints(int segments, double radius, double startAngle, double endAngle)
        {
            double sweep = FixAngle(endAngle - startAngle);
            if (sweep == 0)
                sweep = VD_TWOPI;
            gPoints points = new gPoints();
            for (int i = 0; i <= segments; i++)
                points.Add(new gPoint(0, 0).Polar(startAngle + sweep * i / segments, radius));
            return points;
        }
    }
}
