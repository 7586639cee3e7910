/*
 * Applies a Matrix3D to UI joint positions, treated as points, and to bar normals, treated as
 * vectors. Each method works on one object or on each item of a collection, through
 * GUITAdapter.Transform.
 */
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace FEMModelAdapter
{
    public static class ModelHelper
    {
        public static void Transform(this FEMModelUI.Joint joint, Matrix3D matrix)
        {
            GUITAdapter.Transform.TransformPoint(joint.Position, matrix);
        }

        public static void Transform(this ICollection<FEMModelUI.Joint> joints, Matrix3D matrix)
        {
            foreach (var joint in joints)
                joint.Transform(matrix);
        }

        public static void TransformBarNormal(this FEMModelUI.Bar bar, Matrix3D matrix)
        {
            // Normals go through TransformVector rather than TransformPoint, the call used for
            // joint positions.
            GUITAdapter.Transform.TransformVector(bar.Normal, matrix);
        }

        public static void TransformBarNormal(this ICollection<FEMModelUI.Bar> bars, Matrix3D matrix)
        {
            foreach (var bar in bars)
                bar.TransformBarNormal(matrix);
        }
    }
}
