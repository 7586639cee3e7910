/*
 * Splits a trapezoidal load on a beam into one trapezoidal piece per element that overlaps the
 * loaded span. Each piece's ends are clipped to the element and converted to element-relative
 * positions. The end intensities are taken at the matching beam positions. Beam.Mesh must run
 * first, and Extreme merges the start and end intensities of many loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MatrixT;
using CommonT;

namespace FEMModel {
    /// <summary>
    /// 构件上的梯形分布荷载
    /// </summary>
    public class BeamLoadDistr {

        public string Name;
        /// <summary>
        /// 构件
        /// </summary>
        public Beam Beam;
        /// <summary>
        /// 梯形分布荷载
        /// </summary>
        public ForceDistrLine Load;
        /// <summary>
        /// 构件中的分布荷载
        /// </summary>
        public IEnumerable<ElementLineLoadDistr> LoadsElement;

        /// <summary>
        /// 长度
        /// </summary>
        public double Length {
            // For a load from 0.2 to 0.7 on a 10-long beam, this gives 0.5 * 10 = 5.
            get { return Load.LengthRel * Beam.Length; }
        }

        /// <summary>
        /// 生成杆单元荷载
        /// </summary>
        public void GenerateLoadElement() {
            ICollection<ElementLineLoadDistr> loadElements = new LinkedList<ElementLineLoadDistr>();
            LoadsElement = loadElements;
            var forceStart = Load.Start;
            var forceEnd = Load.End;
            double posStart = forceStart.Position;
            double posEnd = forceEnd.Position;
            double beamLength = Beam.Length;
            double posElementStart = 0.0, posElementEnd;
            foreach (var element in Beam.Elements) {
                // Elements wholly before posStart fail the test below, and this stop ends the walk
                // after posEnd. Because of >=, an element that only touches the span at a shared
                // node still gets a zero-length piece.
                if (posElementStart > posEnd) {
                    break;
                }
                double length = element.Length;//杆单元长度
                posElementEnd = posElementStart + length / beamLength;
                if (posElementEnd >= posStart) {
                    var loadElement = new ElementLineLoadDistr() {
                        Element = element,
                        Load = new ForceDistrLine() {
                            Start = new ForceConcLine(),
                            End = new ForceConcLine(),
                        }
                    };
                    for (int i = 0; i < 2; ++i) {
                        ForceConcLine forceElement;
                        double posForID;
                        if (i == 0) {
                            forceElement = loadElement.Load.Start;
                            posForID = Math.Max(posStart, posElementStart);
                        }
                        else {
                            forceElement = loadElement.Load.End;
                            posForID = Math.Min(posEnd, posElementEnd);
                        }
                        // Example: a 10-long beam with elements of 4 and 6, and a load from 0.2 to
                        // 0.7. The first piece runs from 0.5 to 1.0 of element one. The second
                        // runs from 0 to 0.5 of element two.
                        forceElement.Position = MathExtensions.Clamp(0, 1, (posForID - posElementStart) * beamLength / length);
                        // The intensity is evaluated at the beam-relative position posForID from
                        // the beam load's two end values, not at the element-relative position.
                        forceElement.Force = forceStart.ExtrapolateByPosition(forceEnd, posForID).Force;
                    }
                    loadElements.Add(loadElement);
                }
                posElementStart = posElementEnd;
            }
        }

        /// <summary>
        /// 梯形分布极值
        /// </summary>
        /// <param name="loadList"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public static void Extreme(IEnumerable<BeamLoadDistr> loadList, SixDouble min, SixDouble max) {
            // Start and end intensities are scanned separately, then merged into min and max.
            var min1 = new SixDouble();
            var max1 = new SixDouble();
            SixDouble.Extreme(loadList.Select(beamLoad => beamLoad.Load.Start.Force), min, max);
            SixDouble.Extreme(loadList.Select(beamLoad => beamLoad.Load.End.Force), min1, max1);
            min.SetMinRelWith(min1);
            max.SetMaxRelWith(max1);
        }
    }
}
