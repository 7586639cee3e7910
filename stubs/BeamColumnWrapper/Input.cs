// Replacement for BeamColumnWrapper.Input, the input record of the native steel-member check engine
// ("调用dll计算" in 003 BeamColumn.cs; the DLL is not in the tree). Analysis.Solver.SolveBeamCol fills it.
namespace BeamColumnWrapper
{
    public class Input
    {
        // 内力：kN、kN·m；N 以受压为正。
        public double Mx, My, T, Vx, Vy, N;
        public bool IsSeismic;
        // 承载力抗震调整系数、等效弯矩系数。
        public double gammaRE, betamx, betamy, betatx, betaty;
        // 计算长度(m)、截面塑性发展系数。
        public double l0x, l0y, gammax, gammay;
        // 截面类型(如“宽翼缘H型钢”)与型号(如“HW200x200x8x12”)。
        public string TypeSection, Section;
        // 净截面面积系数、净截面模量系数。
        public double CoefSection, CoefModulus;
        // 钢材牌号序号(GBSteelS.SteelDesignation)、强度折减系数、容许长细比。
        public int IndexSteel;
        public double CoefSteelStrength, lamdaPermit;
    }
}
