/*
 * Applies a Matrix3D in place to model objects. It covers node positions, a beam's web normal, and
 * the forces of concentrated, distributed and node loads. For loads, only the SixDouble forces are
 * passed on, and relative positions are left unchanged.
 */
using System.Windows;
using System.Windows.Media.Media3D;
using CommonT;
using MatrixT;

namespace FEMModel {
    public static class MatrixExtensions {
        public static void Transform(this Matrix3D matrix, Node node){
            node.Position = matrix.Transform(node.Position);
        }

        public static void TransformNormal(this Matrix3D matrix, Beam beam){
            // The Vector3D overload of Matrix3D.Transform ignores translation, so only the linear
            // part changes the normal.
            beam.Normal = matrix.Transform(beam.Normal);
        }

        public static void Transform(this Matrix3D matrix, ForceConcLine force){
            matrix.Transform(force.Force);
        }

        public static void Transform(this Matrix3D matrix, ForceDistrLine force){
            matrix.Transform(force.Start);
            matrix.Transform(force.End);
        }

        public static void TransformLoad(this Matrix3D matrix, BeamLoadConc load) {
            matrix.Transform(load.Load);
        }

        public static void TransformLoad(this Matrix3D matrix, BeamLoadDistr load){
            matrix.Transform(load.Load);
        }

        public static void TransformLoad(this Matrix3D matrix, NodeLoad load) {
            matrix.Transform(load.Load);
        }
    }
}
