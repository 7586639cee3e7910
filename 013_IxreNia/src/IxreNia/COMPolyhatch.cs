/*
 * Exposes to COM a hatch built from boundary paths, where each path is a vdCurves collection
 * carrying a clipping operation. Callers add paths as polylines and read or set their combine
 * modes as integer arrays. Reading a path by index, or enumerating, first converts every path that
 * holds curves into one sampled polyline in place, so those reads change the hatch's stored
 * geometry.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Components;
using MiviTro.PrivateProfile;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.GeometryCollections;
using MiviTro.Professional.ComponentModel;
using System.Collections;
using OpenVDF;
using MiviTro.Geometry;

namespace IxreNia
{

	[Guid("563188D5-2FD1-4c99-87A0-879C2134F62C")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDrawI5.vdPolyhatch))]
	[ComVisible(true)]
	public class cvdPolyhatch : cvdFillFigure, VDrawI5.vdPolyhatch, IEnumerable
	{
		#region VDrawI.vdPolyhatch Members
		internal MiviTro.Professional.vdFigures.vdPolyhatch Wrapper
		{
			get
			{
				return (MiviTro.Professional.vdFigures.vdPolyhatch)mObj;
			}
		}

		internal cvdPolyhatch(vdPolyhatch wrapObj)
		{
			mObj = wrapObj;
		}

		public override object ExtrusionVector
		{
			get
			{
				return Wrapper.ExtrusionVector.GPoint2Variant();
			}
			set
			{
				Wrapper.ExtrusionVector = new Vector(value.Variant2GPoint());
			}
		}

		public override double Thickness
		{
			get
			{
				return Wrapper.Thickness;
			}
			set
			{
				Wrapper.Thickness = value;
			}
		}

		void ConvertCurvesToPolylines()
		{
			int nsegs = 500;
			double maxdist = 0.0;
			// MakeHatchValid runs on the path collection before any path is inspected.
			Wrapper.PolyCurves.MakeHatchValid();
			foreach (vdCurves cvs in Wrapper.PolyCurves)
			{
				if (cvs.Count == 0)
					continue;
				// Empty paths, and paths that already hold exactly one polyline, are left as they
				// are.
				if (cvs.Count == 1)
				{
					if (cvs[0] is vdPolyline)
						continue;
				}
				vdPolyline pl = new vdPolyline();
				// Each curve's sample points are moved through its ECSMatrix and appended in
				// order. The path's curves are then replaced by this single polyline, so a path
				// made of an arc and a line becomes one vertex run.
				foreach (vdCurve cv in cvs)
				{
					gPoints pts = cv.GetSamplePoints(nsegs, maxdist);
					cv.ECSMatrix.Transform(pts);
					pl.VertexList.AddRange(pts);
				}
				cvs.RemoveAll();
				cvs.AddItem(pl);
			}
		}

		public VDrawI5.vdPolyline this[int Index]
		{
			get
			{
				ConvertCurvesToPolylines();
				// This relies on the conversion just above having left a polyline as the first
				// item of the path.
				return new cvdPolyline(Wrapper.PolyCurves[Index][0] as vdPolyline);
			}
		}

		public int Count
		{
			get
			{
				return Wrapper.PolyCurves.Count;
			}
		}

		public VDrawI5.vdPolyline AddPolyPath(int CombineMode, object VertexArray)
		{
			vdCurves pth = new vdCurves();
			Wrapper.PolyCurves.AddItem(pth);
			var pl = new vdPolyline();
			pl.VertexList.AddRange(VertexArray.Variant2GPoints());
			pth.AddItem(pl);
			// A CombineMode of 0 makes the new path a difference; any other value makes it a
			// union.
			if (CombineMode == 0)
				pth.Operation = MiviTro.Geometry.GpcWrapper.ClippingOperation.DIFFERENCE;
			else
				pth.Operation = MiviTro.Geometry.GpcWrapper.ClippingOperation.UNION;
			return new cvdPolyline(pl);
		}

		public void EraseAll()
		{
			Wrapper.PolyCurves.RemoveAll();
		}

		public object CombineList
		{
			get
			{
				Int32Array crs = new Int32Array();
				int v = 1;
				foreach (vdCurves cv in Wrapper.PolyCurves)
				{
					// Difference paths are reported as 1 and union paths as 16, with one entry per
					// path in path order.
					if (cv.Operation == GpcWrapper.ClippingOperation.DIFFERENCE)
						v = 1;
					else
						v = 16;
					crs.AddItem(v);
				}
				return crs.Int32Array2Variant();
			}
			set
			{
				Int32Array arr = value.Variant2Int32Array();
				// The array needs one entry per path. Only an entry of 1 gives difference; 16 or
				// any other value gives union.
				if (arr.Count != Wrapper.PolyCurves.Count)
					throw new System.Exception("Wrong Number of ellemts in array.");
				int cnt = 0;
				foreach (vdCurves cv in Wrapper.PolyCurves)
				{
					if (arr[cnt] == 1)
						cv.Operation = GpcWrapper.ClippingOperation.DIFFERENCE;
					else
						cv.Operation = GpcWrapper.ClippingOperation.UNION;
					cnt++;
				}
			}
		}


		public IEnumerator GetEnumerator()
		{
			ConvertCurvesToPolylines();
			int i = 0;
			// The polylines are copied into a fixed object array, so the returned enumerator walks
			// that array and not the live path collection.
			Array ar = Array.CreateInstance(typeof(object), Wrapper.PolyCurves.Count);
			foreach (vdCurves cv in Wrapper.PolyCurves)
			{
				var it = new cvdPolyline(cv[0] as vdPolyline);
				ar.SetValue(it, i);
				i++;
			}

			return ar.GetEnumerator();
		}

		#endregion
	}
}
