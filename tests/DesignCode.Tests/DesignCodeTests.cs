/*
 * Checks formulas from the design standards against values worked out by hand. It also checks the
 * order and coefficients of the load combination table and the exact text the calculation-book
 * writer puts in its file.
 */
using System.IO;
using AWHelper;
using FENVORIX;
using GBConcreteS;
using GBLoadCBS;
using GBSeismicDB;
using HdbkBoilerRm;
using Xunit;

/// <summary>
/// 12 m lies 2/5 of the way from 10 m to 15 m, so the expected μz is 1.00 + 0.4 × 0.13 = 1.052.
/// </summary>
public class DesignCodeTests
{
    // GB50009 μz, B: 10 m 1.00, 15 m 1.13
    [Fact]
    public void WindHeightFactorIsInterpolated() => Assert.Equal(1.052, WindHeightFactors.Solve(12, TerrainRoughness.B), 6);

    /// <summary>
    /// 600 m lies past the last height row, so terrain D's value from that row is returned
    /// unchanged, with no extrapolation.
    /// </summary>
    [Fact]
    public void WindHeightFactorAboveTableTakesLastRow() => Assert.Equal(2.91, WindHeightFactors.Solve(600, TerrainRoughness.D));

    // Tg(group 2, site II) = 0.40 s, αmax(8°, 0.20g, frequent) = 0.16, ζ = 0.05: γ = 0.9, η2 = 1
    [Fact]
    public void SeismicCoefficientOnCurvedBranch()
    {
        var tg = CharacteristicPeriod.Solve(EarthquakeClassification.C2, SiteGrade.II);
        var amax = alphamax.Solve(SeismicIntensity.I8D20g, DesignGroundMotion.Frequently);
        // 0.5^0.9 ≈ 0.535887, and times 0.16 this is 0.085742 to six places.
        Assert.Equal(0.085742, alpha.Solve(0.8, 0.05, amax, tg), 6); // (0.4/0.8)^0.9·0.16
    }

    /// <summary>
    /// Periods above 6 s are cut to 6 s, so 7.5 s gives the same coefficient as 6 s.
    /// </summary>
    [Fact]
    public void SeismicPeriodBeyond6sIsCut() => Assert.Equal(alpha.Solve(6, 0.05, 0.16, 0.4), alpha.Solve(7.5, 0.05, 0.16, 0.4));

    // Ø10 over 1000 mm at 200: 6 bars of 78.54 mm²
    [Fact]
    public void RebarSpacingPasses()
    {
        var r = new ReinforcementSpacing { DistanceLayout = 1000, AreaRequire = 450, IsValid = true };
        // 1000 / 200 + 1 = 6 bars, each of π × 10² / 4 ≈ 78.54 mm², gives 471.24 mm², which is at
        // least the 450 required.
        Assert.Equal(471.24, r.AreaActual, 2);
        Assert.Equal("通过", r.Conclusion);
    }

    /// <summary>
    /// The 500 mm² required is more than the 471.24 provided, so the check gives 未通过.
    /// </summary>
    [Fact]
    public void RebarSpacingShortOfAreaFails() =>
        Assert.Equal("未通过", new ReinforcementSpacing { DistanceLayout = 1000, AreaRequire = 500, IsValid = true }.Conclusion);

    // kj(a = 0.6, 3 pipes) = 0.75; Fgk = kj·Gk·0.3
    // 9 load cases: 32 fundamental combinations, then 18 nominal ones, named from 1 in each group
    [Fact]
    public void CombinationCoefficients()
    {
        var list = new GUIT.BusinessCollection<GBModelLoad.CaseComb>();
        CombCoef.SetCombList(list);
        Assert.Equal(50, list.Count);
        Assert.Equal(new[] { 1.35, 1.35, 0, 0.91, 0.91, 0.84, 0, 0, 0 }, list[0].CoefList);
        // Index 31 is the last fundamental combination and 49 the last nominal one. Their 0.5 and
        // −1.3 coefficients become 0.4 and −1.0 in the nominal group.
        Assert.Equal(LoadCombinationType.Fundamental, list[31].Type);
        Assert.Equal(new[] { 1.0, 1.0, 0, 0, 0, 0, 0.5, 0, -1.3 }, list[31].CoefList);
        Assert.Equal("1", list[32].Name);
        Assert.Equal(LoadCombinationType.Nominal, list[32].Type);
        Assert.Equal(new[] { 1.0, 1.0, 0, 0, 0, 0, 0.4, 0, -1.0 }, list[49].CoefList);
    }

    /// <summary>
    /// With kj = 0.75, the force is 0.75 × 100 × 0.3 = 22.5.
    /// </summary>
    [Fact]
    public void FrictionForceWithSupportFactor() => Assert.Equal(22.5, FrictionForce.Solve(SupportFactor.Solve(0.6, 3), 100), 9);

    /// <summary>
    /// With a = 0, the factor is held at its lower bound of 0.2.
    /// </summary>
    [Fact]
    public void SupportFactorHasLowerBound() => Assert.Equal(0.2, SupportFactor.Solve(0, 5));

    // 表8-16 式16: F = Pr − μqL + p0·f
    [Fact]
    public void BoilerRoomTankPipeForce() =>
        Assert.Equal(900, new T8_16_16 { Pr = 1000, mu = 0.3, q = 200, L = 5, p0 = 2, f = 100 }.F, 9);

    [Fact]
    public void DocumentWritesCalculationBook()
    {
        var doc = new Document();
        doc.TitleSection("地震作用");
        doc.TitleSub("自振周期");
        doc.Text(Period.ToEquation(), 1.5, Unit.Second);
        doc.Table(new object[,] { { "h", "μz" }, { 10, 1.0 } });
        doc.Close();
        // The title follows a blank line, and the subtitle is numbered 1. The equation is written
        // as a Word EQ field, followed by the value and unit. Table rows are tab-separated, and
        // 1.0 prints as 1. The file is read only after Close.
        Assert.Equal("\n地震作用\n\n1 自振周期\n{EQ Sub1(T,1) = 2Sub1(π)\\R(\\F(Sub1(G,eq),Sub1(g)Sub1(k)))}1.5s\nh\tμz\n10\t1\n",
            File.ReadAllText(DocWriterWrapper.Writer.FileName));
    }
}
