/*
 * Wraps a geometry gPoint as a COM vdxyz point, and every member reads or writes that one instance
 * directly. A point passed to the second constructor is therefore shared, so edits made here show
 * up for its other holders. Value converts the point to and from a variant through the Variants
 * helpers.
 */
using System;
using System.Runtime.InteropServices;
using VDrawI5;
using MiviTro.Geometry;

namespace IxreNia
{
	/// <summary>
	/// Summary description for Cvdxyz.
	/// </summary>
	[Guid("02209453-C8D0-4fff-A365-D662B6EE67DA"),
	 ClassInterface(ClassInterfaceType.None),
	 ComDefaultInterface(typeof(VDrawI5.vdxyz)),
	 ComVisible (true)
	]
	public class cvdxyz:VDrawI5.vdObject,VDrawI5.vdxyz
	{
		protected gPoint mObj=null;
		public cvdxyz()
		{
			mObj=new gPoint();
		}

		internal MiviTro.Geometry.gPoint Wrapper
		{
			get{return mObj;}
		}

		public cvdxyz(gPoint  wrapObj)
		{
			mObj=wrapObj;
		}

		public object WrapperObject
		{
			get{return Wrapper;}
		}

		public int objectptr
		{
			get
			{
				object pnt=Wrapper;
				// Returns the COM IUnknown pointer of the wrapped gPoint, converted to an int.
				return System.Runtime.InteropServices.Marshal.GetIUnknownForObject(pnt).ToInt32();
			}
		}

		public object Value
		{
			get{return Variants.GPoint2Variant(Wrapper);}
			set
			{
				Wrapper.CopyFrom(Variants.Variant2GPoint(value));
			}
		}
		#region vdxyz Members

		public double x
		{
			get
			{
				return Wrapper.x;
			}
			set
			{
				Wrapper.x=value;
			}
		}

		public double y
		{
			get
			{
				return Wrapper.y;
			}
			set
			{
				Wrapper.y=value;
			}
		}

		public double z
		{
			get
			{
				return Wrapper.z;
			}
			set
			{
				Wrapper.z=value;
			}
		}

		public void Transformby(vdmatrix mat)
		{
			// mat must be a cvdmatrix, or the cast throws InvalidCastException. CopyFrom writes
			// the result into the existing gPoint, so anyone sharing it sees the transformed
			// coordinates.
			MiviTro.Geometry.Matrix mx=((cvdmatrix)mat).Wrapper;
			MiviTro.Geometry.gPoint pt=mx.Transform(Wrapper);
			Wrapper.CopyFrom(pt);
		}

		public void SetValueEx(double x, double y, double z)
		{
			Wrapper.x=x;
			Wrapper.y=y;
			Wrapper.z=z;	
		}

		public string ObjectType 
		{
			get
			{
				// Upper-cases the runtime type name, giving "GPOINT" when the wrapped object is a
				// plain gPoint.
				return Wrapper.GetType().Name.ToUpper();
			}
		}

		#endregion		
	}

}
