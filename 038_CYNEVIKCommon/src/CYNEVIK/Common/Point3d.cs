/*
 * Mutable 3D point. ToString joins X, Y and Z with colons, so (1, 2.5, 0) gives "1:2.5:0" when the
 * current culture uses a dot.
 */
using System;

namespace CYNEVIK.Common
{
    public class Point3d
    {
        public double X;
        public double Y;
        public double Z;

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString()
        {
            return String.Format("{0}:{1}:{2}", X, Y, Z);
        }
    }
}
