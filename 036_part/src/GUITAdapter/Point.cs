/*
 * Converts between the GUIT tuple and matrix types and the WPF Point, Point3D, Vector3D and
 * Matrix3D types. Adapter copies the components, one by one, into a target that already exists.
 * Converter creates a new target and fills it through Adapter. Transform turns a tuple into its
 * WPF form, applies a Matrix3D, then copies the result back into the same tuple.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using MatrixT;

namespace GUITAdapter
{
	using GUIT;
	public static class Adapter
	{
		/// <summary>
		/// Point is a struct, so the target is passed by ref; without ref the writes would land in
		/// a local copy and be lost.
		/// </summary>
		public static void Adapt(this TwoTuple<double> pointUI, ref Point point)
		{
			point.X = pointUI.X;
			point.Y = pointUI.Y;
		}

		public static void Adapt(this ThreeTuple<double> pointUI, ref Point3D point)
		{
			point.X = pointUI.X;
			point.Y = pointUI.Y;
			point.Z = pointUI.Z;
		}

		public static void Adapt(this Point3D point, ThreeTuple<double> pointUI)
		{
			pointUI.X = point.X;
			pointUI.Y = point.Y;
			pointUI.Z = point.Z;
		}

		public static void Adapt(this ThreeTuple<double> vectorUI, ref Vector3D vector)
		{
			vector.X = vectorUI.X;
			vector.Y = vectorUI.Y;
			vector.Z = vectorUI.Z;
		}

		public static void Adapt(this Vector3D vector, ThreeTuple<double> vectorUI)
		{
			vectorUI.X = vector.X;
			vectorUI.Y = vector.Y;
			vectorUI.Z = vector.Z;
		}

		/// <summary>
		/// Axial and Rotary are passed by ref, so the components are written into those members of
		/// six directly.
		/// </summary>
		public static void Adapt(this SixTuple<double> sixUI, SixDouble six)
		{
			sixUI.Axial.Adapt(ref six.Axial);
			sixUI.Rotary.Adapt(ref six.Rotary);
		}

		/// <summary>
		/// Copies the matrix's three axis vectors and its offset into matrixUI; ToMatrix rebuilds a
		/// Matrix3D from the same four parts.
		/// </summary>
		public static void Adapt(this Matrix3D matrix, Matrix matrixUI)
		{
			matrix.GetXAxis().Adapt(matrixUI.XAxis);
			matrix.GetYAxis().Adapt(matrixUI.YAxis);
			matrix.GetZAxis().Adapt(matrixUI.ZAxis);
			matrix.GetOffset().Adapt(matrixUI.Origin);
		}
	}

	public static class Transform
	{
		/// <summary>
		/// Transform on a Point3D applies the matrix offset, so an offset of (5,0,0) moves (1,2,3)
		/// to (6,2,3); the result overwrites the tuple.
		/// </summary>
		public static void TransformPoint(ThreeTuple<double> point, Matrix3D matrix)
		{
			matrix.Transform(point.ToPoint3D()).Adapt(point);
		}

		/// <summary>
		/// Transform on a Vector3D ignores the offset, so a pure translation leaves the vector
		/// unchanged.
		/// </summary>
		public static void TransformVector(ThreeTuple<double> vector, Matrix3D matrix)
		{
			matrix.Transform(vector.ToVector3D()).Adapt(vector);
		}
	}

	public static class Converter
	{
		public static Point ToPoint(this TwoTuple<double> pointUI)
		{
			Point point = new Point();
			pointUI.Adapt(ref point);
			return point;
		}

		public static Point[] ToPointArray(this IEnumerable <TwoTuple<double>> pointsUI)
		{
			int i = 0;
			// Count() walks the sequence once and foreach walks it again, so both passes must
			// yield the same items; an empty sequence gives an empty array.
			Point[] polygon = new Point[pointsUI.Count()];
			foreach (var pointUI in pointsUI)
			{
				polygon[i] = pointUI.ToPoint();
				i++;
			}
			return polygon;
		}

		public static Point3D ToPoint3D(this ThreeTuple<double> pointUI)
		{
			Point3D point = new Point3D();
			pointUI.Adapt(ref point);
			return point;
		}

		public static Vector3D ToVector3D(this ThreeTuple<double> vectorUI)
		{
			Vector3D vector = new Vector3D();
			vectorUI.Adapt(ref vector);
			return vector;
		}
		
		public static ThreeTuple<double> ToThreeDouble(this Vector3D vector)
		{
			ThreeTuple<double> vectorUI = new ThreeTuple<double>();
			vector.Adapt(vectorUI);
			return vectorUI;
		}

		public static SixDouble ToSixDouble(this SixTuple<double> sixUI)
		{
			SixDouble six = new SixDouble();
			sixUI.Adapt(six);
			return six;
		}

		public static Matrix3D ToMatrix(this Matrix matrixUI)
		{
			return MatrixT.MatrixExtensions.NewMatrix(matrixUI.XAxis.ToVector3D(), matrixUI.YAxis.ToVector3D(), matrixUI.ZAxis.ToVector3D(), matrixUI.Origin.ToPoint3D());
		}
	}
}
