/*
 * Exposes a library circle figure to COM clients through the VDrawI5 vdCircle interface. Every
 * property and method forwards to the wrapped object held in mObj. Point-valued members pass
 * through the Variants helpers in both directions, so COM callers send and receive variants rather
 * than gPoint values. Sample points are moved out of the circle's own coordinate system before
 * they are returned.
 */
using System;
using System.Runtime.InteropServices;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Serialize;
using MiviTro.Professional.vdFigures;

using VDRAWI = VDrawI5;
namespace IxreNia
{
	/// <summary>
	/// Represents a object that is of a circle figure.
	/// </summary>
	[Guid("DFED15D2-4474-4144-9156-4E4B13FA3E1C")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDRAWI.vdCircle))]
	[ComVisible(true)]
	public class cvdCircle : cvdFillFigure,  VDRAWI.vdCircle
	{
		#region INTERNAL_REGION

		internal MiviTro.Professional.vdFigures.vdCircle Wrapper
		{
			get
			{
				// The cast relies on the constructor having stored a vdFigures.vdCircle in mObj.
				return  (MiviTro.Professional.vdFigures.vdCircle)mObj;
			}
		}
    
		internal cvdCircle (MiviTro.Professional.vdFigures.vdCircle wrapObj)
		{
			this.mObj = wrapObj;
		}

		#endregion

		public object CenterPoint
		{
			set
			{
				Wrapper.Center = Variants.Variant2GPoint(value);
			}
			get
			{
				return Variants.GPoint2Variant(Wrapper.Center);
			}
		}
    
		public double Radius
		{
			set
			{
				Wrapper.Radius = value;
			}
			get
			{
				return Wrapper.Radius;
			}
		}

		public override double Area
		{
			get
			{
				// The sign of the wrapped area is dropped, so a value of -12.5 is reported as
				// 12.5.
				return Math.Abs(Wrapper.Area());
			}
		}

		public override double Length
		{
			get
			{
				return Wrapper.Length();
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
				Wrapper.Thickness =value;
			}
		}

		/// <summary>
		/// Gets or sets the normal of the entity that this curve is defined.
		/// </summary>
		public override object ExtrusionVector
		{
			set
			{
				// ExtrusionVector is reached through the vdCurve base type, and the incoming
				// variant point is wrapped in a Vector.
				vdCurve mycurve = (vdCurve) Wrapper;
				mycurve.ExtrusionVector = new Vector(Variants.Variant2GPoint(value));
			}
			get
			{
				vdCurve mycurve = (vdCurve) Wrapper;
				return Variants.GPoint2Variant(mycurve.ExtrusionVector);
			}
		}

		public override object GetSamplePoints(int CurveResolution,double PixelSize)
		{
			gPoints mypnts = Wrapper.GetSamplePoints(CurveResolution, PixelSize);
            // The sample points are transformed in place by ECSMatrix before conversion, so
            // callers get them in the space that matrix maps to.
            Wrapper.ECSMatrix.Transform(mypnts);
            return Variants.GPoints2Variant(mypnts);           
		}
	}
}
