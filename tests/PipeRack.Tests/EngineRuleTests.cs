using Analysis;
using GBSteelS;
using MatrixT;
using Xunit;

// What Analysis.Solver hands the member-check and footing engines (BeamColumnWrapper, BaseWrapper), as Check and
// CheckOld call it.
public class EngineRuleTests
{
    // Member check: Solver.SolveBeamCol hands the engine γRE = 0.75, so in a seismic combination the design
    // strength of the same column is f / γRE.
    [Fact]
    public void SeismicCombinationDividesTheStrengthByGammaRE()
    {
        var bar = new FEMModelUI.Bar("C", new FEMModelUI.Joint("A", new GUIT.ThreeTuple<double>(0, 0, 0)),
            new FEMModelUI.Joint("B", new GUIT.ThreeTuple<double>(0, 0, 6)), new GUIT.ThreeTuple<double>(1, 0, 0))
        {
            Section = new FEMModelUI.Section("HW300") { Model = "HW300x300x10x15", Message = "宽翼缘H型钢" },
        };
        // Each solve overwrites the shared engine's results, so fPermit is read right after the
        // call.
        var beamCol = Solver.BeamCol;

        bar.SolveBeamCol(new SixDouble(-1600, 0, 0, 0, 0, 0), false, SteelDesignation.Q235);
        double f = beamCol.fPermit;
        bar.SolveBeamCol(new SixDouble(-1600, 0, 0, 0, 0, 0), true, SteelDesignation.Q235);
        // f / 0.75 is 1.333 times the non-seismic strength.
        Assert.Equal(f / 0.75, beamCol.fPermit, 6);
    }

    // Footing design: Solver.SolveBase tells the engine whether the forces are of the standard combination (else
    // fundamental, 1.35 times standard), and writes the engine's fa back to the soil.
    [Fact]
    public void FootingTakesTheCombinationTypeAndWritesFaBack()
    {
        var foundation = new ModelData.Foundation("JC") { EL = -1.5, CountStep = 1 };
        foundation.Step1.X = foundation.Step1.Y = 2.0;
        // Without IsSolveFa, nothing is asserted to be written back to Subsoil.Fa.
        foundation.Subsoil.IsSolveFa = true;
        var fb = Solver.Base;

        foundation.SolveBase(new SixDouble(0, 0, 200, 0, 0, 0), true);
        double pk = fb.pk;
        Assert.Equal(fb.fa, foundation.Subsoil.Fa, 6);

        // 1.35·200 = 270 as a fundamental combination must give the same pk as 200 standard.
        foundation.SolveBase(new SixDouble(0, 0, 1.35 * 200, 0, 0, 0), false);
        Assert.Equal(pk, fb.pk, 6);
    }
}
