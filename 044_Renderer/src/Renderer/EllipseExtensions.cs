/*
 * Converts ellipses between the UI model and the drawing library's vdEllipse. Toward vd, AdaptTo
 * handles the shared figure properties first. Then the center is converted with the context,
 * angles go from degrees to radians, and both axis lengths are multiplied by context.scaleHeight.
 * The reverse turns radians back into degrees and wraps each number in a Valid expression whose
 * Content is that number as text. It also adds the center as a point to context.Model.
 */
using System.Collections.Generic;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;

namespace Renderer
{
    internal static class EllipseExtensions
    {
        public static void Adapt(this UIData.Ellipse ellipse, vdEllipse vdEllipse, ToVDAssist context,
            List<InsertInfo> Infos, bool isRoot)
        {
            ellipse.AdaptTo(vdEllipse, context, Infos);
            vdEllipse.Center = ((UIData.Point)ellipse.Center).TogPoints(context);
            // Degrees to radians: a StartAngle value of 90 becomes 90 × π / 180 ≈ 1.5708.
            vdEllipse.StartAngle = ellipse.StartAngle.Value * System.Math.PI / 180;
            vdEllipse.EndAngle = ellipse.EndAngle.Value * System.Math.PI / 180;
            vdEllipse.MajorAngle = ellipse.MajorAngle.Value * System.Math.PI / 180;
            // With scaleHeight 2, a MajorLength of 10 is stored as 20.
            vdEllipse.MajorLength = ellipse.MajorLength.Value * context.scaleHeight;
            vdEllipse.MinorLength = ellipse.MijorLength.Value * context.scaleHeight;
        }
        public static vdEllipse ToVdEllipse(this UIData.Ellipse ellipse, ToVDAssist context,
            List<InsertInfo> Infos, bool isRoot)
        {
            // The new ellipse is bound to the document and given its defaults before Adapt
            // overwrites the geometry.
            vdEllipse vdEllipse = new vdEllipse();
            vdEllipse.SetUnRegisterDocument(context.Doc);
            vdEllipse.setDocumentDefaults();
            ellipse.Adapt(vdEllipse, context, Infos, isRoot);
            return vdEllipse;
        }
        public static void Adapt(this vdEllipse vdEllipse, UIData.Ellipse ellipse, FromVDAssist context)
        {
            ellipse.AdaptFrom(vdEllipse, context);
            ellipse.Center = context.Model.AddPoint(vdEllipse.Center, context.scalePoint);
            // Radians to degrees: π/2 becomes 90. Content holds the same number as text, formatted
            // by the current culture.
            ellipse.StartAngle = new UIData.Expression<double>()
            {
                Content = (vdEllipse.StartAngle * 180 / System.Math.PI).ToString(),
                ResultState = UIData.ExpressionResultState.Valid,
                Value = vdEllipse.StartAngle * 180 / System.Math.PI
            };
            ellipse.EndAngle = new UIData.Expression<double>()
            {
                Content = (vdEllipse.EndAngle * 180 / System.Math.PI).ToString(),
                ResultState = UIData.ExpressionResultState.Valid,
                Value = vdEllipse.EndAngle * 180 / System.Math.PI
            };
            ellipse.MajorAngle = new UIData.Expression<double>()
            {
                Content = (vdEllipse.MajorAngle * 180 / System.Math.PI).ToString(),
                ResultState = UIData.ExpressionResultState.Valid,
                Value = vdEllipse.MajorAngle * 180 / System.Math.PI
            };
            // With this context's scaleHeight at 2, a vd MinorLength of 20 becomes 40.
            ellipse.MijorLength = new UIData.Expression<double>()
            {
                Content = (vdEllipse.MinorLength * context.scaleHeight).ToString(),
                ResultState = UIData.ExpressionResultState.Valid,
                Value = vdEllipse.MinorLength * context.scaleHeight
            };
            ellipse.MajorLength = new UIData.Expression<double>()
            {
                Content = (vdEllipse.MajorLength * context.scaleHeight).ToString(),
                ResultState = UIData.ExpressionResultState.Valid,
                Value = vdEllipse.MajorLength * context.scaleHeight
            };
        }
        public static UIData.Ellipse ToEllipse(this vdEllipse vdEllipse, FromVDAssist context)
        {
            UIData.Ellipse ellipse = new UIData.Ellipse();
            vdEllipse.Adapt(ellipse, context);
            return ellipse;
        }
    }
}
