/*
 * Builds a pipe-rack structural calculation report from a Model and writes it into a Document, all
 * inside the Doc constructor. The constructor fills the document in a fixed order: design input,
 * the list of design codes, member section checks, and (only when the model solves foundations)
 * subsoil and foundation checks, then closes the document. Almost every section follows one
 * pattern: build an object[rows + 1, columns] grid, put headings in row 0, fill one row per item,
 * then pass the grid to _doc.Table. Check results come from the static Check lists, and the
 * numbers shown are read from the shared Solver.BeamCol or Solver.Base result objects straight
 * after Solver.SolveBeamCol or Solver.SolveBase has run for that row. Formatting helpers at the
 * end turn numbers into four-significant-digit text, tuples into "(x, y, z)" text, and foundation
 * step indices into step labels.
 */
namespace Report
{
    using System;
    using System.Linq;
    using Analysis;
    using AWHelper;
    using CommonT;
    using GUIT;
    using ModelData;

    /// <summary>
    /// Report writer with no public members besides its constructor; creating an instance produces
    /// and closes the whole document, so each instance writes exactly one report.
    /// </summary>
    public class Doc
    {
        private const string _sepNotation = "――";
        private const double _scaleUnit = 0.001;
        /// <summary>
        /// Placeholder text for cells with no meaningful value: rows whose check state is not
        /// Valid, reinforcement that is not valid, and pipes that are not vibrant.
        /// </summary>
        private const string invalid = "-";
        /// <summary>
        /// Model supplying every input table (pipes, frames, racks, foundations, loads,
        /// combinations); it is only read, never changed here.
        /// </summary>
        private Model _data;
        /// <summary>
        /// Output document; every private method appends to it in call order, so the order of calls
        /// in the constructor and in DesignInfo is the order of the report.
        /// </summary>
        private Document _doc;

        /// <summary>
        /// Writes the full report as a side effect of construction; later calls would append to a
        /// document that has already been closed, so nothing is written after this constructor
        /// returns.
        /// </summary>
        public Doc(Model data)
        {
            _data = data;
            _doc = new Document();
            // Design input comes first, then the list of design codes, and only after them the
            // check results.
            DesignInfo();
            Standard();

            // The section check always runs; inside it each subsection is skipped when its Check
            // list is null.
            CheckSection();

            // Subsoil and foundation checks are written only when the model solves foundations,
            // matching the foundation parameter table that DesignInfo also adds only under this
            // flag.
            if (data.IsSolveFoundation)
            {
                CheckSubsoil();
                CheckFoundation();
            }

            // Closing is the last step, after every section has been appended.
            _doc.Close();
        }

        #region DesignInfo
        /// <summary>
        /// Writes the design data section: basic info, pipes (optional), racks, foundation
        /// parameters (optional), then load definitions, load placement and load combinations.
        /// </summary>
        private void DesignInfo()
        {
            _doc.TitleSection("设计资料");

            BaseInfo();
            // Pipe, route and pipeline tables appear only when the model solves pipes.
            if (_data.IsSolvePipe)
            PipeInfo();
            Racks();

            // Foundation parameters are listed only when foundations are solved, so the foundation
            // check sections later have their inputs in the report.
            if (_data.IsSolveFoundation)
            FoundaInfo();

            // Load definitions come before their placement on racks and before the combinations
            // that use the load cases.
            Loads();
            LoadItems();
            LoadCombs();

        }

        private void BaseInfo()
        {
            _doc.TitleSub("基本信息");
            _doc.IndentParagraph();
            _doc.Text("自然条件：",
                Converter.ToDoc(_data.Wind),
                Converter.ToDoc(_data.Earthquake));
            _doc.NewLine();
        }

        /// <summary>
        /// Pipe input is written as three tables in this order: routes, pipe types, and pipelines
        /// that link a pipe to a route.
        /// </summary>
        private void PipeInfo()
        {
            _doc.TitleSub("管道");
            Routes();
            Pipes();
            Pipelines();
        }

        /// <summary>
        /// Route table: one row per route with its name and a single cell listing every journey
        /// segment.
        /// </summary>
        private void Routes()
        {
            _doc.IndentParagraph();

            _doc.Text("线路表：");

            var routes = _data.Routes;
            // One extra row holds the headings, so the data rows run from 1 to routes.Count();
            // every table in this class is sized the same way.
            var table = new object[routes.Count() + 1, 2];
            table[0, 0] = "名称";
            // The "\n" puts the unit on a second line under the heading text, a layout used by
            // most headings below.
            table[0, 1] = string.Format("区段\n({0})", Unit.Metre);

            var row = 1;
            foreach (var route in routes)
            {
                table[row, 0] = route.Name;
                // Segments are joined with ", ", each as "<index>段: <size>"; a route with two
                // journeys gives a cell such as "1段: …, 2段: …", and a route with no journeys gives
                // an empty cell.
                table[row, 1] = string.Join(", ",
                    route.Journeys.Select(journey =>
                        string.Format("{0}段: {1}",
                            journey.Index,
                            Format(journey.Size))));

                row++;
            }

            _doc.Table(table);
        }

        private void Pipes()
        {
            _doc.IndentParagraph();

            _doc.Text("管道表：");

            var pipes = _data.Pipes;
            // Pipe table with six columns: name, standard name, medium weight, insulation
            // thickness, insulation density and the vibration flag.
            var table = new object[pipes.Count() + 1, 6];
            table[0, 0] = "名称";
            table[0, 1] = "规格";
            table[0, 2] = string.Format("介质重\n({0})", Unit.KilonewtonPerMetre);
            table[0, 3] = string.Format("保温厚度\n({0})", Unit.Millimetre);
            table[0, 4] = string.Format("保温材料密度\n({0})", Unit.KilogramPerCubicMetre);
            table[0, 5] = string.Format("震动管线");

            var row = 1;
            foreach (var pipe in pipes)
            {
                table[row, 0] = pipe.Name;
                table[row, 1] = pipe.Standard.Name;
                table[row, 2] = pipe.GrMedium;
                table[row, 3] = pipe.ThicknessInsulating;
                table[row, 4] = pipe.DensityInsulating;
                // Vibrant pipes get a tick; all others get the shared "-" placeholder rather than
                // an empty cell.
                table[row, 5] = pipe.IsVibrant ? "√" : invalid;

                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Pipeline table: each pipeline names the pipe type and route it uses plus its start
        /// coordinates.
        /// </summary>
        private void Pipelines()
        {
            _doc.IndentParagraph();

            _doc.Text("管线表：");

            var pipelines = _data.Pipelines;
            var table = new object[pipelines.Count() + 1, 4];
            table[0, 0] = "名称";
            table[0, 1] = "管道";
            table[0, 2] = "线路";
            table[0, 3] = string.Format("起点坐标\n({0})", Unit.Metre);
            var row = 1;
            foreach (var pipeline in pipelines)
            {
                table[row, 0] = pipeline.Name;
                table[row, 1] = pipeline.Pipe.Name;
                table[row, 2] = pipeline.Route.Name;
                table[row, 3] = Format(pipeline.Position);

                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Writes the rack part of the design data: materials and sections, the frame summary, a
        /// detail block for each frame, and finally where each rack is placed.
        /// </summary>
        private void Racks()
        {
            _doc.TitleSub("管架");
            Section();
            Frames();
            // FrameDetail runs once per frame, so each frame gets its own joint and bar tables
            // after the summary table.
            _data.Frames.ForAll(frame => FrameDetail(frame));
            RacksLayout();
        }

        /// <summary>
        /// Writes the steel grades for beams/columns and for bracing, then a table of every section
        /// with its type message and model.
        /// </summary>
        private void Section()
        {
            _doc.IndentParagraph();

            _doc.Text("材料：");

            _doc.IndentParagraph();
            _doc.Text(
                string.Format("梁柱钢材牌号：{0}，支撑钢材牌号：{1}。",
                    _data.SteelMain,
                    _data.SteelBrace));
            _doc.NewParagraph();

            _doc.Text("截面表：");

            var sections = _data.Sections;
            var table = new object[sections.Count() + 1, 3];
            table[0, 0] = "编号";
            table[0, 1] = "类型";
            table[0, 2] = "型号";

            var row = 1;
            foreach (var section in sections)
            {
                table[row, 0] = section.Name;
                table[row, 1] = section.Message;
                table[row, 2] = section.Model;

                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Frame summary: one row per frame, with storey heights and span lengths each collected
        /// into one cell.
        /// </summary>
        private void Frames()
        {
            _doc.IndentParagraph();

            _doc.Text("框架表：");

            var racks = _data.Frames;
            var table = new object[racks.Count() + 1, 3];
            table[0, 0] = "名称";
            table[0, 1] = "梁轴线高度";
            table[0, 2] = "跨度";

            var row = 1;
            foreach (var rack in racks)
            {
                // The name cell carries the storey and span counts, e.g. a frame "A" with 2
                // storeys and 3 spans shows "A(2层3跨)".
                table[row, 0] = string.Format("{0}({1}层{2}跨)", rack.Name, rack.CountStory, rack.CountSpan);
                // Storeys are joined with a full-width comma as "<name><height>m"; heights are
                // printed with default number formatting, not the G4 Format helper.
                table[row, 1] = string.Join("，", rack.Stories.Select(story => string.Format("{0}{1}m", story.Name, story.Height)));
                table[row, 2] = string.Join("，", rack.Spans.Select(span => string.Format("{0}{1}m", span.Name, span.Length)));

                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Writes two tables for one frame: its joints with coordinates, then its bars with start
        /// joint, end joint and section.
        /// </summary>
        private void FrameDetail(Frame frame)
        {
            _doc.IndentParagraph();

            _doc.Text(string.Format("{0}框架({1}层{2}跨):", frame.Name, frame.CountStory, frame.CountSpan));

            _doc.NewParagraph();
            _doc.Text("节点表：");

            var joints = frame.Joints;
            var jtable = new object[joints.Count() + 1, 2];
            jtable[0, 0] = "编号";
            jtable[0, 1] = string.Format("位置坐标\n({0})", Unit.Metre);

            var row = 1;
            foreach (var joint in joints)
            {
                jtable[row, 0] = joint.Name;
                jtable[row, 1] = Format(joint.Position);

                row++;
            }

            _doc.Table(jtable);

            _doc.IndentParagraph();
            _doc.Text("构件表：");
            var bars = frame.Bars;
            var table = new object[bars.Count() + 1, 4];
            table[0, 0] = "编号";
            table[0, 1] = "始节点";
            table[0, 2] = "终节点";
            table[0, 3] = "截面";

            // The row counter is reset for the bar table because it is shared with the joint loop
            // above.
            row = 1;
            foreach (var bar in bars)
            {
                table[row, 0] = bar.Name;
                table[row, 1] = bar.Start.Name;
                table[row, 2] = bar.End.Name;
                table[row, 3] = bar.Section.Name;

                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Rack placement table: each rack's frame, base elevation, rotation angle in degrees and
        /// position.
        /// </summary>
        private void RacksLayout()
        {
            _doc.IndentParagraph();

            _doc.Text("管架表：");

            var racks = _data.Racks;
            var table = new object[racks.Count() + 1, 5];
            table[0, 0] = "名称";
            table[0, 1] = "框架";
            table[0, 2] = string.Format("架底标高\n({0})", Unit.Metre);
            table[0, 3] = string.Format("转角\n({0})", Unit.Degree);
            table[0, 4] = string.Format("位置坐标\n({0})", Unit.Metre);

            var row = 1;
            foreach (var rack in racks)
            {
                table[row, 0] = rack.Name;
                table[row, 1] = rack.Frame.Name;
                table[row, 2] = rack.EL;
                table[row, 3] = rack.Angle;
                table[row, 4] = Format(rack.Position);

                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Foundation parameter table: size of every step, base elevation, concrete and rebar
        /// grades, minimum reinforcement ratio, unit weight of foundation and soil, and the subsoil
        /// fa.
        /// </summary>
        private void FoundaInfo()
        {
            _doc.TitleSub("基础设计参数");

            var foundations = _data.Foundations;
            var table = new object[foundations.Count() + 1, 8];
            table[0, 0] = "基础";
            table[0, 1] = string.Format("尺寸\n({0})", Unit.Metre);
            table[0, 2] = string.Format("基础底标高\n({0})", Unit.Metre);
            table[0, 3] = "混凝土等级";
            table[0, 4] = "钢筋等级";
            table[0, 5] = "最小配筋率";
            table[0, 6] = string.Format("基础及其覆土重度\n({0})", Unit.KilonewtonPerCubicMetre);
            table[0, 7] = string.Format("fa\n({0})", Unit.Kilopascal);

            var row = 1;
            foreach (var foundation in foundations)
            {
                var step1 = foundation.Step1;
                var step1content = string.Format("一阶：{0}×{1}×{2}",
                                       step1.X, step1.Y, step1.Z);
                // Size lines are appended per step: CountStep 1 gives one line, 2 adds the second
                // step, and the third step is added only when CountStep is exactly 3, so counts
                // above 3 still show two lines.
                if (foundation.CountStep >= 2)
                {
                    var step2 = foundation.Step2;
                    step1content += string.Format("\n二阶：{0}×{1}×{2}", step2.X, step2.Y, step2.Z);
                    if (foundation.CountStep == 3)
                    {
                        var step3 = foundation.Step3;
                        step1content += string.Format("\n三阶：{0}×{1}×{2}", step3.X, step3.Y, step3.Z);
                    }
                }

                table[row, 0] = foundation.Name;
                table[row, 1] = step1content;
                table[row, 2] = foundation.EL;
                table[row, 3] = foundation.ClassConc;
                table[row, 4] = foundation.ClassBar;
                table[row, 5] = foundation.RhoMin;
                table[row, 6] = foundation.Gamma;
                // fa is taken from the foundation's Subsoil, so every foundation must have one
                // assigned.
                table[row, 7] = foundation.Subsoil.Fa;

                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Writes joint loads, then loads on beams split into a concentrated table and a
        /// distributed table.
        /// </summary>
        private void Loads()
        {
            _doc.TitleSub("荷载");
            JointLoads();
            _doc.IndentParagraph();
            _doc.Text("梁上集中荷载：");
            // The two bar-load tables are filtered separately by flag, so a load flagged neither
            // way appears in neither table and one flagged both ways appears in both.
            BarLoads(_data.BarLoads.Where(load => load.IsConcentrated).ToArray());
            _doc.IndentParagraph();
            _doc.Text("梁上分布荷载：");
            BarLoads(_data.BarLoads.Where(load => load.IsDistributed).ToArray());
        }

        /// <summary>
        /// Joint load table with one row per force rather than per load, so a load with three
        /// forces takes three rows.
        /// </summary>
        private void JointLoads()
        {
            _doc.IndentParagraph();
            _doc.Text("节点荷载：");

            var jointLoads = _data.JointLoads;
            // Row count is the heading plus the total number of forces over all loads, matching
            // the one-row-per-force filling below.
            var table = new object[1 + jointLoads.Sum(load => load.Forces.Count), 4];
            table[0, 0] = "名称";
            table[0, 1] = "坐标系";
            table[0, 2] = string.Format("F\n({0})", Unit.Kilonewton);
            table[0, 3] = string.Format("M\n({0})", Unit.KilonewtonMetre);

            var row = 1;
            // The row counter is captured by the nested lambdas and advanced once per force,
            // keeping rows in load order and then force order.
            jointLoads.ForAll(load =>
                load.Forces.ForAll(force =>
                {
                    // Only the first force of a load (by reference) shows the load name and
                    // coordinate system; later forces leave those cells empty so the rows read as
                    // one grouped load.
                    var isFirst = ReferenceEquals(force, load.Forces.First());

                    table[row, 0] = isFirst ? load.Name : string.Empty;
                    // A load tied to a rack's coordinate system names that rack; otherwise the
                    // load direction enum is converted to its display name.
                    table[row, 1] = !isFirst ? string.Empty :
                        (load.IsSpecificRackCS ? string.Format("管架{0}坐标系", load.CS.Name) :
                        CommonT.EnumExtensions.Convert(load.Direction, ModelData.BarLoadDirectionConverter.Names));
                    table[row, 2] = Format(force.Axial);
                    table[row, 3] = Format(force.Rotary);

                    row++;
                }));

            _doc.Table(table);
        }

        /// <summary>
        /// Shared writer for both bar-load tables; like JointLoads it writes one row per force and
        /// shows the name and coordinate system only on a load's first force.
        /// </summary>
        private void BarLoads(BarLoad[] loads)
        {
            // The caller passes an already filtered array, so the table size and content depend
            // only on that subset.
            var table = new object[1 + loads.Sum(load => load.Forces.Count), 5];
            table[0, 0] = "名称";
            table[0, 1] = "坐标系";
            table[0, 2] = string.Format("作用位置\n({0})", Unit.Metre);
            table[0, 3] = string.Format("F\n({0})", Unit.Kilonewton);
            table[0, 4] = string.Format("M\n({0})", Unit.KilonewtonMetre);

            var row = 1;
            loads.ForAll(load =>
                load.Forces.ForAll(force =>
                {
                    var isFirst = ReferenceEquals(force, load.Forces.First());

                    var loadForce = force.Force;
                    table[row, 0] = isFirst ? load.Name : string.Empty;
                    table[row, 1] = !isFirst ? string.Empty :
                        (load.IsSpecificRackCS ? string.Format("管架{0}坐标系", load.CS.Name) :
                        CommonT.EnumExtensions.Convert(load.Direction, ModelData.BarLoadDirectionConverter.Names));
                    // Position is shown on every row of a distributed load, but on a concentrated
                    // load only on the first row; the cell text is the position followed by the
                    // position type name in parentheses, e.g. "1.5(<type name>)".
                    table[row, 2] = (load.IsConcentrated && !isFirst) ? string.Empty : string.Format("{0}({1})", force.Position, CommonT.EnumExtensions.Convert(load.PositionType, FEMModelUI.LoadPositionTypeConverter.Names));
                    table[row, 3] = Format(loadForce.Axial);
                    table[row, 4] = Format(loadForce.Rotary);

                    row++;
                }));

            _doc.Table(table);
        }

        /// <summary>
        /// Load placement: which joint or bar of which rack receives which load in which load case.
        /// </summary>
        private void LoadItems()
        {
            _doc.TitleSub("荷载布置");
            JointLoadItems();
            BarLoadItems();

        }

        /// <summary>
        /// Joint load placement table; the member column shows the joint's Number.
        /// </summary>
        private void JointLoadItems()
        {
            _doc.IndentParagraph();
            _doc.Text("节点荷载：");

            var items = _data.JointLoadItems;
            var table = new object[items.Count() + 1, 4];
            table[0, 0] = "管架";
            table[0, 1] = "节点";
            table[0, 2] = "工况";
            table[0, 3] = "荷载";

            var row = 1;
            foreach (var item in items)
            {
                table[row, 0] = item.Rack.Name;
                table[row, 1] = item.Member.Number;
                table[row, 2] = item.LoadCase.Name;
                table[row, 3] = item.Load.Name;
                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Bar load placement table; it has the same layout as the joint table, with the member
        /// column holding the bar's Number.
        /// </summary>
        private void BarLoadItems()
        {
            _doc.IndentParagraph();
            _doc.Text("梁上荷载：");

            var items = _data.BarLoadItems;
            var table = new object[items.Count() + 1, 4];
            table[0, 0] = "管架";
            table[0, 1] = "构件";
            table[0, 2] = "工况";
            table[0, 3] = "荷载";

            var row = 1;
            foreach (var item in items)
            {
                table[row, 0] = item.Rack.Name;
                table[row, 1] = item.Member.Number;
                table[row, 2] = item.LoadCase.Name;
                table[row, 3] = item.Load.Name;
                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Combination table: one column per load case and one row per combination holding that
        /// combination's factors.
        /// </summary>
        private void LoadCombs()
        {
            _doc.TitleSub("荷载组合");
            var cases = _data.LoadCases;
            var combs = _data.CaseCombs;
            // Columns are the label column plus one per load case, rows the heading plus one per
            // combination.
            var table = new object[combs.Count() + 1, cases.Count() + 1];
            table[0, 0] = "编号";
            var col = 1;
            foreach (var case0 in cases)
            {
                table[0, col] = case0.Name;
                col++;
            }
            var row = 1;
            foreach (var comb in combs)
            {
                // The row label is the combination type's display name followed by the combination
                // name.
                table[row, 0] = CommonT.EnumExtensions.Convert(comb.Type, GBLoadCBS.LoadCombinationTypeConverter.Names) + comb.Name;
                col = 1;
                // Factor i goes under the i-th load case heading, so CoefList must follow the
                // order of LoadCases and have no more entries than there are cases.
                foreach (var factor in comb.CoefList)
                {
                    table[row, col] = factor;
                    col++;
                }

                row++;
            }

            _doc.Table(table);
        }

        #endregion

        #region Standard
        /// <summary>
        /// Writes the fixed list of design codes and handbooks the calculation follows, one per
        /// paragraph; nothing here depends on the model.
        /// </summary>
        private void Standard()
        {
            _doc.TitleSection("设计依据");

            _doc.IndentParagraph();
            _doc.Text("《建筑结构可靠度设计统一标准》GB50068-2001");
            _doc.NewParagraph();
            _doc.Text("《混凝土结构设计规范》GB50010-2010");
            _doc.NewParagraph();
            _doc.Text("《建筑抗震设计规范》GB50011-2010");
            _doc.NewParagraph();
            _doc.Text("《建筑结构荷载规范》GB50009-2012");
            _doc.NewParagraph();
            _doc.Text("《钢结构设计规范》GB50017-2003");
            _doc.NewParagraph();
            _doc.Text("《建筑地基基础设计规范》GB50007-2011");
            _doc.NewParagraph();
            _doc.Text("《石油化工管架设计规范》SH/T 3055-2007");
            _doc.NewParagraph();
            _doc.Text("《简明管道支架计算及构造手册》 曲昭嘉 王瑾 曲圣伟 主编 机械工业出版社");
            _doc.NewParagraph();
            _doc.Text("《管道及设备保温》98R418");
            _doc.NewParagraph();
            _doc.Text("《化工、石油化工管架、管墩设计规定》HG/T20670-2000");
            _doc.NewParagraph();
            _doc.Text("《锅炉房实用设计手册》（第二版）机械工业出版社");
        }

        #endregion

        #region CheckSection

        /// <summary>
        /// Member checks: strength, overall stability, then slenderness, each written only when its
        /// Check list is present.
        /// </summary>
        private void CheckSection()
        {
            _doc.TitleSection("截面承载力验算");

            if (Check.Strengths != null)
                Strength();

            if (Check.StabilityXs != null || Check.StabilityYs != null)
                Stability();

            // The slenderness tables reuse the Strengths list, so they follow the same condition
            // as the strength table.
            if (Check.Strengths != null)
                SlendernessRatio();
        }

        /// <summary>
        /// Strength check table: the formula, then one row per checked bar with its governing
        /// combination, internal forces, stress and allowable stress.
        /// </summary>
        private void Strength()
        {
            _doc.TitleSub("强度验算");

            _doc.NewParagraph();
            _doc.Text("根据《钢结构设计规范》式（5.2.1）验算构件强度：");

            _doc.NewParagraph();
            // The displayed formula is σ = N/An ± Mx/(γx·Wnx) ± My/(γy·Wny) ≤ f, matching the
            // columns that follow.
            _doc.Text(new Equation(Equation.JoinOp(
                Form.Sym("σ"), "=",
                Equation.Fraction(Form.Sym("N"), Form.Sym("A", "n")), "±",
                Equation.Fraction(Form.Sym("M", "x"), Form.Sym("γ", "x") + Form.Sym("W", "nx")), "±",
                Equation.Fraction(Form.Sym("M", "y"), Form.Sym("γ", "y") + Form.Sym("W", "ny")), "≤",
                Form.Sym("f"))));

            var strengths = Check.Strengths;
            var table = new object[strengths.Count() + 1, 9];
            table[0, 0] = "管架";
            table[0, 1] = "构件";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("N"), Unit.Kilonewton);
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            table[0, 6] = string.Format("{0}\n({1})", Form.Sym("σ"), Unit.NewtonPerSquareMillimetre);
            table[0, 7] = string.Format("{0}\n({1})", Form.Sym("f"), Unit.NewtonPerSquareMillimetre);
            table[0, 8] = "满足要求";

            var row = 1;
            // The result object is fetched once before the loop; each iteration reads it only
            // after SolveBeamCol, so the row shows the values computed for that row's bar.
            var structBC = Solver.BeamCol;
            foreach (var strength in strengths)
            {
                var effect = strength.Effect;
                // Must run before the structBC fields are read below; the forces in the next cells
                // come from the check item's own Effect instead.
                Solver.SolveBeamCol(strength, _data.SteelMain);

                table[row, 0] = strength.Rack.Name;
                table[row, 1] = strength.Bar.Name;
                table[row, 2] = strength.Comb.Name;
                table[row, 3] = Format(effect.Axial.X);
                // Mx is taken from the Z component of the rotary effect and My from the Y
                // component, so the column labels do not follow the tuple component names.
                table[row, 4] = Format(effect.Rotary.Z);
                table[row, 5] = Format(effect.Rotary.Y);
                table[row, 6] = Format(structBC.sigmaStrength);
                table[row, 7] = Format(structBC.fPermit);
                // A tick when the solver marks the strength check as passed, a cross otherwise.
                table[row, 8] = structBC.IsOKStrength ? "√" : "×";
                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Overall stability: the x and y formulas, then one table for x-direction items and one
        /// for y-direction items, each solved row by row.
        /// </summary>
        private void Stability()
        {
            _doc.TitleSub("整体稳定验算");

            _doc.NewParagraph();
            _doc.Text("根据《钢结构设计规范》第5.2.5条验算构件稳定性：");

            _doc.NewParagraph();
            _doc.Text(new Equation(Equation.JoinOp(
                Form.Sym("σ", "x"), "=",
                Equation.Fraction(Form.Sym("N"), Form.Sym("ψ", "x") + Form.Sym("A")), "+",
                Equation.Fraction(Form.Sym("β", "mx") + Form.Sym("M", "x"),
                    Equation.JoinSym(Form.Sym("γ", "x"), Form.Sym("W", "x"), Equation.Bracket(Equation.JoinOp(1, "-", 0.8 + Equation.Fraction(Form.Sym("N"), Form.Sym("N", "x")))))), "+",
                Form.Sym("η") + Equation.Fraction(Form.Sym("β", "ty") + Form.Sym("M", "y"), Form.Sym("ψ", "y") + Form.Sym("W", "y")), "≤",
                Form.Sym("f"))));

            _doc.NewParagraph();
            _doc.Text(new Equation(Equation.JoinOp(
                Form.Sym("σ", "y"), "=",
                Equation.Fraction(Form.Sym("N"), Form.Sym("ψ", "y") + Form.Sym("A")), "+",
                Form.Sym("η") + Equation.Fraction(Form.Sym("β", "tx") + Form.Sym("M", "x"), Form.Sym("ψ", "x") + Form.Sym("W", "x")), "+",
                Equation.Fraction(Form.Sym("β", "my") + Form.Sym("M", "y"),
                    Equation.JoinSym(Form.Sym("γ", "y"), Form.Sym("W", "y"), Equation.Bracket(Equation.JoinOp(1, "-", 0.8 + Equation.Fraction(Form.Sym("N"), Form.Sym("N", "y")))))), "≤",
                Form.Sym("f"))));


            // Shared result object for both tables below; it is read straight after each
            // SolveBeamCol call.
            var structBC = Solver.BeamCol;

            _doc.NewParagraph();
            _doc.Text("x方向：");
            var stabilityXs = Check.StabilityXs;
            var table = new object[stabilityXs.Count() + 1, 9];
            table[0, 0] = "管架";
            table[0, 1] = "构件";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("N"), Unit.Kilonewton);
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            table[0, 6] = string.Format("{0}\n({1})", Form.Sym("σ"), Unit.NewtonPerSquareMillimetre);
            table[0, 7] = string.Format("{0}\n({1})", Form.Sym("f"), Unit.NewtonPerSquareMillimetre);
            table[0, 8] = "满足要求";

            var row = 1;
            // Each x-direction row reads sigmaStabilityX and IsOKStabilityX; the y loop below
            // reads the matching Y fields.
            foreach (var stabilityX in stabilityXs)
            {
                var effect = stabilityX.Effect;
                Solver.SolveBeamCol(stabilityX, _data.SteelMain);

                table[row, 0] = stabilityX.Rack.Name;
                table[row, 1] = stabilityX.Bar.Name;
                table[row, 2] = stabilityX.Comb.Name;
                table[row, 3] = Format(effect.Axial.X);
                table[row, 4] = Format(effect.Rotary.Z);
                table[row, 5] = Format(effect.Rotary.Y);
                table[row, 6] = Format(structBC.sigmaStabilityX);
                table[row, 7] = Format(structBC.fPermit);
                table[row, 8] = (structBC.IsOKStabilityX ? "√" : "×");
                row++;
            }

            _doc.Table(table);

            _doc.NewParagraph();
            _doc.Text("y方向：");
            var stabilityYs = Check.StabilityYs;
            table = new object[stabilityYs.Count() + 1, 9];
            table[0, 0] = "管架";
            table[0, 1] = "构件";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("N"), Unit.Kilonewton);
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            table[0, 6] = string.Format("{0}\n({1})", Form.Sym("σ"), Unit.NewtonPerSquareMillimetre);
            table[0, 7] = string.Format("{0}\n({1})", Form.Sym("f"), Unit.NewtonPerSquareMillimetre);
            table[0, 8] = "满足要求";

            row = 1;
            foreach (var stabilityY in stabilityYs)
            {
                var effect = stabilityY.Effect;
                Solver.SolveBeamCol(stabilityY, _data.SteelMain);

                table[row, 0] = stabilityY.Rack.Name;
                table[row, 1] = stabilityY.Bar.Name;
                table[row, 2] = stabilityY.Comb.Name;
                table[row, 3] = Format(effect.Axial.X);
                table[row, 4] = Format(effect.Rotary.Z);
                table[row, 5] = Format(effect.Rotary.Y);
                table[row, 6] = Format(structBC.sigmaStabilityY);
                table[row, 7] = Format(structBC.fPermit);
                table[row, 8] = (structBC.IsOKStabilityY ? "√" : "×");
                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Slenderness tables for x and y, one row per bar in the Strengths list, each showing λ
        /// against its limit [λ].
        /// </summary>
        private void SlendernessRatio()
        {
            _doc.TitleSub("长细比验算");

            var strengths = Check.Strengths;

            _doc.NewParagraph();
            _doc.Text("x方向：");
            var table = new object[strengths.Count() + 1, 5];
            table[0, 0] = "管架";
            table[0, 1] = "构件";
            table[0, 2] = Form.Sym("λ");
            table[0, 3] = string.Format("[{0}]", Form.Sym("λ"));
            table[0, 4] = "满足要求";

            var row = 1;
            var bcc = Solver.BeamCol;
            foreach (var strength in strengths)
            {
                // The solver is rerun in each loop because the shared result object keeps only the
                // latest bar's values; without this call the row would show another bar's
                // slenderness.
                Solver.SolveBeamCol(strength, _data.SteelMain);

                table[row, 0] = strength.Rack.Name;
                table[row, 1] = strength.Bar.Name;
                table[row, 2] = Format(bcc.lamdaX);
                table[row, 3] = Format(bcc.lamdaPermitX);
                table[row, 4] = bcc.IsOklamdaX ? "√" : "×";
                row++;
            }

            _doc.Table(table);

            _doc.NewParagraph();
            _doc.Text("y方向：");
            table = new object[strengths.Count() + 1, 5];
            table[0, 0] = "管架";
            table[0, 1] = "构件";
            table[0, 2] = Form.Sym("λ");
            table[0, 3] = string.Format("[{0}]", Form.Sym("λ"));
            table[0, 4] = "满足要求";

            row = 1;
            foreach (var strength in strengths)
            {
                Solver.SolveBeamCol(strength, _data.SteelMain);

                table[row, 0] = strength.Rack.Name;
                table[row, 1] = strength.Bar.Name;
                table[row, 2] = Format(bcc.lamdaY);
                table[row, 3] = Format(bcc.lamdaPermitY);
                table[row, 4] = bcc.IsOklamdaY ? "√" : "×";
                row++;
            }

            _doc.Table(table);
        }


        #endregion

        #region CheckSubsoil

        /// <summary>
        /// Subsoil checks: zero-stress area first, then bearing pressure, each only when its Check
        /// list is present.
        /// </summary>
        private void CheckSubsoil()
        {
            _doc.TitleSection("地基验算");

            if (Check.Pmins != null)
                ZeroStressRatio();

            if (Check.Pmaxs != null)
                Pmax();
        }

        /// <summary>
        /// Zero-stress area check: one row per foundation check item, with forces, self weight and
        /// the share of the base area under zero stress.
        /// </summary>
        private void ZeroStressRatio()
        {
            _doc.TitleSub("零应力区面积验算");

            var pmins = Check.Pmins;
            var table = new object[pmins.Count + 1, 9];
            table[0, 0] = "管架";
            table[0, 1] = "基础";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("F", "k"), Unit.Kilonewton);
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "kx"), Unit.KilonewtonMetre);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("M", "ky"), Unit.KilonewtonMetre);
            table[0, 6] = string.Format("{0}\n({1})", Form.Sym("G", "k"), Unit.Kilonewton);
            table[0, 7] = "零应力区面积";
            table[0, 8] = "满足要求";

            var row = 1;
            var fb = Solver.Base;
            foreach (var pmin in pmins)
            {
                // Fills Solver.Base for this item before its fields are read below.
                Solver.SolveBase(pmin);

                table[row, 0] = pmin.Rack.Name;
                table[row, 1] = pmin.Support.Number;
                table[row, 2] = pmin.Comb.Name;
                table[row, 3] = Format(fb.Fk);
                table[row, 4] = Format(fb.Mkx);
                table[row, 5] = Format(fb.Mky);
                table[row, 6] = Format(fb.Gk);
                // When pkmin is positive the whole base is in compression, so 0 is shown;
                // otherwise the ratio is printed as a percentage with one decimal, e.g. 0.123
                // shows as 12.3 with the culture's percent sign.
                table[row, 7] = (fb.pkmin > 0 ? 0 : fb.fZeroStressRatio).ToString("P1");
                // Passes when the ratio is at most 0.15, i.e. no more than 15% of the base area is
                // under zero stress.
                table[row, 8] = fb.fZeroStressRatio <= 0.15 ? "√" : "×";
                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Bearing check: pk against fa and pkmax against the raised allowable shown as 1.2fa in
        /// the heading.
        /// </summary>
        private void Pmax()
        {
            _doc.TitleSub("地基承载验算");

            var pys = Check.Pmaxs;
            var table = new object[pys.Count + 1, 10];
            table[0, 0] = "管架";
            table[0, 1] = "基础";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("F", "k"), Unit.Kilonewton);
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "kx"), Unit.KilonewtonMetre);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("M", "ky"), Unit.KilonewtonMetre);
            table[0, 6] = string.Format("{0}\n({1})", Form.Sym("G", "k"), Unit.Kilonewton);
            table[0, 7] = string.Format("{0}({1})\n({2})", Form.Sym("p", "k"), Form.Sym("p", "kmax"), Unit.Kilopascal);
            // The heading prints the symbol with a 1.2 factor in front, naming the second value in
            // the "(…)" pair of each row.
            table[0, 8] = string.Format("{0}({1})\n({2})", Form.Sym("f", "a"), 1.2 + Form.Sym("f", "a"), Unit.Kilopascal);
            table[0, 9] = "满足要求";

            var row = 1;
            var fbase = Solver.Base;
            foreach (var py in pys)
            {
                // Unlike the foundation checks below, the solver runs here before the state is
                // tested, so it also runs for rows that are then printed as "-".
                Solver.SolveBase(py);

                table[row, 0] = py.Rack.Name;
                table[row, 1] = py.Support.Number;

                // Only Valid items show numbers; every other state fills all columns after the
                // rack and foundation with the "-" placeholder.
                if (py.State == FEMModel.RatingState.Valid)
                {
                    table[row, 2] = py.Comb.Name;
                    table[row, 3] = Format(fbase.Fk);
                    table[row, 4] = Format(fbase.Mkx);
                    table[row, 5] = Format(fbase.Mky);
                    table[row, 6] = Format(fbase.Gk);
                    table[row, 7] = string.Format("{0}({1})", Format(fbase.pk), Format(fbase.pkmax));
                    table[row, 8] = string.Format("{0}({1})", Format(fbase.fa), Format(fbase.famax));
                    // Both limits must hold: e.g. pk 150 ≤ fa 160 passes the first, but pkmax 200
                    // > famax 192 fails the second, so the row gets a cross.
                    table[row, 9] = fbase.pk <= fbase.fa && fbase.pkmax <= fbase.famax ? "√" : "×";
                }
                else
                {
                    table[row, 2] = invalid;
                    table[row, 3] = invalid;
                    table[row, 4] = invalid;
                    table[row, 5] = invalid;
                    table[row, 6] = invalid;
                    table[row, 7] = invalid;
                    table[row, 8] = invalid;
                    table[row, 9] = invalid;
                }
                row++;
            }

            _doc.Table(table);
        }

        #endregion

        #region CheckFoundation
        /// <summary>
        /// Foundation checks: punching, shear, local compression and bending, each gated on its
        /// Check list; reinforcement is written in every case.
        /// </summary>
        private void CheckFoundation()
        {
            _doc.TitleSection("基础验算");

            if (Check.PunchingXs != null || Check.PunchingYs != null)
                Punching();

            if (Check.ShearXs != null || Check.ShearYs != null)
                Shear();

            if (Check.LocalCompressions != null)
                LocalCompressions();

            if (Check.FlexuralXs != null || Check.FlexuralYs != null)
                Flexural();

            // Reinforcement always runs because it reads the foundations from the model rather
            // than from a Check list.
            Reinforement();
        }

        /// <summary>
        /// Punching check per direction: for each item, the forces, the governing step, the
        /// punching load Fl and the capacity Fc at that step.
        /// </summary>
        private void Punching()
        {
            _doc.TitleSub("基础抗冲切验算");

            _doc.NewParagraph();
            _doc.Text("x方向：");
            var patchxs = Check.PunchingXs;
            var table = new object[patchxs.Count + 1, 10];
            table[0, 0] = "管架";
            table[0, 1] = "基础";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("F"), Unit.Kilonewton);
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            table[0, 6] = "控制截面";
            table[0, 7] = string.Format("{0}\n({1})", Form.Sym("F", "l"), Unit.Kilonewton);
            table[0, 8] = string.Format("{0}\n({1})", Form.Sym("F", "c"), Unit.Kilonewton);
            table[0, 9] = "满足要求";

            var row = 1;
            var fb = Solver.Base;
            foreach (var patchx in patchxs)
            {
                table[row, 0] = patchx.Rack.Name;
                table[row, 1] = patchx.Support.Number;
                // Invalid items are not solved at all; their cells get the "-" placeholder.
                if (patchx.State == FEMModel.RatingState.Valid)
                {
                    var step = patchx.Step;
                    // Fills Solver.Base for this item; the lists read below are indexed by the
                    // item's step.
                    Solver.SolveBase(patchx);

                    table[row, 2] = patchx.Comb.Name;
                    table[row, 3] = Format(fb.F);
                    table[row, 4] = Format(fb.Mx);
                    table[row, 5] = Format(fb.My);
                    // The raw step index is turned into a step label by GetStep, which also maps
                    // indices past the step count back onto a step.
                    table[row, 6] = GetStep(patchx.Foundation, step);
                    // Fl and Fc are taken from the same step index, and the row passes when Fl ≤
                    // Fc.
                    table[row, 7] = Format(fb.FlxList[step]);
                    table[row, 8] = Format(fb.FcxList[step]);
                    table[row, 9] = fb.FlxList[step] <= fb.FcxList[step] ? "√" : "×";
                }
                else
                {
                    table[row, 2] = invalid;
                    table[row, 3] = invalid;
                    table[row, 4] = invalid;
                    table[row, 5] = invalid;
                    table[row, 6] = invalid;
                    table[row, 7] = invalid;
                    table[row, 8] = invalid;
                    table[row, 9] = invalid;
                }
                row++;
            }

            _doc.Table(table);

            _doc.NewParagraph();
            _doc.Text("y方向：");
            var patchys = Check.PunchingYs;
            table = new object[patchys.Count + 1, 10];
            table[0, 0] = "管架";
            table[0, 1] = "基础";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("F"), Unit.Kilonewton);
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            table[0, 6] = "控制截面";
            table[0, 7] = string.Format("{0}\n({1})", Form.Sym("F", "l"), Unit.Kilonewton);
            table[0, 8] = string.Format("{0}\n({1})", Form.Sym("F", "c"), Unit.Kilonewton);
            table[0, 9] = "满足要求";

            row = 1;
            foreach (var patchy in patchys)
            {
                table[row, 0] = patchy.Rack.Name;
                table[row, 1] = patchy.Support.Number;
                if (patchy.State == FEMModel.RatingState.Valid)
                {
                    var step = patchy.Step;
                    Solver.SolveBase(patchy);

                    table[row, 2] = patchy.Comb.Name;
                    table[row, 3] = Format(fb.F);
                    table[row, 4] = Format(fb.Mx);
                    table[row, 5] = Format(fb.My);
                    table[row, 6] = GetStep(patchy.Foundation, step);
                    table[row, 7] = Format(fb.FlyList[step]);
                    table[row, 8] = Format(fb.FcyList[step]);
                    table[row, 9] = fb.FlyList[step] <= fb.FcyList[step] ? "√" : "×";
                }
                else
                {
                    table[row, 2] = invalid;
                    table[row, 3] = invalid;
                    table[row, 4] = invalid;
                    table[row, 5] = invalid;
                    table[row, 6] = invalid;
                    table[row, 7] = invalid;
                    table[row, 8] = invalid;
                    table[row, 9] = invalid;
                }
                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Shear check per direction, built like punching: shear V against capacity Vc at the
        /// governing step.
        /// </summary>
        private void Shear()
        {
            _doc.TitleSub("基础抗剪验算");

            _doc.NewParagraph();
            _doc.Text("x方向：");
            var shearXs = Check.ShearXs;
            var table = new object[shearXs.Count + 1, 10];
            table[0, 0] = "管架";
            table[0, 1] = "基础";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("F"), Unit.Kilonewton);
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            table[0, 6] = "控制截面";
            table[0, 7] = string.Format("{0}\n({1})", Form.Sym("V"), Unit.Kilonewton);
            table[0, 8] = string.Format("{0}\n({1})", Form.Sym("V", "c"), Unit.Kilonewton);
            table[0, 9] = "满足要求";

            var row = 1;
            var fb = Solver.Base;
            foreach (var shearX in shearXs)
            {
                table[row, 0] = shearX.Rack.Name;
                table[row, 1] = shearX.Support.Number;
                if (shearX.State == FEMModel.RatingState.Valid)
                {
                    var step = shearX.Step;

                    Solver.SolveBase(shearX);

                    table[row, 2] = shearX.Comb.Name;
                    table[row, 3] = Format(fb.F);
                    table[row, 4] = Format(fb.Mx);
                    table[row, 5] = Format(fb.My);
                    table[row, 6] = GetStep(shearX.Foundation, step);
                    // V and Vc at the item's step; the row passes when V ≤ Vc.
                    table[row, 7] = Format(fb.VxList[step]);
                    table[row, 8] = Format(fb.VcxList[step]);
                    table[row, 9] = fb.VxList[step] <= fb.VcxList[step] ? "√" : "×";
                }
                else
                {
                    table[row, 2] = invalid;
                    table[row, 3] = invalid;
                    table[row, 4] = invalid;
                    table[row, 5] = invalid;
                    table[row, 6] = invalid;
                    table[row, 7] = invalid;
                    table[row, 8] = invalid;
                    table[row, 9] = invalid;
                }
                row++;
            }

            _doc.Table(table);

            _doc.NewParagraph();
            _doc.Text("y方向：");
            var shearYs = Check.ShearYs;
            table = new object[shearYs.Count + 1, 10];
            table[0, 0] = "管架";
            table[0, 1] = "基础";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("F"), Unit.Kilonewton);
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            table[0, 6] = "控制截面";
            table[0, 7] = string.Format("{0}\n({1})", Form.Sym("V"), Unit.Kilonewton);
            table[0, 8] = string.Format("{0}\n({1})", Form.Sym("V", "c"), Unit.Kilonewton);
            table[0, 9] = "满足要求";

            row = 1;
            foreach (var shearY in shearYs)
            {
                table[row, 0] = shearY.Rack.Name;
                table[row, 1] = shearY.Support.Number;
                if (shearY.State == FEMModel.RatingState.Valid)
                {
                    var step = shearY.Step;

                    Solver.SolveBase(shearY);

                    table[row, 2] = shearY.Comb.Name;
                    table[row, 3] = Format(fb.F);
                    table[row, 4] = Format(fb.Mx);
                    table[row, 5] = Format(fb.My);
                    table[row, 6] = GetStep(shearY.Foundation, step);
                    table[row, 7] = Format(fb.VyList[step]);
                    table[row, 8] = Format(fb.VcyList[step]);
                    table[row, 9] = fb.VyList[step] <= fb.VcyList[step] ? "√" : "×";
                }
                else
                {
                    table[row, 2] = invalid;
                    table[row, 3] = invalid;
                    table[row, 4] = invalid;
                    table[row, 5] = invalid;
                    table[row, 6] = invalid;
                    table[row, 7] = invalid;
                    table[row, 8] = invalid;
                    table[row, 9] = invalid;
                }
                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Local compression check: the β factor, the local load Fl and the capacity Fc for each
        /// valid item.
        /// </summary>
        private void LocalCompressions()
        {
            _doc.TitleSub("基础局部受压验算");

            var comps = Check.LocalCompressions;
            var table = new object[comps.Count + 1, 7];
            table[0, 0] = "管架";
            table[0, 1] = "基础";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}", Form.Sym("β", "l"));
            table[0, 4] = string.Format("{0}\n({1})", Form.Sym("F", "l"), Unit.Kilonewton);
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("F", "c"), Unit.Kilonewton);
            table[0, 6] = "满足要求";


            var row = 1;
            var fb = Solver.Base;
            foreach (var comp in comps)
            {
                table[row, 0] = comp.Rack.Name;
                table[row, 1] = comp.Support.Number;
                if (comp.State == FEMModel.RatingState.Valid)
                {
                    var step = comp.Step;

                    Solver.SolveBase(comp);

                    table[row, 2] = comp.Comb.Name;
                    table[row, 3] = Format(fb.betal);
                    table[row, 4] = Format(fb.Fl);
                    table[row, 5] = Format(fb.Fc);
                    // Passes when Fl ≤ Fc; this table has no step column.
                    table[row, 6] = fb.Fl <= fb.Fc ? "√" : "×";
                }
                else
                {
                    table[row, 2] = invalid;
                    table[row, 3] = invalid;
                    table[row, 4] = invalid;
                    table[row, 5] = invalid;
                    table[row, 6] = invalid;
                }
                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Bending results per direction: design moment and required steel area at the governing
        /// step, with no pass column.
        /// </summary>
        private void Flexural()
        {
            _doc.TitleSub("基础抗弯计算");

            _doc.NewParagraph();
            _doc.Text("x方向：");
            var flxs = Check.FlexuralXs;
            var table = new object[flxs.Count + 1, 6];
            table[0, 0] = "管架";
            table[0, 1] = "基础";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("M"), Unit.KilonewtonMetre);
            table[0, 4] = "控制截面";
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("A", "s"), Unit.SquareMillimetre);

            var row = 1;
            var fb = Solver.Base;
            foreach (var flx in flxs)
            {
                table[row, 0] = flx.Rack.Name;
                table[row, 1] = flx.Support.Number;
                if (flx.State == FEMModel.RatingState.Valid)
                {
                    var step = flx.Step;

                    Solver.SolveBase(flx);
                    table[row, 2] = flx.Comb.Name;
                    // Moment and area both come from the item's step in the direction-specific
                    // lists.
                    table[row, 3] = Format(fb.MxList[step]);
                    table[row, 4] = GetStep(flx.Foundation, step);
                    table[row, 5] = Format(fb.AsxList[step]);
                }
                else
                {
                    table[row, 2] = invalid;
                    table[row, 3] = invalid;
                    table[row, 4] = invalid;
                    table[row, 5] = invalid;
                }
                row++;
            }

            _doc.Table(table);

            _doc.NewParagraph();
            _doc.Text("y方向：");
            var fys = Check.FlexuralYs;
            table = new object[fys.Count + 1, 6];
            table[0, 0] = "管架";
            table[0, 1] = "基础";
            table[0, 2] = "控制组合";
            table[0, 3] = string.Format("{0}\n({1})", Form.Sym("M"), Unit.KilonewtonMetre);
            table[0, 4] = "控制截面";
            table[0, 5] = string.Format("{0}\n({1})", Form.Sym("A", "s"), Unit.SquareMillimetre);

            row = 1;
            foreach (var fy in fys)
            {
                table[row, 0] = fy.Rack.Name;
                table[row, 1] = fy.Support.Number;
                if (fy.State == FEMModel.RatingState.Valid)
                {
                    var step = fy.Step;

                    Solver.SolveBase(fy);
                    table[row, 2] = fy.Comb.Name;
                    table[row, 3] = Format(fb.MyList[step]);
                    table[row, 4] = GetStep(fy.Foundation, step);
                    table[row, 5] = Format(fb.AsyList[step]);
                }
                else
                {
                    table[row, 2] = invalid;
                    table[row, 3] = invalid;
                    table[row, 4] = invalid;
                    table[row, 5] = invalid;
                }
                row++;
            }

            _doc.Table(table);
        }

        /// <summary>
        /// Reinforcement table per foundation: diameter, spacing, provided and required area for x
        /// and y, and a combined pass mark.
        /// </summary>
        private void Reinforement()
        {
            _doc.TitleSub("基础配筋");
            var foundations = _data.Foundations;
            var table = new object[foundations.Count + 1, 10];
            table[0, 0] = "基础";
            table[0, 1] = string.Format("{0}\n({1})", "x方向直径", Unit.Millimetre);
            table[0, 2] = string.Format("{0}\n({1})", "x方向间距", Unit.Millimetre);
            table[0, 3] = string.Format("{0}\n({1})", "x方向实配面积", Unit.SquareMillimetre);
            table[0, 4] = string.Format("{0}\n({1})", "x方向计算面积", Unit.SquareMillimetre);
            table[0, 5] = string.Format("{0}\n({1})", "y方向直径", Unit.Millimetre);
            table[0, 6] = string.Format("{0}\n({1})", "y方向间距", Unit.Millimetre);
            table[0, 7] = string.Format("{0}\n({1})", "y方向实配面积", Unit.SquareMillimetre);
            table[0, 8] = string.Format("{0}\n({1})", "y方向计算面积", Unit.SquareMillimetre);
            table[0, 9] = "满足要求";

            var row = 1;
            foreach (var foundation in foundations)
            {
                var bx = foundation.BarX;
                var by = foundation.BarY;
                table[row, 0] = foundation.Name;
                // Only the x-direction validity is tested, and it decides the whole row, including
                // the y columns.
                if (bx.IsValid)
                {
                    table[row, 1] = bx.Diam;
                    table[row, 2] = bx.Spacing;
                    // Areas are rounded to whole numbers, e.g. 1256.6 prints as "1257"; diameter
                    // and spacing are printed as stored.
                    table[row, 3] = bx.AreaActual.ToString("F0");
                    table[row, 4] = bx.AreaRequire.ToString("F0");
                    table[row, 5] = by.Diam;
                    table[row, 6] = by.Spacing;
                    table[row, 7] = by.AreaActual.ToString("F0");
                    table[row, 8] = by.AreaRequire.ToString("F0");
                    // The row passes only if both directions pass.
                    table[row, 9] = bx.IsOK && by.IsOK ? "√" : "×";
                }
                else
                {
                    table[row, 1] = invalid;
                    table[row, 2] = invalid;
                    table[row, 3] = invalid;
                    table[row, 4] = invalid;
                    table[row, 5] = invalid;
                    table[row, 6] = invalid;
                    table[row, 7] = invalid;
                    table[row, 8] = invalid;
                    table[row, 9] = invalid;
                }
                row++;
            }

            _doc.Table(table);
        }

        #endregion

        #region Tools

        /// <summary>
        /// Turns a step index into a label "&lt;n&gt;阶". Indices below the step count map directly
        /// (0 → 1阶); higher indices count back down, so with 3 steps index 3 → z = 6 − 3 − 1 = 2 →
        /// 3阶, index 4 → 2阶, index 5 → 1阶.
        /// </summary>
        private static string GetStep(Foundation foundation, int indexStep)
        {
            int countStep = foundation.CountStep;
            // The mirror formula 2·count − index − 1 is used only when index ≥ count; an index of
            // 2·count or more gives a negative z.
            var z = indexStep < countStep ? indexStep : 2 * countStep - indexStep - 1;
            return string.Format("{0}阶", z + 1);
        }

        /// <summary>
        /// Formats a 3-tuple as "(x, y, z)" with each component through the G4 formatter, or as a
        /// plain "0" when the tuple is zero.
        /// </summary>
        private static string Format(ThreeTuple<double> value)
        {
            return value.IsZero()
                ? "0"
                : string.Format("({0})", string.Join(", ",
                    Format(value.X),
                    Format(value.Y),
                    Format(value.Z)));
        }

        /// <summary>
        /// Formats a 2-tuple as "(x, y)"; unlike the 3-tuple version there is no "0" shortcut for a
        /// zero value.
        /// </summary>
        private static string Format(TwoTuple<double> value)
        {
            return string.Format("({0})", string.Join(", ",
                Format(value.X),
                Format(value.Y)));
        }

        /// <summary>
        /// Four significant digits: 1234.56 → "1235", 0.000123456 → "0.0001235", and 123456
        /// switches to exponent form "1.235E+05".
        /// </summary>
        private static string Format(double value)
        {
            return value.ToString("G4");
        }
        #endregion
    }
}
