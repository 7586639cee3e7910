/*
 * Creates new FEMModel objects from their FEMModelUI counterparts, mostly by constructing an empty
 * target and passing it to the matching Adapter method. Bar loads become sets of concentrated or
 * distributed beam loads whose positions may be rescaled by the beam length. Support conditions
 * are mapped axis by axis. Bars need nodes and sections already converted and stored in
 * dictionaries keyed by the UI Id, which Adapter copies across unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using CommonT;
using GUITAdapter;

namespace FEMModelAdapter
{
    public static class Converter
    {
        public static FEMModel.SectionLine ToSection(this FEMModelUI.Section sectUI)
        {
            var sect = new FEMModel.SectionLine();
            sectUI.Adapt(sect);
            return sect;
        }

        public static FEMModel.Node ToNode(this FEMModelUI.Joint jointUI)
        {
            var node = new FEMModel.Node();
            jointUI.Adapt(node);
            return node;
        }

        public static FEMModel.LoadCase ToLoadCase(this FEMModelUI.LoadCase loadeCaseUI)
        {
            var loadeCase = new FEMModel.LoadCase();
            loadeCaseUI.Adapt(loadeCase);
            return loadeCase;
        }

        /// <summary>
        /// Call only after every joint used by the bar has been converted and added to jointDict
        /// under its Id.
        /// </summary>
        public static FEMModel.Beam ToBeam(this FEMModelUI.Bar barUI, Dictionary<Guid, FEMModel.Node> jointDict, Dictionary<Guid, FEMModel.SectionLine> sectDict)
        {
            var beam = new FEMModel.Beam();
            barUI.Adapt(beam, jointDict, sectDict);
            return beam;
        }

        public static FEMModel.ForceConcLine ToForce(this FEMModelUI.ForceConcLine forceUI)
        {
            var force = new FEMModel.ForceConcLine();
            forceUI.Adapt(force);
            return force;
        }

        public static FEMModel.ForceConcLine ToForce(this FEMModelUI.ForceConcLine forceUI, double scalePosition)
        {
            var force = new FEMModel.ForceConcLine();
            forceUI.Adapt(force, scalePosition);
            return force;
        }

        public static FEMModel.ForceDistrLine ToForce(this FEMModelUI.ForceDistrLine forceUI)
        {
            var force = new FEMModel.ForceDistrLine();
            forceUI.Adapt(force);
            return force;
        }

        public static FEMModel.ForceDistrLine ToForce(this FEMModelUI.ForceDistrLine forceUI, double scalePosition)
        {
            var force = new FEMModel.ForceDistrLine();
            forceUI.Adapt(force, scalePosition);
            return force;
        }

        public static IEnumerable<FEMModel.NodeLoad> ToForces(this FEMModelUI.NodeLoadPoly loadUI, FEMModel.Node node)
        {
            // Select is deferred, so nothing is built until the result is enumerated. Each
            // enumeration makes fresh NodeLoad objects, all sharing the load's Name and the given
            // node.
            return loadUI.Forces.Select(froceUI =>
                new FEMModel.NodeLoad
                {
                    Name = loadUI.Name,
                    Node = node,
                    Load = froceUI.ToSixDouble(),
                });
        }

        public static IEnumerable<FEMModel.BeamLoadConc> ToForcesConc(this FEMModelUI.BarLoadPoly loadUI, FEMModel.Beam beam)
        {
            // The scale is computed once, eagerly, while the loads themselves are created lazily
            // on enumeration.
            var scalePosition = loadUI.PositionScale(beam);
            return loadUI.Forces.Select(froceUI =>
                new FEMModel.BeamLoadConc()
                {
                    Name = loadUI.Name,
                    Beam = beam,
                    Load = froceUI.ToForce(scalePosition),
                });
        }

        public static IEnumerable<FEMModel.BeamLoadDistr> ToForcesDistr(this FEMModelUI.BarLoadPoly loadUI, FEMModel.Beam beam)
        {
            // Unlike the other load conversions, this one is eager and fills a linked list before
            // returning.
            ICollection<FEMModel.BeamLoadDistr> loads = new LinkedList<FEMModel.BeamLoadDistr>();
            var scalePosition = loadUI.PositionScale(beam);
            FEMModel.ForceConcLine start = null;

            // Consecutive forces are paired: three forces f0, f1 and f2 give two distributed
            // loads, f0 to f1 and f1 to f2. The same ForceConcLine instance serves as the end of
            // one load and the start of the next. Zero or one force gives an empty result.
            loadUI.Forces.ForAll(forceUI =>
            {
                var end = forceUI.ToForce(scalePosition);
                if (start != null)
                {
                    loads.Add(
                        new FEMModel.BeamLoadDistr()
                        {
                            Name = loadUI.Name,
                            Beam = beam,
                            Load = new FEMModel.ForceDistrLine()
                            {
                                Start = start,
                                End = end,
                            },
                        });
                }
                start = end;
            });

            return loads;
        }

        private static double PositionScale(this FEMModelUI.BarLoadPoly loadUI, FEMModel.Beam beam)
        {
            // Absolute positions keep their values. Otherwise a position is divided by the beam
            // length, so 2 on a beam of length 4 becomes 0.5.
            var scalePosition = loadUI.PositionType == FEMModelUI.LoadPositionType.Absolute ? 1 : 1 / beam.Length;
            return scalePosition;
        }

        public static FEMModel.CaseComb ToCaseComb(this FEMModelUI.CaseComb combUI, IEnumerable<FEMModel.LoadCase> loadCaseList)
        {
            var comb = new FEMModel.CaseComb();
            combUI.Adapt(comb, loadCaseList);
            return comb;
        }

        public static FEMModel.SupportCondition ToSupportCondition(this FEMModelUI.SupportCondition conditionUI)
        {
            switch (conditionUI)
            {
                case FEMModelUI.SupportCondition.Fixed:
                    return FEMModel.SupportCondition.Fixed;
                case FEMModelUI.SupportCondition.Free:
                    return FEMModel.SupportCondition.Float;
                // Only the two named values map, and any other value throws, so a new UI condition
                // needs a case here.
                default:
                    throw new ArgumentException();
            }
        }

        public static MatrixT.SixTuple<FEMModel.SupportCondition> ToSupportCondition6D(this GUIT.SixTuple<FEMModelUI.SupportCondition> condition6DUI)
        {
            var axialUI = condition6DUI.Axial;
            var rotaryUI = condition6DUI.Rotary;
            // Axial X, Y and Z become the first three entries and rotary X, Y and Z the last
            // three. One unmapped component makes the whole conversion throw.
            var axialCond = new MatrixT.ThreeTuple<FEMModel.SupportCondition>(axialUI.X.ToSupportCondition(), axialUI.Y.ToSupportCondition(), axialUI.Z.ToSupportCondition());
            var rotaryCond = new MatrixT.ThreeTuple<FEMModel.SupportCondition>(rotaryUI.X.ToSupportCondition(), rotaryUI.Y.ToSupportCondition(), rotaryUI.Z.ToSupportCondition());
            return new MatrixT.SixTuple<FEMModel.SupportCondition>(axialCond, rotaryCond);
        }

        public static FEMModel.Support ToSupport(this FEMModelUI.Support supportUI, FEMModel.Node node)
        {
            // The node is passed in rather than looked up, so callers must supply the node already
            // converted for this support.
            return new FEMModel.Support()
            {
                Name = supportUI.Name,
                Condition = supportUI.Condition.ToSupportCondition6D(),
                Node = node,
            };
        }
    }
}
