/*
 * Maps a concentrated load, given at a relative position along a meshed beam, onto that beam's
 * elements. If the position falls within 0.01 of an element end, it becomes a node load. Otherwise
 * it becomes an element load whose position is rescaled to that element. Beam.Mesh must have
 * filled Elements first.
 */
using System.Collections.Generic;
using System.Linq;
using CommonT;
using MatrixT;

namespace FEMModel {
    /// <summary>
    /// 构件上的集中荷载
    /// </summary>
    public class BeamLoadConc {
        public string Name;
        /// <summary>
        /// 构件
        /// </summary>
        public Beam Beam;
        /// <summary>
        /// 集中荷载
        /// </summary>
        public ForceConcLine Load;
        /// <summary>
        /// 构件内的荷载。梁单元、杆单元或节点
        /// </summary>
        public IBeamElementLoadConc LoadElement;

        /// <summary>
        /// 生成杆单元荷载
        /// </summary>
        public void GenerateLoadElement() {
            double posRel = Load.Position;
            var force = Load.Force;
            double beamLength = Beam.Length;
            double posRelNow = 0;
            // If no element matches, for example a position beyond 1 plus the tolerance,
            // LoadElement keeps its previous value.
            foreach (var element in Beam.Elements) {
                double length = element.Length;
                // This is the running relative position of the element's end. For a 10-long beam
                // with elements of 4 and 6, the spans are 0 to 0.4 and 0.4 to 1.0.
                double posRelNext = posRelNow + length / beamLength;
                if (posRelNext < posRel && !Common.IsSamePostionRel(posRelNext, posRel)) {
                    posRelNow = posRelNext;
                    continue;
                }

                // The start end is tested before the far end, so a load near a shared node
                // attaches to the earlier element's start only when it is also near posRelNow.
                if (Common.IsSamePostionRel(posRelNow, posRel)) {
                    LoadElement = new NodeLoad {
                        Node = element.Start,
                        Load = force,
                    };
                    return;
                }

                if (Common.IsSamePostionRel(posRelNext, posRel)) {
                    LoadElement = new NodeLoad {
                        Node = element.End,
                        Load = force,
                    };
                    return;
                }

                // The beam-relative offset is converted to an element-relative one. For 0.7 in the
                // example above, (0.7 - 0.4) * 10 / 6 = 0.5.
                LoadElement = new ElementLineLoadConc {
                    Element = element,
                    Load = new ForceConcLine {
                        Position = (posRel - posRelNow) * beamLength / length,
                        Force = force,
                    },
                };
                return;
            }
        }

        public static void Extreme(IEnumerable<BeamLoadConc> loadList, SixDouble min, SixDouble max) {
            SixDouble.Extreme(loadList.Select(beamLoad => beamLoad.Load.Force), min, max);
        }
    }
}
