using System.IO;
using System.Linq;
using System.Windows.Media.Media3D;
using FEMModel;
using FEMModelAdapter;
using FEMSolver;
using GeomModelAdapter;
using GeomModelRender;
using GUIT;
using MatrixT;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using StructureGeomModel;
using VDHelper;
using Xunit;
using MD = ModelData;
using UI = FEMModelUI;

// Structure display: a solved portal frame (FEMModelUI -> FEMModelAdapter -> FEMSolver) held as a rack of a
// pipe-rack model becomes a geometric model (GeomModelAdapter), with load arrows and a moment diagram from the
// FEM results, and is put into a CAD document through GeomModelRender and VDHelper.
public class PortalDisplayTests
{
    /// <summary>
    /// Shorthand for a ThreeTuple.
    /// </summary>
    static GUIT.ThreeTuple<T> V<T>(T x, T y, T z) => new GUIT.ThreeTuple<T>(x, y, z);

    [Fact]
    public void SolvedPortalFrameIsDrawnWithItsLoadAndMomentDiagram()
    {
        // columns 4 m at x = 0 and 6 m, beam 6 m, fixed bases; case D: P = 10 kN down at mid-span
        var sectUI = new UI.Section("S") { Area = 0.005, Ix = 8e-5, Iy = 2e-5, J = 1e-6, VertexList = new BusinessCollection<TwoTuple<double>>() };
        // J0 is the left base, J1 the left top, J2 the right top, J3 the right base.
        var jointsUI = new[] { V(0.0, 0, 0), V(0.0, 0, 4), V(6.0, 0, 4), V(6.0, 0, 0) }.Select((p, i) => new UI.Joint("J" + i, p)).ToArray();
        // The two columns run base to top (0→1, 3→2), then the beam 1→2. All take local y (0, 1,
        // 0).
        var barsUI = new[] { new[] { 0, 1 }, new[] { 3, 2 }, new[] { 1, 2 } }
            .Select(b => new UI.Bar("B", UI.BarType.Beam, jointsUI[b[0]], jointsUI[b[1]], V(0.0, 1, 0), sectUI)).ToArray();
        var fixedUI = V(UI.SupportCondition.Fixed, UI.SupportCondition.Fixed, UI.SupportCondition.Fixed);
        var caseUI = new UI.LoadCase("D");
        var loadUI = new MD.BarLoad("P") { DistrMode = UI.LoadDistrMode.Concentrated, PositionType = UI.LoadPositionType.Actual };
        // 3 m along the 6 m beam is mid-span; −10000 N is down.
        loadUI.Forces.Add(new UI.ForceConcLine(3, new GUIT.SixTuple<double>(V(0.0, 0, -10000), V(0.0, 0, 0))));

        var model = new Model { Materials = new[] { new FEMModel.Material { Name = "Steel", E = 2.06e11, Nu = 0.3 } } };
        model.Sections = new[] { sectUI.ToSection() };
        model.Sections.SetMaterial(model.Materials.First());
        var nodes = jointsUI.ToDictionary(j => j.Id, j => j.ToNode());
        model.Nodes = nodes.Values.ToArray();
        model.Supports = new[] { 0, 3 }.Select(s => new UI.Support { Joint = jointsUI[s], Condition = new GUIT.SixTuple<UI.SupportCondition>(fixedUI, fixedUI) }
            .ToSupport(nodes[jointsUI[s].Id])).ToArray();
        model.Beams = barsUI.Select(b => b.ToBeam(nodes, model.Sections.ToDictionary(s => s.Id))).ToArray();
        model.Cases = new[] { caseUI.ToLoadCase() };
        // The load goes on the last bar, the beam.
        model.Cases.First().BeamLoadsConc = loadUI.ToForcesConc(model.Beams.Last()).ToList();
        model.CaseCombs = new CaseComb[0];
        model.Mesh(10);
        model.GenerateElementLoad();
        // A random folder per run keeps the solver's input files apart.
        var dir = Path.Combine(Path.GetTempPath(), "Display.Tests", Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        Assert.True(model.Solve(Path.Combine(dir, "Input.s2k")));

        // the same frame as rack "A" (its CS the world's) of a pipe-rack model, with P as a bar load item
        var rack = new MD.Rack("A") { Frame = new MD.Frame("F") { IsGerneral = true, GJoints = jointsUI, GBars = barsUI } };
        // An identity matrix as the rack's CS, so rack coordinates are world coordinates.
        GUITAdapter.Adapter.Adapt(new Matrix3D(), rack.CS.Matrix);
        var modelUI = new MD.Model();
        modelUI.Racks.Add(rack);
        modelUI.BarLoadItems.Add(new MD.LoadItem<UI.Bar, MD.BarLoad> { Member = barsUI[2], LoadCase = caseUI, Load = loadUI, Rack = rack });

        // Node labels come from the joint names, checked as texts J0 to J3 below.
        GeomModelAdapter.Converter.NodeLabelHandler = joint => joint.Name;
        var geom = new GeomModel.Model();
        modelUI.Adapt(geom);
        var frame = geom.Racks.Single();
        Assert.Equal(jointsUI.Select(j => new Point3D(j.Position.X, j.Position.Y, j.Position.Z)), frame.Nodes.Select(n => n.Position));
        Assert.Equal(new Vector3D(6, 0, 0), frame.Bars[2].Delta);
        var force = (Force)modelUI.GetLoads(caseUI, 1).Single();
        Assert.Equal(new Point3D(3, 0, 4), force.Position);
        // The 10 kN force is drawn at mid-span as an arrow 1.6 long, pointing down.
        Assert.Equal(-1.6, force.Vector.Z, 12);

        // moment about the bars' y axis; the diagram's end values are the solved end moments
        var diagrams = new[] { model }.GetIntForceDiagrams(caseUI.Id, SixTupleComponent.Mty, 1).ToArray();
        Assert.Equal(model.Elements.Count(), diagrams.Length);
        // The diagram's base value is the first support's reaction moment about y with its sign
        // flipped. It is non-zero because the bases are fixed.
        var baseMoment = -model.Supports.First().Reaction.GetEffect(model.Cases.First()).Rotary.Y;
        Assert.NotEqual(0, baseMoment, 6);
        Assert.Equal(baseMoment, diagrams[0].StartValue, 6);
        var ends = model.Elements.Last().ForceInt.GetEffect(model.Cases.First());
        Assert.Equal(ends.First().Rotary.Y, diagrams.Last().StartValue, 9);
        Assert.Equal(ends.Last().Rotary.Y, diagrams.Last().EndValue, 9);

        var doc = new vdDocument();
        // The Reg calls below draw into this document.
        Manager.Doc = doc;
        Render.SetSimpleProvider(true);
        frame.RegNodes();
        frame.RegFrame();
        frame.RegAxisMark();
        new IGenericPrimitiveProvider[] { force }.RegForce();
        diagrams.RegIntForce();

        // nodes: a cross of 3 lines and a label; bars: centre lines; axis mark: leader, circle of 32 sides, name;
        // force: shaft and two head lines; each diagram: 3 lines
        var entities = doc.Model.Entities;
        // 4 nodes × (3 lines + label) = 16, 3 bar lines, axis mark 1 + 32 + 1 = 34, force 3, and 3
        // lines per diagram.
        Assert.Equal(4 * 4 + 3 + 34 + 3 + 3 * diagrams.Length, entities.Count);
        Assert.Equal(new[] { "J0", "J1", "J2", "J3", "A" }, entities.OfType<vdText>().Select(t => t.TextString));
        var lines = entities.OfType<vdLine>().ToArray();
        // Diagram lines are the last 3 per diagram, in element order, so this is the first
        // diagram's first line.
        var first = lines[lines.Length - 3 * diagrams.Length];
        var orientation = diagrams[0].Orientation * diagrams[0].StartValue;
        // The line runs from J0 at the origin out along the orientation, scaled by the start
        // value.
        Assert.Equal(new[] { 0.0, 0, 0, orientation.X, orientation.Y, orientation.Z },
            new[] { first.StartPoint.x, first.StartPoint.y, first.StartPoint.z, first.EndPoint.x, first.EndPoint.y, first.EndPoint.z });
        // The largest drawn ordinate, the absolute value times the orientation's length, comes out
        // at 1.2.
        Assert.Equal(1.2, diagrams.Max(d => System.Math.Max(System.Math.Abs(d.StartValue), System.Math.Abs(d.EndValue)) * d.Orientation.Length), 9);
    }

    // A rack stands where its CS puts it: its column is moved into the world, a joint load given in a CS of its own
    // is drawn along that CS's axes, and a distributed load without moments draws no moment arrows.
    [Fact]
    public void RackCSPlacesTheFrameAndAJointLoadFollowsItsOwnCS()
    {
        var jointsUI = new[] { new UI.Joint("J0", V(1.0, 0, 0)), new UI.Joint("J1", V(1.0, 3, 0)) };
        var barsUI = new[] { new UI.Bar("C", UI.BarType.Beam, jointsUI[0], jointsUI[1], V(0.0, 0, 1), null) };
        // EL 2 lifts the rack's base to world z 2.
        var rack = new MD.Rack("A") { Frame = new MD.Frame("F") { IsGerneral = true, GJoints = jointsUI, GBars = barsUI }, EL = 2 };
        var caseUI = new UI.LoadCase("W");
        var cs = new UI.CS();
        // This CS turns its x onto the world's y, so 1000 N along its x is drawn along world y as
        // (0, 1.6, 0).
        GUITAdapter.Adapter.Adapt(MatrixT.MatrixExtensions.NewMatrix(UnitVector.YAxis, UnitVector.XNegAxis, UnitVector.ZAxis, new Point3D()), cs.Matrix);
        var load = new MD.JointLoad("H") { Direction = MD.JointLoadDirection.SpecificRackCS, CS = cs };
        load.Forces.Add(new GUIT.SixTuple<double>(V(1000.0, 0, 0), V(0.0, 0, 0)));
        var modelUI = new MD.Model();
        modelUI.Racks.Add(rack);
        modelUI.JointLoadItems.Add(new MD.LoadItem<UI.Joint, MD.JointLoad> { Member = jointsUI[1], LoadCase = caseUI, Load = load, Rack = rack });
        // Wind in the rack's CS grows from 500 N at the column's start to 1000 N at its end.
        var wind = new MD.BarLoad("W") { DistrMode = UI.LoadDistrMode.Distributed, PositionType = UI.LoadPositionType.Scale, Direction = MD.BarLoadDirection.RCS };
        wind.Forces.Add(new UI.ForceConcLine(0, new GUIT.SixTuple<double>(V(500.0, 0, 0), V(0.0, 0, 0))));
        wind.Forces.Add(new UI.ForceConcLine(1, new GUIT.SixTuple<double>(V(1000.0, 0, 0), V(0.0, 0, 0))));
        modelUI.BarLoadItems.Add(new MD.LoadItem<UI.Bar, MD.BarLoad> { Member = barsUI[0], LoadCase = caseUI, Load = wind, Rack = rack });

        var geom = new GeomModel.Model();
        modelUI.Adapt(geom);
        var frame = geom.Racks.Single();
        // the rack's y is the world's z, its base at EL 2
        Assert.Equal(new[] { new Point3D(1, 0, 2), new Point3D(1, 0, 5) }, frame.Nodes.Select(n => n.Position));
        Assert.Equal(new Point3D(1, 0, 2), frame.Bars[0].OToWCS.GetOffset());
        Assert.Equal(new Vector3D(0, 0, 3), frame.Bars[0].Delta);
        var loads = modelUI.GetLoads(caseUI, 1).ToArray();
        var tails = ((ForceDistr)loads[0]).Forces.Select(f => f.Tail).ToArray();
        // Tails stand back from the column at x 1 by 0.8 and 1.6, in proportion to 500 and 1000 N,
        // at the ends z 2 and 5.
        Assert.Equal(new[] { 0.2, 2, -0.6, 5 }, tails.SelectMany(p => new[] { System.Math.Round(p.X, 12), p.Z }));
        // This load draws nothing, since the wind carries no moments.
        Assert.Empty((Geometry.Primitive.PrimitiveCollection)loads[1].GetPrimitives());
        var force = (Force)loads[2];
        // J1, at rack (1, 3, 0), stands at world (1, 0, 5).
        Assert.Equal(new Point3D(1, 0, 5), force.Position);
        Assert.Equal(new Vector3D(0, 1.6, 0), force.Vector);
    }
}
