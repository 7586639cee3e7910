/*
 * Converts 2D points between UIData.Point, whose coordinates are expressions, and gPoint. The
 * overloads that take a ToVDAssist apply the assist's scaling when the point is marked
 * IsAutoScale; the others copy coordinates unchanged. Going back, each coordinate becomes a fresh
 * expression that holds both the number and its text.
 */
using MiviTro.Geometry;

namespace Renderer
{
    internal static class PointExtensions
    {
        /// <summary>
        /// Example: a value of 10 with scalePoint 2 and scaleGenral 4 gives 10 * 2 / 4 = 5. A
        /// scaleGenral of zero gives infinity or NaN, because double division does not throw.
        /// </summary>
        public static double Scale(this double value, ToVDAssist context)
        {
            return value * context.scalePoint / context.scaleGenral ;
        }
        public static void Adapt(this UIData.Point point, ToVDAssist context, gPoint gPoint)
        {
            // A point not marked IsAutoScale keeps its coordinates, so TogPoints(context) then
            // gives the same result as TogPoints().
            if (point.IsAutoScale)
            {
                gPoint.x = point.X.Value.Scale(context);
                gPoint.y = point.Y.Value.Scale(context);
            }
            else
            {
                gPoint.x = point.X.Value;
                gPoint.y = point.Y.Value;
            }
        }
        public static gPoint TogPoints(this UIData.Point point, ToVDAssist context)
        {
            gPoint gPoint = new gPoint();
            point.Adapt(context, gPoint);
            return gPoint;
        }
        public static void Adapt(this UIData.Point point, gPoint gPoint)
        {
            gPoint.x = point.X.Value;
            gPoint.y = point.Y.Value;
        }
        public static gPoint TogPoints(this UIData.Point point)
        {
            gPoint gPoint = new gPoint();
            point.Adapt(gPoint);
            return gPoint;
        }
        public static void Adapt(this gPoint gPoint, UIData.Point point, FromVDAssist context)
        {
            var x = gPoint.x;
            var y = gPoint.y;
            // The content text comes from double.ToString, so it follows the current culture's
            // number format.
            point.X = new UIData.Expression<double>()
            {
                Content = x.ToString(),
                Value = x,
                ResultState = UIData.ExpressionResultState.New,
            };
            point.Y = new UIData.Expression<double>()
            {
                Content = y.ToString(),
                Value = y,
                ResultState = UIData.ExpressionResultState.New,
            };
        }
        public static UIData.Point ToPoint(this gPoint gPoint, FromVDAssist context)
        {
            UIData.Point point = new UIData.Point();
            gPoint.Adapt(point, context);
            return point;
        }
    }
}
