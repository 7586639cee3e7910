using CommonT;
using FEMModelUI;
using GUITAdapter;

namespace ModelData {
    /// <summary>
    /// Rack管架扩展方法
    /// </summary>
    public static class RackExtensions {
        /// <summary>
        /// 刷新坐标系
        /// </summary>
        /// <param name="rack">目标对象</param>
        public static void RefreshCS(this Rack rack) {
            CS cs = rack.CS;
            var position = rack.Position;
            var matrix = MatrixT.UnitMatrix.XYZToXZYn;
            matrix.RotatePrepend(new System.Windows.Media.Media3D.Quaternion(MatrixT.UnitVector.YAxis, rack.Angle));
            matrix.Translate(new System.Windows.Media.Media3D.Vector3D(position.X, position.Y, rack.EL));
            cs.Name = rack.Name + "管架";
            Adapter.Adapt(matrix, cs.Matrix);
        }
    }
}
