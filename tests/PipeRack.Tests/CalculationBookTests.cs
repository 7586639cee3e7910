using System;
using System.Linq;
using Xunit;

// The calculation book, written after the design as examples/PipeRack does (new model: Report.Doc; old typical-rack
// model: DocOld), through AWHelper.Document into the Word writer's stand-in.
public class CalculationBookTests
{
    // Rows of the first table after the title: the lines of `cells` cells below its head.
    static string[][] Rows(string book, string title, int cells)
    {
        // The search starts at the first ordinal match of the title, and a missing title makes
        // Substring throw. Lines of another width, lines with an empty first cell and conclusion
        // lines are skipped, and the table ends at the first line of another width.
        return book.Substring(book.IndexOf(title, StringComparison.Ordinal)).Split('\n')
            .Select(line => line.Split('\t'))
            .SkipWhile(row => row.Length != cells || row[0] == "" || row[cells - 1] == "满足要求")
            .TakeWhile(row => row.Length == cells).ToArray();
    }

    // New model: design data (pipes, racks, footings), every load applied, the 50 combinations, and the check tables
    // holding the values the member checks rated (strength, stability, slenderness) and the ground pressure.
    [Fact]
    public void NewModelBookHoldsTheDesignAndItsChecks()
    {
        var model = PipeRack.Program.NewModel();
        // DesignNew fills the Rating lists that the check tables are compared against, so it must
        // run before the book is written.
        PipeRack.Program.DesignNew(model);

        var book = PipeRack.Program.WriteBook(() => new Report.Doc(model), "计算书(新模型).txt");

        // The trailing tab closes the cell, so "0.3" cannot match the start of a longer number.
        Assert.Contains("DN200\t219×6\t0.3\t", book);
        Assert.Contains("GJ2\tGJ-1\t0\t0\t(0, 6)", book);
        Assert.Contains("JC-1\t一阶：1.2×1.2×0.3\n二阶：2.4×2.4×0.3\t-1.5\t", book);
        // A name followed by a tab has to stand as a table cell, not just appear somewhere in the
        // text.
        Assert.All(model.BarLoadItems, item => Assert.Contains(item.Load.Name + "\t", book));
        Assert.All(model.JointLoadItems, item => Assert.Contains(item.Load.Name + "\t", book));
        Assert.Contains("基本组合32\t1\t1\t0\t0\t0\t0\t0.5\t0\t-1.3\n", book);
        Assert.Contains("标准组合18\t", book);
        Assert.Contains("{EQ Sub1(σ) = \\F(Sub1(N),Sub1(A,n))", book);
        // The book prints 4 significant digits, hence G4. The rows must come in the same order as
        // the ratings.
        Assert.Equal(model.RatingStrengths.Select(r => r.Actual.ToString("G4")), Rows(book, "强度验算", 9).Select(row => row[6]));
        Assert.Equal(model.RatingStabilityXs.Select(r => r.Actual.ToString("G4")), Rows(book, "整体稳定验算", 9).Select(row => row[6]));
        Assert.Equal(model.RatingSlendernessRatios.Select(r => r.Actual.ToString("G4")), Rows(book, "长细比验算", 5).Select(row => row[2]));
        // ground pressure: pk(pkmax) of the controlling combination, the rated one among them
        Assert.Equal(model.RatingPmaxs.Select(r => true), model.RatingPmaxs.Zip(Rows(book, "地基承载验算", 10),
            (r, row) => row[7].Split('(', ')').Contains(r.Actual.ToString("G4"))));
        Assert.Contains("基础配筋", book);
    }

    // Old model: its load chapter (rack type, pipe friction, pipe and rack wind, seismic forces), the combinations
    // and the check tables holding the values CheckOld rated.
    [Fact]
    public void OldModelBookHoldsTheLoadDerivationAndItsChecks()
    {
        var data = PipeRack.Program.OldModel();
        PipeRack.Program.DesignOld(data);

        var book = PipeRack.Program.WriteBook(() => new Analysis.DocOld(data), "计算书(旧模型).txt");

        Assert.Contains("G-1\t219×6\t1\t上层\t0.23\t", book);
        Assert.All(data.LoadItemList, item => Assert.Contains(item.Load.Name + "\t", book));
        Assert.Contains("基本组合1\t1.35\t1.35\t0\t0.91\t0.91\t0.84\t0\t0\t0\n", book);
        // pipe friction Fgk = kj·Gk·μ per rack and pipe, as the friction loads Actions put on the beams (0.541 kN)
        Assert.Contains("J-1\tG-1\t上层\t1\t1\t1.805\t0.3\t0.5414\n", book);
        Assert.Contains("J-1\t上层\t5.2\t0.0003986\t", book);
        // the longitudinal seismic force FEK (kN) shared out to the two sliding racks in the same unit
        var shares = Rows(book, "地震作用分配结果", 3);
        // Dividing Value by 1e3 puts FEK in the book's kN. The sum of the shares must equal it to
        // 3 decimal places.
        Assert.Equal(Analysis.SeismicForce.Long(data).Value / 1e3, shares.Sum(row => double.Parse(row[2])), 3);
        Assert.Equal(data.RatingStrengthList.Select(r => r.Actual.ToString("G4")), Rows(book, "强度验算", 8).Select(row => row[5]));
        Assert.Equal(data.RatingPmaxList.Select(r => true), data.RatingPmaxList.Zip(Rows(book, "地基承载验算", 9),
            (r, row) => row[6].Split('(', ')').Contains(r.Actual.ToString("G4"))));
    }
}
