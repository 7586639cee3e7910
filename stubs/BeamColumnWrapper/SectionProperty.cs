// Part of the replacement for the native steel-member check engine behind BeamColumnWrapper: the section
// properties that the engine takes from the section type and designation it is given (Input.TypeSection,
// Input.Section). The engine's own section table is not in the tree, so the dimensions are read from the
// designation, as the section names give them: H/I, T and channel "H×B×tw×tf" (e.g. HW200x200x8x12),
// round tube "D×t" (e.g. Φ159x6), square tube "H×B×t" or "B×t", angle "B×b×t" or "b×t" (mm).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace BeamColumnWrapper
{
    internal enum ShapeKind { I, T, Channel, Tube, Box, Angle }

    internal class SectionProperty
    {
        public ShapeKind Kind;
        public double H, B, tw, tf;          // mm
        public double A, Ix, Iy, Wx, Wy;     // mm2, mm4, mm3 (W about the extreme fibre)
        public double ix, iy;                // mm
        public double tMax;                  // thickest plate, mm (design strength group)
        public bool IsRolled;                // hot rolled (not welded / user defined)

        public static SectionProperty Parse(string type, string designation)
        {
            type = type ?? string.Empty;
            var d = Regex.Matches(designation ?? string.Empty, @"\d+(\.\d+)?").Cast<Match>()
                .Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
            var s = new SectionProperty { IsRolled = !type.StartsWith("自定义") && !type.Contains("焊") };

            if (type.Contains("H型钢") || type.Contains("工字钢")) s.Kind = ShapeKind.I;
            else if (type.Contains("T型钢")) s.Kind = ShapeKind.T;
            else if (type.Contains("槽钢")) s.Kind = ShapeKind.Channel;
            else if (type.Contains("方钢管")) s.Kind = ShapeKind.Box;
            else if (type.Contains("钢管")) s.Kind = ShapeKind.Tube;
            else if (type.Contains("角钢")) s.Kind = ShapeKind.Angle;
            else throw new NotSupportedException(string.Format("截面类型“{0}”无法验算。", type));

            int need = s.Kind == ShapeKind.Tube || (s.Kind == ShapeKind.Box || s.Kind == ShapeKind.Angle) && d.Length == 2 ? 2
                : s.Kind == ShapeKind.Box || s.Kind == ShapeKind.Angle ? 3 : 4;
            if (d.Length < need || d.Take(need).Any(v => v <= 0))
                throw new ArgumentException(string.Format("截面型号“{0}”未给出{1}的尺寸。", designation, type));

            var rects = new List<double[]>();   // x0, y0, width, height, sign
            switch (s.Kind)
            {
                case ShapeKind.I:
                    s.H = d[0]; s.B = d[1]; s.tw = d[2]; s.tf = d[3];
                    rects.Add(new[] { 0, 0, s.B, s.tf, 1 });
                    rects.Add(new[] { 0, s.H - s.tf, s.B, s.tf, 1 });
                    rects.Add(new[] { (s.B - s.tw) / 2, s.tf, s.tw, s.H - 2 * s.tf, 1 });
                    break;
                case ShapeKind.T:
                    s.H = d[0]; s.B = d[1]; s.tw = d[2]; s.tf = d[3];
                    rects.Add(new[] { 0, s.H - s.tf, s.B, s.tf, 1 });
                    rects.Add(new[] { (s.B - s.tw) / 2, 0, s.tw, s.H - s.tf, 1 });
                    break;
                case ShapeKind.Channel:
                    s.H = d[0]; s.B = d[1]; s.tw = d[2]; s.tf = d[3];
                    rects.Add(new[] { 0, 0, s.B, s.tf, 1 });
                    rects.Add(new[] { 0, s.H - s.tf, s.B, s.tf, 1 });
                    rects.Add(new[] { 0, s.tf, s.tw, s.H - 2 * s.tf, 1 });
                    break;
                case ShapeKind.Box:
                    s.H = d[0]; s.B = need == 2 ? d[0] : d[1]; s.tw = s.tf = d[need - 1];
                    rects.Add(new[] { 0, 0, s.B, s.H, 1 });
                    rects.Add(new[] { s.tw, s.tf, s.B - 2 * s.tw, s.H - 2 * s.tf, -1 });
                    break;
                case ShapeKind.Angle:
                    s.B = d[0]; s.H = need == 2 ? d[0] : d[1]; s.tw = s.tf = d[need - 1];
                    rects.Add(new[] { 0, 0, s.B, s.tf, 1 });
                    rects.Add(new[] { 0, s.tf, s.tw, s.H - s.tf, 1 });
                    break;
                case ShapeKind.Tube:
                    s.H = s.B = d[0]; s.tw = s.tf = d[1];
                    double r = d[0] / 2, ri = r - d[1];
                    s.A = Math.PI * (r * r - ri * ri);
                    s.Ix = s.Iy = Math.PI / 4 * (Math.Pow(r, 4) - Math.Pow(ri, 4));
                    s.Wx = s.Wy = s.Ix / r;
                    break;
            }
            if (rects.Count > 0)
            {
                double a = rects.Sum(q => q[4] * q[2] * q[3]);
                double xc = rects.Sum(q => q[4] * q[2] * q[3] * (q[0] + q[2] / 2)) / a;
                double yc = rects.Sum(q => q[4] * q[2] * q[3] * (q[1] + q[3] / 2)) / a;
                s.A = a;
                s.Ix = rects.Sum(q => q[4] * (q[2] * Math.Pow(q[3], 3) / 12 + q[2] * q[3] * Math.Pow(q[1] + q[3] / 2 - yc, 2)));
                s.Iy = rects.Sum(q => q[4] * (q[3] * Math.Pow(q[2], 3) / 12 + q[2] * q[3] * Math.Pow(q[0] + q[2] / 2 - xc, 2)));
                s.Wx = s.Ix / Math.Max(yc, s.H - yc);
                s.Wy = s.Iy / Math.Max(xc, s.B - xc);
            }
            s.ix = Math.Sqrt(s.Ix / s.A);
            s.iy = Math.Sqrt(s.Iy / s.A);
            s.tMax = Math.Max(s.tw, s.tf);
            return s;
        }

        // 轴心受压构件的截面分类（GB50017 表5.1.2-1）：0 = a类，1 = b类，2 = c类。
        public int ClassX
        {
            get
            {
                if (Kind == ShapeKind.Tube) return IsRolled ? 0 : 1;
                if (Kind == ShapeKind.I && IsRolled) return B / H <= 0.8 ? 0 : 1;
                return 1;
            }
        }

        public int ClassY
        {
            get
            {
                if (Kind == ShapeKind.Tube) return IsRolled ? 0 : 1;
                if (Kind == ShapeKind.I) return IsRolled && B / H <= 0.8 ? 1 : 2;
                return 1;
            }
        }

        public bool IsClosed { get { return Kind == ShapeKind.Tube || Kind == ShapeKind.Box; } }
    }
}
