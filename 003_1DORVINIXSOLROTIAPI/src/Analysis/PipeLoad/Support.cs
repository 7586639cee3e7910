/*
 * Turns pipe actions on the spans on each side of a support into concentrated forces on the
 * support's beam, and wraps them as a bar load with its load item. GetLoad calls GetReactions for
 * both spans. Each journey's getAction result gives a direction and a magnitude, which is scaled
 * by 0.001 and by this support's lever-rule share. Zero magnitudes yield no force.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FEMModel;
using FEMModelUI;
using GBLoadCBS;
using GUIT;
using GUITAdapter;
using MatrixT;
using MatrixT.Graphics;
using ModelData;
using GBModelLoad;
using System.Windows.Media.Media3D;
using F = FEMModelUI;
using ForceConcLine = FEMModelUI.ForceConcLine;
using BarLoad = ModelData.BarLoad;

namespace Analysis.PipeLoad
{
    class Support
    {
        public ModelData.Rack Rack { get; set; }
        public F.Bar Beam { get; set; }

        /// <summary>
        /// Passed to every force created here as its position on the beam.
        /// </summary>
        public double PositionScale { get; set; }
        public Point3D Position { get; set; }
        public Point3D PositionPipe { get; set; }

        public Span LeftSpan { get; set; }
        public Span RightSpan { get; set; }

        private ForceConcLine ToForce(Vector3D orientation, double length)
        {
            if (length == 0) { return null; }
            var force = new ForceConcLine(PositionScale) { Force = { Axial = (length * orientation).ToThreeDouble() } };
            return force;
        }

        private static double GetFactorReaction(Point3D leftSupport, Point3D rightSupport, Point3D force, Vector3D orientation)
        {
            // a is the distance from the force to the other support and l is the support spacing,
            // both taken through GetNormComponent with the load direction. a/l is this support's
            // share: with a spacing of 6 and a force 2 from this support, a = 4 and the share is
            // about 0.67.
            var c = (force - rightSupport).GetNormComponent(orientation);

            var a = c.Length;

            var l = (leftSupport - rightSupport).GetNormComponent(orientation).Length;

            return a / l;
        }

        private double GetFactorReaction(Span span, Ray journey, Vector3D orientation)
        {
            // Picks the span's other support. If there is none, this support takes the whole
            // action with a factor of 1.
            var support = span.LeftSupport != this ? span.LeftSupport : span.RightSupport;
            return support == null ? 1 : GetFactorReaction(PositionPipe, support.PositionPipe, journey.CenterLineSegment, orientation);
        }

        private ForceConcLine GetReaction(Span span, Ray journey, Vector3D orientation, double action)
        {
            // For example, an action of 5000 with a share of 0.5 gives a force length of 2.5.
            return ToForce(orientation, action * 0.001 * GetFactorReaction(span, journey, orientation));
        }

        private IEnumerable<ForceConcLine> GetReactions(Span span, Func<Support, Ray, Tuple<Vector3D, double>> getAction)
        {
            // One force per journey in the span, built eagerly by ToArray.
            return (from journey in span.Journeys
                     let action = getAction(this, journey)
                     select GetReaction(span, journey, action.Item1, action.Item2)).ToArray();
        }

        private IEnumerable<ForceConcLine> GetReactions(Func<Support, Ray, Tuple<Vector3D, double>> getAction)
        {
            // Left-span forces come first, then right-span forces, with null entries for zero
            // actions dropped.
            return GetReactions(LeftSpan, getAction).Concat(GetReactions(RightSpan, getAction)).Where(force => force != null).ToArray();
        }

        public Tuple<BarLoad, ModelData.LoadItem<F.Bar, BarLoad>> GetLoad(string name, GBModelLoad.LoadCase loadCase,
            Func<Support, Ray, Tuple<Vector3D, double>> getAction)
        {
            // The load name joins rack name, beam number and the given name, for example
            // "R1-3-Dead".
            var load = new BarLoad(string.Format("{0}-{1}-{2}", Rack.Name, Beam.Number, name))
                       {
                           Direction = BarLoadDirection.GlobalCoordinates,
                           DistrMode = LoadDistrMode.Distribute,
                           PositionType = LoadPositionType.RelativeForceCount,
                           Forces = new BusinessCollection<ForceConcLine>(GetReactions(getAction))
                       };
            // Ties the same load object to its rack, beam and load case.
            var loadItem = new ModelData.LoadItem<F.Bar, BarLoad>
                           {
                               Rack = Rack,
                               Member = Beam,
                               LoadCase = loadCase,
                               Load = load
                           };

            return Tuple.Create(load, loadItem);
        }
    }
}
