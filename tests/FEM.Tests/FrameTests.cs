/*
 * Builds frames as FEMModelUI objects, converts them into a FEMModel Model, meshes and solves
 * them, and checks the results against hand statics. Build sets the order: material and section,
 * then nodes keyed by joint Id, supports, bars, cases and loads, and finally Mesh and
 * GenerateElementLoad. Each test then solves in its own folder from Work. Extra tests cover a
 * pinned link beam, a cantilever end load, a comma-decimal culture, a model without supports and a
 * missing solver executable.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using FEMModel;
using FEMModelAdapter;
using FEMSolver;
using GUIT;
using Xunit;
using UI = FEMModelUI;

// FEM frame analysis: a frame drawn in FEMModelUI, adapted by FEMModelAdapter as 041 Modeller does,
// meshed, solved by FEMSolver through Solve/FabanCpp.exe and combined; results against hand statics.
public class FrameTests
{
    static ThreeTuple<T> V<T>(T x, T y, T z) => new ThreeTuple<T>(x, y, z);
    /// <summary>
    /// A force in the xz plane with no moments, the form P and H take.
    /// </summary>
    static SixTuple<double> F(double x, double z) => new SixTuple<double>(V(x, 0, z), V(0.0, 0, 0));

    // joints (x, z); bars (start, end), the last of beamType; supports fixed; case D: P down at pAt of the length of
    // the last bar (actual position); case W: H along X at joint 1; combination 1.2 D + 1.4 W
    static Model Build(double[][] xz, int[][] bars, UI.BarType beamType, int[] supports, double p, double h, double pAt)
    {
        var sectUI = new UI.Section("S") { Area = 0.005, Ix = 8e-5, Iy = 2e-5, J = 1e-6, VertexList = new BusinessCollection<TwoTuple<double>>() };
        var jointsUI = xz.Select(c => new UI.Joint("J", V(c[0], 0, c[1]))).ToArray();
        var fixedUI = V(UI.SupportCondition.Fixed, UI.SupportCondition.Fixed, UI.SupportCondition.Fixed);
        var model = new Model { Materials = new[] { new Material { Name = "Steel", E = 2.06e11, Nu = 0.3 } } };
        model.Sections = new[] { sectUI.ToSection() };
        model.Sections.SetMaterial(model.Materials.First());
        // Keyed by joint Id, so bars and supports look up the same nodes.
        var nodes = jointsUI.ToDictionary(j => j.Id, j => j.ToNode());
        model.Nodes = nodes.Values.ToArray();
        model.Supports = supports.Select(s => new UI.Support { Joint = jointsUI[s], Condition = new SixTuple<UI.SupportCondition>(fixedUI, fixedUI) }
            .ToSupport(nodes[jointsUI[s].Id])).ToArray();
        // Only the last bar, the beam in Portal, takes beamType; the others stay Beam.
        model.Beams = bars.Select((b, i) => new UI.Bar("B", i == bars.Length - 1 ? beamType : UI.BarType.Beam, jointsUI[b[0]], jointsUI[b[1]], V(0.0, 1, 0), sectUI)
            .ToBeam(nodes, model.Sections.ToDictionary(s => s.Id))).ToArray();
        model.Cases = new[] { new UI.LoadCase("D").ToLoadCase(), new UI.LoadCase("W").ToLoadCase() };
        var loadP = new UI.BarLoadPoly("P") { DistrMode = UI.LoadDistrMode.Concentrated, PositionType = UI.LoadPositionType.Actual };
        // Actual position: pAt 0.5 on the 6 m beam puts P at 3 m, and pAt 1 on the 5 m cantilever
        // puts it at the tip.
        loadP.Forces.Add(new UI.ForceConcLine(model.Beams.Last().Length * pAt, F(0, -p)));
        model.Cases.First().BeamLoadsConc = loadP.ToForcesConc(model.Beams.Last()).ToList();
        var loadH = new UI.NodeLoadPoly("H");
        loadH.Forces.Add(F(h, 0));
        model.Cases.Last().NodeLoads = loadH.ToForces(nodes[jointsUI[1].Id]).ToList();
        // Factors follow the case order: 1.2 for D and 1.4 for W.
        model.CaseCombs = new[] { new UI.CaseComb("C", new BusinessCollection<double>(new[] { 1.2, 1.4 })).ToCaseComb(model.Cases) };
        // GenerateElementLoad runs after Mesh, so the loads are laid on the meshed elements.
        model.Mesh(10);
        model.GenerateElementLoad();
        return model;
    }

    // columns 4 m at x = 0 and 6 m, beam 6 m; P = 10 kN, H = 1 kN
    static Model Portal(UI.BarType beamType, params int[] supports) =>
        Build(new[] { new[] { 0.0, 0 }, new[] { 0.0, 4 }, new[] { 6.0, 4 }, new[] { 6.0, 0 } },
              new[] { new[] { 0, 1 }, new[] { 3, 2 }, new[] { 1, 2 } }, beamType, supports, 10000, 1000, 0.5);

    static string Work()
    {
        // A new random folder per call keeps the solver files of different tests apart; Info.txt
        // is written beside Input.s2k.
        var dir = Path.Combine(Path.GetTempPath(), "FEM.Tests", Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, "Input.s2k");
    }

    static SixDoubleEffect R(Model model, int support, int loadCase) =>
        model.Supports.ElementAt(support).Reaction.GetEffect(model.Cases.ElementAt(loadCase));

    [Fact]
    public void PortalFrameMatchesStaticsAndCombinationIsFactoredSum()
    {
        var model = Portal(UI.BarType.Beam, 0, 3);
        Assert.True(model.Solve(Work()));
        model.CombineCase();
        // By symmetry each base takes half of P = 10 kN.
        Assert.Equal(5000, R(model, 0, 0).Axial.Z, 6);
        Assert.Equal(5000, R(model, 1, 0).Axial.Z, 6);
        // The two horizontal reactions sum to -1000 N, balancing H = 1000 N along X.
        Assert.Equal(-1000, R(model, 0, 1).Axial.X + R(model, 1, 1).Axial.X, 6);
        // fixed-base portal, P at mid-span, k = (Ib/L)/(Ic/h): thrust 3PL/(8h(k+2)) (axial strain left out)
        double k = (2e-5 / 6) / (2e-5 / 4);
        Assert.Equal(3 * 10000 * 6 / (8 * 4 * (k + 2)), R(model, 0, 0).Axial.X, 0.005 * 2109);
        ICase d = model.Cases.First(), w = model.Cases.Last(), c = model.CaseCombs.First();
        var force = model.Elements.First().ForceInt;
        var node = model.Nodes.ElementAt(1);
        // The combination C must equal 1.2 D + 1.4 W for a base reaction, an element end moment
        // and a node displacement.
        Assert.Equal(1.2 * R(model, 0, 0).Rotary.Y + 1.4 * R(model, 0, 1).Rotary.Y, model.Supports.First().Reaction.GetEffect(c).Rotary.Y, 6);
        Assert.Equal(1.2 * force.GetEffect(d)[0].Rotary.Y + 1.4 * force.GetEffect(w)[0].Rotary.Y, force.GetEffect(c)[0].Rotary.Y, 6);
        Assert.Equal(1.2 * node.Displacement.GetEffect(d).Axial.X + 1.4 * node.Displacement.GetEffect(w).Axial.X, node.Displacement.GetEffect(c).Axial.X, 12);
    }

    [Fact]
    public void LinkBeamIsPinnedToTheColumns()
    {
        var model = Portal(UI.BarType.Link, 0, 3);
        Assert.True(model.Solve(Work()));
        // The Link bar type gives two entries in Joints.
        Assert.Equal(2, model.Joints.Count());
        // With the beam pinned, P reaches the columns only as axial force, so case D leaves no
        // base moment.
        Assert.Equal(0, R(model, 0, 0).Rotary.Y, 6);
        // each column a cantilever taking H/2 (the link's axial strain shifts a little)
        Assert.Equal(-1000 / 2 * 4, R(model, 0, 1).Rotary.Y, 0.002 * 2000);
        Assert.Equal(-1000 / 2 * 4, R(model, 1, 1).Rotary.Y, 0.002 * 2000);
    }

    [Fact]
    public void LoadAtTheEndOfAMeshedCantileverReachesTheSupport()
    {
        // A 5 m bar fixed at joint 0, with P at pAt = 1 (its tip) and H at joint 1 acting along
        // the bar.
        var model = Build(new[] { new[] { 0.0, 0 }, new[] { 5.0, 0 } }, new[] { new[] { 0, 1 } }, UI.BarType.Beam, new[] { 0 }, 10000, 1000, 1);
        Assert.True(model.Solve(Work()));
        Assert.Equal(10000, R(model, 0, 0).Axial.Z, 6);
        // Base moment is 10000 N · 5 m = 50000 N·m; only its size is checked.
        Assert.Equal(50000, System.Math.Abs(R(model, 0, 0).Rotary.Y), 6);
    }

    [Fact]
    public void CommaDecimalCultureSolvesAlike()
    {
        var culture = Thread.CurrentThread.CurrentCulture;
        // de-DE writes decimals with a comma, and the results must still match; finally restores
        // the saved culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var model = Portal(UI.BarType.Beam, 0, 3);
            Assert.True(model.Solve(Work()));
            Assert.Equal(5000, R(model, 0, 0).Axial.Z, 6);
            Assert.Equal(-1000, R(model, 0, 1).Axial.X + R(model, 1, 1).Axial.X, 6);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ModelWithoutSupportsIsReportedUnstable()
    {
        var path = Work();
        // With no supports, Solve returns false and the solver's Info.txt, read with
        // Solver.Encoding, names the model UNSTABLE.
        Assert.False(Portal(UI.BarType.Beam).Solve(path));
        Assert.Contains("UNSTABLE", File.ReadAllText(Path.Combine(Path.GetDirectoryName(path), "Info.txt"), Solver.Encoding));
    }

    [Fact]
    public void MissingSolverFails()
    {
        // The solver sits in Solve beside the FEMSolver assembly; it is renamed for the test and
        // restored in finally even when the assertion fails.
        var exe = Path.Combine(Path.GetDirectoryName(typeof(Solver).Assembly.Location), "Solve", "FabanCpp.exe");
        File.Move(exe, exe + ".away");
        try
        {
            Assert.False(Portal(UI.BarType.Beam, 0, 3).Solve(Work()));
        }
        finally
        {
            File.Move(exe + ".away", exe);
        }
    }
}
