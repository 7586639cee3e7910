using System.Linq;
using Analysis;
using Xunit;

// Pipe-rack design (new model, old typical-rack model): the project of examples/PipeRack designed through the
// back end, the member checks and footing design coming from the BeamColumnWrapper/BaseWrapper engines.
public class PipeRackTests
{
    // New model: the default project, a DN200 pipeline over two racks 6 m apart (route -6 .. 12 m), automatic
    // loads, one FEM solve per rack, member checks and footing design.
    [Fact]
    public void NewModelDesignsTheRacksUnderThePipeline()
    {
        var model = PipeRack.Program.NewModel();
        // The LoadCases indexes used below depend on this case order.
        Assert.Equal(9, model.LoadCases.Count);
        Assert.Equal(50, model.CaseCombs.Count);

        var fems = PipeRack.Program.DesignNew(model);

        // medium weight 0.3 kN/m over the whole 18 m route, shared by the two racks (overhang 6 m + half span 3 m each)
        var medium = model.BarLoadItems.Where(item => item.LoadCase == model.LoadCases[1]).ToArray();
        Assert.Equal(model.Racks, medium.Select(item => item.Rack).Distinct());
        // 0.3 kN/m × 18 m = 5.4 kN down (negative Z). Each rack covers 6 + 3 = 9 m, which is 2.7
        // kN.
        Assert.Equal(-0.3 * 18, medium.Sum(item => item.Load.Forces.Sum(f => f.Force.Axial.Z)), 6);
        Assert.All(model.Racks, rack => Assert.Equal(-0.3 * 9,
            medium.Where(item => item.Rack == rack).Sum(item => item.Load.Forces.Sum(f => f.Force.Axial.Z)), 6));
        // pipe wind on the supports, column wind, and one seismic force per rack from its stiffness and period
        Assert.Contains(model.BarLoadItems, item => item.LoadCase == model.LoadCases[5] && item.Load.Name.Contains("DN200"));
        Assert.Contains(model.BarLoadItems, item => item.LoadCase == model.LoadCases[5] && item.Load.Name.Contains("风荷载") && !item.Load.Name.Contains("DN200"));
        Assert.Equal(2, model.JointLoadItems.Count);
        // Both joint loads push in +X, one seismic force per rack.
        Assert.All(model.JointLoadItems, item => Assert.True(item.Load.Forces.Single().Axial.X > 0));

        // each rack solved: vertical reactions of the first (fundamental) combination carry the loads
        Assert.All(fems, fem => Assert.True(fem.Supports.Sum(s => s.Reaction.Combs.First().Effect.Axial.Z) > 0));
        // six members per rack rated; footing rows, ground pressure (Pmin, Pmax) included
        Assert.Equal(12, model.RatingStrengths.Count);
        // In the default project every member must pass, with Actual below Permit.
        Assert.All(model.RatingStrengths, r => Assert.True(r.IsValid && r.Actual > 0 && r.Actual < r.Permit));
        Assert.Equal(4, model.RatingPmins.Count);
        Assert.Equal(4, model.RatingPmaxs.Count);
        Assert.All(model.RatingPmaxs, r => Assert.True(r.IsValid && r.Actual > 0));
        Assert.All(model.ResultFlexuralXs, r => Assert.True(r.Diam > 0 && r.Spacing > 0));
    }

    // Old model: the typical rack of UIData.Data (two layers) and a second rack, through UIModel, Actions,
    // ModelAdapter, the FEM solve and CheckOld.
    [Fact]
    public void OldModelChecksTheTypicalRacks()
    {
        var data = PipeRack.Program.OldModel();
        PipeRack.Program.DesignOld(data);

        int bars = data.RackList.Sum(rack => rack.BarList.Count);
        Assert.True(bars > 0);
        Assert.Contains(data.LoadItemList, item => item.Load.Name.StartsWith("G-1介质重"));
        // One strength rating per bar.
        Assert.Equal(bars, data.RatingStrengthList.Count);
        Assert.All(data.RatingStrengthList, r => Assert.True(r.IsValid && r.Actual > 0));
        int supports = data.RackList.Sum(rack => rack.SupportList.Count);
        // One Pmin row per support.
        Assert.Equal(supports, data.RatingPminList.Count);
        Assert.All(data.RatingPmaxList, r => Assert.True(r.IsValid && r.Actual > 0));
    }

    // Old model, longitudinal seismic force: with one fixed and one sliding rack of equal stiffness the fixed racks'
    // share λk is 1/2; the racks work together (μn/((1-λk)α) ≥ 1 for any α ≤ 0.3), so the force is shared by all.
    // At intensity 9 (α > 0.3) they do not: the fixed rack takes its share λk·FEK and the sliding one none.
    [Fact]
    public void OldModelSharesTheLongitudinalSeismicForceByStiffness()
    {
        var data = PipeRack.Program.OldModel();
        data.RackList[0].Stiffness = FENVORIX.RackStiffness.Fixed;

        var unity = new UnityWork(data);

        Assert.Equal(0.5, unity.lamdaK.EquivalentFactor.Value, 9);
        Assert.True(unity.alpha.Value <= 0.3);
        Assert.True(unity.EquivalentWork.Value);
        // FEK = 1000 split by λk = 1/2 gives 500 each. Rounding to 6 places allows an exact array
        // compare.
        var shares = data.RackList.Select(rack => Tool.DistributeFEK(rack, data, unity, 1000)).ToArray();
        Assert.Equal(new[] { 500.0, 500.0 }, shares.Select(v => System.Math.Round(v, 6)));

        data.Earthquake.Intensity = GBSeismicDB.SeismicIntensity.I9D40g;
        // A new UnityWork is built so alpha and EquivalentWork are read for intensity 9.
        unity = new UnityWork(data);
        Assert.False(unity.EquivalentWork.Value);
        shares = data.RackList.Select(rack => Tool.DistributeFEK(rack, data, unity, 1000)).ToArray();
        // The fixed rack takes λk·FEK = 0.5·1000 = 500, and the sliding rack takes nothing.
        Assert.Equal(new[] { 500.0, 0.0 }, shares.Select(v => System.Math.Round(v, 6)));
    }

    // A pipeline routed beside the racks (x = 20 m, beyond every beam) is supported nowhere: it gives no support
    // loads, and the racks still get their own self-weight, wind and seismic loads.
    [Fact]
    public void PipelineMissingEveryRackGivesNoSupportLoads()
    {
        var model = PipeRack.Program.NewModel();
        model.Pipelines[0].Position.X = 20;

        // Only the automatic loads are built here. No design or solve runs.
        model.AppendAutoLoads();

        Assert.DoesNotContain(model.BarLoadItems, item => item.Load.Name.Contains("DN200"));
        Assert.Contains(model.BarLoadItems, item => item.LoadCase == model.LoadCases[0]);
        // There is still one seismic joint load per rack, whatever the pipeline position.
        Assert.Equal(2, model.JointLoadItems.Count);
    }
}
