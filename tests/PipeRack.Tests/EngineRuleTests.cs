using Analysis;
using GBSteelS;
using MatrixT;
using Xunit;

// The rules of the member checks and footing design that the pipe-rack jobs rest on, through Analysis.Solver as
// Check and CheckOld call it (the engines behind it: BeamColumnWrapper, BaseWrapper).
public class EngineRuleTests
{
    // Member check: a 6 m HW300x300x10x15 column of Q235 under axial compression. Its stability about the weak
    // axis (rolled, b/h > 0.8: class c) takes φ of GB50017 table C-3 (λ = 79: 0.584); in a seismic combination the
    // design strength is f / γRE.
    [Fact]
    public void ColumnStabilityAndSeismicStrength()
    {
        var bar = new FEMModelUI.Bar("C", new FEMModelUI.Joint("A", new GUIT.ThreeTuple<double>(0, 0, 0)),
            new FEMModelUI.Joint("B", new GUIT.ThreeTuple<double>(0, 0, 6)), new GUIT.ThreeTuple<double>(1, 0, 0))
        {
            Section = new FEMModelUI.Section("HW300") { Model = "HW300x300x10x15", Message = "宽翼缘H型钢" },
        };
        var beamCol = Solver.BeamCol;

        bar.SolveBeamCol(new SixDouble(-1600, 0, 0, 0, 0, 0), false, SteelDesignation.Q235);
        Assert.Equal(215, beamCol.fPermit, 6);
        Assert.Equal(79.0, beamCol.lamdaY, 1);
        Assert.InRange(0.95 * beamCol.sigmaStrength / beamCol.sigmaStabilityY, 0.583, 0.586);
        Assert.True(beamCol.IsOKStrength && beamCol.IsOKStabilityX && !beamCol.IsOKStabilityY);

        bar.SolveBeamCol(new SixDouble(-1600, 0, 0, 0, 0, 0), true, SteelDesignation.Q235);
        Assert.Equal(215 / 0.75, beamCol.fPermit, 6);
        Assert.True(beamCol.IsOKStabilityY);
    }

    // Footing design: ground pressure of a standard combination on a 2 m x 2 m footing 1.5 m deep. A centred load
    // gives pk = (Fk + Gk) / A with the whole base pressed, and the corrected fa (fak + ηd·γm·(d - 0.5)) is written
    // back to the soil; a large moment lifts the base: pkmax = 2(Fk + Gk) / (3·l·a) (GB50007 5.2.2-4) and the
    // zero-pressure area passes the 15 % that the Pmin rows allow.
    [Fact]
    public void FootingGroundPressureCentredAndLifting()
    {
        var foundation = new ModelData.Foundation("JC") { EL = -1.5, CountStep = 1 };
        foundation.Step1.X = foundation.Step1.Y = 2.0;
        foundation.Subsoil.IsSolveFa = true;
        var fb = Solver.Base;

        foundation.SolveBase(new SixDouble(0, 0, 200, 0, 0, 0), true);
        Assert.Equal(120, fb.Gk, 6);
        Assert.Equal(80, fb.pk, 6);
        Assert.Equal(80, fb.pkmax, 6);
        Assert.Equal(0, fb.fZeroStressRatio);
        Assert.Equal(180 + 1.5 * 20 * 1.0, foundation.Subsoil.Fa, 6);

        foundation.SolveBase(new SixDouble(0, 0, 100, 200, 0, 0), true);
        double a = 1.0 - 200 / 220.0;
        Assert.True(fb.IsValidSubgrade);
        Assert.InRange(fb.pkmax / (2 * 220 / (3 * 2.0 * a)), 0.98, 1.02);
        Assert.InRange(fb.fZeroStressRatio, 0.85, 0.88);
        Assert.True(fb.pkmin < 0);
    }
}
