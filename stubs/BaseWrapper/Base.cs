// Replacement for BaseWrapper.Base, the native spread-footing design engine that Analysis.Solver links an
// Input to (the DLL is not in the tree). It designs a stepped pad footing (1 to 3 steps under a short pier)
// for one set of column forces by the GB50007-2011 rules that the calculation book prints:
// corrected bearing capacity fa (5.2.4), ground pressure pk, pkmax, pkmin and the zero-pressure area when the
// base partly lifts (5.2.2; the contact pressure is found with no tension), punching (8.2.8), shear (8.2.9),
// local compression under the column (GB50010 D.5.1, plain concrete), bending and the bottom bars (8.2.11,
// 8.2.12, 8.2.1). Forces of either combination come in: standard = fundamental / 1.35 (3.0.6).
// One object: each Link updates its results in place.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseWrapper
{
    public class Base
    {
        // 混凝土 C20…C80 的 fc、ft（N/mm2，GB50010 表4.1.4）。
        static readonly double[] _fc = { 9.6, 11.9, 14.3, 16.7, 19.1, 21.1, 23.1, 25.3, 27.5, 29.7, 31.8, 33.8, 35.9 };
        static readonly double[] _ft = { 1.10, 1.27, 1.43, 1.57, 1.71, 1.80, 1.89, 1.96, 2.04, 2.09, 2.14, 2.18, 2.22 };
        // 钢筋 HPB300、HRB335、HRBF335、HRB400、HRBF400、RRB400、HRB500、HRBF500 的 fy（N/mm2）。
        static readonly double[] _fy = { 270, 300, 300, 360, 360, 360, 435, 435 };
        static readonly int[] _diams = { 10, 12, 14, 16, 18, 20, 22, 25, 28, 32 };
        const int Grid = 100;

        public double fa { get; private set; }
        public double famax { get; private set; }
        public double pk { get; private set; }
        public double pkmax { get; private set; }
        public double pkmin { get; private set; }
        public double fZeroStressRatio { get; private set; }
        public bool IsValidSubgrade { get; private set; }
        public double Fk { get; private set; }
        public double Mkx { get; private set; }
        public double Mky { get; private set; }
        public double Gk { get; private set; }

        public double F { get; private set; }
        public double Mx { get; private set; }
        public double My { get; private set; }
        public List<double> FlxList { get; } = new List<double>();
        public List<double> FcxList { get; } = new List<double>();
        public List<double> FlyList { get; } = new List<double>();
        public List<double> FcyList { get; } = new List<double>();
        public bool IsValidPunching { get; private set; }
        public bool IsIgnorePunching { get; private set; }

        public List<double> VxList { get; } = new List<double>();
        public List<double> VcxList { get; } = new List<double>();
        public List<double> VyList { get; } = new List<double>();
        public List<double> VcyList { get; } = new List<double>();
        public bool IsIgnoreShear { get; private set; }

        public double Fl { get; private set; }
        public double Fc { get; private set; }
        public double betal { get; private set; }

        public List<double> MxList { get; } = new List<double>();
        public List<double> MyList { get; } = new List<double>();
        public List<double> AsxList { get; } = new List<double>();
        public List<double> AsyList { get; } = new List<double>();
        public double AsxBend { get; private set; }
        public double AsyBend { get; private set; }
        public int DiamX { get; private set; }
        public int DiamY { get; private set; }
        public double SpacingX { get; private set; }
        public double SpacingY { get; private set; }

        // 基础平面(m)与各阶：宽度 Lx[j]、Ly[j]（j = 0 为短柱）、阶高 h[j]（mm）。
        double _lx, _ly;
        double[] _widthX, _widthY, _h;
        int _count;
        double _gj;     // 基本组合的自重及其上土重(kPa)

        public void Link(Input input)
        {
            _count = input.m_idxSteps + 1;
            double[] lo = { input.l1, input.l2, input.l3 }, bo = { input.b1, input.b2, input.b3 };
            _h = new[] { 0, input.h1, input.h2, input.h3 };
            _widthX = new double[_count + 1];
            _widthY = new double[_count + 1];
            _widthX[0] = input.l;
            _widthY[0] = input.b;
            for (int j = 1; j <= _count; j++)
            {
                _widthX[j] = _widthX[j - 1] + 2 * lo[j - 1];
                _widthY[j] = _widthY[j - 1] + 2 * bo[j - 1];
            }
            _lx = _widthX[_count] / 1000;
            _ly = _widthY[_count] / 1000;
            double area = _lx * _ly;

            // 作用：柱底内力移至基底中心；标准组合与基本组合互换（基本组合 = 1.35 标准组合）。
            double depth = input.m_fElevGnd - input.m_fElevFnd;
            double lever = input.m_fElevCol - input.m_fElevFnd;
            double mbx = input.m_fMx - lever * input.m_fVy, mby = input.m_fMy + lever * input.m_fVx;
            double ks = input.m_idxSglLoadType == 0 ? 1 : 1 / 1.35, kd = input.m_idxSglLoadType == 0 ? 1.35 : 1;
            Fk = input.m_fN * ks; Mkx = mbx * ks; Mky = mby * ks;
            F = input.m_fN * kd; Mx = mbx * kd; My = mby * kd;
            Gk = input.m_fAveWeight * area * depth;

            // 修正后的地基承载力特征值（5.2.4）。
            if (input.IsCalFa)
            {
                double bm = Math.Min(Math.Max(Math.Min(_lx, _ly), 3), 6), dm = Math.Max(depth, 0.5);
                fa = input.m_fBearCapacity + input.m_fEitab * input.m_fWeight * (bm - 3) + input.m_fEitad * input.m_fAveWeightSoil * (dm - 0.5);
            }
            else
            {
                fa = input.m_fModefiedBearCap;
            }
            if (input.m_bSeism) fa *= input.m_fCoefSeism;
            famax = 1.2 * fa;

            // 基底压力（5.2.2）；偏心大时按不受拉的接触压力求零应力区。
            double pkAll = Fk + Gk;
            pk = pkAll / area;
            double pkm = Math.Abs(Mkx) / (_lx * _ly * _ly / 6) + Math.Abs(Mky) / (_ly * _lx * _lx / 6);
            pkmax = pk + pkm;
            pkmin = pk - pkm;
            fZeroStressRatio = 0;
            IsValidSubgrade = pkAll > 0;
            if (pkAll <= 0)
            {
                fZeroStressRatio = 1;
            }
            else if (pkmin < 0)
            {
                var plane = Contact(pkAll, Mky / pkAll, Mkx / pkAll);
                IsValidSubgrade = plane != null && input.m_bZeroPressArea;
                if (plane != null)
                {
                    pkmax = plane[0] + Math.Abs(plane[1]) * _lx / 2 + Math.Abs(plane[2]) * _ly / 2;
                    int zero = 0;
                    ForCells((x, y) => { if (Pressure(plane, x, y) <= 0) zero++; });
                    fZeroStressRatio = (double)zero / (Grid * Grid);
                }
                else
                {
                    fZeroStressRatio = 1;
                }
            }

            // 基础：基本组合的基底反力（含 1.35 倍自重及其上土重，不受拉）扣除该自重后的净反力。
            foreach (var list in new[] { FlxList, FcxList, FlyList, FcyList, VxList, VcxList, VyList, VcyList, MxList, MyList, AsxList, AsyList })
                list.Clear();
            double total = F + 1.35 * Gk;
            _gj = 1.35 * Gk / area;
            var net = total > 0 ? Contact(total, My / total, Mx / total) : null;
            double ast = input.m_fAs;
            IsValidPunching = net != null && Enumerable.Range(0, _count).All(k => Height(k) - ast > 0)
                && input.m_idxFndCongrade >= 0 && input.m_idxFndCongrade < _fc.Length && input.m_idxStllevel >= 0 && input.m_idxStllevel < _fy.Length;
            if (!IsValidPunching)
            {
                IsIgnorePunching = IsIgnoreShear = false;
                Fl = Fc = betal = AsxBend = AsyBend = SpacingX = SpacingY = 0;
                DiamX = DiamY = 0;
                return;
            }
            double ft = _ft[input.m_idxFndCongrade], fy = _fy[input.m_idxStllevel];
            bool needShear = Sections(net, true, ft, fy, ast, FlxList, FcxList, VxList, VcxList, MxList, AsxList);
            needShear |= Sections(net, false, ft, fy, ast, FlyList, FcyList, VyList, VcyList, MyList, AsyList);
            IsIgnorePunching = FlxList.Concat(FlyList).All(v => v == 0);
            IsIgnoreShear = !needShear;

            // 局部受压（GB50010 D.5.1，ω = 1，fcc = 0.85fc）：柱(l0×b0)压在短柱或基础顶阶上。
            int grade = input.m_bHasShortCol ? input.m_idxColCongrade : input.m_idxFndCongrade;
            grade = Math.Min(Math.Max(grade, 0), _fc.Length - 1);
            double al = input.l0 * input.b0;
            double sx = input.m_bHasShortCol ? input.l : _widthX[1], sy = input.m_bHasShortCol ? input.b : _widthY[1];
            double c = Math.Max(0, Math.Min(Math.Min((sx - input.l0) / 2, (sy - input.b0) / 2), Math.Min(input.l0, input.b0)));
            betal = Math.Sqrt((input.l0 + 2 * c) * (input.b0 + 2 * c) / al);
            Fl = Math.Max(F, 0);
            Fc = betal * 0.85 * _fc[grade] * al / 1000;

            // 配筋：计算面积与最小配筋率（0.15%，按柱边截面）取大，直径 10～32、间距 100～200 中取用钢量最少者。
            AsxBend = Math.Max(AsxList.Max(), input.m_fRou_min / 100 * GrossArea(0, false));
            AsyBend = Math.Max(AsyList.Max(), input.m_fRou_min / 100 * GrossArea(0, true));
            int diam; double spacing;
            Choose(AsxBend, _ly * 1000 - 2 * ast, out diam, out spacing);
            DiamX = diam; SpacingX = spacing;
            Choose(AsyBend, _lx * 1000 - 2 * ast, out diam, out spacing);
            DiamY = diam; SpacingY = spacing;
        }

        // 一个方向的各控制截面：k = 0 为短柱边，k ≥ 1 为第 k 阶边；先正侧由内向外，再负侧由外向内。
        // 返回是否有截面需验算受剪（8.2.9：垂直边长不大于上部宽度加两倍有效高度）。
        bool Sections(double[] net, bool alongX, double ft, double fy, double ast,
            List<double> fl, List<double> fc, List<double> v, List<double> vc, List<double> m, List<double> As)
        {
            bool needShear = false;
            double lu = alongX ? _lx : _ly, lv = alongX ? _ly : _lx;
            double bu = alongX ? net[1] : net[2], bv = alongX ? net[2] : net[1];
            foreach (int side in new[] { 1, -1 })
            {
                var ks = Enumerable.Range(0, _count);
                foreach (int k in side > 0 ? ks : ks.Reverse())
                {
                    double tu = (alongX ? _widthX[k] : _widthY[k]) / 1000, tv = (alongX ? _widthY[k] : _widthX[k]) / 1000;
                    double hmm = Height(k), h0 = (hmm - ast) / 1000;

                    // 冲切（8.2.8）。
                    double cu = lu / 2 - tu / 2 - h0, cv = lv / 2 - tv / 2 - h0;
                    double al = cu <= 0 ? 0 : cu * lv - (cv > 0 ? cv * cv : 0);
                    double pj = Math.Max(0, Math.Max(0, net[0] + side * bu * lu / 2 + Math.Abs(bv) * lv / 2) - _gj);
                    double betahp = hmm <= 800 ? 1.0 : hmm >= 2000 ? 0.9 : 1.0 - 0.1 * (hmm - 800) / 1200;
                    double am = (tv + Math.Min(tv + 2 * h0, lv)) / 2;
                    fl.Add(pj * al);
                    fc.Add(0.7 * betahp * ft * 1000 * am * h0);

                    // 受剪（8.2.9）与受弯（8.2.11、8.2.12）。
                    double shear = 0, moment = 0;
                    ForCells((x, y) =>
                    {
                        double u = side * (alongX ? x : y), w = Math.Abs(alongX ? y : x);
                        if (u < tu / 2) return;
                        double p = (Pressure(net, x, y) - _gj) * CellArea;
                        shear += p;
                        if (w <= tv / 2 + (lv - tv) / 2 * (u - tu / 2) / (lu / 2 - tu / 2)) moment += p * (u - tu / 2);
                    });
                    double betahs = Math.Pow(800 / Math.Min(Math.Max(h0 * 1000, 800), 2000), 0.25);
                    double a0 = GrossArea(k, alongX) / 1e6 - lv * ast / 1000;
                    v.Add(Math.Abs(shear));
                    vc.Add(0.7 * betahs * ft * 1000 * a0);
                    m.Add(moment);
                    As.Add(Math.Max(0, moment) * 1e6 / (0.9 * fy * (hmm - ast)));
                    needShear |= lv <= tv + 2 * h0;
                }
            }
            return needShear;
        }

        // 截面 k 以下各阶高度和(mm)与垂直于 u 向的截面面积(mm2)。
        double Height(int k) { return _h.Skip(k + 1).Take(_count - k).Sum(); }

        double GrossArea(int k, bool alongX)
        {
            double sum = 0;
            for (int j = k + 1; j <= _count; j++) sum += (alongX ? _widthY[j] : _widthX[j]) * _h[j];
            return sum;
        }

        double CellArea { get { return _lx * _ly / (Grid * Grid); } }

        void ForCells(Action<double, double> act)
        {
            for (int i = 0; i < Grid; i++)
                for (int j = 0; j < Grid; j++)
                    act((i + 0.5) * _lx / Grid - _lx / 2, (j + 0.5) * _ly / Grid - _ly / 2);
        }

        static double Pressure(double[] plane, double x, double y)
        {
            return Math.Max(0, plane[0] + plane[1] * x + plane[2] * y);
        }

        // 不受拉的基底反力 p = max(0, a + b·x + c·y)：合力 total 作用于 (ex, ey)(m)，牛顿法求 a、b、c；
        // 合力落在基底之外时无解。
        double[] Contact(double total, double ex, double ey)
        {
            if (Math.Abs(ex) >= _lx / 2 || Math.Abs(ey) >= _ly / 2) return null;
            double area = _lx * _ly;
            var plane = new[] { total / area, total * ex / (_ly * Math.Pow(_lx, 3) / 12), total * ey / (_lx * Math.Pow(_ly, 3) / 12) };
            var target = new[] { total, total * ex, total * ey };
            Func<double[], double[]> residual = q =>
            {
                var r = new double[3];
                ForCells((x, y) => { double p = Pressure(q, x, y) * CellArea; r[0] += p; r[1] += p * x; r[2] += p * y; });
                return new[] { r[0] - target[0], r[1] - target[1], r[2] - target[2] };
            };
            var res = residual(plane);
            for (int iter = 0; iter < 100; iter++)
            {
                double norm = Norm(res);
                if (norm <= 1e-9 * total) return plane;
                var jac = new double[3, 3];
                ForCells((x, y) =>
                {
                    if (plane[0] + plane[1] * x + plane[2] * y <= 0) return;
                    var g = new[] { 1, x, y };
                    for (int r = 0; r < 3; r++)
                        for (int s = 0; s < 3; s++) jac[r, s] += g[r] * g[s] * CellArea;
                });
                var delta = Solve3(jac, res);
                if (delta == null) return null;
                double step = 1;
                double[] next = null, nextRes = null;
                for (int half = 0; half < 30; half++, step /= 2)
                {
                    next = plane.Select((q, i) => q - step * delta[i]).ToArray();
                    nextRes = residual(next);
                    if (Norm(nextRes) < norm) break;
                }
                if (Norm(nextRes) >= norm) return norm <= 1e-6 * total ? plane : null;
                plane = next;
                res = nextRes;
            }
            return Norm(res) <= 1e-6 * total ? plane : null;
        }

        double Norm(double[] r) { return Math.Abs(r[0]) + (Math.Abs(r[1]) + Math.Abs(r[2])) / Math.Max(_lx, _ly); }

        static double[] Solve3(double[,] m, double[] r)
        {
            Func<double[,], double> det = a => a[0, 0] * (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1])
                - a[0, 1] * (a[1, 0] * a[2, 2] - a[1, 2] * a[2, 0]) + a[0, 2] * (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]);
            double d = det(m);
            if (Math.Abs(d) < 1e-30) return null;
            var x = new double[3];
            for (int c = 0; c < 3; c++)
            {
                var mc = (double[,])m.Clone();
                for (int i = 0; i < 3; i++) mc[i, c] = r[i];
                x[c] = det(mc) / d;
            }
            return x;
        }

        // 满足 As 的直径与间距中用钢最少者（根数 = 1 + ⌈布筋宽度/间距⌉）；都不足时取 32@100。
        static void Choose(double need, double width, out int diam, out double spacing)
        {
            diam = 32; spacing = 100;
            double best = double.MaxValue;
            foreach (int d in _diams)
                for (int s = 200; s >= 100; s -= 10)
                {
                    double area = Math.PI / 4 * d * d * (1 + Math.Ceiling(width / s));
                    if (area >= need && area < best) { best = area; diam = d; spacing = s; }
                }
        }
    }
}
