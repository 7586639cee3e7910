using System.Windows.Media.Media3D;

namespace MatrixT
{
    /// <summary>
    /// 杆件坐标系（O：X 沿杆轴）与截面坐标系（S：截面在 XY 平面，Z 沿杆轴）之间的换算
    /// </summary>
    public static class CSTool
    {
        /// <summary>
        /// 截面坐标系到世界坐标系：截面 X→杆件 -Z，Y→Y，Z→X
        /// </summary>
        public static Matrix3D SToWCS(Matrix3D oToWCS)
        {
            var sToWCS = oToWCS;
            sToWCS.Prepend(UnitMatrix.XYZToZnYX);
            return sToWCS;
        }

        /// <summary>
        /// SToWCS 的逆换算：由截面坐标系求杆件坐标系
        /// </summary>
        public static Matrix3D OToWCS(Matrix3D sToWCS)
        {
            var sToO = UnitMatrix.XYZToZnYX;
            sToO.Invert();
            var oToWCS = sToWCS;
            oToWCS.Prepend(sToO);
            return oToWCS;
        }
    }
}
