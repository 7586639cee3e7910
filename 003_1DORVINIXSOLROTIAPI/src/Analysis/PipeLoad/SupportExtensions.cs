/*
 * Turns the pipe pieces resting on a support into beam loads. Self weight, medium and test-water
 * loads use the piece length times a weight per length, pointing down along −Z. Wind acts along
 * the rack's X axis and takes the larger of a grouped-pipe estimate and a largest-single-pipe
 * estimate. Each load is tied to the load case picked by its LoadCase value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using MatrixT;
using MatrixT.Graphics;
using GUITAdapter;
using ModelData;
using FEMModelUI;
using GBModelLoad;
using GBLoadCBS;
using Analysis.StructureLoad;
using FENVORIX;
using HdbkBoilerRm;
using Pipe = ModelData.Pipe;
using BarLoad = ModelData.BarLoad;

namespace Analysis.PipeLoad
{
    static class SupportExtensions
    {
        private static Tuple<Vector3D, double> GetReactionGrSelf(Ray journey, Pipe pipe)
        {
            return Tuple.Create(UnitVector.ZNegAxis, journey.LengthLineSegment * pipe.GrSelf());
        }
        private static Tuple<Vector3D, double> GetReactionGrMedium(Ray journey, Pipe pipe)
        {
            // The medium weight per length is scaled by 1000, unlike self weight and test water.
            return Tuple.Create(UnitVector.ZNegAxis, journey.LengthLineSegment * pipe.GrMedium * 1000);
        }
        private static Tuple<Vector3D, double> GetReactionGrWater(Ray journey, Pipe pipe)
        {
            return Tuple.Create(UnitVector.ZNegAxis, journey.LengthLineSegment * pipe.Standard.GrWater());
        }
        private static Tuple<Vector3D, double> GetReactionWind(Support support,Ray journey, double diam, int pipeCount, Wind wind)
        {
            var isAxisX = true;
            var matrixRack = support.Rack.CS.Matrix.ToMatrix();
            var dirBeam = isAxisX ? matrixRack.GetXAxis() : matrixRack.GetZAxis();

            // The height factor is taken at the midpoint height of the pipe piece.
            var puW = WindHeightFactors.Solve(journey.CenterLineSegment.Z, wind.TerrainRoughness);
            var w0 = wind.PressureReference * 1000;
            // The exposed length is the part of the piece normal to the wind direction, so a piece
            // running along the rack X axis gets zero.
            var sw = journey.Delta.GetNormComponent(dirBeam).Length;
            var wn = new DynamicLoad(puW, w0, diam, sw, pipeCount);
            var value = wn.Value;
            return Tuple.Create(dirBeam, value);
        }
        private static Tuple<Vector3D, double> GetReactionWind(Support support, Ray journey, double diamMax, double diamAvg, int pipeCount, Wind wind)
        {
            var r1 = GetReactionWind(support, journey, diamAvg, pipeCount, wind);
            var r2 = GetReactionWind(support, journey, diamMax, 1, wind);
            // This is an envelope: if the average diameter over all pipes gives more load than the
            // largest pipe alone, the group result is used.
            return r1.Item2 > r2.Item2 ? r1 : r2;
        }
        public static IEnumerable<Tuple<BarLoad, ModelData.LoadItem<Bar, BarLoad>>> GetReactions(this Support support, IList<GBModelLoad.LoadCase> loadCases, Pipe pipe)
        {
            var loadName = pipe.Name;
            // loadCases is indexed by LoadCase values, so the list must follow that order: Self is
            // 0, Medium 1, MediuExpt 2 and Wind 5.
            return new[]
            {
                support.GetLoad(loadName+"自重",loadCases[(int)LoadCase.Self],
                    (pipeSupport,journey)=> GetReactionGrSelf(journey,pipe)),
                support.GetLoad(loadName+"介质重",loadCases[(int)LoadCase.Medium],
                    (pipeSupport,journey)=> GetReactionGrMedium(journey,pipe)),
                support.GetLoad(loadName+"试压水重",loadCases[(int)LoadCase.MediuExpt],
                    (pipeSupport,journey)=> GetReactionGrWater(journey,pipe)),
            };
        }
        public static Tuple<BarLoad, ModelData.LoadItem<Bar, BarLoad>> GetReactionWind(this Support support, IList<GBModelLoad.LoadCase> loadCases, Pipe pipeMax,  double diamAvg, int pipeCount, Wind wind)
        {
            return support.GetLoad(pipeMax.Name + "风荷载", loadCases[(int)LoadCase.Wind],
                    (pipeSupport, journey) => GetReactionWind(pipeSupport, journey, pipeMax.DiamWithInsulating(), diamAvg, pipeCount, wind));
        }
    }
}
