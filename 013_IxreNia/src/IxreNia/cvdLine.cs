/*
 * Exposes a library line figure to COM clients through the VDrawI5 vdLine interface. Each member
 * forwards to the wrapped vdFigures.vdLine in mObj. Start and end points, the extrusion vector and
 * sample points are converted between variants and gPoint values by the Variants helpers. A line
 * always reports zero area, and its sample points are transformed by the figure's ECS matrix
 * before they are returned to the caller.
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
	/// Represents a object that is of a line figure. 
	/// </summary>	
	[Guid("FC7A3914-8BBF-4fba-A0CB-76E7CED5424D")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(VDRAWI.vdLine))]
	[ComVisible(true)]
	public class cvdLine :cvdFigure, VDRAWI.vdLine
	{	
		#region INTERNAL_REGION
		
		internal MiviTro.Professional.vdFigures.vdLine Wrapper
		{
			get
			{
				// The cast relies on the constructor having stored a vdFigures.vdLine in mObj.
				return  (MiviTro.Professional.vdFigures.vdLine)mObj;
			}
		}

		internal cvdLine (MiviTro.Professional.vdFigures.vdLine wrapObj)
		{
			this.mObj = wrapObj;
		}

		#endregion

		public object StartPoint
		{
			set
			{
				Wrapper.StartPoint = Variants.Variant2GPoint(value);
			}
			get
			{
				return Variants.GPoint2Variant(Wrapper.StartPoint);
			}
		}
		
		public object EndPoint
		{
			set
			{
				Wrapper.EndPoint = Variants.Variant2GPoint(value);
			}
			get
			{
				return Variants.GPoint2Variant(Wrapper.EndPoint);
			}
		}
    
		
		public override double Area
		{
			get
			{
				// A line encloses no region, so its area is fixed at 0.0 regardless of its points.
				return 0.0;
			}
		}
    
		public override double Length
		{
			get
			{
				// The length comes from the wrapped line's own calculation.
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
				// The extrusion vector is read and written through the vdCurve base type, and the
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
            // The sampled points are transformed in place by ECSMatrix before conversion, so they
            // are not in the line's own coordinate system.
            Wrapper.ECSMatrix.Transform(mypnts);
            return Variants.GPoints2Variant(mypnts);           
		}
	}
}
