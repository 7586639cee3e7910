using System.Linq;
using SAAdapter;
using UIData;
using Xunit;

// Culvert adapter: a culvert's structural model (a portal frame drawn in mm in its drawing plane, Y up) whose
// sections come from the section library, adapted by SAAdapter into a ModelData model and solved by the FEM back end.
public class CulvertTests
{
    static Parameter LibSection(string name, string classification, string model, params double[] row)
    {
        var parameter = new Parameter { Name = name, Value = model };
        parameter.SubValues.Add(classification);
        foreach (var value in row)
            parameter.Subparameters.Add(new Subparameter { Value = value.ToString() });
        return parameter;
    }

    // Two Φ159x6 seamless-tube legs and an HW200x200 top beam, both library rows (mm, cm², cm⁴), fixed feet, a
    // 20 kN/m dead load on the beam, 30 kN at its third point and 10 kN sideways at the top; combination 1.2D + 1.4L.
    [Fact]
    public void CulvertWithLibrarySectionsAdaptsIntoAFemModelThatSolves()
    {
        var culvert = new ComplexPrimitive();
        culvert.Parameters.Add(LibSection("腿截面", "热轧无缝钢管", "Φ159x6", 159, 6, 28.84, 22.64, 845.2));
        culvert.Parameters.Add(LibSection("顶梁截面", "宽翼缘H型钢", "HW200x200x8x12", 200, 200, 8, 12, 13, 63.53, 49.9, 4720, 8.61, 472, 1600));
        var leg = new SectionEntry<string> { Name = "S1", Content = "腿截面" };
        var beam = new SectionEntry<string> { Name = "S2", Content = "顶梁截面" };
        culvert.SectionExpressions.Add(leg);
        culvert.SectionExpressions.Add(beam);
        culvert.Parameters.Add(LibSection("T截面", "宽翼缘T型钢", "TW100x200x8x12", 100, 200, 8, 12, 13, 31.76, 24.9, 184, 2.41, 22.3, 801, 5.02, 80.1, 1.73));
        culvert.Parameters.Add(LibSection("槽钢截面", "热轧普通槽钢", "[16a", 160, 63, 6.5, 10, 10, 5, 17.23, 21.95, 6.28, 1.80, 866, 108, 16.3, 1.83, 73.3));
        culvert.SectionExpressions.Add(new SectionEntry<string> { Name = "S3", Content = "T截面" });
        culvert.SectionExpressions.Add(new SectionEntry<string> { Name = "S4", Content = "槽钢截面" });

        var joints = new[] { new[] { 0.0, 0 }, new[] { 0.0, 3000 }, new[] { 4000.0, 3000 }, new[] { 4000.0, 0 } }
            .Select((p, i) => new Join { Name = "J" + (i + 1), X = { Value = p[0] }, Y = { Value = p[1] } }).ToArray();
        joints.ToList().ForEach(culvert.Joins2.Add);
        var aside = new Join { Name = "D", Z = { Value = 1000 } };
        foreach (var i in new[] { 0, 3 })
            culvert.SupportExpressions.Add(new Support { JointNumber = joints[i], UX = 1, UY = 1, UZ = 1, RX = 1, RY = 1, RZ = 1 });
        var bars = new[] { new { n = "L1", s = 0, e = 1, sect = leg }, new { n = "B1", s = 1, e = 2, sect = beam }, new { n = "L2", s = 3, e = 2, sect = leg } }
            .Select(b => new Bar { Name = b.n, Primitive = new AddBar { Start = joints[b.s], End = joints[b.e], Direction = aside, Section = b.sect } }).ToArray();
        bars.ToList().ForEach(culvert.Bars2.Add);

        culvert.LoadCases.Add(new GBModelLoad.LoadCase("恒载", GBLoadCBS.ActionMode.Permanent));
        culvert.LoadCases.Add(new GBModelLoad.LoadCase("活载", GBLoadCBS.ActionMode.Variable));
        culvert.CaseCombs2.Add(new GBModelLoad.CaseComb("1", GBLoadCBS.LoadCombinationType.Fundamental, new GUIT.BusinessCollection<double> { 1.2, 1.4 }));
        culvert.BarLoads2.Add(new BarLoad { Primitive = new AddBarLoad { BarNumber = bars[1], LoadType = LoadType.Distributed, Fz = -20 } });
        culvert.BarLoads2.Add(new BarLoad { Primitive = new AddBarLoad { BarNumber = bars[1], LoadType = LoadType.Concentrated, LoadPosition = 4000.0 / 3, Fz = -30, LoadConditions = 1 } });
        culvert.JoinLoadExpressions2.Add(new JointLoad { JointNumber = joints[1], Fx = 10, LoadConditions = 1 });

        var model = new ModelData.Model();
        culvert.Adapt(model);

        // library rows into FEM sections (m, m², m⁴), joints in m
        var sections = model.Sections.ToDictionary(s => s.Name);
        Assert.Equal(28.84e-4, sections["S1"].Area, 9);
        Assert.Equal(845.2e-8, sections["S1"].Ix, 12);
        Assert.Equal(4720e-8, sections["S2"].Ix, 12);
        Assert.True(sections["S2"].J > 0 && sections["S2"].Asy > 0);
        // the tee and the channel outline as Geometry's TShape and CShape: the tee's flange on top at Cx, the
        // channel's web at -x0
        System.Func<string, double> area = name =>
        {
            var p = sections[name].VertexList;
            return System.Math.Abs(p.Select((v, i) => v.X * p[(i + 1) % p.Count].Y - p[(i + 1) % p.Count].X * v.Y).Sum()) / 2;
        };
        Assert.Equal(0.2 * 0.012 + 0.088 * 0.008, area("S3"), 9);
        Assert.Equal(0.0173, sections["S3"].VertexList.Max(v => v.Y), 9);
        Assert.Equal(2 * 0.063 * 0.010 + 0.140 * 0.0065, area("S4"), 9);
        Assert.Equal(-0.018, sections["S4"].VertexList.Min(v => v.X), 9);
        Assert.Equal(4, model.Racks.Single().Frame.Joints.Single(j => j.Name == "J3").Position.X, 9);

        var fem = new FEMModel.Model();
        Assert.True(Modeller.Modeller.Solve(model, fem, model.Racks.Single()));

        // the supports carry the factored loads: 1.2·20·4 + 1.4·30 down, 1.4·10 sideways
        var reactions = fem.Supports.Select(s => s.Reaction.Combs.Single().Effect.Axial).ToArray();
        Assert.Equal(1.2 * 20 * 4 + 1.4 * 30, reactions.Sum(r => r.Z), 6);
        Assert.Equal(-1.4 * 10, reactions.Sum(r => r.X), 6);
        // the point load at a third of the span: the near foot takes more
        Assert.True(reactions[0].Z > reactions[1].Z);
    }
}
