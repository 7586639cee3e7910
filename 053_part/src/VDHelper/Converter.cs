/*
 * Extension methods that map WPF 3D points and vectors, and two alignment enums, onto the drawing
 * library's gPoint, gPoints, Vector and justification constants, with no change of value. Each
 * call builds a fresh object from the X, Y and Z components of its input.
 */
using System;
using System.Windows.Media.Media3D;
using CommonT;
using Geometry.Primitive;
using MatrixT;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;


namespace VDHelper
{
    /// <summary>
    /// .net型とMiviTro型の変換機能を提供します
    /// </summary>
    public static class Converter
    {
        public static gPoint TogPoint(this Point3D point)
        {
            return new gPoint(point.X, point.Y, point.Z);
        }
        public static gPoint TogPoint(this Vector3D point)
        {
            return new gPoint(point.X, point.Y, point.Z);
        }

        public static Point3D ToPoint(this gPoint point)
        {
            return new Point3D(point.x, point.y, point.z);
        }

        public static MiviTro.Geometry.Vector ToVector(this Vector3D vector)
        {
            return new MiviTro.Geometry.Vector(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// The gPoints is created sized to the array length, and each element is converted in array
        /// order. A null array throws at the Length read.
        /// </summary>
        public static gPoints TogPoints(this Point3D[] pointArray)
        {
            var points = new gPoints(pointArray.Length);

            pointArray.ForAll(point => points.Add(point.TogPoint()));
            return points;
        }

        #region enum
        /// <summary>
        /// Maps left, center and right one-to-one. Any other value has no counterpart and throws
        /// InvalidOperationException.
        /// </summary>
        public static VdConstHorJust ToVdConstHorJust(this HorizontalAlignment alignment)
        {
            {
                switch (alignment)
                {
                    case HorizontalAlignment.Left:
                        return VdConstHorJust.vdAlignmentLeft;
                    case HorizontalAlignment.Center:
                        return VdConstHorJust.vdAlignmentCenter;
                    case HorizontalAlignment.Right:
                        return VdConstHorJust.vdAlignmentRight;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }
        /// <summary>
        /// Center maps to the library's "middle" constant. Any value other than top, center or
        /// bottom throws InvalidOperationException.
        /// </summary>
        public static VdConstVerJust ToVdConstVerJust(this VerticalAlignment alignment)
        {
            {
                switch (alignment)
                {
                    case VerticalAlignment.Top:
                        return VdConstVerJust.vdAlignmentTop;
                    case VerticalAlignment.Center:
                        return VdConstVerJust.vdAlignmentMiddle;
                    case VerticalAlignment.Bottom:
                        return VdConstVerJust.vdAlignmentBottom;
                    default:
                        throw new InvalidOperationException();
                }
            }
        }
        #endregion
    }
}
