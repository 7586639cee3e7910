/*
 * Converts a UI-side composite model into an FEM model, writing the result into the supplied
 * ModelData.Model. The public Adapt builds three lookup tables: sections keyed by their entry,
 * joints by name and bars by name. It then passes them to the private Adapt, which assembles one
 * frame and one rack, copies load cases and combinations, and turns each joint and bar load into a
 * load plus a load item bound to that rack. Joint coordinates are multiplied by _unitScale as they
 * are read. The target's frames, racks, sections and loads are replaced, not merged.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Collections.Generic;
using System.Linq;

namespace SAAdapter
{
    public static class Adapter
    {
        /// <summary>
        /// Factor applied to every joint coordinate; a coordinate of 2500 becomes 2.5.
        /// </summary>
        private static double _unitScale = 1E-3;

        #region 基础数据

        /// <summary>
        /// The entry is explicitly cast to UIData.Join, so an entry of any other runtime type
        /// throws InvalidCastException.
        /// </summary>
        private static FEMModelUI.Joint ToJoint(this UIData.JointEntry joint)
        {
            return new FEMModelUI.Joint(joint.Name,
                new GUIT.ThreeTuple<double>(((UIData.Join)joint).X.Value * _unitScale, ((UIData.Join)joint).Y.Value * _unitScale, ((UIData.Join)joint).Z.Value * _unitScale));
        }

        private static FEMModelUI.Section ToSection(this UIData.SectionEntry<string> section, IEnumerable<UIData.Parameter> paras)
        {
            // The returned section keeps the entry's name; its other data comes from the library
            // section built from the entry and the model parameters and copied in by
            // LibToSectionAdapter.Adapt.
            var originalSect = new FEMModelUI.Section(section.Name);
            var sect = LibSectionConverter.ToLibSection(section, paras);
            LibToSectionAdapter.Adapt(sect, originalSect);
            return originalSect;
        }
        #endregion

        #region 支座

        /// <summary>
        /// Uses the same scaling as ToJoint, so the vectors built from these points share the
        /// joints' units.
        /// </summary>
        private static Point3D ToPoint(this UIData.Join joint)
        {
            return new Point3D(joint.X.Value * _unitScale, joint.Y.Value * _unitScale, joint.Z.Value * _unitScale);
        }

        #region 支座
        private static FEMModelUI.SupportCondition ToSC(this double value)
        {
            // A component whose magnitude is below 1e-3 counts as free and anything else as fixed;
            // for example 0.0005 gives Free, while 1 or -1 gives Fixed.
            if (Math.Abs(value) < 1e-3)
            {
                return FEMModelUI.SupportCondition.Free;
            }
            else
            {
                return FEMModelUI.SupportCondition.Fixed;
            }
        }

        /// <summary>
        /// Each of the six restraint components is classified independently by the double overload
        /// of ToSC.
        /// </summary>
        private static GUIT.SixTuple<FEMModelUI.SupportCondition> ToSC(this UIData.Support support)
        {
            return new GUIT.SixTuple<FEMModelUI.SupportCondition>()
            {
                Axial = { X = support.UX.ToSC(), Y = support.UY.ToSC(), Z = support.UZ.ToSC() },
                Rotary = { X = support.RX.ToSC(), Y = support.RY.ToSC(), Z = support.RZ.ToSC() }
            };
        }

        private static FEMModelUI.Support ToSupport(this UIData.Support support, Dictionary<string, FEMModelUI.Joint> jointDict)
        {
            return new FEMModelUI.Support()
            {
                Joint = jointDict[support.JointNumber.Name],
                Condition = support.ToSC(),
            };
        }     

        #endregion
        #endregion

        #region 杆件

        private static Vector3D GetVx(this UIData.Bar bar)
        {
            var prim = bar.Primitive;
            // Local x direction: the vector from the bar's start point to its end point.
            return prim.End.ToPoint() - prim.Start.ToPoint();
        }

        private static Vector3D GetVxz(this UIData.Bar bar)
        {
            var prim = bar.Primitive;
            // Vector from the start point to the bar's direction point; together with the local x
            // it fixes the local xz plane.
            return prim.Direction.ToPoint() - prim.Start.ToPoint();
        }

        //杆件的局部坐标系的Z算法参照Midas §39.1
        private static Vector3D GetZ(this UIData.Bar bar)
        {
            var vx = bar.GetVx();
            // vx × (vxz × vx) lies in the plane of vx and vxz, perpendicular to vx, on the
            // direction point's side. For vx=(1,0,0) and vxz=(0,0,1): vxz×vx=(0,1,0), then
            // vx×(0,1,0)=(0,0,1). A direction point on the bar's line gives a zero vector, and
            // normalizing it yields NaN components.
            var z = Vector3D.CrossProduct(vx, Vector3D.CrossProduct(bar.GetVxz(), vx));
            z.Normalize();
            return z;
        }
        
        private static FEMModelUI.Bar ToBar(this UIData.Bar bar,
            Dictionary<string, FEMModelUI.Joint> jointDict, Dictionary<UIData.SectionEntry<string>, FEMModelUI.Section> sectDict)
        {
            var prim = bar.Primitive;
            var localZ = GUITAdapter.Converter.ToThreeDouble(bar.GetZ());
            // The section is looked up by the SectionEntry object itself, so a bar's Section must
            // be a key present in SectionExpressions; joints are looked up by the start and end
            // names.
            return new FEMModelUI.Bar(bar.Name, FEMModelUI.BarType.TrussOrFrame,
                jointDict[prim.Start.Name],
                jointDict[prim.End.Name],
                localZ,
                sectDict[prim.Section]);
        }
        #endregion

        #region 浆砌块石地震型体系
        /// <summary>
        /// 生成浆砌块石地震型体系的框架，返回FEM建模数据对象
        /// </summary>
        /// <param name="model"></param>
        /// <param name="jointDict"></param>
        /// <returns></returns>
        private static ModelData.Frame ToFrame(this UIData.ComplexPrimitive model,
            Dictionary<string, FEMModelUI.Joint> jointDict, FEMModelUI.Bar[] bars)
        {
            // The frame holds every converted joint, whether or not a bar uses it, and one support
            // per support expression.
            return new ModelData.Frame("frame")
            {
                IsGerneral = true,
                GJoints = jointDict.Values.ToArray(),
                GSupports = new GUIT.BusinessCollection<FEMModelUI.Support>(
                    from item in model.SupportExpressions select item.ToSupport(jointDict)),
                GBars = bars,
            };
        }

        private static ModelData.Rack ToRack(this ModelData.Frame frame)
        {
            // Every load item created in Adapt refers to this single rack.
            return new ModelData.Rack("rack") { Frame = frame };
        }
        #endregion

        #region 荷载

        private static GUIT.SixTuple<double> ToForce(this UIData.JointLoad load)
        {
            return new GUIT.SixTuple<double>()
            {
                Axial = { X = load.Fx, Y = load.Fy, Z = load.Fz },
                Rotary = { X = load.Mx, Y = load.My, Z = load.Mz }
            };
        }

        private static GUIT.SixTuple<double> ToForce(this UIData.BarLoad barLoad)
        {
            // The bar load's Primitive must be an AddBarLoad; any other type makes the cast throw.
            var load = (UIData.AddBarLoad)barLoad.Primitive;
            return new GUIT.SixTuple<double>()
            {
                Axial = { X = load.Fx, Y = load.Fy, Z = load.Fz },
                Rotary = { X = load.Mx, Y = load.My, Z = load.Mz }
            };
        }
        

        private static ModelData.JointLoad ToJointLoad(this UIData.JointLoad load)
        {
            // Each joint load gets a fresh coordinate-system object and exactly one six-component
            // force.
            var femLoad = new ModelData.JointLoad("JL") { CS = new FEMModelUI.CS() };
            femLoad.Forces.Add(load.ToForce());
            return femLoad;
        }

        private static ModelData.BarLoad ToBarLoad(this UIData.BarLoad barLoad)
        {
            var femLoad = new ModelData.BarLoad("BL") { CS = new FEMModelUI.CS() };
            var force = barLoad.ToForce();
            var load = (UIData.AddBarLoad)barLoad.Primitive;
            // A concentrated load becomes one force at an actual position; every other load type
            // becomes a one-way distribution given by two equal forces.
            if (load.LoadType == UIData.LoadType.Concentrated)
            {
                femLoad.DistrMode = FEMModelUI.LoadDistrMode.Uniform;
                femLoad.PositionType = FEMModelUI.LoadPositionType.Actual;
                // The position is scaled by 1e-3 like the joint coordinates, so a LoadPosition of
                // 1500 becomes 1.5.
                femLoad.Forces.Add(new FEMModelUI.ForceConcLine() { Position = load.LoadPosition * 1e-3, Force = force });
            }
            else
            {
                femLoad.DistrMode = FEMModelUI.LoadDistrMode.Oneway;
                // With scaled positions, 0 and 1 are the bar's start and end, and the same force
                // is placed at both.
                femLoad.PositionType = FEMModelUI.LoadPositionType.Scale;
                femLoad.Forces.Add(new FEMModelUI.ForceConcLine() { Position = 0, Force = force });
                femLoad.Forces.Add(new FEMModelUI.ForceConcLine() { Position = 1, Force = force });
            }
            return femLoad;
        }

        private static Tuple<ModelData.JointLoad, ModelData.LoadItem<FEMModelUI.Joint, ModelData.JointLoad>> 
            ToLoad(this UIData.JointLoad load, ModelData.Rack rack,
            IList<GBModelLoad.LoadCase> loadCases, Dictionary<string, FEMModelUI.Joint> jointDict)
        {
            var femLoad = load.ToJointLoad();
            var femLoadItem = new ModelData.LoadItem<FEMModelUI.Joint, ModelData.JointLoad>()
            {
                Rack = rack,
                Member = jointDict[load.JointNumber.Name],
                LoadCase = loadCases[(int)load.LoadConditions],
                Load = femLoad,
            };
            return Tuple.Create(femLoad, femLoadItem);
        }

        private static Tuple<ModelData.BarLoad, ModelData.LoadItem<FEMModelUI.Bar, ModelData.BarLoad>>
            ToLoad(this UIData.BarLoad barLoad, ModelData.Rack rack,
            IList<GBModelLoad.LoadCase> loadCases, Dictionary<string, FEMModelUI.Bar> barDict)
        {
            var femLoad = barLoad.ToBarLoad();
            var load = (UIData.AddBarLoad)barLoad.Primitive;
            var femLoadItem = new ModelData.LoadItem<FEMModelUI.Bar, ModelData.BarLoad>()
            {
                Rack = rack,
                Member = barDict[load.BarNumber.Name],
                LoadCase = loadCases[(int)load.LoadConditions],
                Load = femLoad,
            };
            return Tuple.Create(femLoad, femLoadItem);
        }

        #endregion
        private static void Adapt(this UIData.ComplexPrimitive model, ModelData.Model femModel,
            Dictionary<UIData.SectionEntry<string>, FEMModelUI.Section> sectDict,
            Dictionary<string, FEMModelUI.Joint> jointDict,
            Dictionary<string, FEMModelUI.Bar> barDict)
        {

            // Earthquake and wind actions are switched off for every model produced here.
            femModel.Earthquake.HasEarthquake = false;
            femModel.Wind.HasWind = false;
            var frame = model.ToFrame(jointDict, barDict.Values.ToArray());      
            var rack = frame.ToRack();
            femModel.Sections = new GUIT.BusinessCollection<FEMModelUI.Section>(sectDict.Values);
            // Clearing before adding leaves exactly one frame and one rack in the model.
            femModel.Frames.Clear();
            femModel.Frames.Add(frame);
            femModel.Racks.Clear();
            femModel.Racks.Add(rack);
            // This must happen before the loads are converted below, because ToLoad indexes
            // femModel.LoadCases.
            femModel.LoadCases = model.LoadCases;
            femModel.CaseCombs = model.CaseCombs2;
            // ToArray runs ToLoad once per load, so JointLoads and JointLoadItems share the same
            // load objects; without it, each collection would rerun the query and receive
            // different objects.
            var jointLoadPairList = (from item in model.JoinLoadExpressions2
                                        select item.ToLoad(rack, femModel.LoadCases, jointDict))
                                       .ToArray();

            femModel.JointLoads = new GUIT.BusinessCollection<ModelData.JointLoad>(
                from item in jointLoadPairList select item.Item1);
            femModel.JointLoadItems = new GUIT.BusinessCollection<ModelData.LoadItem<FEMModelUI.Joint, ModelData.JointLoad>>(
                from item in jointLoadPairList select item.Item2);

            // Materialized for the same reason as the joint pairs, so each BarLoadItem points at
            // the BarLoad stored in BarLoads.
            var barLoadPairList = (from item in model.BarLoads2
                                       select item.ToLoad(rack, femModel.LoadCases, barDict))
                                       .ToArray();

            femModel.BarLoads = new GUIT.BusinessCollection<ModelData.BarLoad>(
                from item in barLoadPairList select item.Item1);
            femModel.BarLoadItems = new GUIT.BusinessCollection<ModelData.LoadItem<FEMModelUI.Bar, ModelData.BarLoad>>(
                from item in barLoadPairList select item.Item2);

        }

        public static void Adapt(this UIData.ComplexPrimitive model, ModelData.Model femModel)
        {

            // Sections and joints must exist before bars, because ToBar resolves both through
            // these dictionaries. ToDictionary throws on duplicate joint or bar names.
            var sectDict = model.SectionExpressions.ToDictionary(item => item, item => item.ToSection(model.Parameters));
            var jointDict = model.Joins2.ToDictionary(item => item.Name, item => item.ToJoint());
            var barDict = model.Bars2.ToDictionary(item => item.Name, item => item.ToBar(jointDict, sectDict));
           
            model.Adapt(femModel, sectDict, jointDict, barDict);
        }
    }
}
