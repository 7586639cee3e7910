// Stands in for the MiviTro CAD engine: geometry types (points, vertices, matrix, unit settings).
using System.Collections.Generic;

namespace MiviTro.Geometry
{
    public partial class gPoint
    {
        public double x;
        public double y;
        public double z;

        public gPoint() { }

        public gPoint(double x, double y) : this(x, y, 0) { }

        public gPoint(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>A polyline vertex: a point with the bulge of the segment that starts at it.</summary>
    public partial class Vertex : gPoint
    {
        public double Bulge;

        public Vertex() { }

        public Vertex(double x, double y, double z, double bulge) : base(x, y, z)
        {
            Bulge = bulge;
        }

        public gPoint VertexPoint
        {
            get { return new gPoint(x, y, z); }
        }
    }

    public partial class Vertexes : List<Vertex>
    {
        public void Add(gPoint point)
        {
            base.Add(point as Vertex ?? new Vertex(point.x, point.y, point.z, 0));
        }

        public void Add(double x, double y, double z, double bulge)
        {
            base.Add(new Vertex(x, y, z, bulge));
        }

        public void RemoveAll()
        {
            Clear();
        }
    }

    public partial class DoubleArray : List<double>
    {
    }

    /// <summary>4x4 matrix, row major: A03/A13/A23 hold the translation.</summary>
    public partial class Matrix
    {
        public double A00, A01, A02, A03;
        public double A10, A11, A12, A13;
        public double A20, A21, A22, A23;
        public double A30, A31, A32, A33;

        public Matrix()
        {
            IdentityMatrix();
        }

        public void IdentityMatrix()
        {
            A00 = A11 = A22 = A33 = 1;
            A01 = A02 = A03 = A10 = A12 = A13 = A20 = A21 = A23 = A30 = A31 = A32 = 0;
        }

        /// <summary>Writes the transformed <paramref name="source"/> into <paramref name="result"/> (they may be one point).</summary>
        public void TransformPt(gPoint source, gPoint result)
        {
            double x = A00 * source.x + A01 * source.y + A02 * source.z + A03;
            double y = A10 * source.x + A11 * source.y + A12 * source.z + A13;
            double z = A20 * source.x + A21 * source.y + A22 * source.z + A23;
            result.x = x;
            result.y = y;
            result.z = z;
        }
    }

    public partial class LUnits
    {
        public enum LUnitType
        {
            Scientific = 1,
            Decimal = 2,
            Engineering = 3,
            Architectural = 4,
            Fractional = 5,
            MicroStationDecimal = 6
        }

        public enum LZeroSuppression
        {
            Yes = 0,
            BothNo = 1,
            FeetZero = 2,
            InchZero = 3,
            LeadingSuppress = 4,
            TrailingSuppress = 8,
            SuppressTrailingZeros = 8,
            Suppress = 8,
            None = 0,
            SuppressLeadingZeros = 4,
        }
    }

    public partial class AUnits
    {
        public enum AUnitType
        {
            DecimalDegree = 0,
            Decimal = 0,
            DegreesMinutesSeconds = 1,
            CenTesimalDegree = 2,
            NewGrade = 3,
            Mill = 4,
            Deg = 0
        }

        public enum AZeroSuppression
        {
            None = 0,
            Feet = 1,
            Inches = 2,
            Suppress = 3,
            Suppress0 = 3,
            SuppressLeadingZeros = 3
        }
    }
}
