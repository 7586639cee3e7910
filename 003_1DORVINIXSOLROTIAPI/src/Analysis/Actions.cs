/*
 * Turns the rack, pipe, wind and earthquake data held in a UIData.Data into bar loads for the
 * structural model. Each Assign helper builds a BarLoad, adds it to _data.LoadList, and then links
 * it to a bar and a load case through _data.LoadItemList. The public Assign builds one shared wind
 * load per section first, then walks every rack. For each rack it applies pipe weights and
 * friction, pipe wind, total horizontal pipe thrust, rack wind and transverse seismic loads. The
 * file also holds small calculators for wind pressure, beam stiffness, stiffness factors and load
 * appending that the same analysis uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using FEMModelUI;
using GUITAdapter;
using MatrixT;
using CommonT;
using Analysis.PipeLoad;
using Analysis.StructureLoad;

namespace Analysis
{
    /// <summary>
    /// Keeps no state of its own apart from the per-section wind cache, so every call adds more
    /// entries to the shared data lists.
    /// </summary>
    public class Actions
    {
        #region 构造

        /// <summary>
        /// Keeps a reference to data, so all loads it creates are added straight into the caller's
        /// lists.
        /// </summary>
        public Actions(UIData.Data data)
        {
            _data = data;

            _sectionWind = new Dictionary<Section, BarLoad>();
        }

        #endregion

        #region 字段
        
        UIData.Data _data;

        /// <summary>
        /// Maps each section to the one distributed wind load built for it, so bars with the same
        /// section share a single BarLoad instance.
        /// </summary>
        Dictionary<Section, BarLoad> _sectionWind;

        #endregion

        #region 方法

        /// <summary>
        /// The enum value is used as an index into LoadCaseList, so the list order must match the
        /// LoadCase enum.
        /// </summary>
        GBModelLoad.LoadCase GetLoadCase(LoadCase loadCase)
        {
            return _data.LoadCaseList[(int)loadCase];
        }

        #region 管道荷载

        /// <summary>
        /// Value is scaled by 0.001 and negated, so the load points down along Z. For example, ld 2
        /// and gr 1500 give -3.0. Results that round to zero at three decimals are skipped, so no
        /// empty loads are added.
        /// </summary>
        void AssignPipeGr(Bar bar, UIData.Pipe pipe, double ld, double gr, LoadCase loadCase, string message)
        {
            double value = Round(-ld * gr * 0.001);

            if (value == 0)
                return;

            BarLoad loadItem = new BarLoad(pipe.Name + message);

            loadItem.DistrMode = LoadDistrMode.Conc;
            loadItem.PositionType = LoadPositionType.Relative;

            ForceConcLine force = loadItem.ForceConc;
            force.Position = pipe.Position;
            force.Force.Axial.Z = value;

            _data.LoadList.Add(loadItem);
            _data.LoadItemList.Add(new BarLoadItem(bar, GetLoadCase(loadCase), loadItem));
        }

        /// <summary>
        /// Medium weight is passed as GrMedium * 1000 because the callee multiplies by 0.001 again.
        /// Self weight, insulation and test-water loads are added only when the pipe has a
        /// standard.
        /// </summary>
        void AssignPipeGr(Bar bar, UIData.Pipe pipe, double ld, string message)
        {
            AssignPipeGr(bar, pipe, ld, pipe.GrMedium * 1000, LoadCase.Medium, "介质重" + message);

            var standard = pipe.Standard;
            if (standard != null)
            {
                AssignPipeGr(bar, pipe, ld, Tool.GetGrSelf(standard), LoadCase.Self, "管道自重" + message);
                AssignPipeGr(bar, pipe, ld, Tool.GetGrInsulating(pipe), LoadCase.Self, "保温重" + message);
                AssignPipeGr(bar, pipe, ld, Tool.GetGrWater(standard), LoadCase.MediuExpt, "试压水重" + message);
            }
        }

        /// <summary>
        /// The friction force comes from DeadLoadForce. It is placed along the bar's X axis at the
        /// pipe's relative position and filed under the PipeHor case.
        /// </summary>
        void AssignPipeHor(Bar bar, UIData.Pipe pipe, UIData.Rack rack)
        {
            double value = Round(new DeadLoadForce(pipe, rack, _data).Value * 0.001);

            if (value == 0)
                return;

            BarLoad loadItem = new BarLoad(pipe.Name + "摩擦力" + string.Format("({0})", rack.Name));

            loadItem.DistrMode = LoadDistrMode.Conc;
            loadItem.PositionType = LoadPositionType.Relative;

            ForceConcLine force = loadItem.ForceConc;
            force.Position = pipe.Position;
            force.Force.Axial.X = value;

            _data.LoadList.Add(loadItem);
            _data.LoadItemList.Add(new BarLoadItem(bar, GetLoadCase(LoadCase.PipeHor), loadItem));
        }

        /// <summary>
        /// Places the whole thrust at absolute position 0.5 along X. The caller passes force *
        /// 1000, so the net value is unchanged before rounding.
        /// </summary>
        void AssignPipeAllHor(Bar bar, double force, string message)
        {
            force = Round(force * 0.001);
            if (force == 0)
                return;

            BarLoad loadItem = new BarLoad(message + "管道总水平推力");

            loadItem.DistrMode = LoadDistrMode.Conc;
            loadItem.PositionType = LoadPositionType.Absolute;

            ForceConcLine temp = loadItem.ForceConc;
            temp.Position = 0.5;
            temp.Force.Axial.X = force;

            _data.LoadList.Add(loadItem);
            _data.LoadItemList.Add(new BarLoadItem(bar, GetLoadCase(LoadCase.PipeHor), loadItem));
        }

        /// <summary>
        /// Only Y is set and no Position is assigned, so the load sits wherever ForceConcLine
        /// starts by default.
        /// </summary>
        void AssignPipeWind(Bar bar, UIData.LayerInfo layer, UIData.Rack rack)
        {
            double value = Round(new WindLoad(rack, layer, WindLoad.SolveMode.Max, _data).Value * 0.001);

            if (value == 0)
                return;

            BarLoad loadItem = new BarLoad(layer.Name + "风荷载" + string.Format("({0})", rack.Name));

            loadItem.DistrMode = LoadDistrMode.Conc;
            loadItem.PositionType = LoadPositionType.Relative;

            ForceConcLine force = loadItem.ForceConc;
            force.Force.Axial.Y = value;

            _data.LoadList.Add(loadItem);
            _data.LoadItemList.Add(new BarLoadItem(bar, GetLoadCase(LoadCase.Wind), loadItem));
        }

        #endregion

        #region 地震荷载

        /// <summary>
        /// Unlike the other helpers, this one has no zero check, so a zero load is still added.
        /// A-side loads keep the default position, and B-side loads are placed at absolute position
        /// 1.
        /// </summary>
        void AssignSeismicTrans(Bar bar, bool isAAxial, double FEk, string massege)
        {
            BarLoad loadItem = new BarLoad(massege + (isAAxial ? "A" : "B"));
            loadItem.DistrMode = LoadDistrMode.Conc;
            loadItem.PositionType = LoadPositionType.Absolute;

            ForceConcLine temp = loadItem.ForceConc;
            
            temp.Force.Axial.Y = Round(FEk * 0.001);
            if (!isAAxial)
                temp.Position = 1;

            _data.LoadList.Add(loadItem);
            _data.LoadItemList.Add(new BarLoadItem(bar, GetLoadCase(LoadCase.SeismicY), loadItem));
        }

        /// <summary>
        /// Reads LayerInfoList[0] and [1] unconditionally, so at least two layers must exist. Each
        /// bar gets two loads, one A and one B, each carrying the share. For example, on a
        /// two-column rack a transverse force of 10000 gives fek1 = 5000, which becomes 5.0 on each
        /// end.
        /// </summary>
        void AssignSeismicTrans(UIData.Rack rack)
        {
            Action<IEnumerable<Bar>, double, int, bool> assignSeismic = (bars, fek, layer, isA) =>
            {
                foreach (var bar in bars)
                    AssignSeismicTrans(bar, isA, fek, rack.Name + _data.LayerInfoList[layer].Name + "y向地震");
            };

            var layers = _data.LayerInfoList;

            // A four-column rack spreads the force over twice as many bars, so each bar takes a
            // quarter instead of a half.
            double percent = rack.Is4Cols ? 0.25 : 0.5;
            double fek1 = percent * SeismicForce.Trans(rack, layers[0], _data).Value;
            double fek2 = percent * SeismicForce.Trans(rack, layers[1], _data).Value;

            assignSeismic(rack.BarLayer1List, fek1, 0, true);
            assignSeismic(rack.BarLayer1List, fek1, 0, false);
            assignSeismic(rack.BarLayer2List, fek2, 1, true);
            assignSeismic(rack.BarLayer2List, fek2, 1, false);
        }

        /// <summary>
        /// The second layer is loaded only when Is2Layers is set, but the first layer is always
        /// loaded.
        /// </summary>
        void AssignSeismicVert(UIData.Rack rack)
        {
            FEKVert femValue = new FEKVert(rack, _data);
            var layers = _data.LayerInfoList;

            foreach (var item in rack.BarLayer1List)
                AssignSeismicVert(item, femValue.SeismicForceLayer1, rack.Name + layers[0].Name);

            if (_data.Is2Layers)
            {
                foreach (var item in rack.BarLayer2List)
                    AssignSeismicVert(item, femValue.SeismicForceLayer2, rack.Name + layers[1].Name);
            }
        }

        void AssignSeismicLang(Bar bar, UIData.Rack rack, double force)
        {
            force = Round(force * 0.001);
            if (force == 0)
                return;

            BarLoad loadItem = new BarLoad(rack.Name + "x向地震");

            loadItem.DistrMode = LoadDistrMode.Conc;
            loadItem.PositionType = LoadPositionType.Absolute;

            ForceConcLine temp = loadItem.ForceConc;
            temp.Position = 0.5;
            temp.Force.Axial.X = force;

            _data.LoadList.Add(loadItem);
            _data.LoadItemList.Add(new BarLoadItem(bar, GetLoadCase(LoadCase.SeismicX), loadItem));
        }

        void AssignSeismicVert(Bar bar, double force, string message)
        {
            force = Round(force * 0.001);
            if (force == 0)
                return;

            BarLoad loadItem = new BarLoad(message + "z向地震");

            loadItem.DistrMode = LoadDistrMode.Conc;
            loadItem.PositionType = LoadPositionType.Absolute;

            ForceConcLine temp = loadItem.ForceConc;
            temp.Position = 0.5;
            temp.Force.Axial.Z = force;

            _data.LoadList.Add(loadItem);
            _data.LoadItemList.Add(new BarLoadItem(bar, GetLoadCase(LoadCase.SeismicZ), loadItem));
        }

        #endregion

        #region 风荷载

        /// <summary>
        /// Builds a uniform line load across the whole bar with equal start and end Y values. It
        /// adds the load to LoadList but not to LoadItemList; AssignRackWind does the linking.
        /// </summary>
        BarLoad GenerateRackWind(Section sect)
        {
            double w = Round(new WindPressure(sect, _data).Value * 0.001);

            BarLoad load = new BarLoad(sect.Name + "风荷载");

            load.DistrMode = LoadDistrMode.PointDistr;
            load.PositionType = LoadPositionType.Absolute;

            ForceDistrLine item = load.ForceDistr;
            item.End.Position = 1;
            item.Start.Force.Axial.Y = w;
            item.End.Force.Axial.Y = w;

            _data.LoadList.Add(load);

            return load;
        }

        /// <summary>
        /// Clearing first lets repeated Assign calls rebuild the cache. Dictionary.Add throws if
        /// SectionList contains the same section twice.
        /// </summary>
        void GenerateRackWind()
        {
            _sectionWind.Clear();
            foreach (var item in _data.SectionList)
            {
                _sectionWind.Add(item, GenerateRackWind(item));
            }
        }

        /// <summary>
        /// Only bars whose direction is exactly perpendicular to the global Y axis receive wind.
        /// The section must already be in _sectionWind, or the indexer throws.
        /// </summary>
        void AssignRackWind(Bar bar)
        {
            Section sect = bar.Section;

            if (sect == null)
                return;

            Vector3D v2 = bar.End.Position.ToPoint3D() - bar.Start.Position.ToPoint3D();

            if (Vector3D.DotProduct(MatrixT.UnitVector.YAxis, v2) == 0)
            {
                _data.LoadItemList.Add(new BarLoadItem(bar, GetLoadCase(LoadCase.Wind), _sectionWind[sect]));
            }
        }

        #endregion

        void Assign(UIData.Rack rack)
        {
            // A four-column rack halves the tributary length for each bar. Transverse beams take
            // half the rack spacing.
            double ldFix = Tool.GetldFix(rack);
            double ldTransBeam = rack.Spacing * 0.5;
            bool isFixedStiffness = rack.IsFixedStiffness;
            string message = string.Format("({0})", rack.Name);

            if (rack.Is4Cols)
                ldFix *= 0.5;

            var layers = _data.LayerInfoList;
            foreach (var pipe in _data.PipeList)
            {
                // Pipes on the first layer load the layer-1 bars, and all other pipes load the
                // layer-2 bars.
                foreach (var bar in pipe.Layer == layers[0] ? rack.BarLayer1List : rack.BarLayer2List)
                {
                    AssignPipeGr(bar, pipe, ldFix, message);
                    AssignPipeHor(bar, pipe, rack);
                }

                if (rack.IsLongBeamRack)
                {
                    // Matches transverse beams by exact name and by exact equality between the
                    // pipe layer's beam elevation and the bar's start Z.
                    rack.BarList.Where(bar => bar.Name == "TransBeam" && pipe.Layer.ELBeam == bar.Start.Position.Z)
                        .ForAll(bar => AssignPipeGr(bar, pipe, ldTransBeam, message));
                }
            }

            foreach (var bar in rack.BarLayer1List)
            {
                AssignPipeWind(bar, layers[0], rack);

                if (isFixedStiffness)
                {
                    AssignPipeAllHor(bar, rack.ForceHorPipeList[0] * 1000, layers[0].Name + message);
                }
            }

            foreach (var bar in rack.BarLayer2List)
            {
                AssignPipeWind(bar, layers[1], rack);

                if (isFixedStiffness)
                {
                    AssignPipeAllHor(bar, rack.ForceHorPipeList[1] * 1000, layers[1].Name + message);
                }
            }

            // Runs only when wind is on, which is also the only case in which the public Assign
            // filled _sectionWind.
            if (_data.Wind.HasWind)
            {
                foreach (var bar in rack.BarList)
                {
                    AssignRackWind(bar);
                }
            }

            var earthquake = _data.Earthquake;
            if (earthquake.HasEarthquake)
            {
                AssignSeismicTrans(rack);
            }
        }

        /// <summary>
        /// Section wind loads must exist before the rack loop, because AssignRackWind looks them
        /// up.
        /// </summary>
        public void Assign()
        {
            if (_data.Wind.HasWind)
                GenerateRackWind();

            foreach (var rack in _data.RackList)
            {
                Assign(rack);
            }
        }

        #endregion

        #region 静态方法

        /// <summary>
        /// Every load value is rounded to three decimals, and the zero checks above compare this
        /// rounded result.
        /// </summary>
        static double Round(double value)
        {
            return Math.Round(value, 3);
        }

        #endregion
    }

    /// <summary>
    /// Builds the longitudinal stiffness data and feeds its fixed and other stiffness sums into the
    /// handbook equivalent-stiffness factor.
    /// </summary>
    public class lamdaK
    {
        public kLong kLong;

        public HdbkPipeSupports.lamdaK EquivalentFactor;

        public lamdaK(UIData.Data data)
        {
            kLong = new kLong(data);

            EquivalentFactor = new HdbkPipeSupports.lamdaK(kLong.FixedStiffnessSum, kLong.OtherStiffnessSum);
        }
    }

    static class alphaVert
    {
        /// <summary>
        /// Returns 0.15 for intensity 8 and 0.10 for every other intensity.
        /// </summary>
        public static double GetAlphaVert(this GBSeismicDB.SeismicIntensity seismic)
        {
            return seismic == GBSeismicDB.SeismicIntensity.Intensity8 ? 0.15 : 0.10;
        }
    }

    /// <summary>
    /// 风荷载标准值
    /// </summary>
    public class WindPressure
    {
        #region 构造

        public WindPressure(Section sect, UIData.Data data)
        {
            var wind = data.Wind;

            // MuS is stored here but is not among the inputs passed to WindLoad.Solve.
            MuS = 1.3;
            // The height factor always uses the first layer's beam elevation, whichever section is
            // being loaded.
            HeightCoefficient = GBLoadCBS.WindHeightFactors.Solve(data.LayerInfoList[0].ELBeam, wind.TerrainRoughness);
            BasePressure = wind.PressureReference * 1e3;
            // The width is the axis-aligned bounding-box width of the section's vertices.
            Width = sect.VertexList
                .ToPointArray()
                .GetAABB()
                .Width;
            Value = FENVORIX.WindLoad.Solve(HeightCoefficient, BasePressure, Width);
        }

        #endregion

        #region 公共字段

        /// <summary>
        /// 风荷载体型系数
        /// </summary>
        public double MuS;

        /// <summary>
        /// 风压高度变化系数
        /// </summary>
        public double HeightCoefficient;

        /// <summary>
        /// 基本风压
        /// </summary>
        public double BasePressure;

        /// <summary>
        /// 支架结构承受风压面的宽度
        /// </summary>
        public double Width;

        /// <summary>
        /// 计算结果
        /// </summary>
        public double Value;

        #endregion
    }    

    public class UnityWork
    {
        public double RackRatio;

        public lamdaK lamdaK;

        public alpha1 alpha;

        public HdbkPipeSupports.UnityWork EquivalentWork;

        public UnityWork(UIData.Data data)
        {
            var allRacks = data.RackList;
            // Count is a double so the division is fractional. For example, three non-fixed racks
            // out of four give 0.75; an empty rack list gives NaN.
            double count = allRacks.Where(rack => !rack.IsFixedStiffness).Count();
            RackRatio = count / allRacks.Count;

            lamdaK = new lamdaK(data);

            alpha = alpha1.Long(data);

            EquivalentWork = new HdbkPipeSupports.UnityWork(RackRatio, lamdaK.EquivalentFactor.Value, alpha.Value);
        }
    }

    public class SupportEffectRating : FEMModel.Rating
    {
        public ModelData.Rack Rack;

        public ModelData.Foundation Foundation;

        public FEMModelUI.Support Support;

        public int Step;

        public FEMModel.CaseComb Comb;

        public FEMModel.SixDoubleEffect Effect;
    }

    public static class ModelDataExtensions
    {
        /// <summary>
        /// Pipe reactions are computed first so the seismic step can use them. When pipes are not
        /// solved, the seismic step receives null.
        /// </summary>
        public static void AppendAutoLoads(this ModelData.Model data)
        {
            IEnumerable<ModelData.LoadItem<Bar, ModelData.BarLoad>> reactions = null;
            if (data.IsSolvePipe)
            {
                reactions = data.AppendAutoLoadsPipe();
            }

            if (data.IsSolveLoad)
            {
                data.AppendAutoLoadsSelf();

                data.AppendAutoLoadsWind();

                if (data.Earthquake.HasEarthquake)
                {
                    data.AppendAutoLoadsSeismic(reactions);
                } 
            }
        }
    }

    public class BeamStiffness
    {
        #region 构造

        public BeamStiffness(double I, UIData.Data data)
        {
            ElasticModulus = 2.06e11;
            Inertia = I;
            // The height comes from the active pipe's layer, so PipeActive must be set.
            Height = data.PipeActive.Layer.ELBeam;

            Value = FENVORIX.BeamStiffness.Solve(I, Height);
        }

        public static BeamStiffness Trans(UIData.Rack rack, UIData.Data data)
        {
            // Doubles the column's Ix for two columns, and doubles it again for a four-column
            // rack. Long uses Iy in the same way.
            var temp = 2 * rack.SectionCol.Ix;
            if (rack.Is4Cols) temp *= 2;
            return new BeamStiffness(temp, data);
        }

        public static BeamStiffness Long(UIData.Rack rack, UIData.Data data)
        {
            var temp = 2 * rack.SectionCol.Iy;
            if (rack.Is4Cols) temp *= 2;
            return new BeamStiffness(temp, data);
        }

        #endregion

        #region 公共字段

        public double ElasticModulus;

        public double Inertia;

        public double Height;

        /// <summary>
        /// 计算结果
        /// </summary>
        public double Value;

        #endregion
    }
}
