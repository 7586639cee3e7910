/*
 * Expands a polar array into a render object tree. GetMatrixes computes one transform per array
 * item from the item count and the angles. ToRenderObject then builds a child for the array's
 * primitive under each transform, beneath one parent that carries the given object matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using CommonT;

namespace Renderer
{
    static class PolarArrayExtensions
    {
        public static void Adapt(this UIData.PolarArray polar, ToVDAssist context,double parentScale)
        {

        }

        static List<Matrix> GetMatrixes(this UIData.PolarArray polar,double sc1,double sc2)
        {
            var point = polar.PolarInsertPoint;
            var x = point.X.Value;
            var y = point.Y.Value;
            var total = polar.Total.Value;
            var fill = polar.FillAngle.Value;
            var angle = polar.ItemAngle.Value;
            int t;
            double a;//angle between items
            // The method type decides how the count and spacing are derived. A fill angle of 360
            // with a total of 4 gives a = 360 / 3 = 120, placing items at 0, 120, 240 and 360
            // degrees; Max(1, total - 1) stops a total of 1 from dividing by zero. In the default
            // case the count is derived: a fill of 180 with an item angle of 45 gives (int)(180 /
            // 45 + 1) = 5 items.
            switch (polar.Type)
            {
                case UIData.MethodType.TotalAndFillAngle:
                    t = (int)total;
                    a = fill / System.Math.Max(1, total - 1);
                    break;
                case UIData.MethodType.TotalAndItemAngle:
                    t = (int)total;
                    a = angle;
                    break;
                default:
                    t = (int)(fill / angle + 1);
                    a = angle;
                    break;
            }
            var matrix = Matrix.Identity;
            var ls = new List<Matrix>();
            for (int i = 0; i < t; i++)
            {
                var m = matrix;
                // WPF Matrix.Rotate takes degrees and turns about the origin. The translation is
                // appended after it, so each copy is rotated first and then moved to the insert
                // point.
                m.Rotate(a * i);
                m.Translate(x, y);
                ls.Add(m);
            }
            return ls;
        }
        public static RenderObject ToRenderObject(this UIData.PolarArray polar, Matrix objectMatrix, RenderObject parent,double sc1,double sc2)
        {
            RenderObject result = new RenderObject();
            result.Parent = parent;
            result.Complex = null;
            result.ObjectMatrix = objectMatrix;
            var prim = polar.Primitive;
            var m = prim.GetInsertMatrix();
            polar.GetMatrixes(sc1,sc2).ForAll(t =>
                                       {
                                           // m * t applies the primitive's own insert matrix
                                           // before the array transform, because WPF matrices act
                                           // on row vectors.
                                           var child = prim.ToRenderObject(m * t, result,sc1,sc2);
                                           result.Children.Add(child);
                                       });

            return result;

        }

    }
}
