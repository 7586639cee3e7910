/*
 * Exposes an ellipse or elliptical arc to COM by wrapping a library ellipse stored in mObj and
 * converting points and vectors to and from COM variants. Axis lengths are stored as absolute
 * values, and Area is reported as an absolute value. Sample points are transformed by the entity's
 * ECS matrix before they are returned.
 */
namespace IxreNia
{
    using System;
    using System.Runtime.InteropServices;
    using MiviTro.Geometry;
    using MiviTro.Professional.ConstantsValue;
    using MiviTro.Professional.Exceptions;
    using MiviTro.Professional.vdPrimaries;
    using VDrawI5;

[ComVisible(true), ComDefaultInterface(typeof(vdEllipse)), ClassInterface(ClassInterfaceType.None), Guid("B9BD7977-1969-40ec-8A47-12315D11C0C8")]
    public class cvdEllipse : cvdFillFigure, vdEllipse
    {
        internal MiviTro.Professional.vdFigures.vdEllipse Wrapper
        {
            get { return this.mObj as MiviTro.Professional.vdFigures.vdEllipse; }
        }
        internal cvdEllipse(MiviTro.Professional.vdFigures.vdEllipse wrapObj)
        {
            this.mObj = wrapObj;
        }
        #region vdEllipse Members
        /// <summary>
        /// The center crosses the COM boundary as a variant point, converted by the Variants
        /// helpers in both directions.
        /// </summary>
        public object CenterPoint
        {
            get
            {
                return Variants.GPoint2Variant(
                    (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).Center);
            }
            set
            {
                (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).Center=
                    Variants.Variant2GPoint(value);
            }
        }
        public double EndAngle
        {
            get
            {
                return (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).EndAngle;
            }
            set
            {
                (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).EndAngle = value;
            }
        }
        public double StartAngle
        {
            get
            {
                return (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).StartAngle;
            }
            set
            {
                (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).StartAngle = value;
            }
        }
        public double MajorLength
        {
            get
            {
                return (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).MajorLength;
            }
            // Negative input is accepted and stored as its magnitude, so -4 becomes 4; MinorLength
            // does the same.
            set
            {
                (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).MajorLength =
                System.Math.Abs(value);
            }
        }
        public double MinorLength
        {
            get
            {
                return (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).MinorLength;
            }
            set
            {
                (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).MinorLength =
                    Math.Abs(value);
            }
        }
        public double MajorAngle
        {
            get
            {
                return (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).MajorAngle;
            }
            set
            {
                (this.mObj as MiviTro.Professional.vdFigures.vdEllipse).MajorAngle = value;
            }
        }
        public override double Area
        {
            get
            {

                // The absolute value is taken, so the reported area is never negative, whatever
                // sign the library's Area() returns.
                return Math.Abs(this.Wrapper.Area());
            }
        }
        public override double Length
        {
            get
            {
                return this.Wrapper.Length();
            }
        }
        public override double Thickness
        {
            get
            {
                return this.Wrapper.Thickness;
            }
            set
            {
                (this.mObj as MiviTro.Professional.vdFigures.vdCurve).Thickness = value;
            }
        }
        public override object ExtrusionVector
        {
            get
            {
                return Variants.GPoint2Variant((this.mObj as MiviTro.Professional.vdFigures.vdCurve).ExtrusionVector);
                    
            }
            // The variant is read as a point and wrapped in a Vector before it is stored on the
            // curve.
            set
            { (this.mObj as MiviTro.Professional.vdFigures.vdCurve).ExtrusionVector =
            new MiviTro.Geometry.Vector (Variants.Variant2GPoint(value));
            }
        }
        /// <summary>
        /// Samples the curve at the given resolution and pixel size, then applies the entity's ECS
        /// matrix to those points before packing them into a COM variant.
        /// </summary>
        public override object GetSamplePoints(int CurveResolution, double PixelSize)
        {
            gPoints pts = Wrapper.GetSamplePoints(CurveResolution, PixelSize);
            Wrapper.ECSMatrix.Transform(pts);
            return Variants.GPoints2Variant(pts);
        }
        #endregion
    }
}
