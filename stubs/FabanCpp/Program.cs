// Stands in for FabanCpp.exe, the external frame solver that FEMSolver.Solver.Solve (012_FEMSolver) starts as
// Solve/FabanCpp.exe with the folder of the .S2K file as working folder. Real linear-elastic analysis of a 3-D frame:
// reads the file named in direct.txt (the text FEMSolver.PreProsessing writes: SYSTEM, JOINT, RESTRAINT,
// CONSTRAINT TYPE=EQUAL, SPRING, MATERIAL, FRAME SECTION, FRAME, LOAD with TYPE=FORCE joint loads), assembles
// 12-DOF frame elements (shear deformation where AS is given), solves every load case (LDL^T on a skyline) and
// writes <name>.DISPLACEMENTS and <name>.INNERFORCE in GBK, laid out as FEMSolver.PostProsessing reads them.
// Local axes: 1 = start->end; 2 = the axis PreProsessing measures ANG from (the part of +Z normal to axis 1, of +X
// for vertical members) turned ANG degrees about axis 1; 3 = 1 x 2. I=Iyy,Izz bend about local 2 and 3, AS=Asy,Asz
// shear along local 2 and 3. Element forces (N1 Q2 Q3 T1 M2 M3) at 5 stations (0, L/4, L/2, 3L/4, L) are those on
// the cut face of the part on the start side, along local 1, 2, 3 (N1 > 0 is tension); displacements and support
// reactions (forces of the supports on the structure) are in global X, Y, Z. Messages go to standard output
// (FEMSolver keeps them in Info.txt). A DOF without stiffness (a mechanism) is held at zero with a warning; if a load
// case loads it, the model is unstable: that is reported there and no result file is written.
namespace FabanCpp
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;

    internal class Section
    {
        public string Material;
        public double A, J, Iyy, Izz, Asy, Asz;
    }

    internal class Frame
    {
        public int Number, Start, End;
        public Section Section;
        public double Angle;
        public double Length;
        public double[][] Axes;
        public double[,] Stiffness;
    }

    internal class LoadCase
    {
        public string Name;
        public List<Tuple<int, double[]>> Loads = new List<Tuple<int, double[]>>();
    }

    internal static class Program
    {
        const int CountStop = 5;
        const double TolerancePivot = 1e-11;
        static readonly Encoding Gbk = Encoding.GetEncoding(936);
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly string[] DofNames = { "UX", "UY", "UZ", "RX", "RY", "RZ" };
        static readonly string[] RestraintNames = { "U1", "U2", "U3", "R1", "R2", "R3" };
        static readonly string[] Blocks = { "SYSTEM", "JOINT", "RESTRAINT", "CONSTRAINT", "SPRING", "MATERIAL", "FRAME SECTION", "FRAME", "LOAD", "END" };

        static readonly List<int> _joints = new List<int>();
        static readonly Dictionary<int, int> _jointIndex = new Dictionary<int, int>();
        static readonly List<double[]> _coords = new List<double[]>();
        static readonly List<Tuple<int, bool[]>> _restraints = new List<Tuple<int, bool[]>>();
        static readonly List<Tuple<bool[], List<int>>> _constraints = new List<Tuple<bool[], List<int>>>();
        static readonly Dictionary<int, double[]> _springs = new Dictionary<int, double[]>();
        static readonly Dictionary<string, double[]> _materials = new Dictionary<string, double[]>();
        static readonly Dictionary<string, Section> _sections = new Dictionary<string, Section>();
        static readonly List<Frame> _frames = new List<Frame>();
        static readonly List<LoadCase> _cases = new List<LoadCase>();

        static int[] _parent, _eq, _top;
        static double[][] _col;

        static int Main()
        {
            try
            {
                string name = File.ReadAllText("direct.txt", Gbk).Trim();
                string pathInt = Path.ChangeExtension(name, ".INNERFORCE");
                string pathDis = Path.ChangeExtension(name, ".DISPLACEMENTS");
                File.Delete(pathInt);
                File.Delete(pathDis);
                Console.WriteLine("FabanCpp: " + name);
                Read(name);
                Console.WriteLine("joints {0}, frames {1}, load cases {2}", _joints.Count, _frames.Count, _cases.Count);
                Number();
                Assemble();
                Factorize();
                var disps = _cases.Select(Solve).ToList();
                WriteDisplacements(pathDis, disps);
                WriteForces(pathInt, disps);
                Console.WriteLine("analysis complete");
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("*** ERROR: " + e.Message);
                return 1;
            }
        }

        #region Input
        static void Read(string path)
        {
            string block = "";
            double[] material = null;
            foreach (string raw in File.ReadAllLines(path, Gbk))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';')
                    continue;
                if (Blocks.Contains(line))
                {
                    if ((block = line) == "END")
                        break;
                    continue;
                }
                string[] tokens = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var items = Items(tokens);
                switch (block)
                {
                    case "SYSTEM":
                        break;
                    case "JOINT":
                        _jointIndex.Add(int.Parse(tokens[0], Inv), _joints.Count);
                        _joints.Add(int.Parse(tokens[0], Inv));
                        _coords.Add(new[] { Num(items, "X"), Num(items, "Y"), Num(items, "Z") });
                        break;
                    case "RESTRAINT":
                        _restraints.Add(Tuple.Create(Joint(items["ADD"]), Flags(items["DOF"], RestraintNames)));
                        break;
                    case "CONSTRAINT":
                        if (items.ContainsKey("NAME"))
                        {
                            if (items["TYPE"] != "EQUAL")
                                throw new FormatException("constraint type not supported: " + line);
                            _constraints.Add(Tuple.Create(Flags(items["DOF"], DofNames), new List<int>()));
                        }
                        else
                            _constraints.Last().Item2.Add(Joint(items["ADD"]));
                        break;
                    case "SPRING":
                        int joint = Joint(items["ADD"]);
                        if (!_springs.ContainsKey(joint))
                            _springs[joint] = new double[6];
                        for (int d = 0; d < 6; ++d)
                            _springs[joint][d] += Num(items, RestraintNames[d]);
                        break;
                    case "MATERIAL":
                        if (items.ContainsKey("NAME"))
                            _materials[items["NAME"]] = material = new double[2];
                        else
                        {
                            material[0] = Num(items, "E");
                            material[1] = Num(items, "U");
                        }
                        break;
                    case "FRAME SECTION":
                        double[] i = Nums(items["I"]), shear = Nums(items["AS"]);
                        _sections[items["NAME"]] = new Section
                        {
                            Material = items["MAT"], A = Num(items, "A"), J = Num(items, "J"),
                            Iyy = i[0], Izz = i[1], Asy = shear[0], Asz = shear[1],
                        };
                        break;
                    case "FRAME":
                        string[] ends = items["J"].Split(',');
                        _frames.Add(new Frame
                        {
                            Number = int.Parse(tokens[0], Inv), Start = Joint(ends[0]), End = Joint(ends[1]),
                            Section = _sections[items["SEC"]], Angle = Num(items, "ANG"),
                        });
                        break;
                    case "LOAD":
                        if (items.ContainsKey("NAME"))
                            _cases.Add(new LoadCase { Name = items["NAME"] });
                        else if (items.ContainsKey("TYPE"))
                        {
                            if (items["TYPE"] != "FORCE")
                                throw new FormatException("load type not supported: " + line);
                        }
                        else if (items.ContainsKey("ADD") && !items.ContainsKey("RD"))
                            _cases.Last().Loads.Add(Tuple.Create(Joint(items["ADD"]), DofNames.Select(dof => Num(items, dof)).ToArray()));
                        else
                            throw new FormatException("cannot read line: " + line);
                        break;
                    default:
                        throw new FormatException("cannot read line: " + line);
                }
            }
        }

        /// <summary>KEY=value items of a line; "K1=a,K2=b" gives two items, "K=a,b" one item with the list.</summary>
        static Dictionary<string, string> Items(string[] tokens)
        {
            var items = new Dictionary<string, string>();
            string key = null;
            foreach (string part in tokens.SelectMany(token => token.Split(',')))
            {
                int index = part.IndexOf('=');
                if (index >= 0)
                    items[key = part.Substring(0, index).ToUpperInvariant()] = part.Substring(index + 1);
                else if (key != null)
                    items[key] += "," + part;
            }
            return items;
        }

        static double Num(Dictionary<string, string> items, string key)
        {
            string value;
            return items.TryGetValue(key, out value) ? double.Parse(value, Inv) : 0;
        }

        static double[] Nums(string value)
        {
            return value.Split(',').Select(item => double.Parse(item, Inv)).ToArray();
        }

        static bool[] Flags(string value, string[] names)
        {
            var dofs = value.Split(',');
            return names.Select(name => dofs.Contains(name)).ToArray();
        }

        static int Joint(string number)
        {
            int index;
            if (!_jointIndex.TryGetValue(int.Parse(number, Inv), out index))
                throw new FormatException("joint " + number + " not defined");
            return index;
        }
        #endregion

        #region Equations
        static int Find(int key)
        {
            while (_parent[key] != key)
                key = _parent[key] = _parent[_parent[key]];
            return key;
        }

        /// <summary>Joint DOFs tied by EQUAL constraints share an equation; restrained ones have none (-1).</summary>
        static void Number()
        {
            int count = 6 * _joints.Count;
            _parent = Enumerable.Range(0, count).ToArray();
            foreach (var constraint in _constraints)
                for (int d = 0; d < 6; ++d)
                    if (constraint.Item1[d])
                        foreach (int joint in constraint.Item2.Skip(1))
                            _parent[Find(6 * joint + d)] = Find(6 * constraint.Item2[0] + d);
            var restrained = new bool[count];
            foreach (var restraint in _restraints)
                for (int d = 0; d < 6; ++d)
                    if (restraint.Item2[d])
                        restrained[Find(6 * restraint.Item1 + d)] = true;
            var eqRoot = Enumerable.Repeat(-2, count).ToArray();
            _eq = new int[count];
            int neq = 0;
            for (int key = 0; key < count; ++key)
            {
                int root = Find(key);
                if (eqRoot[root] == -2)
                    eqRoot[root] = restrained[root] ? -1 : neq++;
                _eq[key] = eqRoot[root];
            }
            _top = Enumerable.Range(0, neq).ToArray();
        }

        static int[] Equations(Frame frame)
        {
            return Enumerable.Range(0, 12).Select(p => _eq[6 * (p < 6 ? frame.Start : frame.End) + p % 6]).ToArray();
        }

        static string DofName(int equation)
        {
            int key = Array.IndexOf(_eq, equation);
            return "joint " + _joints[key / 6] + " DOF " + DofNames[key % 6];
        }
        #endregion

        #region Stiffness
        static double[] Cross(double[] a, double[] b)
        {
            return new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
        }

        static double Norm(double[] a)
        {
            return Math.Sqrt(a[0] * a[0] + a[1] * a[1] + a[2] * a[2]);
        }

        static double[] Scale(double[] a, double s)
        {
            return new[] { a[0] * s, a[1] * s, a[2] * s };
        }

        /// <summary>Rows: local axes 1, 2, 3 in global coordinates (the reference axis 2 built as PreProsessing does).</summary>
        static double[][] Axes(Frame frame)
        {
            double[] start = _coords[frame.Start], end = _coords[frame.End];
            var v = new[] { end[0] - start[0], end[1] - start[1], end[2] - start[2] };
            frame.Length = Norm(v);
            if (frame.Length == 0)
                throw new InvalidOperationException("frame " + frame.Number + " has zero length");
            var pattern = (double[])v.Clone();
            pattern[2] += 1;
            var normal = Cross(v, pattern);
            if (0 == Norm(normal))
            {
                pattern[0] += 1;
                normal = Cross(v, pattern);
            }
            var benchmark = Cross(normal, v);
            benchmark = Scale(benchmark, 1 / Norm(benchmark));
            var e1 = Scale(v, 1 / frame.Length);
            double angle = frame.Angle * Math.PI / 180;
            var turned = Cross(e1, benchmark);
            var e2 = Enumerable.Range(0, 3).Select(k => benchmark[k] * Math.Cos(angle) + turned[k] * Math.Sin(angle)).ToArray();
            return new[] { e1, e2, Cross(e1, e2) };
        }

        /// <summary>12x12 stiffness in local axes, DOFs u v w rx ry rz at start then end (Timoshenko where AS > 0).</summary>
        static double[,] LocalStiffness(Frame frame)
        {
            Section section = frame.Section;
            double[] material;
            if (!_materials.TryGetValue(section.Material, out material))
                throw new FormatException("material " + section.Material + " not defined");
            double e = material[0], g = e / (2 * (1 + material[1])), l = frame.Length;
            var k = new double[12, 12];
            Action<int, int, double> set = (p, q, value) => { k[p, q] = value; k[q, p] = value; };
            double a = e * section.A / l, t = g * section.J / l;
            set(0, 0, a); set(6, 6, a); set(0, 6, -a);
            set(3, 3, t); set(9, 9, t); set(3, 9, -t);
            // bending in the 1-2 plane (v, rz): Izz, shear along 2: Asy
            double phi = section.Asy > 0 ? 12 * e * section.Izz / (g * section.Asy * l * l) : 0;
            double c = e * section.Izz / ((1 + phi) * l * l * l);
            set(1, 1, 12 * c); set(7, 7, 12 * c); set(1, 7, -12 * c);
            set(1, 5, 6 * l * c); set(1, 11, 6 * l * c); set(5, 7, -6 * l * c); set(7, 11, -6 * l * c);
            set(5, 5, (4 + phi) * l * l * c); set(11, 11, (4 + phi) * l * l * c); set(5, 11, (2 - phi) * l * l * c);
            // bending in the 1-3 plane (w, ry): Iyy, shear along 3: Asz
            phi = section.Asz > 0 ? 12 * e * section.Iyy / (g * section.Asz * l * l) : 0;
            c = e * section.Iyy / ((1 + phi) * l * l * l);
            set(2, 2, 12 * c); set(8, 8, 12 * c); set(2, 8, -12 * c);
            set(2, 4, -6 * l * c); set(2, 10, -6 * l * c); set(4, 8, 6 * l * c); set(8, 10, 6 * l * c);
            set(4, 4, (4 + phi) * l * l * c); set(10, 10, (4 + phi) * l * l * c); set(4, 10, (2 - phi) * l * l * c);
            return k;
        }

        /// <summary>Global 12-vector to local (or, with transpose, local to global).</summary>
        static double[] Rotate(double[][] axes, double[] x, bool transpose)
        {
            var y = new double[12];
            for (int b = 0; b < 12; b += 3)
                for (int r = 0; r < 3; ++r)
                    for (int s = 0; s < 3; ++s)
                        y[b + r] += (transpose ? axes[s][r] : axes[r][s]) * x[b + s];
            return y;
        }

        static double[,] GlobalStiffness(Frame frame)
        {
            var kg = new double[12, 12];
            for (int q = 0; q < 12; ++q)
            {
                var unit = new double[12];
                unit[q] = 1;
                var column = Rotate(frame.Axes, Multiply(frame.Stiffness, Rotate(frame.Axes, unit, false)), true);
                for (int p = 0; p < 12; ++p)
                    kg[p, q] = column[p];
            }
            return kg;
        }

        static double[] Multiply(double[,] k, double[] x)
        {
            var y = new double[12];
            for (int p = 0; p < 12; ++p)
                for (int q = 0; q < 12; ++q)
                    y[p] += k[p, q] * x[q];
            return y;
        }

        static void Assemble()
        {
            foreach (var frame in _frames)
            {
                frame.Axes = Axes(frame);
                frame.Stiffness = LocalStiffness(frame);
                var eqs = Equations(frame).Where(eq => eq >= 0).ToArray();
                if (eqs.Length > 0)
                    foreach (int eq in eqs)
                        _top[eq] = Math.Min(_top[eq], eqs.Min());
            }
            _col = Enumerable.Range(0, _top.Length).Select(j => new double[j - _top[j] + 1]).ToArray();
            foreach (var frame in _frames)
            {
                var kg = GlobalStiffness(frame);
                var eqs = Equations(frame);
                for (int p = 0; p < 12; ++p)
                    for (int q = 0; q < 12; ++q)
                        if (eqs[p] >= 0 && eqs[p] <= eqs[q])
                            _col[eqs[q]][eqs[p] - _top[eqs[q]]] += kg[p, q];
            }
            foreach (var spring in _springs)
                for (int d = 0; d < 6; ++d)
                {
                    int eq = _eq[6 * spring.Key + d];
                    if (eq >= 0)
                        _col[eq][eq - _top[eq]] += spring.Value[d];
                }
        }
        #endregion

        #region Solution
        static double[][] _k;
        static bool[] _held;

        /// <summary>LDL^T in place (Bathe's active-column scheme). A DOF left without stiffness (pivot lost to round-off:
        /// a mechanism, or a joint connected to nothing) is held at zero; a load case that loads it is unstable.</summary>
        static void Factorize()
        {
            int n = _top.Length;
            _k = _col.Select(column => (double[])column.Clone()).ToArray();
            _held = new bool[n];
            for (int j = 0; j < n; ++j)
            {
                double[] cj = _col[j];
                int tj = _top[j];
                double diag = cj[j - tj];
                for (int i = tj + 1; i < j; ++i)
                {
                    double[] ci = _col[i];
                    int ti = _top[i], m = Math.Max(ti, tj);
                    double s = 0;
                    for (int r = m; r < i; ++r)
                        s += ci[r - ti] * cj[r - tj];
                    cj[i - tj] -= s;
                }
                for (int i = tj; i < j; ++i)
                {
                    double g = cj[i - tj];
                    cj[i - tj] = _held[i] ? 0 : g / _col[i][i - _top[i]];
                    cj[j - tj] -= g * cj[i - tj];
                }
                if (!(cj[j - tj] > TolerancePivot * diag))
                {
                    _held[j] = true;
                    Array.Clear(cj, 0, cj.Length);
                    cj[j - tj] = 1;
                    Console.WriteLine("warning: no stiffness at " + DofName(j) + " (mechanism), held");
                }
            }
        }

        /// <summary>Joint displacements [joint][dof] of one load case.</summary>
        static double[][] Solve(LoadCase loadCase)
        {
            int n = _top.Length;
            var b = new double[n];
            foreach (var load in loadCase.Loads)
                for (int d = 0; d < 6; ++d)
                    if (_eq[6 * load.Item1 + d] >= 0)
                        b[_eq[6 * load.Item1 + d]] += load.Item2[d];
            var x = (double[])b.Clone();
            for (int j = 0; j < n; ++j)
            {
                if (_held[j])
                    x[j] = 0;
                for (int r = _top[j]; r < j; ++r)
                    x[j] -= _col[j][r - _top[j]] * x[r];
            }
            for (int j = 0; j < n; ++j)
                x[j] /= _col[j][j - _top[j]];
            for (int j = n - 1; j >= 0; --j)
                for (int r = _top[j]; r < j; ++r)
                    x[r] -= _col[j][r - _top[j]] * x[j];
            // a held DOF must carry no load: its residual K x - b is what a support there would take
            double loadMax = b.Select(Math.Abs).DefaultIfEmpty().Max();
            for (int j = 0; j < n; ++j)
                if (_held[j] && Math.Abs(Row(j, x) - b[j]) > 1e-6 * loadMax)
                    throw new InvalidOperationException("STRUCTURE IS UNSTABLE (结构不稳定): load case " + loadCase.Name + " loads " + DofName(j) + ", which has no stiffness");
            return Enumerable.Range(0, _joints.Count)
                .Select(joint => Enumerable.Range(0, 6).Select(d => _eq[6 * joint + d] < 0 ? 0 : x[_eq[6 * joint + d]]).ToArray())
                .ToArray();
        }

        /// <summary>Row j of the assembled stiffness times x.</summary>
        static double Row(int j, double[] x)
        {
            double s = 0;
            for (int i = _top[j]; i <= j; ++i)
                s += _k[j][i - _top[j]] * x[i];
            for (int i = j + 1; i < _top.Length; ++i)
                if (_top[i] <= j)
                    s += _k[i][j - _top[i]] * x[i];
            return s;
        }

        /// <summary>End forces of a frame in local axes (what the joints exert on it).</summary>
        static double[] EndForces(Frame frame, double[][] disp)
        {
            var dg = disp[frame.Start].Concat(disp[frame.End]).ToArray();
            return Multiply(frame.Stiffness, Rotate(frame.Axes, dg, false));
        }

        /// <summary>Forces on the cut face at x of the part on the start side.</summary>
        static double[] Station(double[] f, double x)
        {
            return new[] { -f[0], -f[1], -f[2], -f[3], -f[4] - x * f[2], -f[5] + x * f[1] };
        }
        #endregion

        #region Output
        static string Format(IEnumerable<double> values)
        {
            return string.Concat(values.Select(value => " " + value.ToString("E8", Inv))) + "\r\n";
        }

        static void WriteDisplacements(string path, List<double[][]> disps)
        {
            var text = new StringBuilder();
            text.Append("1. 结构结点位移\r\n");
            text.Append("结点号 工况 X平动位移 Y平动位移 Z平动位移 X旋转位移 Y旋转位移 Z旋转位移\r\n");
            for (int joint = 0; joint < _joints.Count; ++joint)
                for (int c = 0; c < disps.Count; ++c)
                    text.Append(c == 0 ? string.Format(Inv, "{0,6})", _joints[joint]) : new string(' ', 7))
                        .Append(string.Format(Inv, "{0,6}", c + 1)).Append(Format(disps[c][joint]));
            File.WriteAllText(path, text.ToString(), Gbk);
        }

        static void WriteForces(string path, List<double[][]> disps)
        {
            var text = new StringBuilder();
            var residual = disps.Select(disp => new double[6 * _joints.Count]).ToArray();
            text.Append("2. 梁单元内力\r\n");
            foreach (var frame in _frames)
            {
                text.Append("序号 荷载 截面 轴力N1 剪力Q2 剪力Q3 扭矩T1 弯矩M2 弯矩M3\r\n");
                for (int c = 0; c < disps.Count; ++c)
                {
                    var f = EndForces(frame, disps[c]);
                    var fg = Rotate(frame.Axes, f, true);
                    for (int p = 0; p < 12; ++p)
                        residual[c][6 * (p < 6 ? frame.Start : frame.End) + p % 6] += fg[p];
                    for (int s = 0; s < CountStop; ++s)
                        text.Append(c == 0 && s == 0 ? string.Format(Inv, "{0,6}]", frame.Number) : new string(' ', 7))
                            .Append(s == 0 ? string.Format(Inv, "{0,6}", c + 1) : new string(' ', 6))
                            .Append(string.Format(Inv, "{0,6}", s + 1))
                            .Append(Format(Station(f, frame.Length * s / (CountStop - 1))));
                }
                text.Append("\r\n");
            }
            // reaction = element end forces at the joint less the joint loads, summed over joints tied by constraints
            var group = residual.Select(r => new double[r.Length]).ToArray();
            for (int c = 0; c < _cases.Count; ++c)
            {
                foreach (var load in _cases[c].Loads)
                    for (int d = 0; d < 6; ++d)
                        residual[c][6 * load.Item1 + d] -= load.Item2[d];
                for (int key = 0; key < residual[c].Length; ++key)
                    group[c][Find(key)] += residual[c][key];
            }
            text.Append("\r\n4. 支座的反力\r\n");
            text.Append("结点号 工况 力X 力Y 力Z 矩x 矩y 矩z\r\n");
            text.Append(new string('-', 100)).Append("\r\n");
            foreach (var restraint in _restraints)
            {
                int joint = restraint.Item1;
                double[] spring;
                _springs.TryGetValue(joint, out spring);
                for (int c = 0; c < disps.Count; ++c)
                    text.Append(c == 0 ? string.Format(Inv, "{0,6}", _joints[joint]) : new string(' ', 6))
                        .Append(string.Format(Inv, "{0,6}", c + 1))
                        .Append(Format(Enumerable.Range(0, 6).Select(d => _eq[6 * joint + d] < 0
                            ? group[c][Find(6 * joint + d)]
                            : spring == null ? 0 : -spring[d] * disps[c][joint][d])));
            }
            File.WriteAllText(path, text.ToString(), Gbk);
        }
        #endregion
    }
}
