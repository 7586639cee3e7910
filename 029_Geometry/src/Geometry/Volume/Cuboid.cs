/*
 * Describes a box by a corner transform and a diagonal, and renders it by extruding a b-by-h Quad
 * by Diagonal.Z.
 */
using Geometry.Shape;
using MatrixT;
using System.Windows.Media.Media3D;

namespace Geometry.Volume
{
    public class Cuboid : IVolume
    {
        public Matrix3D OToWCS { get; set; }
        public Vector3D Diagonal { get; set; }

        public Primitive.IPrimitive GetPrimitives()
        {
            var b = Diagonal.X;
            var h = Diagonal.Y;

            var oToWCSCenter = OToWCS;
            // Moves the origin to the middle of the b-by-h face. Diagonal (4,2,5) shifts it by 2
            // and 1 in local X and Y.
            oToWCSCenter.TranslatePrepend(new Vector3D(.5 * b, .5 * h, 0));

            var oToWCS = CSTool.OToWCS(oToWCSCenter);
            
            return new Quad(b, h).GetPrimitives(oToWCS, Diagonal.Z * oToWCS.GetXAxis());
        }

        /// <summary>
        /// Shifts the origin by -b/2 on every local axis, so b=2 puts the corner at (-1,-1,-1) and
        /// centers the cube.
        /// </summary>
        public static Cuboid CreateCubeCenter(Matrix3D oToWCSCenter, double b)
        {
            var oToWCS = oToWCSCenter;
            var minus = -.5 * b;
            oToWCS.TranslatePrepend(new Vector3D(minus, minus, minus));
            return new Cuboid { OToWCS = oToWCS, Diagonal = new Vector3D(b, b, b) };
        }
    }
}
