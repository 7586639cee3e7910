// Replacement for BeamColumnWrapper.BeamColumn, the native steel-member check engine that Analysis.Solver
// links an Input to (the DLL is not in the tree). It checks a member under one set of end forces by the
// GB50017-2003 formulas that the calculation book prints: strength (5.2.1), the stability of members under
// axial force and bending about both axes (5.2.5, with φ of appendix C and φb of appendix B) and slenderness
// λ = l0/i ≤ [λ]. One object: each Link updates its results in place.
using System;

namespace BeamColumnWrapper
{
    public class BeamColumn
    {
        const double E = 206000;    // N/mm2

        // 钢材牌号序号 → 屈服强度与按厚度分组的抗拉、抗压、抗弯强度设计值（GB50017 表3.4.1-1）。
        static readonly double[] _fy = { 235, 345, 390, 420 };
        static readonly double[][] _thick = { new double[] { 16, 40, 60, 100 }, new double[] { 16, 35, 50, 100 },
            new double[] { 16, 35, 50, 100 }, new double[] { 16, 35, 50, 100 } };
        static readonly double[][] _f = { new double[] { 215, 205, 200, 190 }, new double[] { 310, 295, 265, 250 },
            new double[] { 350, 335, 315, 295 }, new double[] { 380, 360, 340, 325 } };

        // a、b、c 类截面的 α1、α2、α3（λn ≤ 1.05 与 λn > 1.05，GB50017 表C-5）。
        static readonly double[][] _alpha = { new[] { 0.41, 0.986, 0.152, 0.986, 0.152 },
            new[] { 0.65, 0.965, 0.300, 0.965, 0.300 }, new[] { 0.73, 0.906, 0.595, 1.216, 0.302 } };

        public double fPermit { get; private set; }
        public double sigmaStrength { get; private set; }
        public double sigmaStabilityX { get; private set; }
        public double sigmaStabilityY { get; private set; }
        public bool IsOKStrength { get; private set; }
        public bool IsOKStabilityX { get; private set; }
        public bool IsOKStabilityY { get; private set; }
        public double lamdaX { get; private set; }
        public double lamdaY { get; private set; }
        public double lamdaPermitX { get; private set; }
        public double lamdaPermitY { get; private set; }
        public bool IsOklamdaX { get; private set; }
        public bool IsOklamdaY { get; private set; }

        public void Link(Input input)
        {
            if (input.IndexSteel < 0 || input.IndexSteel >= _fy.Length)
                throw new ArgumentOutOfRangeException("IndexSteel", input.IndexSteel, "钢材牌号序号超出范围。");
            var s = SectionProperty.Parse(input.TypeSection, input.Section);
            int steel = input.IndexSteel;
            double fy = _fy[steel];
            double epsilon = Math.Sqrt(235 / fy);
            int group = 0;
            while (group < 3 && s.tMax > _thick[steel][group]) group++;

            fPermit = _f[steel][group] * input.CoefSteelStrength / (input.IsSeismic ? input.gammaRE : 1);

            // 内力换算为 N、N·mm。
            double n = input.N * 1e3, mx = Math.Abs(input.Mx) * 1e6, my = Math.Abs(input.My) * 1e6;

            // 受压翼缘自由外伸宽厚比大于 13√(235/fy) 时 γx 取 1.0。
            double gammax = input.gammax;
            if (s.Kind == ShapeKind.I || s.Kind == ShapeKind.T || s.Kind == ShapeKind.Channel)
            {
                double outstand = s.Kind == ShapeKind.Channel ? s.B - s.tw : (s.B - s.tw) / 2;
                if (outstand / s.tf > 13 * epsilon) gammax = 1.0;
            }

            // 强度（5.2.1）。
            sigmaStrength = Math.Abs(n) / (input.CoefSection * s.A)
                + mx / (gammax * input.CoefModulus * s.Wx) + my / (input.gammay * input.CoefModulus * s.Wy);

            // 长细比。
            lamdaX = input.l0x * 1000 / s.ix;
            lamdaY = input.l0y * 1000 / s.iy;
            lamdaPermitX = lamdaPermitY = input.lamdaPermit;

            // 稳定（5.2.5），拉力不计。
            double nc = Math.Max(n, 0);
            double phix = Phi(lamdaX, s.ClassX, fy), phiy = Phi(lamdaY, s.ClassY, fy);
            double eta = s.IsClosed ? 0.7 : 1.0;
            double phibx = PhiB(s, lamdaY, input.l0y * 1000, fy), phiby = 1.0;
            double reduceX = 1 - 0.8 * nc / (Math.PI * Math.PI * E * s.A / (1.1 * lamdaX * lamdaX));
            double reduceY = 1 - 0.8 * nc / (Math.PI * Math.PI * E * s.A / (1.1 * lamdaY * lamdaY));
            sigmaStabilityX = reduceX <= 0 ? double.PositiveInfinity : nc / (phix * s.A)
                + input.betamx * mx / (gammax * s.Wx * reduceX) + eta * input.betaty * my / (phiby * s.Wy);
            sigmaStabilityY = reduceY <= 0 ? double.PositiveInfinity : nc / (phiy * s.A)
                + eta * input.betatx * mx / (phibx * s.Wx) + input.betamy * my / (input.gammay * s.Wy * reduceY);

            IsOKStrength = sigmaStrength <= fPermit;
            IsOKStabilityX = sigmaStabilityX <= fPermit;
            IsOKStabilityY = sigmaStabilityY <= fPermit;
            IsOklamdaX = lamdaX <= lamdaPermitX;
            IsOklamdaY = lamdaY <= lamdaPermitY;
        }

        // 轴心受压构件稳定系数（附录C，式C-1、C-2）。
        static double Phi(double lamda, int cls, double fy)
        {
            double ln = lamda / Math.PI * Math.Sqrt(fy / E);
            var a = _alpha[cls];
            if (ln <= 0.215) return 1 - a[0] * ln * ln;
            double a2 = ln <= 1.05 ? a[1] : a[3], a3 = ln <= 1.05 ? a[2] : a[4];
            double t = a2 + a3 * ln + ln * ln;
            return (t - Math.Sqrt(t * t - 4 * ln * ln)) / (2 * ln * ln);
        }

        // 均匀弯曲受弯构件的整体稳定系数 φb（附录B）：闭口截面 1.0；工字形按 B.5 近似式，
        // λy 超出其适用范围时按 B.1（βb = 1，双轴对称 ηb = 0）；T 形按 B.5；槽钢按 B.3。
        static double PhiB(SectionProperty s, double lamdaY, double l1, double fy)
        {
            double phib;
            switch (s.Kind)
            {
                case ShapeKind.I:
                    if (lamdaY <= 120 * Math.Sqrt(235 / fy))
                        return Math.Min(1.0, 1.07 - lamdaY * lamdaY / 44000 * fy / 235);
                    phib = 4320 / (lamdaY * lamdaY) * s.A * s.H / s.Wx
                        * Math.Sqrt(1 + Math.Pow(lamdaY * s.tf / (4.4 * s.H), 2)) * 235 / fy;
                    break;
                case ShapeKind.T:
                    return Math.Max(0, 1 - 0.0022 * lamdaY * Math.Sqrt(fy / 235));
                case ShapeKind.Channel:
                    phib = 570 * s.B * s.tf / (l1 * s.H) * 235 / fy;
                    break;
                default:
                    return 1.0;
            }
            return phib > 0.6 ? Math.Min(1.0, 1.07 - 0.282 / phib) : phib;
        }
    }
}
