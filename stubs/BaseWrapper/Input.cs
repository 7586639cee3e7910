// Replacement for BaseWrapper.Input, the input record of the native spread-footing design engine
// ("调用dll计算" in 003 BeamColumn.cs; the DLL is not in the tree). Analysis.Solver.SolveBase fills it.
namespace BaseWrapper
{
    public class Input
    {
        // 台阶数-1；标志：最后一阶配筋、抗震、允许零应力区、有底短柱。
        public int m_idxSteps;
        public bool m_bLstStl, m_bSeism, m_bZeroPressArea, m_bHasShortCol;
        // 荷载类型：0 标准组合，1 基本组合。
        public int m_idxSglLoadType;
        // 标高(m)：室外地面、基础底面、柱底(荷载作用点)。
        public double m_fElevGnd, m_fElevFnd, m_fElevCol;
        // 混凝土等级序号(0 = C20)、钢筋等级序号(GBConcreteS.BarStrengthClass)。
        public int m_idxFndCongrade, m_idxColCongrade, m_idxStllevel;
        // 地基抗震承载力调整系数、最小配筋率(%)、修正后地基承载力(kPa)、基础及其上土平均重度(kN/m3)、钢筋合力点至底面距离(mm)。
        public double m_fCoefSeism, m_fRou_min, m_fModefiedBearCap, m_fAveWeight, m_fAs;
        // 柱底内力：kN、kN·m。
        public double m_fN, m_fVx, m_fVy, m_fMx, m_fMy;
        // 由承载力特征值修正地基承载力：fak(kPa)、ηb、ηd、γ、γm(kN/m3)。
        public bool IsCalFa;
        public double m_fBearCapacity, m_fEitab, m_fEitad, m_fWeight, m_fAveWeightSoil;
        // 尺寸(mm)：短柱 b、l，柱 b0、l0；各阶每侧挑出 l、b 与阶高 h。
        public double b, l, b0, l0;
        public double l1, b1, h1, l2, b2, h2, l3, b3, h3;
    }
}
