// Stands in for WPF System.Windows.Media.Media3D.Quaternion (PresentationCore): the axis-angle form the tree builds.
namespace System.Windows.Media.Media3D
{
    [Serializable]
    public struct Quaternion
    {
        /// <summary>Rotation by angleInDegrees about axisOfRotation (right hand).</summary>
        public Quaternion(Vector3D axisOfRotation, double angleInDegrees)
        {
            double length = axisOfRotation.Length;
            if (length == 0)
                throw new InvalidOperationException("Zero axis of rotation.");
            double half = angleInDegrees % 360.0 * (Math.PI / 360.0);
            Vector3D v = axisOfRotation * (Math.Sin(half) / length);
            X = v.X; Y = v.Y; Z = v.Z; W = Math.Cos(half);
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; }
    }
}
