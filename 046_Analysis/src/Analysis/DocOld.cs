/*
 * Builds a pipe-rack calculation report in one pass. The constructor stores the UI data, opens a
 * Document, writes six top-level sections in a fixed order and then closes the document. The
 * sections are design data, references, load calculation, member checks, subsoil checks and
 * foundation checks. Nearly every table is an object[,] whose row 0 holds column headers and whose
 * later rows hold one item each, handed to Document.Table. Input values come from the shared
 * _data; computed values come from analysis objects built per rack, pipe or layer, or from
 * CheckOld case lists run through the shared Solver and read back from Solver.Base or
 * Solver.BeamCol.
 */
using System;
using System.Linq;
using System.Text;
using CommonT;
using Modeller;
using UIData;
using GUIT;
using AWHelper;
using BeamColumnWrapper;
using FENVORIX;
using Analysis;
using FEMModel;
using FEMModelUI;
using GBModelLoad;
using HdbkPipeSupports;
using GBConcreteS;
using GBSeismicDB;
using System.Windows.Media.Media3D;
using MatrixT;
using GBSteelS;

namespace Analysis
{
    /// <summary>
    /// 旧的字 计算书文档
    /// </summary>
    public class DocOld
    {
        /// <summary>
        /// 分割符号
        /// </summary>
        private const string _sepNotation = "――";
        /// <summary>
        /// 比例单位尺度
        /// </summary>
        private const double _scaleUnit = 0.001;
        /// <summary>
        /// 无效，无效值。
        /// </summary>
        private const string invalid = "-";
        /// <summary>
        /// Input model for the whole report; every section reads pipes, racks, foundations, loads,
        /// layers and wind or earthquake settings from it, and it is only assigned in the
        /// constructor.
        /// </summary>
        private Data _data;
        /// <summary>
        /// Output document that every section method appends to in call order; it is created and
        /// closed inside the constructor, so the private section methods only make sense within
        /// that sequence.
        /// </summary>
        private Document _doc;
        /// <summary>
        /// The whole report is produced during construction. The data must be stored before any
        /// section runs because each one reads it, and the sections appear in the report in the
        /// order they are called here. There is no try/finally, so an exception from an analysis or
        /// solver call leaves the constructor before Close is reached.
        /// </summary>
        public DocOld(UIData.Data data)
        {
            _data = data;
            _doc = new Document();
            // Input echo comes first, then the reference list, computed loads, member checks,
            // subsoil checks and foundation checks.
            DesignInfo();
            Standard();
            LoadDetail();
            CheckSection();
            CheckSubsoil();
            CheckFoundation();
            // Close is called only after the last section has been appended.
            _doc.Close();
        }

        //基本信息
        private void DesignInfo()
        {
            // Restates the input before any computed result, each part under its own sub-title:
            // general info, pipes, racks, foundations, load definitions, load placements and load
            // combinations, in that order.
            _doc.TitleSection("设计资料");
            BaseInfo();
            Pipes();
            Racks();
            FoundaInfo();
            Loads();
            LoadItems();
            LoadCombs();
        }

        private void BaseInfo()
        {
            _doc.TitleSub("基本信息");
            // Three paragraphs share one sub-title: pipe-level settings, rack-level settings, then
            // natural conditions.
            InfoPipe();
            InfoRack();
            InfoOther();
        }

        private void InfoPipe()
        {
            // Writes a two-row table, with the header row first and the single data row second,
            // for the pipe-level settings. The pipe-centre elevations follow on their own line.
            // The bearing kind is shown through its converter's name list rather than as a raw
            // enum value.
            _doc.IndentParagraph();
            _doc.Text("道管：");
            _doc.Table(new object[,]
            {
                {"管道层数","主要管道管座敷设",string.Format("管架主动管道变形值\n{0}({1})",Form.Sym("△", "z"), Unit.Millimetre),"振动管线动力系数"},
                {_data.CountLayers,_data.BearingPipe.Convert(PipeBearingConverter.Names),_data.DeformationPipe,_data.CoefVibrant}
            });
            _doc.IndentParagraph();
            // Index 0 of the layer list is treated as the upper layer. Index 1 is read here only
            // when Is2Layers is true.
            _doc.Text("上层管道中心标高", _data.LayerInfoList[0].ELPipe, Unit.Metre);
            if (_data.Is2Layers)
            {
                _doc.Text("；下层管道中心标高", _data.LayerInfoList[1].ELPipe, Unit.Metre);
            }
            _doc.NewLine();
        }

        private void InfoRack()
        {
            // Uses the same layout as the pipe paragraph: one header row, one data row, then beam
            // elevations. The lower layer's elevation is appended only for two-layer models.
            _doc.IndentParagraph();
            _doc.Text("管架：");
            _doc.Table(new object[,]
            {
                {"管架结构形式","管架钢材级别","柱间支撑钢材级别"},
                {_data.TypeRack.Convert(RackTypeConverter.Names),_data.SteelMain,_data.SteelBrace}
            });
            _doc.IndentParagraph();
            _doc.Text(string.Format("上层梁标高{0}{1}", _data.LayerInfoList[0].ELBeam, Unit.Metre));
            if (_data.Is2Layers)
            {
                _doc.Text(string.Format("；下层梁标高{0}{1}", _data.LayerInfoList[1].ELBeam, Unit.Metre));
            }
            _doc.NewLine();
        }

        private void InfoOther()
        {
            _doc.IndentParagraph();
            _doc.Text("自然条件：", Report.Converter.ToDoc(_data.Wind), Report.Converter.ToDoc(_data.Earthquake));
            _doc.NewLine();
        }

        private void Pipes()
        {
            _doc.TitleSub("管道");
            var pipeList = _data.PipeList;
            // The table has one header row plus one row per pipe, with eight columns; for 5 pipes
            // the array is 6×8. Row 0 is filled with labels whose units come from the Unit
            // helpers.
            object[,] values = new object[pipeList.Count() + 1, 8];
            values[0, 0] = "管号";
            values[0, 1] = "规格";
            values[0, 2] = string.Format("中心距左端距离\n({0})", Unit.Metre);
            values[0, 3] = "管道层";
            values[0, 4] = string.Format("介质重\n({0})", Unit.KilonewtonPerMetre);
            values[0, 5] = string.Format("保温厚度\n({0})", Unit.Millimetre);
            values[0, 6] = string.Format("保温材料密度\n({0})", Unit.KilogramPerCubicMetre);
            values[0, 7] = "震动管线";
            int j = 1;
            // j starts at 1 because row 0 already holds the headers.
            foreach (var pipe in pipeList)
            {
                values[j, 0] = pipe.Name;
                values[j, 1] = pipe.Standard.Name;
                values[j, 2] = pipe.Position;
                values[j, 3] = pipe.Layer.Name;
                values[j, 4] = pipe.GrMedium;
                values[j, 5] = pipe.ThicknessInsulating;
                values[j, 6] = pipe.DensityInsulating;
                // A vibrating pipe gets a tick; any other pipe gets the shared '-' placeholder.
                values[j, 7] = pipe.IsVibrant ? "√" : invalid;
                j++;
            }
            _doc.Table(values);
            var layerInfoList = _data.LayerInfoList;
            _doc.IndentParagraph();
            {
                // Names the governing active pipe for the whole rack and for the upper layer. The
                // lower layer's active pipe is added only in two-layer models, and the closing
                // full stop is written in both cases.
                _doc.Text(string.Format("管架主动管道为{0}，上层管架主动管道为{1}",
                    _data.PipeActive.Name, layerInfoList[0].PipeMain.Name));
                if (_data.Is2Layers)
                {
                    _doc.Text("，下层管架主动管道为", layerInfoList[1].PipeMain.Name);
                }
                _doc.Text("。");
            }
            _doc.NewLine();
        }

        private void Racks()
        {
            _doc.TitleSub("管架");
            // Writes the section catalogue, then the rack summary, then one beam table per rack.
            Section();
            RacksGeneralInfo();
            Beams();
        }

        private void Section()
        {

            _doc.IndentParagraph();
            _doc.Text("截面：");
            var secs = _data.SectionList;
            // One header row plus one row per defined section, with columns for name, type message
            // and model.
            object[,] values = new object[secs.Count + 1, 3];
            values[0, 0] = "编号";
            values[0, 1] = "类型";
            values[0, 2] = "型号";
            int row = 1;
            foreach (var sec in secs)
            {
                values[row, 0] = sec.Name;
                values[row, 1] = sec.Message;
                values[row, 2] = sec.Model;
                row++;
            }
            _doc.Table(values);
        }

        private void RacksGeneralInfo()
        {

            _doc.IndentParagraph();
            _doc.Text("管架汇总：");
            var racklist = _data.RackList;
            // Six columns per rack. Span and spacing are stored values placed in the cells without
            // going through Format, unlike most computed numbers in this report.
            object[,] table = new object[racklist.Count() + 1, 6];
            table[0, 0] = "编号";
            table[0, 1] = "类型";
            table[0, 2] = string.Format("跨度\n({0})", Unit.Metre);
            table[0, 3] = string.Format("与上一榀距离\n({0})", Unit.Metre);
            table[0, 4] = "柱截面";
            table[0, 5] = "支撑截面";
            int row = 1;
            foreach (var rack in racklist)
            {
                table[row, 0] = rack.Name;
                // The stiffness enum is shown through its converter's name list.
                table[row, 1] = rack.Stiffness.Convert(RackStiffnessConverter.Names);
                table[row, 2] = rack.LengthTrans;
                table[row, 3] = rack.Spacing;
                table[row, 4] = rack.SectionCol.Name;
                // A rack without column bracing shows '-' in place of a brace section name;
                // SectionBrace is read only when HasBraceCol is true.
                table[row, 5] = rack.HasBraceCol ? rack.SectionBrace.Name : invalid;
                row++;
            }
            _doc.Table(table);
        }

        /// <summary>
        /// Writes one table per rack, headed by the rack name, that lists only beams flagged
        /// IsValid. The array is sized from the filtered array, so every row after the header is
        /// filled.
        /// </summary>
        private void Beams(Rack rack)
        {
            _doc.IndentParagraph();

            _doc.Text(rack.Name);
            // The filter is materialised once so the row count and the loop see the same beams.
            UIData.Beam[] beams = rack.BeamList.Where(beam => beam.IsValid).ToArray();
            object[,] table = new object[beams.Count() + 1, 4];
            table[0, 0] = "梁号";
            table[0, 1] = "类型";
            table[0, 2] = "截面";
            table[0, 3] = string.Format("距管架底部高度\n({0})", Unit.Metre);
            int row = 1;
            foreach (var beam in beams)
            {
                table[row, 0] = beam.Name;
                table[row, 1] = beam.Message;
                table[row, 2] = beam.Section.Name;
                table[row, 3] = beam.EL;
                row++;
            }
            _doc.Table(table);
        }

        private void Beams()
        {
            // This overload walks every rack in RackList order, giving each rack its own beam
            // table.
            foreach (var rack in _data.RackList)
            {
                Beams(rack);
            }
        }

        private void FoundaInfo()
        {
            _doc.TitleSub("基础设计参数");
            var foundations = _data.FoundationList;
            // The table has one row per foundation with eight columns. The fa column comes from
            // the foundation's subsoil object rather than from the foundation itself.
            object[,] table = new object[foundations.Count() + 1, 8];
            table[0, 0] = "基础";
            table[0, 1] = string.Format("尺寸\n({0})", Unit.Metre);
            table[0, 2] = string.Format("基础底标高\n({0})", Unit.Metre);
            table[0, 3] = "混凝土等级";
            table[0, 4] = "钢筋等级";
            table[0, 5] = "最小配筋率";
            table[0, 6] = string.Format("基础及其覆土重度\n({0})", Unit.KilonewtonPerCubicMetre);
            table[0, 7] = string.Format("fa\n({0})", Unit.Kilopascal);
            int row = 1;
            foreach (var foundation in foundations)
            {
                var s1 = foundation.Step1;
                // Step dimensions are stacked in one cell with line breaks. Step 1 is always
                // written, step 2 when CountStep is at least 2, and step 3 only when CountStep
                // equals 3. A two-step footing therefore gives two lines, 一阶 followed by 二阶, each
                // as X×Y×Z.
                var str = string.Format("一阶：{0}×{1}×{2}", s1.X, s1.Y, s1.Z);
                if (foundation.CountStep >= 2)
                {
                    var s2 = foundation.Step2;
                    str += string.Format("\n二阶：{0}×{1}×{2}", s2.X, s2.Y, s2.Z);
                    if (foundation.CountStep == 3)
                    {
                        var s3 = foundation.Step3;
                        str += string.Format("\n三阶：{0}×{1}×{2}", s3.X, s3.Y, s3.Z);
                    }
                }
                table[row, 0] = foundation.Name;
                table[row, 1] = str;
                table[row, 2] = foundation.EL;
                table[row, 3] = foundation.ClassConc;
                table[row, 4] = foundation.ClassBar;
                table[row, 5] = foundation.RhoMin;
                table[row, 6] = foundation.Gamma;
                table[row, 7] = foundation.Subsoil.Fa;
                row++;
            }
            _doc.Table(table);
        }

        private void Loads()
        {
            _doc.TitleSub("荷载");
            // Concentrated loads are written first, then distributed loads, each filtered from the
            // same LoadList.
            LoadsConc();
            LoadsDist();
        }

        private void LoadsConc()
        {
            _doc.IndentParagraph();
            _doc.Text("集中荷载：");
            // Only loads flagged IsConcentrated are listed. The filters are independent, so a load
            // flagged both ways appears in both tables and one flagged neither appears in none.
            var loads = _data.LoadList
                .Where(load => load.IsConcentrated)
                .ToArray();
            // The array is sized from the filtered array, so the header plus one row per
            // concentrated load fills it exactly.
            object[,] values = new object[loads.Count() + 1, 4];
            values[0, 0] = "名称";
            values[0, 1] = string.Format("作用位置\n({0})", Unit.Metre);
            values[0, 2] = string.Format("F\n({0})", Unit.Kilonewton);
            values[0, 3] = string.Format("M\n({0})", Unit.KilonewtonMetre);
            int row = 1;
            foreach (var load in loads)
            {
                var loadConc = load.ForceConc;
                var value = loadConc.Force;
                values[row, 0] = load.Name;
                // The position cell pairs the number with its position-type name. For example, a
                // position of 1.5 becomes '1.5(' followed by the type name and ')'.
                values[row, 1] = string.Format("{0}({1})", loadConc.Position, load.PositionType.Convert(LoadPositionTypeConverter.Names));
                // Force and moment are three-component vectors. Format prints '0' when all
                // components are zero and '(x, y, z)' otherwise, so (0, -12.5, 0) prints as '(0,
                // -12.5, 0)'.
                values[row, 2] = Format(value.Axial);
                values[row, 3] = Format(value.Rotary);
                row++;
            }
            _doc.Table(values);
        }

        private void LoadsDist()
        {
            _doc.IndentParagraph();
            _doc.Text("分布荷载：");
            var loads = _data.LoadList
                .Where(load => load.IsDistributed)
                .ToArray();
            // Seven columns: the name, then position, force and moment at the start point, then
            // the same three at the end point.
            object[,] table = new object[loads.Count() + 1, 7];
            table[0, 0] = "名称";
            table[0, 1] = string.Format("起点作用位置\n({0})", Unit.Metre);
            table[0, 2] = string.Format("起点F\n({0})", Unit.KilonewtonPerMetre);
            table[0, 3] = string.Format("起点M\n({0})", Unit.KilonewtonMetrePerMetre);
            table[0, 4] = string.Format("终点作用位置\n({0})", Unit.Metre);
            table[0, 5] = string.Format("终点F\n({0})", Unit.KilonewtonPerMetre);
            table[0, 6] = string.Format("终点M\n({0})", Unit.KilonewtonMetrePerMetre);
            int row = 1;
            foreach (var load in loads)
            {
                // Each distributed load has start and end points, and each point carries a
                // position and a force/moment pair. Only the start position gets the position-type
                // suffix; the end position is placed in its cell as a bare number.
                var loadDistr = load.ForceDistr;
                var s = loadDistr.Start;
                var e = loadDistr.End;
                var vs = s.Force;
                var ve = e.Force;
                table[row, 0] = load.Name;
                table[row, 1] = string.Format("{0}({1})", s.Position, load.PositionType.Convert(LoadPositionTypeConverter.Names));
                table[row, 2] = Format(vs.Axial);
                table[row, 3] = Format(vs.Rotary);
                table[row, 4] = e.Position;
                table[row, 5] = Format(ve.Axial);
                table[row, 6] = Format(ve.Rotary);
                row++;
            }
            _doc.Table(table);
        }

        private void LoadItems()
        {
            _doc.TitleSub("荷载布置");
            var list = _data.LoadItemList;
            // One row per load placement, naming the member it acts on, the load case and the
            // load.
            object[,] table = new object[list.Count() + 1, 3];
            table[0, 0] = "作用构件";
            table[0, 1] = "工况";
            table[0, 2] = "荷载";
            int row = 1;
            foreach (var item in list)
            {
                table[row, 0] = item.Bar.NumberAndName;
                table[row, 1] = item.LoadCase.Name;
                table[row, 2] = item.Load.Name;
                row++;
            }
            _doc.Table(table);
        }
        private void LoadCombs()
        {
            _doc.TitleSub("荷载组合");
            var loadCases = _data.LoadCaseList;
            var caseCombs = _data.CaseCombList;
            // Builds a combination-by-case matrix. Rows are combinations, columns are load cases,
            // and cell [i, j] holds the coefficient of case j in combination i. With 4 cases and 6
            // combinations the array is 7×5.
            object[,] values = new object[caseCombs.Count() + 1, loadCases.Count() + 1];
            values[0, 0] = "编号";
            int j = 1;
            // In the header row, column 0 holds the label and columns 1 onward hold the load-case
            // names in LoadCaseList order.
            foreach (var loadCase in loadCases)
            {
                values[0, j] = loadCase.Name;
                j++;
            }
            int i = 1;
            foreach (var caseComb in caseCombs)
            {
                // The row label joins the converted combination-type name and the combination's
                // own name with no separator.
                values[i, 0] = caseComb.Type.Convert(GBLoadCBS.LoadCombinationTypeConverter.Names) + caseComb.Name;
                j = 1;
                // Coefficients are placed by position, so CoefList is expected to follow
                // LoadCaseList order. A list longer than the number of cases would index past the
                // last column and throw IndexOutOfRangeException; a shorter one leaves the
                // trailing cells null.
                foreach (var comb in caseComb.CoefList)
                {
                    var c = comb;
                    values[i, j] = c;
                    j++;
                }
                i++;
            }
            _doc.Table(values);
        }

        //设计依据
        private void Standard()
        {
            // A fixed list of reference titles, one per paragraph. Nothing in this section depends
            // on the data.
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
            _doc.Text("《简明管道支架计算及构造手册》 张三 李四 王五 主编 机械工业出版社");
            _doc.NewParagraph();
            _doc.Text("《管道及设备保温》98R418");
            _doc.NewParagraph();
            _doc.Text("《化工、石油化工管架、管墩设计规定》HG/T20670-2000");
            _doc.NewParagraph();
            _doc.Text("《锅炉房实用设计手册》（第二版）机械工业出版社");
        }

        private void LoadDetail()
        {
            _doc.TitleSection("荷载计算");

            // Rack type and pipe friction are always reported. The wind and seismic subsections
            // appear only when the matching input switch is on.
            RackType();
            PipeFgk();

            if (_data.Wind.HasWind)
            {
                WindLoad();
            }
            if (_data.Earthquake.HasEarthquake)
            {
                Seismic();
            }
        }

        private void RackType()
        {
            // Prints the criterion that compares the ultimate-load symbol with the
            // permanent-friction symbol: below it the rack is flexible, at or above it rigid. The
            // formulas and symbol legends that follow are display only; the table numbers come
            // from the analysis objects.
            _doc.TitleSub("结构特征判断");
            _doc.IndentParagraph();
            _doc.Text("对于活动管架，又分为刚性管架和柔性管架，判别公式如下：");
            _doc.NewParagraph();
            {
                const string flexible = "柔性管架";
                const string rigid = "刚性管架";
                _doc.Text(string.Format("若{0}，为{1}；若{2}，为{3}。",
                    Equation.JoinOp(Symbol.UltimateLoadSymbol, "<", Symbol.PermanentFrictionSymbol), flexible,
                    Equation.JoinOp(Symbol.UltimateLoadSymbol, "≥", Symbol.PermanentFrictionSymbol), rigid
                ));
            }
            _doc.NewParagraph();
            _doc.Text("刚性管架管道摩擦力：", FENVORIX.FrictionForce.ToEquation());
            _doc.NewParagraph();
            _doc.Text("柔性管架位移反弹力：", FENVORIX.UltimateLoad.ToEquation());
            _doc.NewParagraph();
            _doc.Text(Symbol.SupportFactorSymbol, _sepNotation, "牵制系数，见规范6.2.3条；按柱计算取值，见规范6.2.2条；");
            _doc.NewParagraph();
            _doc.Text(Symbol.PermanentLoadSymbol, _sepNotation, "正常操作时，管道竖向荷载标准值；取管材重、介质重及保温层重，但不包括试压水重；");
            _doc.NewParagraph();
            _doc.Text(Symbol.FrictionCoefficientSymbol, _sepNotation, "摩擦系数，与钢的摩擦系数取0.3，见规范6.2.1条；");
            _doc.NewParagraph();
            _doc.Text(Symbol.SecondMomentSymbol, _sepNotation, "柱惯性矩；");
            _doc.NewParagraph();
            _doc.Text(Symbol.Delta, _sepNotation, "主动管变形值；");
            _doc.NewParagraph();
            _doc.Text(Symbol.HeightSymbol, _sepNotation, "管架高度，取主动管所在层至基础顶面距离；");
            // Only racks whose stored stiffness is Rigid get a row. For each one, a Flexible
            // analysis supplies the friction result (GkCheck) and the rebound result (UkCheck).
            // Its Value decides the type shown in the last column, so the printed verdict can
            // differ from the stored stiffness.
            var racks = _data.RackList
                .Where(rack => rack.Stiffness == RackStiffness.Rigid)
                .ToArray();
            // Ten columns: the rack name, the eight quantities named in the legend, and the
            // resulting type.
            object[,] values = new object[racks.Count() + 1, 10];
            values[0, 0] = "管架";
            values[0, 1] = Symbol.SupportFactorSymbol;
            values[0, 2] = string.Format("{0}\n({1})", Symbol.PermanentLoadSymbol, Unit.Kilonewton);
            values[0, 3] = Symbol.FrictionCoefficientSymbol;
            values[0, 4] = string.Format("{0}\n({1})", Symbol.SecondMomentSymbol, Unit.MetreToFourth);
            values[0, 5] = string.Format("{0}\n({1})", Symbol.Delta, Unit.Metre);
            values[0, 6] = string.Format("{0}\n({1})", Symbol.HeightSymbol, Unit.Metre);
            values[0, 7] = string.Format("{0}\n({1})", Symbol.PermanentFrictionSymbol, Unit.Kilonewton);
            values[0, 8] = string.Format("{0}\n({1})", Symbol.UltimateLoadSymbol, Unit.Kilonewton);
            values[0, 9] = "类型";
            int row = 1;
            foreach (var rack in racks)
            {
                var flexible = new Flexible(rack, _data);
                var fuk = flexible.UkCheck;
                var fgk = flexible.GkCheck;
                values[row, 0] = rack.Name;
                // Forces from the analysis are multiplied by _scaleUnit before display under the
                // kN headers; a dead load of 8400 therefore prints as 8.4.
                values[row, 1] = Format(fgk.Factor.Value);
                values[row, 2] = Format(_scaleUnit*fgk.DeadLoad);
                // The friction coefficient column is the constant 0.3 stated in the legend, not a
                // value read from the analysis.
                values[row, 3] = 0.3;
                values[row, 4] = Format(fuk.Inertia);
                // Delta and height are placed in the cells without going through Format.
                values[row, 5] = fuk.Delta;
                values[row, 6] = fuk.Height;
                values[row, 7] = Format(_scaleUnit*fgk.Value);
                values[row, 8] = Format(_scaleUnit*fuk.Value);
                values[row, 9] = flexible.Value ? "柔性管架" : "刚性管架";
                row++;
            }
            _doc.Table(values);
        }

        private void PipeFgk()
        {
            _doc.TitleSub("管道摩擦力");
            var pipes = _data.PipeList;
            var racks = _data.RackList;
            // One row per rack–pipe pair, with racks in the outer loop and pipes in the inner. 3
            // racks and 4 pipes give 12 data rows grouped by rack.
            object[,] values = new object[pipes.Count()*racks.Count() + 1, 8];
            values[0, 0] = "管架";
            values[0, 1] = "管号";
            values[0, 2] = "管道层";
            values[0, 3] = Form.Sym("a");
            values[0, 4] = Symbol.SupportFactorSymbol;
            values[0, 5] = string.Format("{0}\n({1})", Symbol.PermanentLoadSymbol, Unit.Kilonewton);
            values[0, 6] = Symbol.FrictionCoefficientSymbol;
            values[0, 7] = string.Format("{0}\n({1})", Symbol.PermanentFrictionSymbol, Unit.Kilonewton);
            int row=1;
            foreach (var rack in racks)
            {
                foreach (var pipe in pipes)
                {
                    // A DeadLoadForce is built for each pair. Its Factor supplies the length ratio
                    // and the factor value, and its dead load and friction value are scaled by
                    // 0.001 for the kN columns.
                    var fgk = new DeadLoadForce(pipe, rack, _data);
                    var kj = fgk.Factor;
                    var l = pipe.Layer;

                    values[row, 0] = rack.Name;
                    values[row, 1] = pipe.Name;
                    values[row, 2] = l.Name;
                    values[row, 3] = Format(kj.LengthRatio);
                    values[row, 4] = Format(kj.Value);
                    values[row, 5] = Format(_scaleUnit* fgk.DeadLoad);
                    // As in the rack-type table, the friction coefficient is the fixed 0.3.
                    values[row, 6] = 0.3;
                    values[row, 7] = Format(_scaleUnit* fgk.Value);

                    row++;
                }
            }
            _doc.Table(values);
        }

        private void WindLoad()
        {
            _doc.TitleSub("风荷载");
            // Pipe wind comes before rack-member wind.
            WindPipe();
            WindRack();
        }

        private void WindPipe()
        {
            _doc.IndentParagraph();
            // The legend text and equations are display only; the table numbers come from
            // Analysis.WindLoad.
            _doc.Text("管道风荷载", FENVORIX.DynamicLoad.ToEquation());
            _doc.NewParagraph();
            _doc.Text(Symbol.BaseLoadSymbol, _sepNotation, "基本风压；");
            _doc.NewParagraph();
            _doc.Text(Symbol.ShapeFactorSymbol, _sepNotation, "风荷载体型系数，按《规范》表6查询确定；");
            _doc.NewParagraph();
            _doc.Text(Symbol.ZoneFactorSymbol, _sepNotation, "风压高度变化系数，按《荷载规范》表7.2.1查询确定；");
            _doc.NewParagraph();
            _doc.Text(Symbol.LengthSymbol, _sepNotation, new Equation(Equation.Bracket(Equation.JoinOp(Equation.Fraction(Symbol.SpanOneSymbol, 2), "+", Equation.Fraction(Symbol.SpanTwoSymbol, 2)))),
                string.Format("，{0}和{1}分别为该榀管架与前一榀及后一榀管架的距离；", Symbol.SpanOneSymbol, Symbol.SpanTwoSymbol
                ));
            _doc.NewParagraph();
            _doc.Text(Symbol.DiameterSymbol, _sepNotation, "管道外径，多根管道取平均外径；");
            var racks = _data.RackList;
            //按单根最粗管道计算 和 按多根管道计算的表格
            _doc.NewLine();
            // The two passes differ only in the SolveMode passed to Analysis.WindLoad. Pass 0 uses
            // the largest single pipe (dMax) and pass 1 the average diameter. Each pass writes its
            // own intro line and table.
            for (int i = 0; i < 2; i++)
            {
                _doc.IndentParagraph();
                Analysis.WindLoad.SolveMode mode;
                if (i == 0)
                {
                    _doc.Text("按单根最粗管道计算的风荷载：");
                    mode = Analysis.WindLoad.SolveMode.dMax;
                }
                else
                {
                    _doc.Text("按多根管道计算的风荷载：");
                    mode = Analysis.WindLoad.SolveMode.AvgDiameter;
                }
                // Rows are sized as the number of racks times CountLayers. When only one layer is
                // in use, the second layer entry of each rack is skipped, so the number of rows
                // written matches the size.
                object[,] values = new object[racks.Count() * _data.CountLayers + 1, 7];
                values[0, 0] = "管道";
                values[0, 1] = Symbol.ShapeFactorSymbol;
                values[0, 2] = Symbol.ZoneFactorSymbol;
                values[0, 3] = string.Format("{0}\n({1})", Symbol.BaseLoadSymbol, Unit.KilonewtonPerSquareMetre);
                values[0, 4] = string.Format("{0}\n({1})", Symbol.DiameterSymbol, Unit.Metre);
                values[0, 5] = string.Format("{0}\n({1})", Symbol.LengthSymbol, Unit.Metre);
                values[0, 6] = string.Format("{0}\n({1})", Symbol.DynamicLoadSymbol, Unit.Kilonewton);
                int row = 1;
                foreach (var rack in racks)
                {
                    foreach (var li in rack.LayerInfoList)
                    {
                        // The single-layer skip compares each entry with element 1 of the list.
                        // Each rack's LayerInfoList therefore needs at least two entries even in a
                        // one-layer model, or the indexing throws.
                        if (_data.CountLayers == 1 && li == rack.LayerInfoList[1])
                        {
                            continue;
                        }
                        // A fresh WindLoad is built for each rack and layer. The base pressure is
                        // scaled but not formatted, while the other numbers go through Format with
                        // four significant digits.
                        var wn = new Analysis.WindLoad(rack, li, mode, _data);
                        // The row label is the rack name and the layer name joined with no
                        // separator.
                        values[row, 0] = rack.Name + li.Name;
                        values[row, 1] = Format(wn.SpanFactor);
                        values[row, 2] = Format(wn.HeightFactor);
                        values[row, 3] = wn.BasePressure*_scaleUnit;
                        values[row, 4] = Format(wn.Diameter);
                        values[row, 5] = Format(wn.Length);
                        values[row, 6] = Format(wn.Value*_scaleUnit);
                        row++;
                    }
                }
                _doc.Table(values);
            }
            //最值表
            _doc.IndentParagraph();
            _doc.Text("最终的管道风荷载：");
            {
                // The final table uses the same sizing and single-layer skip as the two tables
                // above. It asks for SolveMode.Max and prints only the resulting load.
                object[,] values = new object[racks.Count() * _data.CountLayers + 1, 2];
                values[0, 0] = "管道";
                values[0, 1] = string.Format("{0}\n({1})", Symbol.DynamicLoadSymbol, Unit.Kilonewton);
                int row = 1;
                foreach (var rack in racks)
                {
                    foreach (var li in rack.LayerInfoList)
                    {
                        if (_data.CountLayers == 1 && li == rack.LayerInfoList[1])
                        {
                            continue;
                        }
                        var wn = new Analysis.WindLoad(rack, li, Analysis.WindLoad.SolveMode.Max, _data);
                        values[row, 0] = rack.Name + li.Name;
                        values[row, 1] = Format(wn.Value*_scaleUnit);
                        row++;
                    }
                }
                _doc.Table(values);
            }
        }

        private void WindRack()
        {
            _doc.IndentParagraph();
            _doc.Text("管架风荷载", FENVORIX.WindLoad.ToEquation());
            _doc.NewParagraph();
            _doc.Text(Symbol.BaseLoadSymbol, _sepNotation, "基本风压；");
            _doc.NewParagraph();
            _doc.Text(Symbol.ShapeFactorSymbol, _sepNotation, "风荷载体型系数，按《手册》P152最后一行取1.3；或《荷载规范》P36第31项目；");
            _doc.NewParagraph();
            _doc.Text(Symbol.ZoneFactorSymbol, _sepNotation, "风压高度变化系数，根据“管架顶部标高”按《荷载规范》表7.2.1查询确定；");
            _doc.NewParagraph();
            _doc.Text(Symbol.WidthSymbol, _sepNotation, "迎风面的管架梁高或柱（宽）尺寸；");
            var racks = _data.RackList;
            // Rows are counted across every rack's bar list with SelectMany, giving one row per
            // bar; 2 racks with 7 bars each give 14 data rows.
            var count = racks.SelectMany(rack=>rack.BarList).Count();
            object[,] values = new object[count + 1, 7];
            values[0, 0] = "管架";
            values[0, 1] = "构件";
            values[0, 2] = Symbol.ShapeFactorSymbol;
            values[0, 3] = Symbol.ZoneFactorSymbol;
            values[0, 4] = string.Format("{0}\n({1})", Symbol.BaseLoadSymbol, Unit.KilonewtonPerSquareMetre);
            values[0, 5] = string.Format("{0}\n({1})", Symbol.WidthSymbol, Unit.Metre);
            values[0, 6] = string.Format("{0}\n({1})", Symbol.WindLoadSymbol, Unit.KilonewtonPerMetre);
            int row = 1;
            foreach (var rack in racks)
            {
                foreach (var bar in rack.BarList)
                {
                    // WindPressure is built from only the bar's section and the shared data. The
                    // rack name and the bar's number-and-name identify the row.
                    var wk = new WindPressure(bar.Section, _data);
                    values[row, 0] = rack.Name;
                    values[row, 1] = bar.NumberAndName;
                    values[row, 2] = Format(wk.MuS);
                    values[row, 3] = Format(wk.HeightCoefficient);
                    // The base pressure is scaled to the kN/m² header without formatting; the load
                    // per metre is scaled and formatted.
                    values[row, 4] = wk.BasePressure*_scaleUnit;
                    values[row, 5] = Format(wk.Width);
                    values[row, 6] = Format(wk.Value*_scaleUnit);
                    row++;
                }
            }
            _doc.Table(values);
        }

        private void Seismic()
        {
            _doc.TitleSub("地震荷载");
            SeisimicTrans();
            SeisimicLong();
            var earthquake = _data.Earthquake;
            // Vertical action is reported only when the earthquake settings both allow it and have
            // it switched on.
            if (earthquake.CanHasVerticalEarthquake && earthquake.HasVerticalEarthquake)
            {
                SeismicVert();
            }
        }

        //横向计算。
        //重力荷载标准值，自振周期，水平地震影响系数，水平地震作用标准值，
        private void SeisimicTrans()
        {
            // Explains the transverse method (gravity load, stiffness, period, influence
            // coefficient) before the table. The text and equations are display only.
            _doc.IndentParagraph();
            _doc.Text("横向水平地震作用");
            _doc.NewParagraph();
            _doc.Text(string.Format("横向计算单元的重力荷载代表值{0}：根据规范附录A计算，分单层和双层分别计算，" +
                                    "包括管材重、介质重、保温层重、横梁重、管架柱重、纵梁在计算单元内的重，梁上活荷载乘以0.5",
                Report.Symbol.Geq));
            _doc.NewParagraph();
            _doc.Text("横向计算单元的刚度", FENVORIX.BeamStiffness.ToEquation());
            _doc.NewParagraph();
            _doc.Text(Symbol.HeightSymbol, _sepNotation, "主动管层至基础顶面距离；");
            _doc.NewParagraph();
            _doc.Text(Symbol.SecondMomentSymbol, _sepNotation, "该计算单元内所有柱的横向截面惯性矩；对于一般管架实是两个柱子，对于四柱式固定管架则有四个柱子；");
            _doc.NewParagraph();
            _doc.Text("横向计算单元的自振周期", FENVORIX.Period.ToEquation());
            _doc.NewParagraph();
            _doc.Text(string.Format("水平地震影响系数{0}：根据《抗震规范》（2010）第5.1.5条计算，对于钢结构，根据8.2.2条，取阻尼比{1}为0.04；",
                Symbol.alpha1, Symbol.zeta));
            var racks = _data.RackList;
            // A nine-column table with one row per rack and active layer, using the same
            // single-layer skip as the wind tables.
            object[,] values = new object[racks.Count() * _data.CountLayers + 1, 9];
            values[0, 0] = "管架";
            values[0, 1] = "管道层";
            values[0, 2] = string.Format("{0}\n({1})", Symbol.HeightSymbol, Unit.Metre);
            values[0, 3] = string.Format("{0}\n({1})", "Σ" + Symbol.SecondMomentSymbol, Unit.MetreToFourth);
            values[0, 4] = string.Format("{0}\n({1})", Symbol.StiffnessSymbol, Unit.KilonewtonPerMetre);
            values[0, 5] = string.Format("{0}\n({1})", Symbol.PeriodSymbol, Unit.Second);
            values[0, 6] = Symbol.alpha1;
            values[0, 7] = string.Format("{0}\n({1})", Report.Symbol.Geq, Unit.Kilonewton);
            values[0, 8] = string.Format("{0}\n({1})", Report.Symbol.FEK, Unit.Kilonewton);
            int row = 1;
            foreach (var rack in racks)
            {
                // Transverse stiffness is computed once per rack, outside the layer loop. Its
                // height and inertia columns therefore repeat on every layer row of that rack,
                // while the seismic force is computed per layer.
                var ktrans = BeamStiffness.Trans(rack, _data);
                foreach (var li in rack.LayerInfoList)
                {
                    if (_data.CountLayers == 1 && li == rack.LayerInfoList[1])
                    {
                        continue;
                    }
                    // The transverse seismic result carries its influence coefficient alpha1,
                    // which in turn carries the period. The stiffness column is the period
                    // object's Coefficient scaled by 0.001, not a value from ktrans.
                    var FEK = Analysis.SeismicForce.Trans(rack, li, _data);
                    var a1 = FEK.alpha1;
                    var t1 = a1.Period;
                    values[row, 0] = rack.Name;
                    values[row, 1] = li.Name;
                    values[row, 2] = Format(ktrans.Height);
                    values[row, 3] = Format(ktrans.Inertia);
                    values[row, 4] = Format(t1.Coefficient*_scaleUnit);
                    values[row, 5] = Format(t1.Value);
                    values[row, 6] = Format(a1.Value);
                    // The equivalent gravity load and the resulting horizontal force are both
                    // scaled from the analysis values to the kN headers.
                    values[row, 7] = Format(FEK.EquivalentLoad*_scaleUnit);
                    values[row, 8] = Format(FEK.Value*_scaleUnit);
                    row++;
                }
            }
            _doc.Table(values);
        }

        //纵向地震作用
        //1、计算各管架的刚度和自振周期。计算总水平地震作用。
        //2、工作状态判断。
        //3、结伙状态判断，地震作用计算。
        private void SeisimicLong()
        {
            // The first part writes the longitudinal method as text and equations: stiffness sums
            // for fixed and other racks, the period, the working-state criterion and the
            // distribution formulas for each state. None of it feeds the numbers below.
            _doc.IndentParagraph();
            _doc.Text("纵向水平地震作用");
            _doc.NewParagraph();
            _doc.Text(string.Format("横向计算单元的重力荷载代表值{0}：根据规范附录A计算，分单层和双层分别计算，" +
                                    "包括管材重、介质重、保温层重、横梁重、管架柱重、纵梁在计算单元内的重，梁上活荷载乘以0.5",
                Report.Symbol.Geq));
            _doc.NewParagraph();
            _doc.Text("纵向计算单元的刚度", Equation.JoinOp(Form.Sym("K"), "=", Form.Sym("K", "g"), "+", Form.Sym("K", "h")));
            _doc.NewParagraph();
            _doc.Text("固定管架刚度：");
            _doc.Text(new Equation(Equation.JoinOp(Form.Sym("K", "g"), "=", Equation.Fraction(Equation.JoinSym(3, Symbol.ElasticModulusSymbol, "Σ", Symbol.SecondMomentSymbol), Symbol.HeightSymbol + Form.Sup(3)))));
            _doc.Text("（所有固定管架的刚度和）");
            _doc.NewParagraph();
            _doc.Text("活动管架刚度：");
            _doc.Text(new Equation(Equation.JoinOp(Form.Sym("K", "h"), "=", Equation.Fraction(Equation.JoinSym(3, Symbol.ElasticModulusSymbol, "Σ", Symbol.SecondMomentSymbol), Symbol.HeightSymbol + Form.Sup(3)))));
            _doc.Text("（所有活动管架的刚度和，包括半铰接管架）");
            _doc.NewParagraph();
            _doc.Text(Symbol.HeightSymbol, _sepNotation, "主动管层至基础顶面距离；");
            _doc.NewParagraph();
            _doc.Text(Symbol.SecondMomentSymbol, _sepNotation, "该计算单元内所有固定或活动管架柱的横向截面惯性矩；对于一般管架实是两个柱子，对于四柱式固定管架则有四个柱子；" +
                "计算半铰接管架时，柱截面取1/2高度计算（见《手册》表8-12）");
            _doc.NewParagraph();

            _doc.Text("纵向计算单元的自振周期", FENVORIX.Period.ToEquation());
            _doc.NewParagraph();
            _doc.Text("地震作用分配：");
            _doc.NewParagraph();
            _doc.Text("工作状态判断：根据《手册》P241表8-17的第2项“判别式”判断");
            _doc.NewParagraph();

            // The same UnityWork equation is printed twice, once with ≥ 1 and once with < 1, to
            // state the two working states.
            _doc.Text("整体工作状态：", HdbkPipeSupports.UnityWork.ToEquation(), Equation.JoinOp("≥", 1));
            _doc.NewParagraph();
            _doc.Text("非整体工作状态：", HdbkPipeSupports.UnityWork.ToEquation(), Equation.JoinOp("<", 1));
            _doc.NewParagraph();
            _doc.Text(HdbkPipeSupports.lamdaK.ToEquation(), "，", Equation.JoinOp(Form.Sym("n"), "=", Form.Sym("n", "h"), "∕", Form.Sym("n", "总")),
                "，", Form.Sym("n", "h"), "为活动管架数量，包括半铰接管架");
            _doc.NewParagraph();
            _doc.Text("μ取0.3，α即为水平地震影响系数；");
            _doc.NewParagraph();
            _doc.Text("若为整体工作状态：");
            _doc.NewParagraph();
            _doc.Text("第i个固定管架地震作用：");
            _doc.Text(new Equation(Equation.JoinOp(Form.Sym("F", "GKi"), "=",
                Equation.Fraction(Form.Sym("K", "gi"), Form.Sym("K", "g")), Form.Sym("λ", "k"), Form.Sym("F", "EK")
                )));
            _doc.NewParagraph();
            _doc.Text("第i个活动管架地震作用：");
            _doc.Text(new Equation(Equation.JoinOp(Form.Sym("F", "ZKi"), "=",
                Equation.Fraction(Form.Sym("K", "hi"), Form.Sym("K", "h")), Equation.Bracket(Equation.JoinOp(Form.Sym("F", "EK"), "-", Form.Sym("F", "GK")))
                )));
            _doc.NewParagraph();
            _doc.Text(Form.Sym("K", "gi"), _sepNotation, "第i个固定管架刚度；");
            _doc.NewParagraph();
            _doc.Text(Form.Sym("K", "hi"), _sepNotation, "第i个活动管架刚度；");
            _doc.NewParagraph();
            _doc.Text("若为非整体工作状态：");
            _doc.NewParagraph();
            _doc.Text("活动管架地震作用：可不计算。");
            _doc.NewParagraph();
            _doc.Text("第i个固定管架地震作用：");
            _doc.Text(new Equation(Equation.JoinOp(Form.Sym("F", "GKi"), "=",
                Equation.Fraction(Form.Sym("K", "gi"), Form.Sym("K", "g")),
                Form.Sym("η"), Form.Sym("λ", "k"), Form.Sym("F", "EK")
                )));
            _doc.NewParagraph();
            _doc.Text(Form.Sym("η"), _sepNotation, "地震作用增大系数的取值方法：当主要管道采用滑动管座敷设时，按手册表8-20取；采用铰接管座敷设时，取为1.0");
            _doc.NewParagraph();
            _doc.Text("纵向计算单元总的地震力：");
            // From here the values are computed. SeismicForce.Long gives the total longitudinal
            // action for the whole unit, and kLong gives the fixed, other and total stiffness
            // sums.
            var FEK = Analysis.SeismicForce.Long(_data);
            var kLong = new kLong(_data);
            // A two-row table filled column by column: row 0 is the header and row 1 the single
            // value. The height cell is the upper layer's beam elevation, placed without going
            // through Format.
            object[,] values = new object[2, 8];
            values[0, 0] = string.Format("{0}\n({1})", Symbol.HeightSymbol, Unit.Metre);
            values[1, 0] = _data.LayerInfoList[0].ELBeam;
            values[0, 1] = string.Format("{0}\n({1})", Symbol.EquivalentWeightSymbol, Unit.Kilonewton);
            values[1, 1] = Format(FEK.EquivalentLoad * _scaleUnit);
            values[0, 2] = string.Format("{0}\n({1})", Form.Sym("K", "g"), Unit.KilonewtonPerMetre);
            values[1, 2] = Format(kLong.FixedStiffnessSum * _scaleUnit);
            values[0, 3] = string.Format("{0}\n({1})", Form.Sym("K", "h"), Unit.KilonewtonPerMetre);
            values[1, 3] = Format(kLong.OtherStiffnessSum * _scaleUnit);
            values[0, 4] = string.Format("{0}\n({1})", Form.Sym("K"), Unit.KilonewtonPerMetre);
            values[1, 4] = Format(kLong.Value * _scaleUnit);
            values[0, 5] = string.Format("{0}\n({1})", Symbol.PeriodSymbol, Unit.Second);
            values[1, 5] = Format(FEK.alpha1.Period.Value);
            values[0, 6] = string.Format(Symbol.alpha1);
            values[1, 6] = Format(FEK.alpha1.Value);
            values[0, 7] = string.Format("{0}\n({1})", Form.Sym("F", "EK"), Unit.Kilonewton);
            values[1, 7] = Format(FEK.Value * _scaleUnit);
            _doc.Table(values);
            //工作状态判断
            _doc.IndentParagraph();
            _doc.Text("工作状态判断：");
            // UnityWork decides between whole-unit and separate behaviour. EquivalentWork.Value is
            // the boolean tested, and the factor and the criterion are both rendered as document
            // fragments before the verdict text.
            var unity = new UnityWork(_data);
            var eq = unity.EquivalentWork;
            var unityWork = eq.Value;
            _doc.NewParagraph();
            _doc.Text(unity.lamdaK.EquivalentFactor.ToDoc());
            _doc.NewParagraph();
            _doc.Text(eq.ToDoc(), "，", unityWork ? "为整体工作状态" : "为非整体工作状态");
            _doc.NewParagraph();
            _doc.Text("地震作用分配结果：");
            var racks = _data.RackList;
            // The distribution table gives each rack's longitudinal stiffness and its share of the
            // total action. Tool.DistributeFEK computes the share from the rack, the data, the
            // UnityWork result and the unscaled total; scaling is applied only to the printed
            // figure.
            object[,] racksValues = new object[racks.Count() + 1, 3];
            racksValues[0, 0] = "管架";
            racksValues[0, 1] = string.Format("{0}\n({1})", Form.Sym("K", "i"), Unit.KilonewtonPerMetre);
            racksValues[0, 2] = string.Format("{0}\n({1})", Form.Sym("F", "EKi"), Unit.Kilonewton);
            int row = 1;
            foreach (var rack in racks)
            {
                racksValues[row, 0] = rack.Name;
                racksValues[row, 1] = Format(BeamStiffness.Long(rack, _data).Value * _scaleUnit);
                racksValues[row, 2] = Format(Analysis.Tool.DistributeFEK(rack, _data, unity, FEK.Value) * _scaleUnit);
                row++;
            }
            _doc.Table(racksValues);
        }

        private void SeismicVert()
        {
            _doc.IndentParagraph();
            _doc.Text("竖向地震作用");
            _doc.NewParagraph();
            _doc.Text("对于8度和9度，取重力荷载代表值的10％，当设计基本地震加速度为0.3g时，取15％；" +
                      "对于双层管道，分别计算每层的重力荷载代表值和竖向地震作用，荷载作用于各层管道梁的中点。");
            var racks = _data.RackList;
            // Rows are sized as the number of racks times CountLayers, with columns for the
            // gravity load and the vertical action per layer.
            object[,] values = new object[racks.Count()*_data.CountLayers + 1, 4];
            values[0, 0] = "管架";
            values[0, 1] = "管层";
            values[0, 2] = string.Format("{0}\n({1})",Form.Sym("G","eq"),Unit.Kilonewton);
            values[0, 3] = string.Format("{0}\n({1})",Form.Sym("F", "EVK"),Unit.Kilonewton);
            int row = 1;
            foreach (var rack in racks)
            {
                // FEKVert is built once per rack and holds both layers' gravity loads and vertical
                // forces. The counter i selects the layer-1 or layer-2 values.
                var vert = new FEKVert(rack,_data);
                int i = 0;
                foreach (var li in rack.LayerInfoList)
                {
                    // i starts at 0 and advances only after a row is written. The first entry
                    // therefore reads the Layer1 values and the second the Layer2 values; in a
                    // one-layer model the second entry is skipped.
                    if (i == 1 && _data.CountLayers == 1)
                    {
                        continue;
                    }
                    values[row, 0] = rack.Name;
                    values[row, 1] = li.Name;
                    values[row, 2] = Format(_scaleUnit*(i == 0 ? vert.GeqForces.Layer1Load : vert.GeqForces.Layer2Load));
                    values[row, 3] = Format(_scaleUnit*(i == 0 ? vert.SeismicForceLayer1 : vert.SeismicForceLayer2));
                    row++;
                    i++;
                }
            }
            _doc.Table(values);
        }

        //截面承载力验算
        private void CheckSection()
        {
            // Member checks run in this order: strength, overall stability in x and in y, then
            // slenderness.
            _doc.TitleSection("截面承载力验算");
            Strength();
            Stability();
            SlendernessRatio();
        }

        //抗拉强度
        private void Strength()
        {
            _doc.TitleSub("强度验算");
            _doc.NewParagraph();
            _doc.Text("根据《钢结构设计规范》式（5.2.1）验算构件强度：");
            _doc.NewParagraph();
            _doc.Text(new Equation(Equation.JoinOp(Form.Sym("σ"), "=",
                Equation.Fraction(Form.Sym("N"), Form.Sym("A", "n")), "±",
                Equation.Fraction(Form.Sym("M", "x"), Form.Sym("γ", "x") + Form.Sym("W", "nx")), "±",
                Equation.Fraction(Form.Sym("M", "y"), Form.Sym("γ", "y") + Form.Sym("W", "ny")), "≤",
                Form.Sym("f")
                )));
            // Rows come from the controlling cases in CheckOld.Strengths. Each case is passed to
            // the shared solver with the main steel grade, and the results are read from
            // Solver.BeamCol, which is fetched once before the loop.
            var beamEffects = CheckOld.Strengths;
            object[,] values = new object[beamEffects.Count() + 1, 8];
            values[0, 0] = "构件";
            values[0, 1] = "控制组合";
            values[0, 2] = string.Format("{0}\n({1})", Form.Sym("N"), Unit.Kilonewton);
            values[0, 3] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            values[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            values[0, 5] = string.Format("{0}\n({1})", Form.Sym("σ"), Unit.NewtonPerSquareMillimetre);
            values[0, 6] = string.Format("{0}\n({1})", Form.Sym("f"), Unit.NewtonPerSquareMillimetre);
            values[0, 7] = "满足要求";
            int row = 1;
            var beamColumn = Solver.BeamCol;
            foreach (var beamEffect in beamEffects)
            {
                var effect = beamEffect.Effect;
                // SolveBeamCol has to run before the beamColumn fields are read in this pass,
                // because those fields are read from the object fetched before the loop. The row
                // therefore depends on that object reflecting the most recent solve.
                Solver.SolveBeamCol(beamEffect, _data.SteelMain);
                values[row, 0] = ModelAdapter.GetBar(beamEffect.Member).NumberAndName;
                values[row, 1] = beamEffect.Comb.Name;
                // The axis mapping used throughout the member checks is: N from the X component of
                // the axial vector, Mx from the Z component of the rotary vector, My from its Y
                // component. These effects are printed without the 0.001 scale.
                values[row, 2] = Format(effect.Axial.X);
                values[row, 3] = Format(effect.Rotary.Z);
                values[row, 4] = Format(effect.Rotary.Y);
                values[row, 5] = Format(beamColumn.sigmaStrength);
                values[row, 6] = Format(beamColumn.fPermit);
                // A tick means the strength check passed, a cross that it failed.
                values[row, 7] = beamColumn.IsOKStrength ? "√" : "×";
                row++;
            }
            _doc.Table(values);
        }

        //整体稳定。
        private void Stability()
        {
            _doc.TitleSub("整体稳定验算");
            _doc.NewParagraph();
            _doc.Text(string.Format("根据《钢结构设计规范》第{0}条验算构件稳定性：", "5.2.5"));
            _doc.NewParagraph();
            // The two stability formulas are display only; the stresses in the tables come from
            // the solver.
            _doc.Text(new Equation(Equation.JoinOp(Form.Sym("σ", "x"), "=", Equation.Fraction(Form.Sym("N"),
                Form.Sym("ψ", "x") + Form.Sym("A")), "+", Equation.Fraction(Form.Sym("β", "mx") + Form.Sym("M", "x"),
                Equation.JoinSym(Form.Sym("γ", "x"), Form.Sym("W", "x"), Equation.Bracket(Equation.JoinOp(1, "-", 0.8 + Equation.Fraction(Form.Sym("N"), Form.Sym("N", "x"))))
                )), "+", Form.Sym("η") + Equation.Fraction(Form.Sym("β", "ty") + Form.Sym("M", "y"),
                Form.Sym("ψ", "y") + Form.Sym("W", "y")), "≤", Form.Sym("f")
                )));
            _doc.NewParagraph();
            _doc.Text(new Equation(Equation.JoinOp(Form.Sym("σ", "y"), "=", Equation.Fraction(Form.Sym("N"),
                Form.Sym("ψ", "y") + Form.Sym("A")), "+", Form.Sym("η") + Equation.Fraction(Form.Sym("β", "tx") + Form.Sym("M", "x"),
                Form.Sym("ψ", "x") + Form.Sym("W", "x")), "+", Equation.Fraction(Form.Sym("β", "my") + Form.Sym("M", "y"),
                Equation.JoinSym(Form.Sym("γ", "y"), Form.Sym("W", "y"), Equation.Bracket(Equation.JoinOp(1, "-", 0.8 + Equation.Fraction(Form.Sym("N"), Form.Sym("N", "y"))))
                )), "≤", Form.Sym("f")
                )));
            var beamColumn = Solver.BeamCol;
            _doc.NewParagraph();
            _doc.Text("x方向：");
            // x and y use separate controlling lists. Each row is solved again, so the stability
            // fields read belong to the case on that row.
            var beamEffectsX = CheckOld.StabilityXs;
            object[,] valuesX = new object[beamEffectsX.Count() + 1, 8];
            valuesX[0, 0] = "构件";
            valuesX[0, 1] = "控制组合";
            valuesX[0, 2] = string.Format("{0}\n({1})", Form.Sym("N"), Unit.Kilonewton);
            valuesX[0, 3] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            valuesX[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            valuesX[0, 5] = string.Format("{0}\n({1})", Form.Sym("σ"), Unit.NewtonPerSquareMillimetre);
            valuesX[0, 6] = string.Format("{0}\n({1})", Form.Sym("f"), Unit.NewtonPerSquareMillimetre);
            valuesX[0, 7] = "满足要求";
            int row = 1;
            foreach (var beamEffect in beamEffectsX)
            {
                var effect = beamEffect.Effect;
                Solver.SolveBeamCol(beamEffect, _data.SteelMain);
                valuesX[row, 0] = ModelAdapter.GetBar(beamEffect.Member).NumberAndName;
                valuesX[row, 1] = beamEffect.Comb.Name;
                valuesX[row, 2] = Format(effect.Axial.X);
                valuesX[row, 3] = Format(effect.Rotary.Z);
                valuesX[row, 4] = Format(effect.Rotary.Y);
                // Only the x stability stress and its verdict are read here. The permitted-stress
                // column is the same fPermit field used in the strength table.
                valuesX[row, 5] = Format(beamColumn.sigmaStabilityX);
                valuesX[row, 6] = Format(beamColumn.fPermit);
                valuesX[row, 7] = beamColumn.IsOKStabilityX ? "√" : "×";
                row++;
            }
            _doc.Table(valuesX);
            _doc.NewParagraph();
            _doc.Text("y方向：");
            var beamEffectsY = CheckOld.StabilityYs;
            object[,] valuesY = new object[beamEffectsY.Count() + 1, 8];
            valuesY[0, 0] = "构件";
            valuesY[0, 1] = "控制组合";
            valuesY[0, 2] = string.Format("{0}\n({1})", Form.Sym("N"), Unit.Kilonewton);
            valuesY[0, 3] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
            valuesY[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
            valuesY[0, 5] = string.Format("{0}\n({1})", Form.Sym("σ"), Unit.NewtonPerSquareMillimetre);
            valuesY[0, 6] = string.Format("{0}\n({1})", Form.Sym("f"), Unit.NewtonPerSquareMillimetre);
            valuesY[0, 7] = "满足要求";
            // The row counter is reset for the y table, which reads from the same shared solver
            // object.
            row = 1;
            foreach (var beamEffect in beamEffectsY)
            {
                var effect = beamEffect.Effect;
                Solver.SolveBeamCol(beamEffect, _data.SteelMain);
                valuesY[row, 0] = ModelAdapter.GetBar(beamEffect.Member).NumberAndName;
                valuesY[row, 1] = beamEffect.Comb.Name;
                valuesY[row, 2] = Format(effect.Axial.X);
                valuesY[row, 3] = Format(effect.Rotary.Z);
                valuesY[row, 4] = Format(effect.Rotary.Y);
                valuesY[row, 5] = Format(beamColumn.sigmaStabilityY);
                valuesY[row, 6] = Format(beamColumn.fPermit);
                valuesY[row, 7] = beamColumn.IsOKStabilityY ? "√" : "×";
                row++;
            }
            _doc.Table(valuesY);
        }

        //长细比
        private void SlendernessRatio()
        {
            _doc.TitleSub("长细比验算");
            // Slenderness uses the strength list, not the stability lists, so it has one row per
            // strength case. Each case is solved twice, once for each direction's table.
            var beamEffects = CheckOld.Strengths;
            _doc.NewParagraph();
            _doc.Text("x方向：");
            var valuesX = new object[beamEffects.Count() + 1, 4];
            valuesX[0, 0] = "构件";
            valuesX[0, 1] = Form.Sym("λ");
            valuesX[0, 2] = string.Format("[{0}]", Form.Sym("λ"));
            valuesX[0, 3] = "满足要求";
            int row = 1;
            var beamColumn = Solver.BeamCol;
            foreach (var beamEffect in beamEffects)
            {
                Solver.SolveBeamCol(beamEffect, _data.SteelMain);
                valuesX[row, 0] = ModelAdapter.GetBar(beamEffect.Member).NumberAndName;
                valuesX[row, 1] = Format(beamColumn.lamdaX);
                // λ is compared with its permitted value; both go through Format and the verdict
                // comes from the solver's own flag.
                valuesX[row, 2] = Format(beamColumn.lamdaPermitX);
                valuesX[row, 3] = beamColumn.IsOklamdaX ? "√" : "×";
                row++;
            }
            _doc.Table(valuesX);
            _doc.NewParagraph();
            _doc.Text("y方向：");
            var valuesY = new object[beamEffects.Count() + 1, 4];
            valuesY[0, 0] = "构件";
            valuesY[0, 1] = Form.Sym("λ");
            valuesY[0, 2] = string.Format("[{0}]", Form.Sym("λ"));
            valuesY[0, 3] = "满足要求";
            row = 1;
            foreach (var beamEffect in beamEffects)
            {
                Solver.SolveBeamCol(beamEffect, _data.SteelMain);
                valuesY[row, 0] = ModelAdapter.GetBar(beamEffect.Member).NumberAndName;
                valuesY[row, 1] = Format(beamColumn.lamdaY);
                valuesY[row, 2] = Format(beamColumn.lamdaPermitY);
                valuesY[row, 3] = beamColumn.IsOklamdaY ? "√" : "×";
                row++;
            }
            _doc.Table(valuesY);
        }

        //地基验算
        private void CheckSubsoil()
        {
            _doc.TitleSection("地基验算");
            // Zero-stress area is checked first, then bearing pressure.
            ZeroStressRatio();
            Pmax();
        }

        private void ZeroStressRatio()
        {
            _doc.TitleSub("零应力区面积验算");
            // Each controlling minimum-pressure case is solved on the shared base solver before
            // its fields are read from effectBase.
            var pmins = CheckOld.Pmins;
            object[,] values = new object[pmins.Count + 1, 8];
            values[0, 0] = "基础";
            values[0, 1] = "控制组合";
            values[0, 2] = string.Format("{0}\n({1})", Form.Sym("F", "k"), Unit.Kilonewton);
            values[0, 3] = string.Format("{0}\n({1})", Form.Sym("M", "kx"), Unit.KilonewtonMetre);
            values[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "ky"), Unit.KilonewtonMetre);
            values[0, 5] = string.Format("{0}\n({1})", Form.Sym("G", "k"), Unit.Kilonewton);
            values[0, 6] = "零应力区面积";
            values[0, 7] = "满足要求";
            int row = 1;
            var effectBase = Solver.Base;
            foreach (var pmin in pmins)
            {
                Solver.SolveBase(pmin);
                values[row, 0] = GetName(pmin);
                values[row, 1] = pmin.Comb.Name;
                values[row, 2] = Format(effectBase.Fk);
                values[row, 3] = Format(effectBase.Mkx);
                values[row, 4] = Format(effectBase.Mky);
                values[row, 5] = Format(effectBase.Gk);
                // When the minimum pressure is positive there is no zero-stress area and 0 is
                // printed. Otherwise the ratio is printed as a percentage with one decimal, so
                // 0.1234 shows as roughly 12.3 % in a culture-dependent form.
                values[row, 6] = (effectBase.pkmin > 0 ? 0 : effectBase.fZeroStressRatio).ToString("P1");
                // The verdict passes when fZeroStressRatio is at most 0.15, so 0.12 passes and
                // 0.16 fails.
                values[row, 7] = effectBase.fZeroStressRatio <= 0.15 ? "√" : "×";
                row++;
            }
            _doc.Table(values);
        }

        private void Pmax()
        {
            _doc.TitleSub("地基承载验算");
            var pmaxs = CheckOld.Pmaxs;
            object[,] values = new object[pmaxs.Count + 1, 9];
            values[0, 0] = "基础";
            values[0, 1] = "控制组合";
            values[0, 2] = string.Format("{0}\n({1})", Form.Sym("F", "k"), Unit.Kilonewton);
            values[0, 3] = string.Format("{0}\n({1})", Form.Sym("M", "kx"), Unit.KilonewtonMetre);
            values[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "ky"), Unit.KilonewtonMetre);
            values[0, 5] = string.Format("{0}\n({1})", Form.Sym("G", "k"), Unit.Kilonewton);
            values[0, 6] = string.Format("{0}({1})\n({2})", Form.Sym("p", "k"), Form.Sym("p", "kmax"), Unit.Kilopascal);
            // The header shows fa with 1.2fa in parentheses, matching the data cell, which holds
            // fa with famax in parentheses.
            values[0, 7] = string.Format("{0}({1})\n({2})", Form.Sym("f", "a"), 1.2+Form.Sym("f", "a"), Unit.Kilopascal);
            values[0, 8] = "满足要求";
            int row = 1;
            var effectBase = Solver.Base;
            foreach (var pmax in pmaxs)
            {
                // The case is solved before its state is checked, but its values are shown only
                // when State is OK. Any other state fills every cell after the name with '-'.
                Solver.SolveBase(pmax);
                values[row, 0] = GetName(pmax);
                if (pmax.State == RatingState.OK)
                {
                    values[row, 1] = pmax.Comb.Name;
                    values[row, 2] = Format(effectBase.Fk);
                    values[row, 3] = Format(effectBase.Mkx);
                    values[row, 4] = Format(effectBase.Mky);
                    values[row, 5] = Format(effectBase.Gk);
                    values[row, 6] = string.Format("{0}({1})",Format(effectBase.pk),Format(effectBase.pkmax));
                    values[row, 7] = string.Format("{0}({1})",Format(effectBase.fa),Format(effectBase.famax));
                    // Both conditions must hold: pk against fa and pkmax against famax. For
                    // example, pk 150 ≤ fa 180 but pkmax 230 > famax 216 gives a cross.
                    values[row, 8] = effectBase.pk <= effectBase.fa && effectBase.pkmax <= effectBase.famax ? "√" : "×";
                }
                else
                {
                    values[row, 1] = invalid;
                    values[row, 2] = invalid;
                    values[row, 3] = invalid;
                    values[row, 4] = invalid;
                    values[row, 5] = invalid;
                    values[row, 6] = invalid;
                    values[row, 7] = invalid;
                    values[row, 8] = invalid;
                }
                row++;
            }
            _doc.Table(values);
        }

        //基础验算
        private void CheckFoundation()
        {
            _doc.TitleSection("基础验算");
            // Foundation checks run in the order punching, shear, local compression, flexure,
            // reinforcement.
            Punching();//冲切
            Shear();//剪切
            LocalCompressions();//局部抗压
            Flexural();//抗弯。
            Reinforement();//配筋计算。注意：实配的钢筋不能小于规定的最小配筋，所有要显示出来。
        }

        /// <summary>
        /// Builds the row label from the foundation name followed by the rack and member names in
        /// parentheses. Foundation F1 under rack R2 at member C3 gives 'F1(R2-C3)'.
        /// </summary>
        private string GetName(SupportEffectRatingOld rating)
        {
            return string.Format("{0}({1}-{2})", ModelAdapter.GetFounda(rating.Member).Name, rating.Rack.Name,
                rating.Member.Name);
        }

        //抗冲切
        private void Punching()
        {
            _doc.TitleSub("基础抗冲切验算");
            _doc.NewParagraph();
            _doc.Text("x方向：");
            var pnX = CheckOld.PunchingXs;
            // When there are no x-direction cases, the text says no check is needed instead of
            // printing an empty table.
            if (pnX.Any())
            {
                object[,] valuesX = new object[pnX.Count() + 1, 9];
                valuesX[0, 0] = "基础";
                valuesX[0, 1] = "控制组合";
                valuesX[0, 2] = string.Format("{0}\n({1})", Form.Sym("F"), Unit.Kilonewton);
                valuesX[0, 3] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
                valuesX[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
                valuesX[0, 5] = "控制截面";
                valuesX[0, 6] = string.Format("{0}\n({1})", Form.Sym("F", "l"), Unit.Kilonewton);
                valuesX[0, 7] = string.Format("{0}\n({1})", Form.Sym("F", "c"), Unit.Kilonewton);
                valuesX[0, 8] = "满足要求";
                int row = 1;
                var effectBase = Solver.Base;
                foreach (var pn in pnX)
                {
                    var foundation = ModelAdapter.GetFounda(pn.Member);
                    valuesX[row, 0] = GetName(pn);
                    // Only cases with State OK are solved and shown. indexStep selects the entry
                    // in the per-step load and capacity lists, and GetStep turns it into the step
                    // label.
                    if (pn.State == RatingState.OK)
                    {
                        int indexStep = pn.Step;
                        Solver.SolveBase(pn);
                        valuesX[row, 1] = pn.Comb.Name;
                        valuesX[row, 2] = Format(effectBase.F);
                        valuesX[row, 3] = Format(effectBase.Mx);
                        valuesX[row, 4] = Format(effectBase.My);
                        valuesX[row, 5] = GetStep(foundation, indexStep);
                        valuesX[row, 6] = Format(effectBase.FlxList[indexStep]);
                        valuesX[row, 7] = Format(effectBase.FcxList[indexStep]);
                        // Passes when the punching load Fl does not exceed the capacity Fc at that
                        // step.
                        valuesX[row, 8] = effectBase.FlxList[indexStep] <= effectBase.FcxList[indexStep] ? "√" : "×";
                    }
                    else
                    {
                        valuesX[row, 1] = invalid;
                        valuesX[row, 2] = invalid;
                        valuesX[row, 3] = invalid;
                        valuesX[row, 4] = invalid;
                        valuesX[row, 5] = invalid;
                        valuesX[row, 6] = invalid;
                        valuesX[row, 7] = invalid;
                        valuesX[row, 8] = invalid;
                    }
                    row++;
                }
                _doc.Table(valuesX);
            }
            else
            {
                _doc.Text("不需验算");
            }
            _doc.NewParagraph();
            _doc.Text("y方向：");
            var pnY = CheckOld.PunchingYs;
            // The y direction repeats the x logic with the y-direction lists FlyList and FcyList.
            if (pnY.Any())
            {
                object[,] valuesY = new object[pnY.Count() + 1, 9];
                valuesY[0, 0] = "基础";
                valuesY[0, 1] = "控制组合";
                valuesY[0, 2] = string.Format("{0}\n({1})", Form.Sym("F"), Unit.Kilonewton);
                valuesY[0, 3] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
                valuesY[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
                valuesY[0, 5] = "控制截面";
                valuesY[0, 6] = string.Format("{0}\n({1})", Form.Sym("F", "l"), Unit.Kilonewton);
                valuesY[0, 7] = string.Format("{0}\n({1})", Form.Sym("F", "c"), Unit.Kilonewton);
                valuesY[0, 8] = "满足要求";
                int row = 1;
                var effectBase = Solver.Base;
                foreach (var pn in pnY)
                {
                    var foundation = ModelAdapter.GetFounda(pn.Member);
                    valuesY[row, 0] = GetName(pn);
                    if (pn.State == RatingState.OK)
                    {
                        int indexStep = pn.Step;
                        Solver.SolveBase(pn);
                        valuesY[row, 1] = pn.Comb.Name;
                        valuesY[row, 2] = Format(effectBase.F);
                        valuesY[row, 3] = Format(effectBase.Mx);
                        valuesY[row, 4] = Format(effectBase.My);
                        valuesY[row, 5] = GetStep(foundation, indexStep);
                        valuesY[row, 6] = Format(effectBase.FlyList[indexStep]);
                        valuesY[row, 7] = Format(effectBase.FcyList[indexStep]);
                        valuesY[row, 8] = effectBase.FlyList[indexStep] <= effectBase.FcyList[indexStep] ? "√" : "×";
                    }
                    else
                    {
                        valuesY[row, 1] = invalid;
                        valuesY[row, 2] = invalid;
                        valuesY[row, 3] = invalid;
                        valuesY[row, 4] = invalid;
                        valuesY[row, 5] = invalid;
                        valuesY[row, 6] = invalid;
                        valuesY[row, 7] = invalid;
                        valuesY[row, 8] = invalid;
                    }
                    row++;
                }
                _doc.Table(valuesY);
            }
            else
            {
                _doc.Text("不需验算");
                _doc.NewParagraph();
            }
        }

        //抗剪
        private void Shear()
        {
            _doc.TitleSub("基础抗剪验算");
            _doc.NewParagraph();
            _doc.Text("x方向：");
            var sXs = CheckOld.ShearXs;
            // When there are no x-direction shear cases, the text says no check is needed instead
            // of printing an empty table.
            if (sXs.Any())
            {
                object[,] valuesX = new object[sXs.Count() + 1, 9];
                valuesX[0, 0] = "基础";
                valuesX[0, 1] = "控制组合";
                valuesX[0, 2] = string.Format("{0}\n({1})", Form.Sym("F"), Unit.Kilonewton);
                valuesX[0, 3] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
                valuesX[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
                valuesX[0, 5] = "控制截面";
                valuesX[0, 6] = string.Format("{0}\n({1})", Form.Sym("V"), Unit.Kilonewton);
                valuesX[0, 7] = string.Format("{0}\n({1})", Form.Sym("V", "c"), Unit.Kilonewton);
                valuesX[0, 8] = "满足要求";
                int row = 1;
                var effectBase = Solver.Base;
                foreach (var sX in sXs)
                {
                    var foundation = ModelAdapter.GetFounda(sX.Member);
                    valuesX[row, 0] = GetName(sX);
                    // Only cases with State OK are solved; other rows get '-' after the name.
                    if (sX.State == RatingState.OK)
                    {
                        int indexStep = sX.Step;
                        Solver.SolveBase(sX);
                        valuesX[row, 1] = sX.Comb.Name;
                        valuesX[row, 2] = Format(effectBase.F);
                        valuesX[row, 3] = Format(effectBase.Mx);
                        valuesX[row, 4] = Format(effectBase.My);
                        valuesX[row, 5] = GetStep(foundation, indexStep);
                        valuesX[row, 6] = Format(effectBase.VxList[indexStep]);
                        valuesX[row, 7] = Format(effectBase.VcxList[indexStep]);
                        // Passes when the shear V does not exceed the capacity Vc at that step's
                        // index.
                        valuesX[row, 8] = effectBase.VxList[indexStep] <= effectBase.VcxList[indexStep] ? "√" : "×";
                    }
                    else
                    {
                        valuesX[row, 1] = invalid;
                        valuesX[row, 2] = invalid;
                        valuesX[row, 3] = invalid;
                        valuesX[row, 4] = invalid;
                        valuesX[row, 5] = invalid;
                        valuesX[row, 6] = invalid;
                        valuesX[row, 7] = invalid;
                        valuesX[row, 8] = invalid;
                    }
                    row++;
                }
                _doc.Table(valuesX);
            }
            else
            {
                _doc.Text("不需验算");
            }
            _doc.NewParagraph();
            _doc.Text("y方向：");
            var sYs = CheckOld.ShearYs;
            // The y direction repeats the x logic with VyList and VcyList.
            if (sYs.Any())
            {
                object[,] valuesY = new object[sYs.Count() + 1, 9];
                valuesY[0, 0] = "基础";
                valuesY[0, 1] = "控制组合";
                valuesY[0, 2] = string.Format("{0}\n({1})", Form.Sym("F"), Unit.Kilonewton);
                valuesY[0, 3] = string.Format("{0}\n({1})", Form.Sym("M", "x"), Unit.KilonewtonMetre);
                valuesY[0, 4] = string.Format("{0}\n({1})", Form.Sym("M", "y"), Unit.KilonewtonMetre);
                valuesY[0, 5] = "控制截面";
                valuesY[0, 6] = string.Format("{0}\n({1})", Form.Sym("V"), Unit.Kilonewton);
                valuesY[0, 7] = string.Format("{0}\n({1})", Form.Sym("V", "c"), Unit.Kilonewton);
                valuesY[0, 8] = "满足要求";
                int row = 1;
                var effectBase = Solver.Base;
                foreach (var sY in sYs)
                {
                    var foundation = ModelAdapter.GetFounda(sY.Member);
                    valuesY[row, 0] = GetName(sY);
                    if (sY.State == RatingState.OK)
                    {
                        int indexStep = sY.Step;
                        Solver.SolveBase(sY);
                        valuesY[row, 1] = sY.Comb.Name;
                        valuesY[row, 2] = Format(effectBase.F);
                        valuesY[row, 3] = Format(effectBase.Mx);
                        valuesY[row, 4] = Format(effectBase.My);
                        valuesY[row, 5] = GetStep(foundation, indexStep);
                        valuesY[row, 6] = Format(effectBase.VyList[indexStep]);
                        valuesY[row, 7] = Format(effectBase.VcyList[indexStep]);
                        valuesY[row, 8] = effectBase.VyList[indexStep] <= effectBase.VcyList[indexStep] ? "√" : "×";
                    }
                    else
                    {
                        valuesY[row, 1] = invalid;
                        valuesY[row, 2] = invalid;
                        valuesY[row, 3] = invalid;
                        valuesY[row, 4] = invalid;
                        valuesY[row, 5] = invalid;
                        valuesY[row, 6] = invalid;
                        valuesY[row, 7] = invalid;
                        valuesY[row, 8] = invalid;
                    }
                    row++;
                }
                _doc.Table(valuesY);
            }
            else
            {
                _doc.Text("不需验算");
                _doc.NewParagraph();
            }
        }

        //受压验算较简单，直接输出表格。
        private void LocalCompressions()//局部受压验算的
        {
            _doc.TitleSub("基础局部受压验算");
            // Every case is solved. For cases with State OK the row shows βl, the local load Fl
            // and the capacity Fc; any other state gets '-' after the name.
            var lcs = CheckOld.LocalCompressions;
            object[,] values = new object[lcs.Count + 1, 6];
            values[0, 0] = "基础";
            values[0, 1] = "控制组合";
            values[0, 2] = string.Format("{0}", Form.Sym("β", "l"));
            values[0, 3] = string.Format("{0}\n({1})", Form.Sym("F", "l"), Unit.Kilonewton);
            values[0, 4] = string.Format("{0}\n({1})", Form.Sym("F", "c"), Unit.Kilonewton);
            values[0, 5] = "满足要求";
            int row = 1;
            var effectBase = Solver.Base;
            foreach (var lc in lcs)
            {
                Solver.SolveBase(lc);
                values[row, 0] = GetName(lc);
                if (lc.State == RatingState.OK)
                {
                    values[row, 1] = lc.Comb.Name;
                    values[row, 2] = Format(effectBase.betal);
                    values[row, 3] = Format(effectBase.Fl);
                    values[row, 4] = Format(effectBase.Fc);
                    // Passes when Fl does not exceed Fc.
                    values[row, 5] = effectBase.Fl <= effectBase.Fc ? "√" : "×";
                }
                else
                {
                    values[row, 1] = invalid;
                    values[row, 2] = invalid;
                    values[row, 3] = invalid;
                    values[row, 4] = invalid;
                    values[row, 5] = invalid;
                }
                row++;
            }
            _doc.Table(values);
        }

        private void Flexural()
        {
            _doc.TitleSub("基础抗弯计算");
            _doc.NewParagraph();
            _doc.Text("x方向：");
            //表格
            var As = CheckOld.FlexuralXs;
            // Unlike punching and shear, the flexural tables are written even when a list is
            // empty, leaving only the header row.
            object[,] values = new object[As.Count() + 1, 5];
            values[0, 0] = "基础";
            values[0, 1] = "控制组合";
            values[0, 2] = string.Format("{0}\n({1})", Form.Sym("M"), Unit.KilonewtonMetre);
            values[0, 3] = "控制截面";
            values[0, 4] = string.Format("{0}\n({1})", Form.Sym("A", "s"), Unit.SquareMillimetre);
            int row = 1;
            var effectBase = Solver.Base;
            foreach (var a in As)
            {
                var foundation = ModelAdapter.GetFounda(a.Member);
                values[row, 0] = GetName(a);
                if (a.State == RatingState.OK)
                {
                    var indexStep = a.Step;
                    Solver.SolveBase(a);
                    values[row, 1] = a.Comb.Name;
                    // Moment and required steel area are read at the controlling step's index.
                    // There is no verdict column; pass or fail appears in the reinforcement table.
                    values[row, 2] = Format(effectBase.MxList[indexStep]);
                    values[row, 3] = GetStep(foundation, indexStep);
                    values[row, 4] = Format(effectBase.AsxList[indexStep]);
                }
                else
                {
                    values[row, 1] = invalid;
                    values[row, 2] = invalid;
                    values[row, 3] = invalid;
                    values[row, 4] = invalid;
                }
                row++;
            }
            _doc.Table(values);
            _doc.NewParagraph();
            _doc.Text("y方向：");
            //表格
            var Bs = CheckOld.FlexuralYs;
            object[,] values2 = new object[Bs.Count() + 1, 5];
            values2[0, 0] = "基础";
            values2[0, 1] = "控制组合";
            values2[0, 2] = string.Format("{0}\n({1})", Form.Sym("M"), Unit.KilonewtonMetre);
            values2[0, 3] = "控制截面";
            values2[0, 4] = string.Format("{0}\n({1})", Form.Sym("A", "s"), Unit.SquareMillimetre);
            row = 1;
            // effectBase is fetched again from Solver.Base before the y table.
            effectBase = Solver.Base;
            foreach (var a in Bs)
            {
                var foundation = ModelAdapter.GetFounda(a.Member);
                values2[row, 0] = GetName(a);
                if (a.State == RatingState.OK)
                {
                    var indexStep = a.Step;
                    Solver.SolveBase(a);
                    values2[row, 1] = a.Comb.Name;
                    // The y table reads MyList and AsyList at the controlling step index.
                    values2[row, 2] = Format(effectBase.MyList[indexStep]);
                    values2[row, 3] = GetStep(foundation, indexStep);
                    values2[row, 4] = Format(effectBase.AsyList[indexStep]);
                }
                else
                {
                    values2[row, 1] = invalid;
                    values2[row, 2] = invalid;
                    values2[row, 3] = invalid;
                    values2[row, 4] = invalid;
                }
                row++;
            }
            _doc.Table(values2);
        }

        /// <summary>
        /// Maps a step index to a 1-based label. Indices below CountStep map directly, and higher
        /// ones fold back, covering 0 to 2·CountStep−1. For a three-step footing, index 1 gives 2阶,
        /// index 3 gives 3阶, index 4 gives 2阶 and index 5 gives 1阶.
        /// </summary>
        private static string GetStep(Foundation foundation, int indexStep)
        {
            int count = foundation.CountStep;
            int step = indexStep < count ? indexStep : 2*count - (1 + indexStep);
            return string.Format("{0}阶", step+1);
        }

        //配筋。
        private void Reinforement()
        {
            _doc.TitleSub("基础配筋");
            // Reads the stored bar layouts directly from each foundation rather than from a
            // solver.
            var foundations = _data.FoundationList;
            object[,] values = new object[foundations.Count()+ 1, 10];
            values[0, 0] = "基础";
            values[0, 1] = string.Format("{0}\n({1})","x方向直径",Unit.Millimetre);
            values[0, 2] = string.Format("{0}\n({1})","x方向间距",Unit.Millimetre);
            values[0, 3] = string.Format("{0}\n({1})", "x方向实配面积",Unit.SquareMillimetre);
            values[0, 4] = string.Format("{0}\n({1})", "x方向计算面积",Unit.SquareMillimetre);
            values[0, 5] = string.Format("{0}\n({1})", "y方向直径",Unit.Millimetre);
            values[0, 6] = string.Format("{0}\n({1})", "y方向间距",Unit.Millimetre);
            values[0, 7] = string.Format("{0}\n({1})", "y方向实配面积",Unit.SquareMillimetre);
            values[0, 8] = string.Format("{0}\n({1})", "y方向计算面积",Unit.SquareMillimetre);
            values[0, 9] = "满足要求";
            int row = 1;
            foreach (var foundation in foundations)
            {
                var barX = foundation.BarX;
                var barY = foundation.BarY;
                values[row, 0] = foundation.Name;
                // Only BarX.IsValid decides whether the row is filled. The y bars are written
                // under the same condition without a check of their own.
                if (barX.IsValid)
                {
                    values[row, 1] = barX.Diam;
                    values[row, 2] = barX.Spacing;
                    // Areas are rounded to whole numbers with F0, so 1130.97 becomes 1131.
                    values[row, 3] = barX.AreaActual.ToString("F0");
                    values[row, 4] = barX.AreaRequire.ToString("F0");
                    values[row, 5] = barY.Diam;
                    values[row, 6] = barY.Spacing;
                    values[row, 7] = barY.AreaActual.ToString("F0");
                    values[row, 8] = barY.AreaRequire.ToString("F0");
                    // Passes only when both directions report IsOK.
                    values[row, 9] = barX.IsOK && barY.IsOK ? "√" : "×";
                }
                else
                {
                    values[row, 1] = invalid;
                    values[row, 2] = invalid;
                    values[row, 3] = invalid;
                    values[row, 4] = invalid;
                    values[row, 5] = invalid;
                    values[row, 6] = invalid;
                    values[row, 7] = invalid;
                    values[row, 8] = invalid;
                    values[row, 9] = invalid;
                }
                row++;
            }
            _doc.Table(values);
        }

        #region Convert
        //三元组的转换
        private static string Format(GUIT.ThreeTuple<double> value)
        {
            // Prints '0' for an all-zero vector. Otherwise it prints each component with the
            // double overload inside parentheses, separated by comma and space: (0, 12.345, -3)
            // gives '(0, 12.35, -3)'.
            return value.IsZero()
                ? "0"
                : string.Format("({0})", string.Join(", ", Format(value.X), Format(value.Y), Format(value.Z)));
        }

        private static string Format(double value)
        {
            // G4 keeps four significant digits and switches to exponent form once the magnitude
            // needs more than four integer digits. 123.456 gives '123.5', 0.0012346 gives
            // '0.001235' and 12345.6 gives '1.235E+04'.
            return value.ToString("G4");
        }
        #endregion
    }
}
