/*
 * Plain data holder for a text primitive: a local-to-world transform, the string, its two
 * alignments and a height, with no behavior of its own.
 */
using System;
using System.Windows.Media.Media3D;
using MatrixT;

namespace Geometry.Primitive
{
    public class Text : IPrimitive
    {
        public Matrix3D OToWCS { get; set; }
        public string String { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public double Height { get; set; }
    }
}
