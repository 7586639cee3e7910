/*
 * Cuts a pipeline's route into spans between the rack beams it crosses. Route rays are shifted to
 * the pipeline position and tested against every beam of every rack. In each rack the nearest
 * crossing beam becomes a Support, and the supports are sorted along the ray. GetModel then walks
 * the rays in order, closing the current Span at each support and opening a new one. Spans and
 * supports form one linked chain that carries on across ray boundaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

using ModelData;
using MatrixT;
using MatrixT.Graphics;
using CommonT;
using FEMModelUI;
using Analysis.StructureLoad;
using GUITAdapter;

namespace Analysis.PipeLoad
{
    static class PipelineExtensions
    {
        public static Ray[] GetRays(this Pipeline pipeline)
        {
            // Route rays are relative to the pipeline, so each origin is offset by the pipeline
            // position.
            var start = pipeline.Position.ToVector3D();
            var rays = pipeline.Route.GetRays();
            rays.ForAll(ray => ray.Origin += start);
            return rays;
        }
        private static Tuple<Tuple<double, Point3D>, Tuple<double, Point3D>, double> Split(this Ray journey, Bar beam, Matrix3D beamMatrix)
        {
            var rayBeam = beam.GetRay(beamMatrix);
            // Parallel segments have no single closest pair of points, so no crossing is reported.
            if (journey.IsParallelWith(rayBeam)) return null;
            var positionJ = journey.GetPositionClosestWith(rayBeam);
            var positionB = rayBeam.GetPositionClosestWith(journey);
            // Both closest-point parameters must fall inside their segments; a meeting of the
            // infinite lines beyond either end does not count.
            if (!Ray.IsWithinLineSegment(positionJ)) return null;
            if (!Ray.IsWithinLineSegment(positionB)) return null;
            var pointB = rayBeam.GetPoint(positionB);
            var pointJ = journey.GetPoint(positionJ);
            // Returns the parameter and point on the pipe, the parameter and point on the beam,
            // and the gap between the two points.
            return Tuple.Create(Tuple.Create(positionJ, pointJ), Tuple.Create(positionB, pointB), (pointJ - pointB).Length);
        }
        private static Tuple<double, Support> Split(this Ray journey, Rack rack)
        {
            var beams = rack.Frame.Stories.SelectMany(story => story.Beams, (story, beam) => beam);
            var beamMatrix = rack.CS.Matrix.ToMatrix();

            // No gap limit applies: of all beams passing the segment tests, the one with the
            // smallest gap becomes this rack's support.
            var splitter = beams
                .Select(beam => new
                {
                    beam = beam,
                    splitter = journey.Split(beam, beamMatrix)
                })
                .Where(a => a.splitter != null)
                .Select(a => Tuple.Create(a.beam, a.splitter))
                .MinItem(item => item.Item2.Item3);
            if (splitter != null)
            {
                var item = splitter.Item1;
                var beam = item.Item1;
                var splitterFind = item.Item2;
                var itemJ = splitterFind.Item1;
                var positionJ = itemJ.Item1;
                var pointJ = itemJ.Item2;

                var itemB = splitterFind.Item2;
                var positionB = itemB.Item1;
                var pointB = itemB.Item2;

                var support = new Support()
                {
                    Rack = rack,
                    Beam = beam,
                    PositionScale = positionB,
                    Position = pointB,
                    PositionPipe = pointJ
                };
                return Tuple.Create(positionJ, support);
            }
            return null;
        }
        private static IEnumerable<Tuple<double, Support>> Split(this Ray journey, IEnumerable<Rack> racks)
        {
            // Each rack gives at most one support, and sorting by the pipe parameter lets GetModel
            // visit supports in the order the ray reaches them.
            return racks.Select(rack => new
            {
                rack = rack,
                splitter = journey.Split(rack)
            })
            .Where(a => a.splitter != null)
            .OrderBy(a => a.splitter.Item1)
            .Select(a => a.splitter).ToArray();
        }
        public static Model GetModel(this Pipeline pipeline, IEnumerable<Rack> racks)
        {
            var supports=new List<Support>();
            var spans = new List<Span>();

            var spanCurrent = new Span() { Journeys = new List<Ray>() };
            spans.Add(spanCurrent);
            
            var rays = pipeline.GetRays();
            rays.ForAll(journey =>
            {
                var splitters = journey.Split(racks);
                if (splitters == null) spanCurrent.Journeys.Add(journey);
                else
                {
                    var startPos = 0.0;
                    splitters.ForAll(splitter =>
                    {
                        var support = splitter.Item2;
                        supports.Add(support);

                        var endPos = splitter.Item1;
                        // A piece is added only when it has positive length, so a support at the
                        // very start of the ray, or two supports at one parameter, add no empty
                        // ray.
                        if (startPos < endPos) spanCurrent.Journeys.Add(journey.GetRay(startPos, endPos));
                        spanCurrent.RightSupport = support;
                        support.LeftSpan = spanCurrent;

                        var spanNew = new Span() { LeftSupport = support, Journeys = new List<Ray>() };
                        support.RightSpan = spanNew;
                        spans.Add(spanNew);
                        spanCurrent = spanNew;
                        startPos = endPos;
                    });
                    // The rest after the last support goes to the open span, or the whole ray when
                    // no rack is crossed. For example, supports at 0.3 and 0.7 give pieces 0–0.3,
                    // 0.3–0.7 and 0.7–1 in three spans.
                    if (startPos < 1) spanCurrent.Journeys.Add(journey.GetRay(startPos, 1));
                }
            });
            return new Model() { Pipeline = pipeline, Spans = spans, Supports = supports };
        }
    }
}
