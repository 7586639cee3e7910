using System;
using System.Collections.Generic;
using CommonT;
using Xunit;

public class CommonTTests
{
    [Fact]
    public void SetSizeGrowsWithIndexAndShrinksFromEnd()
    {
        var list = new List<string> { "a" };
        list.SetSize(3, i => "n" + i);
        Assert.Equal(new[] { "a", "n1", "n2" }, list);
        list.SetSize(2, () => "x");
        Assert.Equal(new[] { "a", "n1" }, list);
    }

    [Fact]
    public void MinMaxItem()
    {
        var items = new[] { "bb", "a", "ccc" };
        Assert.Equal(Tuple.Create("ccc", 3), items.MaxItem(s => s.Length));
        Assert.Equal(Tuple.Create("a", 1), items.MinItem(s => s.Length));
        Assert.Null(new string[0].MinItem(s => s.Length));
    }

    [Fact]
    public void EnumNamesBothWays()
    {
        var names = new[] { "日", "一", "二", "三", "四", "五", "六" };
        Assert.Equal("二", DayOfWeek.Tuesday.Convert(names));
        Assert.Equal(DayOfWeek.Friday, typeof(DayOfWeek).ConvertBack<object>("五", names));
    }

    // like GBLoadCBS.LoadCombinationType: alias members share their value and their name
    enum Combination { Fundamental, Nominal, QuasiPermanent, ULS = Fundamental, NominalDeformation = Nominal }

    [Fact]
    public void EnumAliasesCountOnce()
    {
        var names = new[] { "基本组合", "标准组合", "准永久组合" };
        Assert.Equal("标准组合", Combination.NominalDeformation.Convert(names));
        Assert.Equal("准永久组合", Combination.QuasiPermanent.Convert(names));
        Assert.Equal(3, typeof(Combination).CountItem());
    }
}
