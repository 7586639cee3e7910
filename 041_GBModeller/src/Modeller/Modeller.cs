/*
 * Turns a UI frame and its loads into a finite-element model, solves it and reads results back.
 * The frame is built first: material, sections, nodes, supports and beams. This returns a node
 * dictionary keyed by Id, which the load step needs, so the structure must be built before the
 * loads. One public Solve does this for a rack placed by the rack's coordinate-system matrix.
 * SolveK instead puts one unit X load on each top-story joint. It solves, then turns the resulting
 * top displacements into a single stiffness value.
 */
using CommonT;
using FEMModel;
using FEMModelAdapter;
using FEMModelUI;
using FEMSolver;
using GBModelLoad;
using GUIT;
using GUITAdapter;
using MathNet.Numerics.LinearAlgebra.Double;
using MatrixT;
using ModelData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Media.Media3D;
using Converter = FEMModelAdapter.Converter;
using LoadCase = FEMModel.LoadCase;
using Material = FEMModel.Material;
using Model = FEMModel.Model;
using BarLoad = ModelData.BarLoad;

namespace Modeller
{
    public static class Modeller
    {
        #region FEMModel
        /// <summary>
        /// Density is 7.85 only when self-weight is requested and zero otherwise; the other
        /// constants are fixed.
        /// </summary>
        public static void SetSteel(this Material material, bool isFEMSelfWeight)
        {
            material.E = 2.060e8;
            material.Density = isFEMSelfWeight ? 7.85 : 0;
            material.Nu = 0.28;
            material.Alpha = 1.2e-5;
        }
        #endregion
        #region FEMModelUI.Rack
        private static Dictionary<Guid, Node> AdaptStruction(this IFrame frameUI, Model model, IEnumerable<Section> sectionsUI, Matrix3D matrix)
        {
            #region Materials
            Material material = new FEMModel.Material();
            material.Name = "Steel";
            // Passing false gives the material zero density in every model built here.
            material.SetSteel(false);
            model.Materials = new Material[] { material };
            #endregion
            #region Joints
            model.Sections = sectionsUI.Select(sectUI => Converter.ToSection(sectUI)).ToArray();
            model.Sections.SetMaterial(material);
            model.Vertexes = frameUI.Joints.Select(jointUI => Converter.ToNode(jointUI)).ToArray();
            // Every vertex goes through the same matrix, so the whole frame is moved into the
            // caller's coordinate system before anything refers to it.
            model.Vertexes.ForAll(vertex => matrix.Transform(vertex));
            // ToDictionary throws on duplicate joint Ids; supports, beams and all loads look nodes
            // up here.
            Dictionary<Guid, Node> jointDict = model.Vertexes.ToDictionary(joint => joint.Id);
            #endregion
            #region Supports
            // A support whose joint is not among the frame's joints throws KeyNotFoundException.
            model.Supports = frameUI.Supports.Select(supportUI => Converter.ToSupport(supportUI, jointDict[supportUI.Joint.Id])).ToArray();
            #endregion
            #region Bars
            // sectionDict
            Dictionary<Guid, SectionLine> sectionDict = model.Sections.ToDictionary(sect => sect.Id);
            // Beams need both dictionaries, so nodes and sections must already be converted.
            model.Beams = frameUI.Bars.Select(barUI => Converter.ToBeam(barUI, jointDict, sectionDict)).ToArray();
            model.Beams.ForAll(beam => matrix.TransformNormal(beam));
            #endregion
            return jointDict;
        }
        private static void AdaptLoad(this ModelData.Model modelUI, FEMModel.Model model, Rack rackUI, Dictionary<Guid, Node> jointDict)
        {
            #region Case
            model.Cases = modelUI.LoadCases.Select(caseUI => Converter.ToLoadCase(caseUI)).ToArray();
            // Each case gets empty linked lists, because the load loops below cast these
            // properties to ICollection and add to them.
            model.Cases.ForAll(loadCase =>
            {
                loadCase.VertexLoads = new LinkedList<NodeLoad>();
                loadCase.BeamLoadsConc = new LinkedList<BeamLoadConc>();
                loadCase.BeamLoadsDistr = new LinkedList<BeamLoadDistr>();
            });

            Dictionary<System.Guid, FEMModel.LoadCase> loadCaseDict = model.Cases.ToDictionary(loadCase => loadCase.Id);
            #endregion
            #region Joints
            // Only items whose Rack equals this rack are used; an invalid item or an invalid load
            // is skipped without error.
            modelUI.JointLoadItems.Where(loadItemUI => loadItemUI.Rack == rackUI).ForAll(loadItemUI =>
            {
                if (!loadItemUI.IsValid())
                {
                    return;
                }
                JointLoad load = loadItemUI.Load;
                if (!load.IsValid())
                {
                    return;
                }
                // A default Matrix3D is the identity, so a direction that matches no case leaves
                // the forces as converted.
                Matrix3D matrixLoad = new Matrix3D();
                switch (load.Direction)
                {
                    case JointLoadDirection.GCS:
                        // GCS loads use the rack's matrix, the same one used to place the frame;
                        // LCS loads use the load's own coordinate system.
                        matrixLoad = GUITAdapter.Converter.ToMatrix(loadItemUI.Rack.CS.Matrix);
                        break;
                    case JointLoadDirection.LCS:
                        matrixLoad = GUITAdapter.Converter.ToMatrix(load.CS.Matrix);
                        break;
                }
                // The item's load case must be one converted from modelUI.LoadCases, or the lookup
                // throws.
                ICollection<NodeLoad> loadsConc = (ICollection<NodeLoad>)loadCaseDict[loadItemUI.LoadCase.Id].VertexLoads;
                Converter.ToForces(load, jointDict[loadItemUI.Member.Id]).ForAll(force =>
                {
                    matrixLoad.TransformLoad(force);
                    loadsConc.Add(force);
                });
            });
            #endregion
            #region Bars
            Dictionary<System.Guid, Beam> beamDict = model.Beams.ToDictionary(beam => beam.Id);
            modelUI.BarLoadItems.Where(loadItemUI => loadItemUI.Rack == rackUI).ForAll(loadItemUI =>
            {
                if (!loadItemUI.IsValid())
                {
                    return;
                }
                BarLoad load = loadItemUI.Load;
                if (!load.IsValid())
                {
                    return;
                }
                Beam bar = beamDict[loadItemUI.Member.Id];
                Matrix3D matrixLoad = new Matrix3D();
                switch (load.Direction)
                {
                    case BarLoadDirection.GCS:
                        matrixLoad = GUITAdapter.Converter.ToMatrix(loadItemUI.Rack.CS.Matrix);
                        break;
                    case BarLoadDirection.LCS:
                        matrixLoad = GUITAdapter.Converter.ToMatrix(load.CS.Matrix);
                        break;
                    case BarLoadDirection.UCS:
                        // UCS loads are transformed by the bar's own orientation matrix.
                        matrixLoad = bar.GetOToWCS();
                        break;
                }
                LoadCase loadCase = loadCaseDict[loadItemUI.LoadCase.Id];
                // Only PointLoad gives concentrated beam loads; every other distribution mode is
                // treated as distributed.
                if (load.DistrMode == LoadDistrMode.PointLoad)
                {
                    ICollection<BeamLoadConc> loadsConc = (ICollection<BeamLoadConc>)loadCase.BeamLoadsConc;
                    Converter.ToForcesConc(load, bar).ForAll(force =>
                    {
                        matrixLoad.TransformLoad(force);
                        loadsConc.Add(force);
                    });
                }
                else
                {
                    ICollection<BeamLoadDistr> loadDistr = (ICollection<BeamLoadDistr>)loadCase.BeamLoadsDistr;
                    Converter.ToForcesDistr(load, bar).ForAll(force =>
                    {
                        matrixLoad.TransformLoad(force);
                        loadDistr.Add(force);
                    });
                }
            });
            #endregion
            #region Combination
            // Combinations are resolved against the converted cases, so this must run after
            // model.Cases is filled.
            model.CaseCombs = modelUI.CaseCombs.Select(caseCombUI => Converter.ToCaseComb(caseCombUI, model.Cases)).ToArray();
            #endregion
        }
        private static void AdaptLoadStiffnessModel(this Frame frameUI, FEMModel.Model model, Dictionary<Guid, Node> jointDict)
        {
            SixDouble load = new SixDouble();
            load.Axial.X = 1;

            int index = 0;
            // Any existing cases are replaced: each top-story joint gets its own case, numbered 1,
            // 2, 3 in enumeration order, holding a single unit X load. Last() throws if the frame
            // has no stories.
            model.Cases = frameUI.JointStories.Last().Select(joint => new { joint, caseNum = ++index }).Select(g => new FEMModel.LoadCase()
            {
                Name = g.caseNum.ToString(),
                VertexLoads = new NodeLoad[] { new NodeLoad() { Name = g.caseNum.ToString(), Node = jointDict[g.joint.Id], Load = load } }
            }).ToArray();
        }
        #endregion
        #region Solve
        private static bool Solve(this Model model)
        {
            // Meshing and element-load generation must come before the solver call; the results
            // are combined only when the solver reports success.
            model.Mesh(10);
            model.GenerateElementLoad();
            // The solver input file is written to a "Solve" folder beside the executing assembly.
            string directory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Solve");
            if (Solver.Solve(model, Path.Combine(directory, "Input.s2k")))
            {
                model.CombineCase();
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// The caller's model is filled in place, and its results are valid only when this returns
        /// true.
        /// </summary>
        public static bool Solve(this ModelData.Model modelUI, Model model, Rack rackUI)
        {
            Dictionary<Guid, Node> jointDict = rackUI.Frame.AdaptStruction(model, modelUI.Sections, GUITAdapter.Converter.ToMatrix(rackUI.CS.Matrix));
            modelUI.AdaptLoad(model, rackUI, jointDict);
            return model.Solve();
        }

        private static IEnumerable<double> GetDisplacements(this Node node)
        {
            // Gives one X displacement per solved case, in case order, so the value at position j
            // belongs to the unit load on top joint j.
            return node.Displacement.Cases.Select(loadCase => loadCase.Effect.Axial.X).ToArray();
        }
        /// <summary>
        /// The rows form a square flexibility matrix: entry (i, j) is the X displacement of joint i
        /// under the unit load at joint j. Solving F·x = 1 gives the forces that move every top
        /// joint by one unit, and their sum is the lateral stiffness. Example: one joint moving
        /// 0.02 gives x = 50, so K = 50.
        /// </summary>
        private static double SolveK(this IEnumerable<IEnumerable<double>> deformUnit)
        {
            int size = deformUnit.Count();
            // OfRows needs every row to have exactly size values, which holds when the case count
            // equals the number of top joints.
            DenseMatrix matrix = DenseMatrix.OfRows(size, size, deformUnit);
            DenseVector vector = DenseVector.Create(size, item => 1);
            MathNet.Numerics.LinearAlgebra.Vector<double> result = matrix.LU().Solve(vector);
            return result.Sum();
        }

        public static double SolveK(this ModelData.Model modelUI, Frame frameUI)
        {
            Model model = new Model();
            // An identity matrix keeps the frame in its own coordinates.
            Dictionary<Guid, Node> jointDict = frameUI.AdaptStruction(model, modelUI.Sections, new Matrix3D());
            frameUI.AdaptLoadStiffnessModel(model, jointDict);
            if (!model.Solve())
            {
                throw new InvalidOperationException("Stiffness model could not be solved.");
            }
            // Rows are built from the same top-story enumeration as the load cases, so row order
            // matches case order.
            IEnumerable<double>[] topDeformUnit = frameUI.JointStories.Last().Select(joint => jointDict[joint.Id].GetDisplacements()).ToArray();
            return topDeformUnit.SolveK();
        }
        #endregion
    }
}
