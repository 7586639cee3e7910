/*
 * Converts an arc between the application's Arc model and the drawing library's vdArc, in both
 * directions, including its hatch settings. Going out, angles turn from degrees into radians and
 * coordinates pass through the ToVDAssist scale. Coming back, radians turn into degrees, points
 * are added to the FromVDAssist model and numbers are wrapped as valid Expression values. ToVdArc
 * and ToArc create a fresh target and hand it to the matching Adapt, which can also refresh an
 * existing object.
 */
using System;
using System.Collections.Generic;

using MiviTro.Professional.vdFigures;
using UIData;
using MiviTro.Professional.vdObjects;

using MiviTro.Professional.Constants;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;

namespace Renderer
{
    static class ArcExtensions
    {
        /// <summary>
        /// Runs AdaptTo first, so the geometry and hatch values written below overwrite anything it
        /// sets on the same properties.
        /// </summary>
        public static void Adapt(this Arc arc, vdArc vdArc, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {
            arc.AdaptTo(vdArc, context, Infos);
            vdArc.Center = ((Point)arc.Center).TogPoints(context);
            // Degrees to radians: a StartAngle of 90 becomes 90 * π / 180 ≈ 1.5708.
            vdArc.StartAngle = arc.StartAngle.Value * Math.PI / 180;
            vdArc.EndAngle = arc.EndAngle.Value * Math.PI / 180;
            vdArc.Radius = arc.Radius.Value * context.scaleHeight;

            // A fresh vdHatchProperties replaces any earlier one. When the arc has no hatch, or
            // its FillMode is FillModeNone, the vdArc keeps these default, unconfigured hatch
            // settings.
            vdArc.HatchProperties = new vdHatchProperties();
            vdHatchProperties vdHatchProperties = vdArc.HatchProperties;
            Hatch hatch = arc.HantchPropertise;
            if (hatch != null && hatch.FillMode != ConstFill.FillModeNone)
            {
                vdHatchProperties.FillMode = hatch.FillMode.ToVdFillMode();
                // The fill colours are set to ByLayer and ByBlock rather than taken from the
                // hatch.
                vdHatchProperties.FillColor = new vdColor() { ColorFlag = vdColor.ColorType.ByLayer };
                vdHatchProperties.FillBkColor = new vdColor() { ColorFlag = vdColor.ColorType.ByBlock };
                vdHatchProperties.BlockOffsetXdir = hatch.Xdir;
                vdHatchProperties.BlockOffsetYdir = hatch.Ydir;
                vdHatchProperties.DrawBoundary = hatch.DrawBoundary;
                vdHatchProperties.gradientAngle = hatch.GradientAngle;
                hatch.GradientColor2.Adapt( vdHatchProperties.gradientColor2);
                vdHatchProperties.gradientTypeProp = hatch.GradientTypeProp.ToVdGradientType();
                vdHatchProperties.HatchAngle = hatch.HatchAngle;
                vdHatchProperties.HatchMode = hatch.HatchMode.ToVdHatchMethod();
                // Origin and pattern are copied only when present; otherwise the defaults of the
                // new vdHatchProperties stay.
                if (hatch.HatchOrigin != null)
                {
                    vdHatchProperties.HatchOrigin = ((Point)hatch.HatchOrigin).TogPoints(context);
                }
                if (hatch.HatchPattern != null)
                {
                    vdHatchProperties.HatchPattern = hatch.HatchPattern.ToVdHatchPattern(context);
                }
                vdHatchProperties.HatchScale = hatch.HatchScale * context.scalePoint;
                vdHatchProperties.Solid2dTransparency = hatch.Solid2dTransparency;
                
               
            }
        }
        public static vdArc ToVdArc(this Arc arc, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {
            vdArc vdArc = new vdArc();
            // The document is attached and its defaults are applied before Adapt runs, so the
            // values copied from the arc win over those defaults.
            vdArc.SetUnRegisterDocument(context.Doc);
            vdArc.setDocumentDefaults();
            arc.Adapt(vdArc, context, Infos, isRoot);
            return vdArc;
        }
        public static void Adapt(this vdArc vdArc, Arc arc, FromVDAssist context)
        {
            arc.AdaptFrom(vdArc, context);
            // context.Model has to be set beforehand, because the centre is registered through it,
            // scaled by scalePoint.
            arc.Center = context.Model.AddPoint(vdArc.Center, context.scalePoint);
            // Each Expression is marked Valid and gets its Content from the number's ToString,
            // which follows the current culture. A radius of 2 with scaleHeight 0.5 gives Value 1
            // and Content "1"; a StartAngle of π radians gives 180.
            arc.Radius = new Expression<double>() { Content = (vdArc.Radius * context.scaleHeight).ToString(), ResultState = ExpressionResultState.Valid, Value = (vdArc.Radius * context.scaleHeight) };
            arc.StartAngle = new Expression<double>() { Content = (vdArc.StartAngle * 180 / Math.PI).ToString(), ResultState = ExpressionResultState.Valid, Value = (vdArc.StartAngle * 180 / Math.PI) };
            arc.EndAngle = new Expression<double>() { Content = (vdArc.EndAngle * 180 / Math.PI).ToString(), ResultState = ExpressionResultState.Valid, Value = (vdArc.EndAngle * 180 / Math.PI) };

            // The arc always receives a new Hatch. If vdArc has no hatch properties, it keeps that
            // Hatch's defaults.
            arc.HantchPropertise = new Hatch();
            vdHatchProperties vdHatchProperties = vdArc.HatchProperties;
            Hatch hatch = arc.HantchPropertise;
            if (vdArc.HatchProperties != null)
            {
                ComplexPrimitive model = context.Model;
                hatch.FillMode = vdHatchProperties.FillMode.ToFillMode();
                vdHatchProperties.FillColor.Adapt(hatch.FillColor);
                vdHatchProperties.FillBkColor.Adapt(hatch.FillBKColor);
                hatch.Xdir = vdHatchProperties.BlockOffsetXdir;
                hatch.Ydir = vdHatchProperties.BlockOffsetYdir;
                hatch.DrawBoundary = vdHatchProperties.DrawBoundary;
                hatch.GradientAngle = vdHatchProperties.gradientAngle;
                vdHatchProperties.gradientColor2.Adapt(hatch.GradientColor2);
                hatch.GradientTypeProp = vdHatchProperties.gradientTypeProp.ToGradientType();
                hatch.HatchAngle = vdHatchProperties.HatchAngle;
                hatch.HatchMode = vdHatchProperties.HatchMode.ToHatchMethod();
                // The hatch origin goes through the model like the centre, scaled by scalePoint,
                // while HatchScale below is multiplied by scaleHeight.
                hatch.HatchOrigin = model.AddPoint(vdHatchProperties.HatchOrigin, context.scalePoint);
                hatch.HatchPattern = vdHatchProperties.HatchPattern.ToHatchPattern(context);
                hatch.HatchScale = vdHatchProperties.HatchScale * context.scaleHeight;
                hatch.Solid2dTransparency = vdHatchProperties.Solid2dTransparency;
            }
        }
        public static Arc ToArc(this vdArc vdArc, FromVDAssist context)
        {
            Arc arc = new Arc();
            vdArc.Adapt(arc, context);
            return arc;
        }
    }
}
