/*
 * Evaluates the expression-valued properties of each figure kind in the module that holds its
 * owning model's variables. Decode dispatches on the runtime type. Shapes evaluate View and
 * LineTypeScale and then their own fields. Arrays evaluate their layout fields and then dispatch
 * again on the primitive they repeat, and script figures run their script in the same module.
 */
using CommonT;
using PythonWrapper;
using System;
using System.Linq;
using UIData;

namespace Analysis
{
    internal static partial class PrimitiveExtensions
    {
        /// <summary>
        /// Branches are tested in the order written and the first match wins; a kind matching none
        /// throws InvalidCastException, which TryDecoder reports as false.
        /// </summary>
        public static void Decode(this PyModule module, IPrimitive primitive)
        {
            if (primitive is Line)
            {
                module.Decode((Line)primitive);
            }
            else if (primitive is Polyline)
            {
                module.Decode((Polyline)primitive);
            }
            else if (primitive is Arc)
            {
                module.Decode((Arc)primitive);
            }
            else if (primitive is Circle)
            {
                module.Decode((Circle)primitive);
            }
            else if (primitive is Ellipse)
            {
                module.Decode((Ellipse)primitive);
            }
            else if (primitive is Text)
            {
                module.Decode((Text)primitive);
            }
            else if (primitive is Dimension)
            {
                module.Decode((Dimension)primitive);
            }
            else if (primitive is ComplexPrimitive)
            {
                module.Decode((ComplexPrimitive)primitive);
            }
            else if (primitive is RectArray)
            {
                module.Decode((RectArray)primitive);
            }
            else if (primitive is PolarArray)
            {
                module.Decode((PolarArray)primitive);
            }
            else if (primitive is ScriptPrimitive)
            {
                module.Decode((ScriptPrimitive)primitive);
            }
            else
            {
                throw new InvalidCastException();
            }
        }

        /// <summary>
        /// Every kind evaluates View. DecodeBase adds LineTypeScale for PrimitiveBase kinds, which
        /// the array and script paths do not call.
        /// </summary>
        private static void DecodePrimitive(this PyModule module, IPrimitive item)
        {
            module.DecodeImmediatelyValue(item.View);
        }

        private static void DecodeBase(this PyModule module, PrimitiveBase item)
        {
            module.DecodePrimitive((IPrimitive)item);
            module.DecodeImmediatelyValue(item.LineTypeScale);
        }

        private static void Decode(this PyModule module, Line item)
        {
            module.DecodeBase(item);
        }

        private static void Decode(this PyModule module, Polyline item)
        {
            module.DecodeBase(item);
            // Bulges are evaluated vertex by vertex before the pen and hatch fields; an empty
            // vertex list goes straight to them.
            item.Vertexes.ForAll(vertex =>
            {
                module.DecodeImmediatelyValue(vertex.Bulge);
            });
            module.DecodeImmediatelyValue(item.PenWidth);
            module.DecodeImmediatelyValue(item.HatchAngle);
            module.DecodeImmediatelyValue(item.HatchScale);
        }

        private static void Decode(this PyModule module, Arc item)
        {
            module.DecodeBase(item);
            module.DecodeImmediatelyValue(item.Radius);
            module.DecodeImmediatelyValue(item.StartAngle);
            module.DecodeImmediatelyValue(item.EndAngle);
        }

        private static void Decode(this PyModule module, Circle item)
        {
            module.DecodeBase(item);
            module.DecodeImmediatelyValue(item.Radius);
        }

        private static void Decode(this PyModule module, Ellipse item)
        {
            module.DecodeBase(item);
            module.DecodeImmediatelyValue(item.StartAngle);
            module.DecodeImmediatelyValue(item.EndAngle);
            module.DecodeImmediatelyValue(item.MijorLength);
            module.DecodeImmediatelyValue(item.MajorLength);
            module.DecodeImmediatelyValue(item.MajorAngle);
        }

        private static void Decode(this PyModule module, Text item)
        {
            module.DecodeBase(item);
            module.DecodeImmediatelyValue(item.Content);
            module.DecodeImmediatelyValue(item.Height);
            module.DecodeImmediatelyValue(item.WidthFactor);
            module.DecodeImmediatelyValue(item.Rotation);
        }

        private static void Decode(this PyModule module, Dimension item)
        {
            module.DecodeBase(item);
            module.DecodeImmediatelyValue(item.Rotation);
            module.DecodeImmediatelyValue(item.DimText);
        }

        private static void Decode(this PyModule module, RectArray item)
        {
            // The wrapped primitive is decoded last, through the dispatcher, so an array nested in
            // an array recurses until a non-array primitive is reached.
            module.DecodePrimitive(item);
            module.DecodeImmediatelyValue(item.ArrayAngle);
            module.DecodeImmediatelyValue(item.Column);
            module.DecodeImmediatelyValue(item.ColumnOffSet);
            module.DecodeImmediatelyValue(item.Row);
            module.DecodeImmediatelyValue(item.RowOffSet);
            module.DecodeImmediatelyValue(item.View);
            module.DecodeImmediatelyValue(item.RecrtInsertPoint);
            module.Decode(item.Primitive);
        }

        private static void Decode(this PyModule module, PolarArray item)
        {
            module.DecodePrimitive(item);
            module.DecodeImmediatelyValue(item.FillAngle);
            module.DecodeImmediatelyValue(item.ItemAngle);
            module.DecodeImmediatelyValue(item.Total);
            module.DecodeImmediatelyValue(item.View);
            module.DecodeImmediatelyValue(item.PolarInsertPoint);
            module.Decode(item.Primitive);
        }

        /// <summary>
        /// A blank script is skipped. Otherwise it runs in the same module as its owner's script,
        /// so it can use that model's variables, and a failed run throws ApplicationException.
        /// </summary>
        private static void Decode(this PyModule module, ScriptPrimitive item)
        {
            string expr = item.Script;
            if (!string.IsNullOrWhiteSpace(expr))
            {
                module.Execute(expr);
            }
        }
    }
}
