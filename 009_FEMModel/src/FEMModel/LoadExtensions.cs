/*
 * Converts loads on line elements between forms. A trapezoidal load becomes one resultant force
 * per nonzero component, placed at that component's centroid. An element distributed load becomes
 * element concentrated loads scaled by element length. A concentrated load becomes a short uniform
 * patch, or two node loads split by the lever rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using CommonT;
using MatrixT;

namespace FEMModel {
    public static class LoadExtensions {
        /// <summary>
        /// 将梯形分布荷载转为等效集中荷载，计算公式参考《有限元法》
        /// </summary>
        /// <param name="distr"></param>
        /// <returns></returns>
        public static List<ForceConcLine> ToEquivalentConcForces(this ForceDistrLine distr) {
            var forceStart = distr.Start;
            var forceEnd = distr.End;
            double posStart = forceStart.Position;
            // Both the span and the positions are relative, so the resultants below are in
            // relative-length units.
            double length = forceEnd.Position - posStart;
            // This is the trapezoid's area. For f1 = 2 and f2 = 4 over 0 to 1, the result is 0.5 *
            // 1 * 6 = 3.
            Func<double, double, double> coef = (f1, f2) => 0.5 * length * (f1 + f2);
            // This is the trapezoid's centroid. In the example above, 0 + 1 * (2 + 8) / (3 * 6) ≈
            // 0.556. It is evaluated only when the area is nonzero, so f1 + f2 = 0 never reaches
            // the division.
            Func<double, double, double> pos = (f1, f2) => posStart + length * (f1 + 2 * f2) / (3 * (f1 + f2));
            var forceS = forceStart.Force;
            var forceE = forceEnd.Force;
            var vecAxialS = forceS.Axial;
            var vecRotaryS = forceS.Rotary;
            var vecAxialE = forceE.Axial;
            var vecRotaryE = forceE.Rotary;
            double fxS = vecAxialS.X;
            double fyS = vecAxialS.Y;
            double fzS = vecAxialS.Z;
            double fxxS = vecRotaryS.X;
            double fyyS = vecRotaryS.Y;
            double fzzS = vecRotaryS.Z;
            double fxE = vecAxialE.X;
            double fyE = vecAxialE.Y;
            double fzE = vecAxialE.Z;
            double fxxE = vecRotaryE.X;
            double fyyE = vecRotaryE.Y;
            double fzzE = vecRotaryE.Z;
            var forces = new List<ForceConcLine>();
            double fcoef = coef(fxS, fxE);
            // Each component gets its own force at its own centroid, because centroids differ when
            // components vary differently. A component with equal and opposite end values has zero
            // area and yields no force.
            if (fcoef != 0) {
                var forceConc = new ForceConcLine() {
                    Position = pos(fxS, fxE),
                    Force = new SixDouble(),
                };
                forceConc.Force.Axial.X = fcoef;
                forces.Add(forceConc);
            }

            double fycoef = coef(fyS, fyE);
            if (fycoef != 0) {
                var forceConc = new ForceConcLine() {
                    Position = pos(fyS, fyE),
                    Force = new SixDouble(),
                };
                forceConc.Force.Axial.Y = fycoef;
                forces.Add(forceConc);
            }

            double fzcoef = coef(fzS, fzE);
            if (fzcoef != 0) {
                var forceConc = new ForceConcLine() {
                    Position = pos(fzS, fzE),
                    Force = new SixDouble(),
                };
                forceConc.Force.Axial.Z = fzcoef;
                forces.Add(forceConc);
            }

            double fxxcoef = coef(fxxS, fxxE);
            if (fxxcoef != 0) {
                var forceConc = new ForceConcLine() {
                    Position = pos(fxxS, fxxE),
                    Force = new SixDouble(),
                };
                forceConc.Force.Rotary.X = fxxcoef;
                forces.Add(forceConc);
            }

            double fyycoef = coef(fyyS, fyyE);
            if (fyycoef != 0) {
                var forceConc = new ForceConcLine() {
                    Position = pos(fyyS, fyyE),
                    Force = new SixDouble(),
                };
                forceConc.Force.Rotary.Y = fyycoef;
                forces.Add(forceConc);
            }

            double fzzcoef = coef(fzzS, fzzE);
            if (fzzcoef != 0) {
                var forceConc = new ForceConcLine() {
                    Position = pos(fzzS, fzzE),
                    Force = new SixDouble(),
                };
                forceConc.Force.Rotary.Z = fzzcoef;
                forces.Add(forceConc);
            }
            return forces;
        }

        /// <summary>
        /// 将分布荷载转为等效集中荷载
        /// </summary>
        /// <param name="distr"></param>
        /// <returns></returns>
        public static List<ElementLineLoadConc> ToEquivalentConcLoads(this ElementLineLoadDistr distr) {
            // Resultants are multiplied by the element length to get absolute magnitudes, for
            // example 3 on a 2-long element gives 6. Positions stay element-relative.
            return distr.Load.ToEquivalentConcForces()
                .Select(force => new ElementLineLoadConc { Element = distr.Element, Load = new ForceConcLine { Position = force.Position, Force = force.Force * distr.Element.Length } })
                .ToList();
        }

        /// <summary>
        /// 将集中荷载转为等效分布荷载
        /// </summary>
        /// <param name="conc"></param>
        /// <param name="scaleLengh">长度比例系数，用于生成梯形荷载</param>
        /// <returns></returns>
        public static ElementLineLoadDistr ToEquivalentDistrLoad(this ElementLineLoadConc conc, double scaleLengh) {
            var element = conc.Element;
            var force = conc.Load;
            // The intensity is chosen so the patch integrates back to the force. For force 10,
            // element length 5 and scale 0.2, q = 10 / 1 = 10 over one length unit.
            var qM = force.Force / (element.Length * scaleLengh);
            var posM = force.Position;
            // The patch is centred on posM and spans scaleLengh. Positions are not clamped, so a
            // load near an element end can produce positions outside 0 to 1.
            return new ElementLineLoadDistr {
                Element = element,
                Load = new ForceDistrLine {
                    Start = new ForceConcLine {
                        Position = posM - 0.5 * scaleLengh,
                        Force = qM,
                    },
                    End = new ForceConcLine {
                        Position = posM + 0.5 * scaleLengh,
                        Force = qM,
                    },
                },
            };
        }

        /// <summary>
        /// 将杆单元的集中荷载转为等效节点荷载
        /// </summary>
        /// <param name="conc">集中荷载</param>
        /// <returns>起始节点的荷载，终止节点的荷载</returns>
        public static Tuple<NodeLoad, NodeLoad> ToEquivalentNodeLoad(this ElementLineLoadConc conc) {
            var element = conc.Element;
            var force = conc.Load;
            double posRel = force.Position;
            var originForce = force.Force;
            // Lever rule: force 8 at posRel 0.25 gives 6 at the start node and 2 at the end node.
            // Every component is split the same way, and no end moments are added.
            var startLoad = new NodeLoad {
                Node = element.Start,
                Load = originForce * (1 - posRel),
            };
            var endLoad = new NodeLoad {
                Node = element.End,
                Load = originForce * posRel,
            };
            return Tuple.Create(startLoad, endLoad);
        }
    }
}
