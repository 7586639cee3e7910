using System;

namespace CYNEVIK.Common
{
    public class Point2d
    {
        public double X;
        public double Y;

        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return String.Format("{0}:{1}", X, Y);
        }

        /// <summary>
        /// Exact comparison with no tolerance; DrawHatch relies on it to require a closing vertex
        /// identical to the first.
        /// </summary>
        public override bool Equals(object obj)
        {
            Point2d other = obj as Point2d;
            return other != null && X == other.X && Y == other.Y;
        }

        public override int GetHashCode()
        {
            // X and Y are public and mutable, so a point must not change while it serves as a hash
            // key.
            return X.GetHashCode() ^ Y.GetHashCode();
        }

        public static bool operator ==(Point2d a, Point2d b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(Point2d a, Point2d b)
        {
            return !(a == b);
        }
    }
}
