/*
 * Runs two pipe-rack designs end to end and prints them. The new model builds an HW300 section,
 * one two-storey frame, a foundation, and two racks 6 m apart sharing them, plus a DN200 pipeline
 * on a route. It adds automatic loads, solves one finite-element model per rack, then checks bars
 * and foundations. The old model starts from UIData's default rack, adds a second, and runs build,
 * loads, mesh, solve, combination and checks. Each model writes its calculation book, and the new
 * model is finally drawn into a CAD document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Analysis;
using GBSteelS;
using GUIT;
using Modeller;
using ModelData;

namespace PipeRack
{
    /// <summary>
    /// Designs a pipe rack with the project's back end and prints the results: first the new model (ModelData:
    /// frames placed as racks, pipelines routed over them), then the old typical-rack model (UIData.Data); each
    /// model's calculation book is written.
    /// Usage: PipeRack.exe
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The new model is designed before it is printed and drawn, since printing and Draw read
        /// the checks and the per-rack solutions in fems.
        /// </summary>
        static void Main()
        {
            Console.WriteLine("== 新模型 (ModelData) ==");
            var model = NewModel();
            var fems = DesignNew(model);
            PrintNew(model, fems);
            WriteBook(() => new Report.Doc(model), "计算书(新模型).txt");

            Console.WriteLine();
            Console.WriteLine("== 旧模型 (UIData 典型管架) ==");
            var data = OldModel();
            DesignOld(data);
            PrintOld(data);
            WriteBook(() => new DocOld(data), "计算书(旧模型).txt");

            Console.WriteLine();
            Console.WriteLine("== 显示 (GeomModelAdapter, GeomModelRender, VDHelper) ==");
            Draw(model, fems);
        }

        /// <summary>
        /// 写计算书: Word 写入器写到当前目录的 DocWriter.txt, 另存为 name。
        /// </summary>
        public static string WriteBook(Action write, string name)
        {
            // write is run only for its side effect: the writer puts the book in
            // DocWriterWrapper.Writer.FileName, which is then copied to name, replacing any
            // existing file, and read back.
            write();
            File.Copy(DocWriterWrapper.Writer.FileName, name, true);
            Console.WriteLine("计算书: {0}", name);
            return File.ReadAllText(name);
        }

        /// <summary>
        /// 新模型的管架、管线、有荷载的第一个工况的荷载图形及其弯矩图画入 CAD 文档, 并列出文档所含。
        /// </summary>
        static void Draw(Model model, IList<FEMModel.Model> fems)
        {
            // The document is handed to VDHelper.Manager before any Reg call; the entity counts
            // printed below are read back from it.
            var doc = new MiviTro.Professional.vdObjects.vdDocument();
            VDHelper.Manager.Doc = doc;
            var geom = new GeomModel.Model();
            GeomModelAdapter.Adapter.Adapt(model, geom);
            // First throws InvalidOperationException if no load case has a bar load item;
            // otherwise the earliest such case in LoadCases is drawn.
            var loadCase = model.LoadCases.First(c => model.BarLoadItems.Any(item => item.LoadCase == c));
            geom.Loads = GeomModelAdapter.Adapter.GetLoads(model, loadCase, 1);
            // Diagrams of the Mzy component are taken from fems for the same case's Id.
            geom.IntForceDiagrams = GeomModelAdapter.Adapter.GetIntForceDiagrams(fems, loadCase.Id, MatrixT.SixTupleComponent.Mzy, 1);

            GeomModelRender.Render.SetSimpleProvider(true);
            foreach (var route in geom.Routes) GeomModelRender.Render.RegRoute(route);
            foreach (var pipeline in geom.Pipelines) GeomModelRender.Render.RegPipe(pipeline);
            foreach (var frame in geom.Racks)
            {
                GeomModelRender.Render.RegNodes(frame);
                GeomModelRender.Render.RegFrame(frame);
                GeomModelRender.Render.RegFrameCS(frame);
                GeomModelRender.Render.RegAxisMark(frame);
            }
            GeomModelRender.Render.RegForce(geom.Loads);
            GeomModelRender.Render.RegIntForce(geom.IntForceDiagrams);

            // Max over the absolute end values gives the largest end moment; with no diagrams, Max
            // throws InvalidOperationException.
            Console.WriteLine("荷载工况 {0}: {1} 个荷载图形, {2} 段弯矩图 (最大端弯矩 {3:G4} kN·m)", loadCase.Name, geom.Loads.Count(),
                geom.IntForceDiagrams.Count(), geom.IntForceDiagrams.Max(d => Math.Max(Math.Abs(d.StartValue), Math.Abs(d.EndValue))));
            Console.WriteLine("文档: {0} 个实体 ({1})", doc.Model.Entities.Count, string.Join(", ",
                doc.Model.Entities.GroupBy(e => e.GetType().Name).Select(g => g.Key + " " + g.Count())));
            // Every text entity prints its string and its insertion point to three significant
            // figures.
            Console.WriteLine("文字: {0}", string.Join(", ", doc.Model.Entities.OfType<MiviTro.Professional.vdFigures.vdText>()
                .Select(t => string.Format("{0}@({1:G3}, {2:G3}, {3:G3})", t.TextString, t.InsertionPoint.x, t.InsertionPoint.y, t.InsertionPoint.z))));
        }

        #region 新模型
        /// <summary>
        /// 宽翼缘H型钢 HW300x300x10x15 (m, m2, m4)
        /// </summary>
        static FEMModelUI.Section SectionHW300()
        {
            // Twelve x, y pairs trace the H outline from the bottom-left corner: 0.3 wide flanges
            // 0.015 thick and a 0.01 web. Subtracting 0.15 from each y centres it vertically, so
            // (-0.15, 0) becomes (-0.15, -0.15) and the top edge sits at 0.15.
            var outline = new[] { -0.15, 0, 0.15, 0, 0.15, 0.015, 0.005, 0.015, 0.005, 0.285, 0.15, 0.285, 0.15, 0.3,
                                  -0.15, 0.3, -0.15, 0.285, -0.005, 0.285, -0.005, 0.015, -0.15, 0.015 };
            var vertexes = new BusinessCollection<TwoTuple<double>>();
            for (int i = 0; i < outline.Length; i += 2)
                vertexes.Add(new TwoTuple<double>(outline[i], outline[i + 1] - 0.15));
            return new FEMModelUI.Section("HW300")
            {
                Model = "HW300x300x10x15",
                Message = "宽翼缘H型钢",
                Area = 0.0117,
                Ix = 1.993e-4,
                Iy = 6.752e-5,
                J = 7.65e-7,
                Asx = 0.0075,
                Asy = 0.003,
                VertexList = vertexes,
            };
        }

        /// <summary>
        /// 两榀管架(2层1跨, 跨度6m), 间距6m; 一根 DN200 管线沿Y向敷设在上层梁上。
        /// </summary>
        public static Model NewModel()
        {
            var model = new Model
            {
                IsSolvePipe = true,
                IsSolveLoad = true,
                IsSolveFoundation = true,
                SteelMain = SteelDesignation.Q235,
                SteelBrace = SteelDesignation.Q235,
            };
            model.Earthquake.Intensity = GBSeismicDB.SeismicIntensity.I8D20g;
            model.Earthquake.SiteGrade = GBSeismicDB.SiteGrade.II;

            var section = SectionHW300();
            model.Sections.Add(section);

            // Stories and spans are sized before SetSection is called on the frame; the section is
            // the one added to model.Sections above.
            var frame = new Frame("GJ-1") { CountStory = 2, CountSpan = 1 };
            frame.Stories[0].Height = 4;
            frame.Stories[1].Height = 7;
            frame.Spans[0].Length = 6;
            frame.SetSection(section);
            model.Frames.Add(frame);

            // Base level -1.5 with two square steps, 1.2 by 1.2 and 2.4 by 2.4.
            var foundation = new Foundation("JC-1") { EL = -1.5, CountStep = 2 };
            foundation.Step1.X = foundation.Step1.Y = 1.2;
            foundation.Step2.X = foundation.Step2.Y = 2.4;
            model.Foundations.Add(foundation);

            // Both racks reference the same frame and foundation objects and differ only in name
            // and Position.Y: 0 for GJ1 and 6 for GJ2.
            for (int i = 0; i < 2; i++)
            {
                var rack = new ModelData.Rack(string.Format("GJ{0}", i + 1)) { Frame = frame, Foundation = foundation };
                rack.Position.Y = 6 * i;
                model.Racks.Add(rack);
            }

            // First throws if the standard pipe table has no DN 200 entry.
            var pipe = new Pipe("DN200")
            {
                Standard = HdbkBoilerRm.Pipe.GetStandardPipes().First(p => p.DiamNominal == 200),
                GrMedium = 0.3,
            };
            model.Pipes.Add(pipe);

            var route = new Route("R-1");
            route.Journeys.Add(new Journey(0, new ThreeTuple<double>(0, 18, 0)));
            model.Routes.Add(route);

            model.Pipelines.Add(new Pipeline
            {
                Name = "P-1",
                Pipe = pipe,
                Route = route,
                Position = new ThreeTuple<double>(3, -6, 7),
            });
            return model;
        }

        /// <summary>
        /// 自动荷载, 逐榀有限元求解, 构件验算与基础设计。
        /// </summary>
        public static IList<FEMModel.Model> DesignNew(Model model)
        {
            // Loads are appended before solving. ToList runs each Solve at once in rack order, so
            // fems[i] belongs to model.Racks[i], which PrintNew relies on; a failed solve throws
            // with the rack's name.
            model.AppendAutoLoads();
            var fems = model.Racks.Select(rack =>
            {
                var fem = new FEMModel.Model();
                if (!model.Solve(fem, rack))
                    throw new InvalidOperationException(string.Format("管架{0}有限元求解失败。", rack.Name));
                return fem;
            }).ToList();
            // The checks take the solved models through InitChecking first; CheckFoundation runs
            // only when IsSolveFoundation is set, as NewModel does.
            model.InitChecking(fems);
            model.CheckBar();
            if (model.IsSolveFoundation)
                model.CheckFoundation();
            return fems;
        }

        static void PrintNew(Model model, IList<FEMModel.Model> fems)
        {
            Console.WriteLine("荷载工况: {0}", string.Join(", ", model.LoadCases.Select(c => c.Name)));
            Console.WriteLine("荷载组合: {0} 个", model.CaseCombs.Count);
            Console.WriteLine("构件荷载:");
            // Each bar load item prints its rack, case and member number, and every force as its
            // position and axial X, Y, Z.
            foreach (var item in model.BarLoadItems)
                Console.WriteLine("  {0} | {1} | 构件{2} | {3}", item.Rack.Name, item.LoadCase.Name, item.Member.Number,
                    string.Join("; ", item.Load.Forces.Select(f => string.Format("@{0:G3} ({1:G4}, {2:G4}, {3:G4})",
                        f.Position, f.Force.Axial.X, f.Force.Axial.Y, f.Force.Axial.Z))));
            Console.WriteLine("节点荷载:");
            foreach (var item in model.JointLoadItems)
                Console.WriteLine("  {0} | {1} | 节点{2} | {3}", item.Rack.Name, item.LoadCase.Name, item.Member.Name,
                    string.Join("; ", item.Load.Forces.Select(f => string.Format("({0:G4}, {1:G4}, {2:G4})", f.Axial.X, f.Axial.Y, f.Axial.Z))));
            // Each rack prints the reaction of the first combination at every support; First
            // throws if a reaction has no combinations.
            for (int i = 0; i < fems.Count; i++)
                Console.WriteLine("管架{0}: 支座反力(组合1) {1}", model.Racks[i].Name, string.Join("; ",
                    fems[i].Supports.Select(s => s.Reaction.Combs.First().Effect.Axial)));
            PrintRatings("强度", model.RatingStrengths);
            PrintRatings("长细比x", model.RatingSlendernessRatios);
            PrintRatings("平面内稳定", model.RatingStabilityXs);
            PrintRatings("平面外稳定", model.RatingStabilityYs);
            PrintRatings("基底零应力区", model.RatingPmins);
            PrintRatings("基底最大压力", model.RatingPmaxs);
            PrintRatings("冲切x", model.RatingPunchingXs);
            PrintRatings("受剪x", model.RatingShearXs);
            PrintRatings("局部受压", model.RatingLocalCompressions);
            foreach (var result in model.ResultFlexuralXs)
                Console.WriteLine("  配筋x {0} 支座{1}: As={2:G4} Φ{3}@{4} {5}", result.Rack.Name, result.Support.Number,
                    result.Actual, result.Diam, result.Spacing, result.Conclusion);
            // Foundation reinforcement prints as each direction's SymbolResult.
            foreach (var foundation in model.Foundations)
                Console.WriteLine("  基础{0}: X向 {1}, Y向 {2}", foundation.Name, foundation.BarX.SymbolResult, foundation.BarY.SymbolResult);
        }

        /// <summary>
        /// T is constrained to Rating, so Actual, Permit and Conclusion print for any rating list;
        /// Describe picks the label.
        /// </summary>
        static void PrintRatings<T>(string title, IEnumerable<T> ratings) where T : Rating
        {
            Console.WriteLine("{0}:", title);
            foreach (var rating in ratings)
                Console.WriteLine("  {0}: {1:G4} / {2:G4} {3}", Describe(rating), rating.Actual, rating.Permit, rating.Conclusion);
        }

        static string Describe(Rating rating)
        {
            // Anything that is not a BarRating is cast to FoundationRating; any other Rating type
            // would throw InvalidCastException.
            var bar = rating as BarRating;
            if (bar != null) return string.Format("{0} 构件{1}", bar.Rack.Name, bar.Bar.Number);
            var founda = (FoundationRating)rating;
            return string.Format("{0} 支座{1}", founda.Rack.Name, founda.Support.Number);
        }
        #endregion

        #region 旧模型
        /// <summary>
        /// 典型管架: 默认的两层管架 J-1 之后再加一榀 J-2, 管道 DN200, 柱、梁、支撑均为 HW300, 基础两阶。
        /// </summary>
        public static UIData.Data OldModel()
        {
            // A new Data already holds a default rack at RackList[0], the J-1 that J-2 copies.
            var data = new UIData.Data();
            var section = SectionHW300();
            data.SectionList.Add(section);

            var first = data.RackList[0];
            // J-2 takes its layer count, layer info, rack type and foundation from J-1, and is
            // placed in the same rack list.
            var second = new UIData.Rack("J-2")
            {
                OwnerList = data.RackList,
                CountLayers = first.CountLayers,
                LayerInfoList = first.LayerInfoList,
                TypeRack = first.TypeRack,
                Foundation = first.Foundation,
            };
            data.RackList.Add(second);
            // The loop runs after J-2 is added, so both racks get 6 m spacing and the HW300
            // section for columns, braces and every beam.
            foreach (var rack in data.RackList)
            {
                rack.Spacing = 6;
                rack.SectionCol = section;
                rack.SectionBrace = section;
                foreach (var beam in rack.BeamList)
                    beam.Section = section;
            }
            first.Foundation.CountStep = 2;
            // Every pipe in the default list gets the DN 200 standard.
            foreach (var pipe in data.PipeList)
                pipe.Standard = HdbkBoilerRm.Pipe.GetStandardPipes().First(p => p.DiamNominal == 200);
            return data;
        }

        /// <summary>
        /// 建模, 荷载, 有限元求解 (Modeller 的求解步骤), 构件验算与基础设计。
        /// </summary>
        public static FEMModel.Model DesignOld(UIData.Data data)
        {
            // The steps run in order: build members from the racks, assign loads, fill fem from
            // data, mesh with 10, generate element loads, solve, then combine cases; the bar and
            // foundation checks on data come last.
            UIModel.BuildModel(data.RackList);
            new Actions(data).Assign();

            var fem = new FEMModel.Model();
            ModelAdapter.Init(data, fem);
            ModelAdapter.Adapt(data, fem);
            fem.Mesh(10);
            fem.GenerateElementLoad();
            // Input.s2k is looked for in a Solve folder inside the directory of the ModelAdapter
            // assembly.
            string directory = Path.Combine(Path.GetDirectoryName(typeof(ModelAdapter).Assembly.Location), "Solve");
            if (!FEMSolver.Solver.Solve(fem, Path.Combine(directory, "Input.s2k")))
                throw new InvalidOperationException("有限元求解失败。");
            fem.CombineCase();

            CheckOld.Bar(data);
            CheckOld.Foundation(data);
            return fem;
        }

        static void PrintOld(UIData.Data data)
        {
            Console.WriteLine("管架: {0}", string.Join(", ", data.RackList.Select(r => string.Format("{0}({1}构件)", r.Name, r.BarList.Count))));
            Console.WriteLine("荷载: {0} 项", data.LoadItemList.Count);
            // Only the first 12 load items are listed; the count above covers all of them.
            foreach (var item in data.LoadItemList.Take(12))
                Console.WriteLine("  {0} | {1} | {2}", item.LoadCase.Name, item.Bar.Name, item.Load.Name);
            PrintRatingsOld("强度", data.RatingStrengthList);
            PrintRatingsOld("平面内稳定", data.RatingStabilityXList);
            PrintRatingsOld("基底零应力区", data.RatingPminList);
            PrintRatingsOld("基底最大压力", data.RatingPmaxList);
            PrintRatingsOld("冲切x", data.RatingPunchingXList);
            foreach (var foundation in data.FoundationList)
                Console.WriteLine("  基础{0}: X向 Φ{1}@{2}, Y向 Φ{3}@{4}", foundation.Name, foundation.BarX.Diam, foundation.BarX.Spacing,
                    foundation.BarY.Diam, foundation.BarY.Spacing);
        }

        static void PrintRatingsOld<T>(string title, IEnumerable<T> ratings) where T : UIData.Rating
        {
            Console.WriteLine("{0}:", title);
            foreach (var rating in ratings)
            {
                var bar = rating as UIData.BarRating;
                // The foundation branch casts through object because the language allows no direct
                // conversion from T to FoundationRating; bars print by Name, unlike PrintNew's
                // Number.
                Console.WriteLine("  {0}: {1:G4} / {2:G4} {3}", bar != null ? bar.Bar.Name : ((UIData.FoundationRating)(object)rating).Name,
                    rating.Actual, rating.Permit, rating.Conclusion);
            }
        }
        #endregion
    }
}
