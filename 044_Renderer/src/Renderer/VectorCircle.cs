/*
 * Converts circles, including their hatch fill, between UIData.Circle and vdCircle in both
 * directions. ToVdCircle creates a vdCircle bound to the document without registering it, applies
 * the document defaults and fills it through Adapt. ToCircle builds a Circle and fills it through
 * the reverse Adapt, adding its center to the context model as a point.
 */
using System.Collections.Generic;
using UIData;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
namespace Renderer
{
    internal static class CircleExtensions
    {
        static double rad;

        /// <summary>
        /// The common properties are copied by AdaptTo first. The center and radius are then scaled
        /// by the context.
        /// </summary>
        public static void Adapt(this Circle circle, vdCircle vdCircle, ToVDAssist context,List<InsertInfo> Infos,bool isRoot)
        {
            circle.AdaptTo(vdCircle, context, Infos);
            vdCircle.Center = circle.Center.TogPoints(context);
            // Example: radius 2.5 with scaleHeight 100 gives 250.
            vdCircle.Radius = circle.Radius.Value * context.scaleHeight;
            // A fresh hatch object replaces any earlier one. A source with no hatch, or with
            // FillModeNone, therefore leaves the default hatch settings.
            vdCircle.HatchProperties = new vdHatchProperties();
            var hatchpro = vdCircle.HatchProperties;
            var hatch = circle.HantchPropertise;
            if (hatch != null && hatch.FillMode != ConstFill.FillModeNone)
            {
                hatchpro.FillMode = hatch.FillMode.ToVdFillMode();
                // The fill colors are fixed to by-entity and by-layer; the source hatch colors are
                // not used here.
                hatchpro.FillColor = new MiviTro.Professional.vdObjects.vdColor() { ColorFlag = MiviTro.Professional.vdObjects.vdColor.ColorType.COL_BYENTITY };
                hatchpro.FillBkColor = new MiviTro.Professional.vdObjects.vdColor() { ColorFlag = MiviTro.Professional.vdObjects.vdColor.ColorType.COL_LAYER };
                hatchpro.BlockOffsetXdir = hatch.Xdir;
                hatchpro.BlockOffsetYdir = hatch.Ydir;
                hatchpro.DrawBoundary = hatch.DrawBoundary;
                hatchpro.gradientAngle = hatch.GradientAngle;
                hatch.GradientColor2.Adapt(hatchpro.gradientColor2);
                hatchpro.gradientTypeProp = hatch.GradientTypeProp.ToVdGradientType();
                hatchpro.HatchAngle = hatch.HatchAngle;
                hatchpro.HatchMode = hatch.HatchMode.ToVdHatchMethod();
                // When origin or pattern is null, the new hatch object keeps its default values.
                if (hatch.HatchOrigin != null)
                {
                    hatchpro.HatchOrigin = hatch.HatchOrigin.TogPoints(context);
                }
                if (hatch.HatchPattern != null)
                {
                    hatchpro.HatchPattern = hatch.HatchPattern.ToVdHatchPattern(context);
                }
                // Hatch scale follows the point scale.
                hatchpro.HatchScale = hatch.HatchScale * context.scalePoint;
                hatchpro.Solid2dTransparency = hatch.Solid2dTransparency;
            }
        }

        public static vdCircle ToVdCircle(this Circle circle, ToVDAssist context, List<InsertInfo> Infos, bool isRoot)
        {
            var vdCircle = new vdCircle();
            vdCircle.SetUnRegisterDocument(context.Doc);
            vdCircle.setDocumentDefaults();
            circle.Adapt(vdCircle, context, Infos, isRoot);
            return vdCircle;
        }

        /// <summary>
        /// Radius is multiplied by scaleHeight and stored as a valid expression whose Content is
        /// the same number as text. Example: 250 with scaleHeight 0.01 gives 2.5 and "0.01"-scaled
        /// Content "2.5".
        /// </summary>
        public static void Adapt(this vdCircle vdCircle, Circle circle, FromVDAssist context)
        {
            circle.AdaptFrom(vdCircle, context);
            circle.Center = context.Model.AddPoint(vdCircle.Center, context.scalePoint);
            circle.Radius = new Expression<double>()
            { Content = (vdCircle.Radius * context.scaleHeight).ToString(), ResultState = ExpressionResultState.Valid, Value = vdCircle.Radius * context.scaleHeight };
            // A new Hatch is always assigned, even when the vd circle has no hatch properties.
            circle.HantchPropertise = new Hatch();
            var vdhatch = vdCircle.HatchProperties;
            var uhatch = circle.HantchPropertise;
            if (vdCircle.HatchProperties != null)
            {
                var flow = context.Model;
                uhatch.FillMode = vdhatch.FillMode.ToFillMode();
                vdhatch.FillColor.Adapt(uhatch.FillColor);
                vdhatch.FillBkColor.Adapt(uhatch.FillBKColor);
                uhatch.Xdir = vdhatch.BlockOffsetXdir;
                uhatch.Ydir = vdhatch.BlockOffsetYdir;
                uhatch.DrawBoundary = vdhatch.DrawBoundary;
                uhatch.GradientAngle = vdhatch.gradientAngle;
                vdhatch.gradientColor2.Adapt(uhatch.GradientColor2);
                uhatch.GradientTypeProp = vdhatch.gradientTypeProp.ToGradientType();
                uhatch.HatchAngle = vdhatch.HatchAngle;
                uhatch.HatchMode = vdhatch.HatchMode.ToHatchMethod();
                uhatch.HatchOrigin = flow.AddPoint(vdhatch.HatchOrigin, context.scalePoint);
                uhatch.HatchPattern = vdhatch.HatchPattern.ToHatchPattern(context);
                // In this direction the hatch scale uses scaleHeight.
                uhatch.HatchScale = vdhatch.HatchScale * context.scaleHeight;
                uhatch.Solid2dTransparency = vdhatch.Solid2dTransparency;
            }
        }
        public static Circle ToCircle(this vdCircle vdCircle, FromVDAssist context)
        {
            var circle = new Circle();
            vdCircle.Adapt(circle, context);
            return circle;
        }
    }
}
