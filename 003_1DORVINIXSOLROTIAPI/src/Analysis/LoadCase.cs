using System.Windows.Media.Media3D;

using UIData;
using MatrixT;
using GBSeismicDB;

namespace Analysis
{
    /// <summary>
    /// 荷载工况枚举
    /// </summary>
    public enum LoadCase { Self, Add = 0, Medium, MediuExpt, Live, PipeHor, Wind, SeismicX, SeismicY, SeismicZ }
}
